/*
 * Drives one pooled health-bar widget: Init takes an HPBar instance from PoolManager, caches its
 * bar, pip, name and text components and hides every pip, and DeInit hands the instance back to
 * the pool. Set resizes the bar image to a share of an 84-unit width and tints it. SetArmor and
 * SetImmune turn a stat into a count of lit pips. The pip setters do nothing before Init and
 * remember the last count, so they toggle objects only when that count changes.
 */
using UnityEngine;
using UnityEngine.UI;
using config.actor;

namespace Cool
{
    public class UIHPBar
    {
        public GameObject mObject;
        public Image barImage;
        public Text nameText;
        public Text HpInfo;

        bool mInited = false;

        public RectTransform rectTransform
        {
            // Looks the component up on every access, so it always reflects the object currently
            // held in mObject.
            get { return mObject.GetComponent<RectTransform>(); }
        }

        public bool Inited
        {
            get { return mInited; }
        }

        float totalWidth;

        /// <summary>
        /// Pip images bound in Init from children named immune0 to immune2; the array length caps
        /// how many pips SetImmune can light.
        /// </summary>
        public Image[] immune = new Image[3];
        /// <summary>
        /// Pip images bound in Init from children named armor0 to armor9; SetArmor caps its count
        /// at this length.
        /// </summary>
        public Image[] armor = new Image[10];

        /// <summary>
        /// Last pip counts applied; -1 means nothing has been applied yet, so the first call with
        /// non-negative input refreshes the pips.
        /// </summary>
        public int mCurImmuneValue = -1;
        public int mCurArmorValue = -1;

        public void Init()
        {
            // Init must run before Set, SetName and the pip setters, because they read the
            // components bound here.
            mObject = PoolManager.Instance().GetResObj("BattleUI", "HPBar", PoolManager.eRES_TYPE.RES_UI) as GameObject;
            Transform bar = mObject.transform.Find("Bar");

            // These assignments replace the field initializers, so after Init the colors used by
            // Set come from here.
            greenColor.r = 0.482f;
            greenColor.g = 0.823f;
            greenColor.b = 0.333f;
            greenColor.a = 1.0f;

            redColor.r = 0.905f;
            redColor.g = 0.337f;
            redColor.b = 0.239f;
            redColor.a = 1.0f;

            barImage = bar.gameObject.GetComponent<Image>();

            for (int i = 0; i < immune.Length; ++i)
            {
                Transform immune_0 = mObject.transform.Find(string.Format("immune{0}", i));
                immune[i] = immune_0.gameObject.GetComponent<Image>();
            }

            for (int i = 0; i < armor.Length; ++i)
            {
                Transform armor_0 = mObject.transform.Find(string.Format("armor{0}", i));
                armor[i] = armor_0.gameObject.GetComponent<Image>();
            }

            Transform hpInfo = mObject.transform.Find("Text");
            HpInfo = hpInfo.gameObject.GetComponent<Text>();

            Transform nameTr = mObject.transform.Find("Name");
            nameText = nameTr.gameObject.GetComponent<Text>();

            mInited = true;
            // Full bar width in sizeDelta units; Set scales this by the health fraction.
            totalWidth = 84;

            // Pips start hidden until SetArmor or SetImmune lights them; the null checks skip
            // slots whose child had no Image component.
            for (int i = 0; i < immune.Length; ++i)
            {
                if (immune[i] == null)
                    continue;

                immune[i].gameObject.SetActive(false);
            }

            for (int i = 0; i < armor.Length; ++i)
            {
                if (armor[i] == null)
                    continue;

                armor[i].gameObject.SetActive(false);
            }
        }

        public void DeInit()
        {
            // Returns the object to the pool under the same keys Init used, and clears the flag so
            // the pip setters stop acting.
            PoolManager.Instance().PushBack("BattleUI", "HPBar", PoolManager.eRES_TYPE.RES_UI, mObject);
            mInited = false;
        }

        public Color greenColor = Color.green;
        public Color redColor = Color.red;
        public void Set(float crt, float max)
        {
            Vector2 barSize = barImage.rectTransform.sizeDelta;
            // A zero max gives 0 instead of dividing by zero, and the clamp keeps the ratio within
            // 0..1. Example: 30 of 100 gives 0.3, a 25.2-wide red bar; 60 of 100 gives a 50.4-wide
            // green bar.
            float percent = max == 0 ? 0 : Mathf.Clamp01(crt / max);

            // Exactly half health counts as green.
            Color c = (percent < 0.5f) ? redColor : greenColor;

            barSize.x = totalWidth * percent;
            barImage.rectTransform.sizeDelta = barSize;
            barImage.color = c;
        }

        public void SetName(string name)
        {
            // Unity's implicit null test on the component; the call does nothing when the Name
            // child had no Text.
            if (nameText)
            {
                nameText.text = name;
            }
        }

        public void SetArmor(float armorValue)
        {
            if (!mInited)
                return;

            // Rounds to the nearest ten: 34 gives 3 pips and 35 gives 4, and values from 95 up are
            // capped to 10 just below.
            int value = (int)(armorValue / 10.0f + 0.5f);

            if (value > armor.Length)
                value = armor.Length;

            // Touches GameObjects only when the rounded count changes: the first loop lights pips
            // 0..count-1 and the second hides the rest, skipping missing images.
            if (mCurArmorValue != value)
            {
                mCurArmorValue = value;

                for (int i = 0; i < mCurArmorValue; ++i)
                {
                    if (armor[i] == null) continue; armor[i].gameObject.SetActive(true);
                }

                for (int i = mCurArmorValue; i < armor.Length; ++i)
                {
                    if (armor[i] == null) continue; armor[i].gameObject.SetActive(false);
                }
            }
        }

        public void SetImmune(float immuneValue)
        {
            if (!mInited)
                return;

            // Takes the magnitude and rounds in steps of 0.05: 0.12 gives 2.4 + 0.5, truncated to
            // 2, while 0.13 gives 3; larger values are capped at three just below.
            int value = (int)(Mathf.Abs(immuneValue) / 0.05f + 0.5f);

            if (value > immune.Length)
                value = immune.Length;

            if (mCurImmuneValue != value)
            {
                mCurImmuneValue = value;

                for (int i = 0; i < mCurImmuneValue; ++i)
                {
                    if (immune[i] == null) continue; immune[i].gameObject.SetActive(true);
                }

                for (int i = mCurImmuneValue; i < immune.Length; ++i)
                {
                    if (immune[i] == null) continue; immune[i].gameObject.SetActive(false);
                }
            }
        }
    }
}
