/*
 * Exposes static layerName and layerIndex fields shared across the program; GetLayer leaves them
 * unchanged.
 */
using UnityEngine;

public class CheckLayerDetails : MonoBehaviour
{
    public static string layerName;
    public static int layerIndex;

    public CheckLayerDetails() {
    }

    public static void GetLayer()
    {
    }
}
