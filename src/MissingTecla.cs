/*
 * A clickable key that reports its index to Missing and, when told to glow, fades its colour from
 * opaque to transparent over 0.5 s; Color.Lerp clamps after that.
 */
using UnityEngine;

public class MissingTecla : MonoBehaviour
{

    public int index;
    public Renderer graphic;

    const float maxGlowTime = .5f;

    Material material;
    Color lastColor;
    float glowTime = 0;

    void Start()
    {
        material = graphic.material;
    }
    void OnMouseUp()
    {
        Missing.instance.Ticked(index);
    }
    public void Glow(Color _color)
    {
        lastColor = _color;
        glowTime = maxGlowTime;
    }
    void Update()
    {
        glowTime -= Time.deltaTime;
        material.color = Color.Lerp(lastColor, new Color(lastColor.r, lastColor.g, lastColor.b, 0), 1 - glowTime / maxGlowTime);

    }
}
