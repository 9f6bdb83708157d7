/*
 * Callbacks for the UI canvas switching to camera space, which passes a camera depth, or to
 * overlay space.
 */
namespace com.quavovel.util
{
	public interface UICanvasModeChangeListener
	{
		void Canvas_CameraSpace (float camDepth);

		void Canvas_OverlaySpace ();
	}
}
