/*
 * Spawns impact effects for a shot ball. Backboard, rim and ground hits each instantiate the
 * zone's prefab at the first contact point, parent it to the ball and destroy it after 2 s. The
 * rim path runs only on the first rim hit, where it also passes the impulse to the hoop's
 * animator. Net impacts do nothing. Two methods start the ball's fire particle systems.
 */
using com.quavovel.bball.play.manager;
using com.quavovel.bball.manager;
using com.quavovel.bball.play.model;
using UnityEngine;

public class ShotBallVfxManager : MonoBehaviour {

	#region Public methods

    public GameObject goldebBallVfx;
    ShotBallZone _mZone;
    bool rimCollisionDone;

	/// <summary>
	/// Cached on first access from this object.
	/// </summary>
	public ShotBallZone mZone
	{
		get
		{
			if(_mZone == null)
			{
				_mZone = GetComponent<ShotBallZone>();
			}
			return _mZone;
		}
	}

    public void playBackboardImpact(Collision collision)
    {
        if (mZone.ballBackboardImpactVfx != null)
        {
            instantiateVfx(mZone.ballBackboardImpactVfx, collision);
        }
    }
    public void playRimImpact(Collision collision)
    {
        if (!rimCollisionDone)
        {
            // The flag is never cleared here, so later rim hits on this component play nothing.
            rimCollisionDone = true;

			// rim impact physical effects
			Animator hoopPhysicsAnimator = BManager<GameManager>.Instance.mZone.environmentZone.sharedHoopGameObject.transform.GetChild(0).GetComponent<Animator>();
			if (hoopPhysicsAnimator) {
				// Squared magnitude avoids a square root. A hit with impulse (3, 4, 0) passes 25.
				hoopPhysicsAnimator.SetFloat(HashId.impulseFloat, collision.impulse.sqrMagnitude);
				hoopPhysicsAnimator.SetTrigger(HashId.rimImpactTrigger);
			}

			// show ball-rim collision vfx
            if (mZone.ballRimImpactVfx != null)
                instantiateVfx(mZone.ballRimImpactVfx, collision);
        }
    }

    public void playGroundImpact(Collision collision)
    {
        if (mZone.ballGroundImpactVfx != null)
        {
            instantiateVfx(mZone.ballGroundImpactVfx, collision);
        }
    }
    public void playNetImpact(Collider other)
    {
    }
    void instantiateVfx(GameObject vfxPrefab, Collision collision)
    {
        // Uses contacts[0], so the collision must report at least one contact.
        var vfx = Instantiate(vfxPrefab, collision.contacts[0].point, Quaternion.identity);
        // The 2 s destroy timer still applies after the reparenting below.
        Destroy(vfx, 2.0f);
        vfx.transform.parent = transform;
    }
    public void setBallOnFire()
    {
        GetComponent<ParticleSystem>().Play();
    }
    /// <summary>
    /// Passing false does nothing, and true turns on the golden-ball object and plays the first
    /// child's particle system.
    /// </summary>
    public void setGoldenBallOnFire(bool show)
    {
        if(show)
        {
            goldebBallVfx.SetActive(true);
            transform.GetChild(0).GetComponent<ParticleSystem>().Play();
        }
    }
	#endregion
}
