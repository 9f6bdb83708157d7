using UnityEngine;
using UnityEngine.UI;

public class UpdateText : MonoBehaviour {

    public Text sourceText;
    public Text targetText;

    // Update is called once per frame
    void Update () {
        // Copied every frame, so the target mirrors the source; both must be assigned.
        targetText.text = sourceText.text;
	}
}
