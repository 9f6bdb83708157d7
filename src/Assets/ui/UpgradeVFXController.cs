/*
 * Controls the upgrade visual effects. setEffects turns all four effect objects on or off
 * together, while the play methods restart single effects through a coroutine. playSparkEffect
 * also turns on the outer spikes, which the coroutine never restarts.
 */
using UnityEngine;
using System.Collections;

public class UpgradeVFXController : MonoBehaviour {

    public SpriteRenderer image;
    public Transform ringEffect;
    public Transform sparkEffect;
    public Transform blastEffect;
    public Transform outerSpikes;

    public void setEffects(bool status) {
        ringEffect.SetActive(status);
        sparkEffect.SetActive(status);
        blastEffect.SetActive(status);
        outerSpikes.SetActive(status);
    }

    public void playAllEffects() {
        StartCoroutine(play(blastEffect));
        StartCoroutine(play(sparkEffect));
        StartCoroutine(play(ringEffect));
    }

    public void playBlastEffect() {
        StartCoroutine(play(blastEffect));
    }

    public void playRingEffect() {
        StartCoroutine(play(ringEffect));
    }

    public void playSparkEffect() {
        StartCoroutine(play(sparkEffect));
        outerSpikes.SetActive(true);
    }

    /// <summary>
    /// Sets the effect inactive, waits for the end of the frame, then sets it active again, so the
    /// switch back on happens after that frame is drawn.
    /// </summary>
    IEnumerator play(Transform effect) {
        effect.SetActive(false);
        yield return new WaitForEndOfFrame();
        effect.SetActive(true);
        yield return 0;
    }
}
