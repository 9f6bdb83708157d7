/*
 * Highlights this trigger volume while a Player-tagged collider is inside it, and tells that
 * object's PlayerShotCalculator whether it stands on an active floor bonus. Start records the
 * renderer's emission color, which exit restores.
 */
using UnityEngine;

public class FloorBonusTriggerManager : MonoBehaviour {

    public Material myMaterial;
    private Color originalColor;
    private Color occupiedColor = Color.red;

    void Start()
    {
        originalColor = GetComponent<MeshRenderer>().material.GetColor("_EmissionColor");
        // This overrides the red field initializer, so the occupied color is green.
        occupiedColor = Color.green;
    }

    void OnTriggerEnter(Collider other) {
        if(other.CompareTag("Player"))
        {
            GetComponent<MeshRenderer>().material.SetColor("_EmissionColor",occupiedColor);
            PlayerShotCalculator tPlayerShotCalculatar = other.GetComponent<PlayerShotCalculator>();
            // An object tagged Player that has no PlayerShotCalculator still changes the floor
            // color but gets no flag.
            if(tPlayerShotCalculatar) 
            {
                tPlayerShotCalculatar.setPlayerIsOnActiveFloorBonus(true);
            }
        }
    }

    void OnTriggerExit(Collider other) {
        if(other.CompareTag("Player"))
        {
            GetComponent<MeshRenderer>().material.SetColor("_EmissionColor", originalColor);
            PlayerShotCalculator tPlayerShotCalculatar = other.GetComponent<PlayerShotCalculator>();
            if(tPlayerShotCalculatar) 
            {
                tPlayerShotCalculatar.setPlayerIsOnActiveFloorBonus(false);
            }
        }
    }
}
