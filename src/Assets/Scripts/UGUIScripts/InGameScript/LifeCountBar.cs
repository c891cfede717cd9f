/*
 * Shows lives as a row of images: enabling the bar activates one image per allowed life and hides
 * the rest, then RefReshLifeBar marks every allowed slot as used and repaints the first lifeCount
 * slots as full.
 */
using UnityEngine;

namespace Assets.Scripts.UGUIScripts.InGameScript
{

    public class LifeCountBar : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake to the most recently awakened bar, so it can be reached statically.
        /// </summary>
        public static LifeCountBar Instence;
        public UnityEngine.UI.Image[] imageLife;

        public Sprite spriteLife;
        public Sprite spriteLifeUsed;

        void Awake()
        {
            Instence = this;
        }

        void OnEnable()
        {
            for(int i = 0; i < imageLife.Length; i++)
            {
                if (i < UnitySingleton<GameManager>.Instance.MaxLifeCount)
                {
                    imageLife[i].gameObject.SetActive(true);
                }
                else
                {
                    imageLife[i].gameObject.SetActive(false);
                }
            }
            RefReshLifeBar();
        }

        public void RefReshLifeBar()
        {
            // Needs imageLife to hold at least MaxLifeCount entries; example: MaxLifeCount 3 and
            // lifeCount 1 leave slot 0 full and slots 1 and 2 used.
            for (int i = 0; i < UnitySingleton<GameManager>.Instance.MaxLifeCount; i++)
            {
                imageLife[i].sprite = spriteLifeUsed;
            }
            for (int i = 0; i < UnitySingleton<GameManager>.Instance.lifeCount; i++)
            {
                imageLife[i].sprite = spriteLife;
            }
        }
    }
}
