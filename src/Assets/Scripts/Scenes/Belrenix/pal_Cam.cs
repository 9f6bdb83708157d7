/*
 * Logs 20·tan(30°), about 11.55, once on Start.
 */
using UnityEngine;
using com.quavovel.util;

public class pal_Cam : BMonoBehaviour {

    void Start () {
        float yFOV = 20f * Mathf.Tan (60f/2f*Mathf.Deg2Rad); 

        Debug.Log(yFOV + ""  );

    }
	
}
