/*
 * Scrolls this renderer's texture sideways at a constant rate and, if a sorting layer name is set,
 * applies it and the order to MyRenderer.
 */
using UnityEngine;

public class ParallaxBackground : MonoBehaviour
{
    public float speed = 0.1f;
    public string sortingLayerName = string.Empty;
    public int orderInLayer = -2;
    public Renderer MyRenderer;

    private GameObject player;
    private Vector2 offset;
    private Material material;

    // Use this for initialization
    void Start ()
    {
        material = GetComponent<Renderer>().material;
        SetSortingLayer();
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The offset grows with time: with speed 0.1 the texture has shifted one full width after
        // 10 seconds.
        offset = new Vector2(Time.time * speed, 0);
        GetComponent<Renderer>().material.mainTextureOffset = offset;
    }

    void SetSortingLayer()
    {
        if (sortingLayerName != string.Empty)
        {
            MyRenderer.sortingLayerName = sortingLayerName;
            MyRenderer.sortingOrder = orderInLayer;
        }
    }
}
