/*
 * Raises stopScaling when the object touches anything on layer 8, 10, 14 or 16; nothing here
 * clears it again.
 */
using UnityEngine;

public class laser : MonoBehaviour
{
    public bool stopScaling;

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.layer == 8 || other.gameObject.layer == 14 || other.gameObject.layer == 16)  //ground or ceiling or thrown power
        {
            stopScaling = true;
        }else if(other.gameObject.layer == 10) //SemiSolid
        {
            stopScaling = true;
        }
    }

}
