/*
 * Runs a remember-the-sequence puzzle. When the hour crosses 0.625 or 0.85, it glows the eight
 * keys of a fixed sequence 0.5 s apart, and by day the player must tap them in order to win. A
 * wrong tap or any night frame resets the step.
 */
using UnityEngine;

public class SimonDice : MonoBehaviour {

    private const float showHour = 0.625f;
    private const float showHour2 = 0.85f;

    public static SimonDice instance;
    public float prog { get { return won? 1: (float)step / Sequence().Length; } }
    public SimonTecla[] teclas;

    public Color baseColor;

    private int step;
    private bool won;
    private float lastHour;

    private float nextShow = -1;
    private int showIndex = -1;

	void Start () {
        instance = this;
	}

    void Update()
    {
        if (won)
        {
            // After winning, the keys are held white; SimonTecla stops fading once prog reaches 1.
            for (int i = 0; i < teclas.Length; i++)
            {
                teclas[i].graphic.material.color = Color.white;
            }
            return;
        }
        if (lastHour < showHour && Cycle.instance.hour >= showHour)
        {
            showIndex = 0;
            nextShow = 0;
        }
        if (lastHour < showHour2 && Cycle.instance.hour >= showHour2)
        {
            showIndex = 0;
            nextShow = 0;
        }
        if (!Cycle.instance.isDay)
            step = 0;


        if (nextShow >= 0)
        {
            nextShow -= Time.deltaTime;
            if (nextShow < 0)
            {
                // Flash order: showIndex 0 to 7 glows one key each, 8 glows every key as an end
                // marker, and then 9 exceeds the length and stops the show.
                if (showIndex == Sequence().Length)
                {
                    for (int i = 0; i < teclas.Length; i++)
                    {
                        teclas[i].Glow(baseColor);
                    }
                }
                else
                {
                    int index = Sequence()[showIndex];
                    teclas[index].Glow(baseColor);
                }
                showIndex++;
                nextShow = showIndex > Sequence().Length ? -1 : .5f;
            }
        }
        lastHour = Cycle.instance.hour;
    }

    private int[] Sequence()
    {
        return new int[] { 5, 1, 6, 2, 1, 7, 2, 4 };
    }
    public void Ticked(int _index)
    {
        if (Cycle.instance.isDay && !won)
        {
            teclas[_index].Glow(baseColor);
            // A wrong key resets the step without counting itself as a fresh first tap.
            if (Sequence()[step] == _index)
            {
                step++;
                if (step >= Sequence().Length)
                {
                    won = true;
                }
            }
            else
            {
                step = 0;
            }
        }


    }
}
