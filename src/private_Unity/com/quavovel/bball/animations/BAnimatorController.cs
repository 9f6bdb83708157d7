/*
 * Abstract animator base whose movement and shoot hooks do nothing unless a subclass overrides
 * them.
 */
using UnityEngine;

public abstract class BAnimatorController : MonoBehaviour, IAnimatorController
{ 
    public virtual void setAnimatorMovementParameters(float x, float y)
    {

    }
    public virtual void setShootTrigger()
    {

    }
}
