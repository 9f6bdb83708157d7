/*
 * Each time the object is enabled, fires the configured UnityEvent once after a random delay of 0
 * to 0.99 seconds.
 */
using UnityEngine;
using UnityEngine.Events;

public class RandomizeMethod : MonoBehaviour
{
    public UnityEvent unityAction;

    private void OnEnable()
    {
        // Invoke finds the method by its string name, so renaming OnEnableMethod silently breaks
        // the call.
        Invoke("OnEnableMethod", Random.Range(0f, 0.99f));
    }

    private void OnEnableMethod()
    {
        unityAction.Invoke();
    }
}
