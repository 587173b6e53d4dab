/*
 * A clickable key that reports its index to SimonDice and fades a glow from opaque to transparent
 * over 0.5 s, stopping once the puzzle is won so SimonDice's white stays.
 */
using UnityEngine;

public class SimonTecla : MonoBehaviour {

    public int index;
    public Renderer graphic;

    Material material;
    const float maxGlowTime = .5f;
    Color lastColor;
    float glowTime = 0;
	void Start () {
        material = graphic.material;
	}
    void OnMouseUp()
    {
        SimonDice.instance.Ticked(index);
    }

    public void Glow(Color _color)
    {
        lastColor = _color;
        glowTime = maxGlowTime;
    }
	void Update () { 
        if (SimonDice.instance.prog < 1)
        {
            glowTime -= Time.deltaTime;
            material.color = Color.Lerp(lastColor, new Color(lastColor.r, lastColor.g, lastColor.b, 0), 1 - glowTime / maxGlowTime);
        }
	}
}
