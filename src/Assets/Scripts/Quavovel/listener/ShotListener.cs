/*
 * Shot callbacks: start with force and angle, end, and expected rotational velocity.
 */
namespace com.quavovel.bball.listener
{
	public interface ShotListener
	{
		void shotStarted (float force,float angle);

		void shotEnded ();

		void expectedRotationalVelocityCalculated (float expectedRotationalVelocity);
	}
}
