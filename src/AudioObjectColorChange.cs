using UnityEngine;

public class AudioObjectColorChange : MonoBehaviour {
    public float colorOffset;

    void Start()
    {

    }

    void Update()
    {
        // Emission follows the bar height, so taller bars glow brighter.
        Renderer rend = GetComponent<Renderer>();
        Material mat = rend.material;

        //Based on the height of the bar 
	    Color emissionColor = (mat.color * transform.localScale.y);
	
        //The color is shufled through the r values
        emissionColor.r = emissionColor.r + (colorOffset * Time.deltaTime);

	    mat.SetColor("_EmissionColor", emissionColor);
    }
}
