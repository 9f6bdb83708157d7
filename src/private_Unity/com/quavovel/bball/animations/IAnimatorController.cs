
// Marks the components that drive a player's Animator.
public interface IAnimatorController
{
}
