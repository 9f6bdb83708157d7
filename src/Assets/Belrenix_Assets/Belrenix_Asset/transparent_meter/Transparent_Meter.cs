/*
 * Gives the shader the object's size and centre along one axis: y when the material's _DirFrom is
 * 2 or more, x otherwise. Start chooses between one pass and a poll every 0.1 seconds. The cached
 * _DirFrom makes each poll skip the writes until the value changes.
 */
using UnityEngine;

public class Transparent_Meter : MonoBehaviour
{
    public bool changeValueRuntime = false; // Tick this checkbox if changing the transparency _Limit property on playmode
    private int _DirFromShader; // _DirFrom property
    /// <summary>
    /// Starts at -1 so that the first read of a non-negative _DirFrom counts as a change and writes
    /// both values.
    /// </summary>
    private int _DirFromShaderCache = -1;

    private Renderer rend;
    private Material mat;

    void Start()
    {
        rend = GetComponent<Renderer>();
        mat = rend.material;

        if (changeValueRuntime == true)
        {
            InvokeRepeating("get_n_ChangeShader", 0f, 0.1f);
        }
        else
        {
            Invoke("get_n_ChangeShader", 0f);
        }
    }

    void get_n_ChangeShader()
    {
        _DirFromShader = mat.GetInt("_DirFrom");

        if (_DirFromShader != _DirFromShaderCache)
        {
            if (_DirFromShader >= 2)
            {
                mat.SetFloat("_length", GetComponent<Renderer>().bounds.size.y); // y axis
                mat.SetFloat("_MiddlePos", transform.position.y); // y axis
            }else {
                mat.SetFloat("_length", GetComponent<Renderer>().bounds.size.x); // x axis
                mat.SetFloat("_MiddlePos", transform.position.x); // x axis
            }

            _DirFromShaderCache = _DirFromShader;
        }



        // With polling off, this stops any further run of the single Invoke from Start.
        if (changeValueRuntime == false)
        {
            CancelInvoke("get_n_ChangeShader");
        }
    }
}
