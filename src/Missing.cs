/*
 * Runs a missing-symbol puzzle. When the day cycle's hour crosses 0.625 or 0.825, nightShow
 * flashes the sprites in order every 0.5 s but skips indices 5, 8 and 10. By day the player must
 * tap those keys in that order. Three correct taps win; a wrong tap, or any night frame, resets
 * progress.
 */
using UnityEngine;


    public class Missing : MonoBehaviour
    {

        public float prog { get { return (float) correct/3; }}
        public static Missing instance;
        public Renderer nightShow;

        private int showIndex = -1;
        private float nextShow = -1;
        private const float showHour = 0.625f;
        private const float showHour2 = 0.825f;
        private float lastHour;
        public Texture2D[] sprites;

        public Color baseColor;

        public MissingTecla[] teclas;

        private int correct;

        public GameObject[] resl;
        private bool won;


        public Renderer[] symbols;

        public GameObject baseDia;
        public GameObject baseNoche;

        public void Start()
        {
            instance = this;
        }

        public void Update()
        {
            for (int i = 0; i < resl.Length; i++)
            {
                // This runs before the won check, so the indicators stay lit after the win.
                resl[i].SetActive(i < correct || won);
            }
            // Each frame fades the shown sprite toward transparent; a new frame restores opaque
            // white.
            nightShow.material.color = Color.Lerp(nightShow.material.color, new Color(1, 1, 1, 0), Time.deltaTime* 2);
            if (won)
                return;
            baseDia.SetActive(Cycle.instance.isDay || won);
            baseNoche.SetActive(!Cycle.instance.isDay && !won);
            if (!Cycle.instance.isDay)
                correct = 0;


            // Comparing with the last frame's hour fires each show once, when the hour crosses the
            // mark.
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
            if (nextShow >= 0)
            {
                nextShow -= Time.deltaTime;
                if (nextShow < 0)
                {
                    nightShow.material.color = Color.white;
                    nightShow.material.mainTexture = sprites[showIndex];
                    // Skips sequence indices: after showing 4, the index moves to 5, which is in
                    // the sequence, and then to 6.
                    do
                    {
                        showIndex++;
                    }
                    while (Sequence()[0] == showIndex || Sequence()[1] == showIndex || Sequence()[2] == showIndex);
                    nextShow = showIndex == sprites.Length ? -1 : .5f;

                }
            }
            lastHour = Cycle.instance.hour;
        }

        private int[] Sequence()
        {
            return new int[] { 5,8,10 };
        }
        public void Ticked(int _index)
        {
            if (Cycle.instance.isDay && !won)
            {

                teclas[_index].Glow(baseColor);
                // A wrong key resets to zero without counting itself, so after one correct tap,
                // tapping 5 again leaves correct at 0.
                if (Sequence()[correct] == _index)
                {
                    correct++;

                    if (correct == Sequence().Length)
                    {
                        won = true;
                    }

                }
                else
                {
                    correct = 0;
                }
            }


        }
    }
