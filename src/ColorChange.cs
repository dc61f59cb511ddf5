using UnityEngine;

public class ColorChange : MonoBehaviour {

    float time;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        time += Time.deltaTime * 3;
        
        UISprite img = gameObject.GetComponent<UISprite>();
        // Sine of 3x time gives a pulse period of about 2.09 s. Negative halves clamp to
        // transparent.
        img.alpha = Mathf.Sin(time);
	}
}
