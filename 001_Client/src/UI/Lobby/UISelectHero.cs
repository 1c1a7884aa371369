/*
 * Lobby screen for picking a hero and starting or cancelling matchmaking. OnShow fills a scroll
 * list with pooled items built from the player config table, then selects the first item and shows
 * its details and talent. OnHide returns the items to the pool and leaves matching mode. Clicking
 * an item recovers its list index from the item's name and moves the selection. The enter button
 * sends a match request for the selected hero and sets bIsMatch, which hides the hero list and
 * lets Breath count the seconds spent matching. A check panel asks about reconnection and then
 * either sends a reconnection request or drops matching.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

using Cool.Share.Protocol;
using Cool.Share.Define;
using config;

namespace Cool
{
    public class UISelectHero : UIBase
    {
        /// <summary>
        /// 英雄展示编号
        /// 0 - 最左边英雄编号
        /// 依次类推下去
        /// </summary>
        int mSelectHeroIndex = -1;
        /// <summary>
        /// Holds the parts of one pooled hero item plus the config it shows. Its position in
        /// mHeroContents is the index used by selection, and that index is also encoded in the
        /// item's name.
        /// </summary>
        public class HeroContent
        {
            public GameObject root;
            public Text heroName;
            public Image selectBg;
            public Image unSelectBg;
            public Image talentIcon;
            public Image heroIcon;
            public Image lockIcon;
            public config.player.PlayerConfig config;
        }
        /// <summary>
        /// _AddHero fills this list in OnShow and OnHide empties it. Each entry's index matches the
        /// number in its item's name.
        /// </summary>
        List<HeroContent> mHeroContents = new List<HeroContent>();

        // UI
        Image mTalentIcon;
        Text mTalentName;
        Text mTalentCD;
        Text mTalentDesc;

        Text mOccupyDesc;
        Image mHeroIcon;
        Text mHeroName;

        GameObject mBtnEnterGame;
        Text mMatchText;
        Image mBtnEnterGameImage;
        GameObject mMatchImage;

        /// <summary>
        /// Content transform of the Heros scroll view; hero items are parented here.
        /// </summary>
        RectTransform mHeroItem;

        const string CHeroPrefab = "SingleHero";
        const string CHeroResType = "BattleUI";

        /// <summary>
        /// These are child names looked up inside each hero prefab instance. HeroKeyWord and
        /// Splitter also build and parse item names such as hero_3.
        /// </summary>
        readonly string SelectBGNameKeyWord = "Select";
        readonly string UnSelectBGNameKeyWord = "UnSelect";
        readonly string HeroIconKeyWord= "icon";
        readonly string TalentIconKeyWord = "talent";
        readonly string LockKeyWord = "lock";
        readonly char Splitter = '_';
        readonly string HeroKeyWord = "hero";

        /// <summary>
        /// OnInit replaces unSelectedColor with an opaque gray. That gray tints every hero icon
        /// except the selected one.
        /// </summary>
        Color unSelectedColor = Color.green;
        Color normalColor = Color.white;

        Image mCheck;

        Button mCloseMatchBtn;

        /// <summary>
        /// Setting the value it already holds returns at once, so the UI switch runs only on a real
        /// change. Turning matching on resets the elapsed time that Breath shows, hides the hero
        /// list and shows the cancel button.
        /// </summary>
        public bool bIsMatch
        {
            get
            {
                return this._bIsMatching;
            }
            set
            {
                if (this._bIsMatching == value)
                    return;
                this._bIsMatching = value;
                if (this._bIsMatching)
                {
                    this.mBtnEnterGameImage.enabled = false;
                    this.mMatchImage.SetActive(true);
                    this.Heros.SetActive(false);
                    this._matchTime = 0;
                    this._nextTime = 0.0f;
                    this.mMatchText.text = "正在匹配中...";
                    this.mCloseMatchBtn.gameObject.SetActive(true);
                }
                else
                {
                    this.mBtnEnterGameImage.enabled = true;
                    this.mMatchImage.SetActive(false);
                    this.Heros.SetActive(true);
                    this.mMatchText.text = "开始匹配";
                    this.mCloseMatchBtn.gameObject.SetActive(false);
                }
            }
        }

        public override void OnInit()
        {
            base.OnInit();

            // button
            mBtnEnterGame = go.transform.Find("btnEnterGame").gameObject;

            GameObject TalentIcon = go.transform.Find("Talent/TalentIcon").gameObject;
            GameObject TalentName = go.transform.Find("Talent/TalentName").gameObject;
            GameObject TalentCD = go.transform.Find("Talent/TalentCD").gameObject;
            GameObject TalentDesc = go.transform.Find("Talent/TalentDesc").gameObject;

            GameObject Heros = go.transform.Find("Heros").gameObject;

            GameObject OccupyDesc = go.transform.Find("HeroDetail/occupy").gameObject;
            GameObject HeroIcon = go.transform.Find("HeroDetail/bigIcon").gameObject;
            GameObject HeroName = go.transform.Find("HeroDetail/Name").gameObject;

            mOccupyDesc = OccupyDesc.GetComponent<Text>();
            mHeroIcon = HeroIcon.GetComponent<Image>();
            mHeroName = HeroName.GetComponent<Text>();
            mTalentIcon = TalentIcon.GetComponent<Image>();
            mTalentName = TalentName.GetComponent<Text>();
            mTalentCD = TalentCD.GetComponent<Text>();
            mTalentDesc = TalentDesc.GetComponent<Text>();

            // Hero items are added under the scroll view's content, not under Heros itself.
            mHeroItem = Heros.GetComponent<ScrollRect>().content;

            this.mMatchText = UIBase.FindChild<Text>(this.mBtnEnterGame, "Text");
            this.mMatchImage = this.mBtnEnterGame.transform.Find("MatchImage").gameObject;
            this.mBtnEnterGameImage = this.mBtnEnterGame.GetComponent<Image>();
            this.mCloseMatchBtn = UIBase.FindChild<Button>(this.mBtnEnterGame, "Close");

            EventTriggerListener.Get(this.mBtnEnterGame).onClick = OnClickEnterGame;
            EventTriggerListener.Get(this.mCloseMatchBtn.gameObject).onClick = OnClickClose;

            // 0x69 is 105, so each channel is 105/255 ≈ 0.41, giving an opaque dark gray.
            unSelectedColor.r = 0x69 / (float)255;
            unSelectedColor.g = 0x69 / (float)255;
            unSelectedColor.b = 0x69 / (float)255;
            unSelectedColor.a = 1.0f;

            mCheck = FindChild<Image>("Check");
            Button yesBtn = UIBase.FindChild<Button>(mCheck.gameObject, "yes");
            Button noBtn = UIBase.FindChild<Button>(mCheck.gameObject, "no");
            EventTriggerListener.Get(yesBtn.gameObject).onClick = OnReconnectionYes;
            EventTriggerListener.Get(noBtn.gameObject).onClick = OnReconnectionNo;
            // The reconnection check starts hidden until ShowReconnectionInquiry opens it.
            mCheck.gameObject.SetActive(false);

            this.mCloseMatchBtn.gameObject.SetActive(false);

            // The options are the MatchType names in enum order, so OnMatchTypeValueChanged can
            // parse the chosen text back into the value. The dropdown itself is hidden, so
            // matchType keeps its field default until a value change arrives.
            this.MatchTypeSelect = this.FindChild<Dropdown>("MatchType");
            Type type = typeof(MatchType);
            List<string> options = new List<string>();
            foreach (int value in Enum.GetValues(type))
            {
                string name = Enum.GetName(type, value);
                options.Add(name);
            }
            this.MatchTypeSelect.ClearOptions();
            this.MatchTypeSelect.AddOptions(options);
            this.MatchTypeSelect.onValueChanged.AddListener(OnMatchTypeValueChanged);
            this.MatchTypeSelect.RefreshShownValue();
            this.MatchTypeSelect.gameObject.SetActive(false);

            this.UserHeadBtn = FindChild<Button>("UserHead");
            this.ShopBtn = FindChild<Button>("Shop");
            this.RankBtn = FindChild<Button>("Rank");
            EventTriggerListener.Get(UserHeadBtn.gameObject).onClick = OnClickUserHeadBtn;
            EventTriggerListener.Get(ShopBtn.gameObject).onClick = OnClickShopBtn;
            EventTriggerListener.Get(RankBtn.gameObject).onClick = OnClickRankBtn;
            // This sets the Heros field, which the bIsMatch setter, OnShow and OnHide toggle. The
            // local Heros above only serves the ScrollRect lookup.
            this.Heros = FindChild<RectTransform>("Heros").gameObject;

            this.bIsMatch = false;
        }
        public override void Breath(int nElapseMS)
        {
            base.Breath(nElapseMS);
            // Match time advances only while matching and while the reconnection check is not
            // shown.
            if (!this.mCheck.IsActive() && this.bIsMatch)
            {
                // Elapsed milliseconds build up as seconds. Subtracting one instead of zeroing
                // keeps the remainder: 1300 ms gives one tick and leaves 0.3. At most one second
                // is added per Breath.
                this._nextTime += nElapseMS / 1000.0f;
                if (this._nextTime >= 1.0f)
                {
                    ++this._matchTime;
                    // Minutes and seconds come from the whole-second count; for example, 75 shows
                    // 01:15.
                    this.mMatchText.text = string.Format("匹配中...{0:D2}:{1:D2}", this._matchTime / 60, this._matchTime % 60);
                    --this._nextTime;
                }
            }
        }

        void OnMatchTypeValueChanged(int index)
        {
            Type type = typeof(MatchType);
            // This works because the options were built with Enum.GetName. Enum.Parse throws if
            // the text is not a MatchType name.
            object val = Enum.Parse(type, MatchTypeSelect.options[index].text);
            this.matchType = (MatchType)val;
        }

        protected override void OnShow()
        {
            base.OnShow();
            this.Heros.SetActive(true);

            // 加载英雄
            Dictionary<int, config.IdConf> players = config.TableConfigs.getTableConf<config.player.PlayerConfig>();
            // Every config row is passed in, and _AddHero drops null rows and heroes that are not
            // open.
            foreach (KeyValuePair<int, config.IdConf> player in players)
            {
                config.player.PlayerConfig conf = player.Value as config.player.PlayerConfig;
                _AddHero(conf);
            }

            // 默认第一个英雄被选中
            _SetSelect(0, true);
            // Index 0 is the first open hero that was added. On an empty list, this call and the
            // _SetSelect above return on their bounds checks, and OnClickEnterGame checks bounds
            // again before using the index.
            _RefreshTalent(0);
            mSelectHeroIndex = 0;
            SetUserName();
        }

        protected override void OnHide()
        {
            base.OnHide();

            // 移除所有英雄内容
            mHeroItem.DetachChildren();


            // Items are detached from the scroll content first. They are then returned to the pool
            // under the same type and prefab names that _AddHero used to fetch them.
            for (int i = 0; i < mHeroContents.Count; ++i)
            {
                PoolManager.Instance().PushBack(CHeroResType, CHeroPrefab,
                    PoolManager.eRES_TYPE.RES_UI, mHeroContents[i].root);
            }
            // Clearing the list makes indexes start at 0 again on the next OnShow, which the item
            // names rely on.
            mHeroContents.Clear();

            //移除英雄展示框
            this.bIsMatch = false;
            // Leaves matching mode, closes the check panel and hides the list; OnShow turns the
            // list back on.
            this.mCheck.gameObject.SetActive(false);
            this.Heros.SetActive(false);
        }
        void _AddHero(config.player.PlayerConfig config)
        {
            // Closed heroes get no item at all.
            if (config == null || !config.isOpen)
                return;

            // Items come from the pool, so they may still carry listeners and names from an
            // earlier showing. Both are reset below.
            GameObject singleHeroGo = PoolManager.Instance().GetResObj(CHeroResType, CHeroPrefab,
                PoolManager.eRES_TYPE.RES_UI) as GameObject;

            // Passing false keeps the item's local layout values instead of its world position.
            singleHeroGo.transform.SetParent(mHeroItem.transform, false);

            Image[] images = singleHeroGo.GetComponentsInChildren<Image>();
            // The hero name Text is the first Text found in the item.
            Text text = singleHeroGo.GetComponentInChildren<Text>();

            HeroContent heroContent = new HeroContent();
            heroContent.heroName = text;
            heroContent.heroName.text = config.name;
            heroContent.root = singleHeroGo;
            heroContent.config = config;
            heroContent.heroIcon = singleHeroGo.transform.Find(HeroIconKeyWord).gameObject.GetComponent<Image>();
            heroContent.selectBg = singleHeroGo.transform.Find(SelectBGNameKeyWord).gameObject.GetComponent<Image>();
            heroContent.talentIcon = singleHeroGo.transform.Find(TalentIconKeyWord).gameObject.GetComponent<Image>();
            // 背景
            heroContent.unSelectBg = singleHeroGo.transform.Find(UnSelectBGNameKeyWord).gameObject.GetComponent<Image>();
            // 锁
            heroContent.lockIcon = singleHeroGo.transform.Find(LockKeyWord).gameObject.GetComponent<Image>();

            heroContent.selectBg.gameObject.SetActive(false);
            if (heroContent.config.isOpen)
            {
                heroContent.heroIcon.sprite = ResUtility.LoadHeroIcon(config.iconName);
            }
            else
            {
                heroContent.heroIcon.sprite = ResUtility.LoadHeroIcon("default");
            }
            _SetTalentIcon(heroContent.talentIcon, config.talent.icon);
            heroContent.lockIcon.gameObject.SetActive(!heroContent.config.isOpen);

            // The name encodes the index this item gets in mHeroContents, because Count is read
            // before Add. The click handler parses that index back out.
            singleHeroGo.name = string.Format("{0}_{1}", HeroKeyWord, mHeroContents.Count);
            mHeroContents.Add(heroContent);

            // A pooled button may still hold a handler from an earlier showing, so old listeners
            // are removed before this one is added.
            singleHeroGo.GetComponent<Button>().onClick.RemoveAllListeners();
            singleHeroGo.GetComponent<Button>().onClick.AddListener(delegate ()
            {
                // While matching, clicks are refused with a tip, so the hero cannot change after
                // the request is sent.
                if (this.bIsMatch)
                {
                    Helper.UIPrompt.SetTip("TSX00033");
                    return;
                }

                // A name like hero_2 splits into hero and 2; any other shape is ignored.
                string[] nameData = singleHeroGo.name.Split(this.Splitter);
                if (nameData.Length != 2) return;

                if (nameData[0].CompareTo(this.HeroKeyWord) != 0) return;

                int heroIndex = Convert.ToInt32(nameData[1]);
                if (!mHeroContents[heroIndex].config.isOpen)
                    return;

                // Clicking the already-selected hero again does nothing, which avoids a needless
                // refresh.
                if (mSelectHeroIndex == heroIndex)
                    return;

                // The old selection is cleared first. _SetSelect with true then updates the detail
                // panel and the icon tints.
                _SetSelect(mSelectHeroIndex, false);

                _SetSelect(heroIndex, true);
                mSelectHeroIndex = heroIndex;

                _RefreshTalent(heroIndex);
            });
        }

        void _SetTalentIcon(Image icon, string iconName)
        {
            icon.sprite = ResUtility.LoadSkillIcon(iconName);
        }

        /// <summary>
        /// 设置底部英雄是否被选择
        /// </summary>
        /// <param name="heroIndex"></param>
        /// <param name="bSelected"></param>
        void _SetSelect(int heroIndex, bool bSelected)
        {
            // Out-of-range indexes, including the initial -1, are ignored.
            if (heroIndex < 0 || heroIndex >= mHeroContents.Count)
                return;

            mHeroContents[heroIndex].selectBg.gameObject.SetActive(bSelected);
            mHeroContents[heroIndex].unSelectBg.gameObject.SetActive(!bSelected);

			//更新右侧英雄介绍

            if (bSelected)
            {
                // 设置左侧Icon
                string bigIconName = mHeroContents[heroIndex].config.iconName + "_big";
                // The detail panel loads the hero's icon name with _big appended; for example, an
                // iconName of x loads x_big.
                mHeroIcon.sprite = ResUtility.LoadHeroIcon(bigIconName);
                mHeroName.text = mHeroContents[heroIndex].config.name;
                mOccupyDesc.text = mHeroContents[heroIndex].config.nickName;

                // Only the selected hero's icon is white, and every other item gets the gray
                // unSelectedColor. Deselecting alone therefore never changes the tints.
                for (int i = 0; i < mHeroContents.Count; ++i)
                {
                    if (i != heroIndex)
                    {
                        mHeroContents[i].heroIcon.color = unSelectedColor;
                    }
                    else
                    {
                        mHeroContents[i].heroIcon.color = Color.white;
                    }
                }
            }

        }

        void _RefreshTalent(int heroIndex)
        {
            // Uses the same bounds rule as _SetSelect.
            if (heroIndex < 0 || heroIndex >= mHeroContents.Count)
                return;

            config.skill.SkillConfig talent = mHeroContents[heroIndex].config.talent;
            _SetTalentIcon(mTalentIcon, talent.icon);
            mTalentName.text = talent.name;
            // skillCD is read as milliseconds and shown as truncated whole seconds; for example,
            // 12500 gives CD: 12 秒.
            mTalentCD.text = string.Format("CD: {0} 秒", (int)(talent.skillCD / 1000.0f));
            mTalentDesc.text = talent.desc;
        }

        public void OnClickEnterGame(GameObject go)
        {
            // A second click while matching shows a tip instead of sending another request.
            if (this.bIsMatch)
            {
                Helper.UIPrompt.SetTip("TSX00032");
                return;
            }
            if (mSelectHeroIndex < 0 || mSelectHeroIndex >= mHeroContents.Count)
                return;

            // Stores the chosen hero's config uid on the player before the request is sent.
            Main.Inst.Player.SelectedHeroConfigID = mHeroContents[mSelectHeroIndex].config.getIntUid();
            // Matching mode starts locally, before the lobby answers.
            this.bIsMatch = true;
            C2L_MatchRequest matchRequest = new C2L_MatchRequest();
            matchRequest.mapID = (uint)config.Decoder.getIntUid("SCE00002");//地图1参数
            matchRequest.matchType = this.matchType;
            // The hero is sent as its config uid, and the match type is whatever the dropdown last
            // set.
            matchRequest.nPlayerTblId = (uint)mHeroContents[mSelectHeroIndex].config.getIntUid();
            Main.Inst.NetWork.SendToLobby(matchRequest);
            Debug.LogFormat("C2L_MatchRequest start to match :{0}", matchRequest.nPlayerTblId);
        }

        /// <summary>
        /// This only sends the cancel request; bIsMatch is not changed here.
        /// </summary>
        void OnClickClose(GameObject go)
        {
            // 发送取消匹配协议
            C2L_CancelMatch cancelRequest = new C2L_CancelMatch();
            Main.Inst.NetWork.SendToLobby(cancelRequest);
            Debug.LogFormat("C2L_CancelMatch cancel to match");
        }

        public void ShowReconnectionInquiry()
        {
            // Opens the check panel with the question background visible and the tip text hidden.
            // While the panel is active, Breath stops counting match time.
            mCheck.gameObject.SetActive(true);
            Image reconnectionHead = FindChild<Image>("checkBg");
            reconnectionHead.gameObject.SetActive(true);
            Text reconnectionTip = FindChild<Text>("checkTip");
            reconnectionTip.gameObject.SetActive(false);
        }

        /// <summary>
        /// Reverses the visibility of the background and the tip text, but leaves the check panel
        /// itself open.
        /// </summary>
        void HideReconnectionInquiry()
        {
            Image reconnectionHead = FindChild<Image>("checkBg");
            reconnectionHead.gameObject.SetActive(false);
            Text reconnectionTip = FindChild<Text>("checkTip");
            reconnectionTip.gameObject.SetActive(true);
        }

        void OnReconnectionYes(GameObject go)
        {
            // After the player answers yes, the panel switches to the tip text while the
            // reconnection request goes to the lobby.
            HideReconnectionInquiry();
            C2L_ReconnectionInquiry yesOrNoInquiry = new C2L_ReconnectionInquiry();
            Main.Inst.NetWork.SendToLobby(yesOrNoInquiry);
        }

        void OnReconnectionNo(GameObject go)
        {
            // Answering no closes the panel and leaves matching mode.
            this.mCheck.gameObject.SetActive(false);
            this.bIsMatch = false;
        }

        void SetUserName()
        {
            Text playerName = FindChild<Text>("UserName");
            // If the lookup yields null, the name is left unset.
            if (playerName != null)
            {
                playerName.text = Main.Inst.Player.Name;
            }
        }

        void OnClickUserHeadBtn(GameObject go)
        {
            // The head, shop and rank buttons all show the same tip and do nothing else.
            Helper.UIPrompt.SetTip("TSX00065");
        }
        void OnClickShopBtn(GameObject go)
        {
            Helper.UIPrompt.SetTip("TSX00065");
        }
        void OnClickRankBtn(GameObject go)
        {
            Helper.UIPrompt.SetTip("TSX00065");
        }

        GameObject Heros;// UI层真实英雄头像列表，开始匹配时隐藏
        bool _bIsMatching = false;// 是否正式匹配
        int _matchTime = 0;// 匹配时间
        float _nextTime = 0.0f;// 下次更新时间
        Dropdown MatchTypeSelect;//匹配类型
        /// <summary>
        /// Sent with each match request; only OnMatchTypeValueChanged changes it.
        /// </summary>
        MatchType matchType;
        Button UserHeadBtn;
        Button ShopBtn;
        Button RankBtn;
    }
}
