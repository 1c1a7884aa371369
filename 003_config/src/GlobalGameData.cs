/*
 * Keeps game-wide tuning values as public fields on one shared instance, Inst, so other code reads
 * them directly. Init fills the fields by fetching rows from TableConfigs by string id and copying
 * each row's value, dividing many by 1000 or 100 to turn stored integers into fractional floats.
 * It reads three more ints through Decoder.getIntUid and rebuilds ForbiddenWords from the rows of
 * the ForbiddenWordConfig table. Until Init runs, each field holds its declared initializer: 0,
 * null, an empty list or the small defaults written beside it.
 */
using System.Collections.Generic;
using config;
using config.vision;
using config.common;

namespace Cool
{
	public class GlobalGameData
	{
        /// <summary>
        /// Vision table rows kept as whole objects; Init assigns GrassConfig and BushConfig, and
        /// each stays null until then.
        /// </summary>
        public VisionConfig GrassConfig = null;
        public VisionConfig BushConfig = null;
        public VisionConfig FogConfig = null;
        //瞄准长按时间
        public float ShootMinPressTime = 0;
        //最小瞄准距离
        public float ShootMinDistance = 0;
        //瞄准方向最大偏移距离
        public float ShootMaxDistance = 0;
        //瞄准方向左右判定阀值
        public float ShootDistanceThreshold = 0;
        //主角闲置半径
        public float ShootIdleStateRadius = 0;
        //瞄准方向最大偏移角度
        public float ShootAngleOffsetMax = 0;
        //瞄准方向恢复初始角度所需时间
        public float ShootAngleRestoreTime = 0;
        //目标搜索长度
        public float SkillSearchLengthNormal = 0;
        //目标搜索角度
        public float SkillSearchAngleNormal = 0;
        //目标搜索长度（主角被击中后）
        public float SkillSearchLengthAfterTouch = 0;
        //目标搜索角度（主角被击中后）
        public float SkillSearchAngleAfterTouch = 0;
        //主角被击中后保持目标搜索持续时间
        public float SkillSearchRangeDuration = 0;
        //有目标瞄准技能持续时间
        public float SkillRangeDuration = 0;
        //瞄准方向偏移角度的有效时间
        public float ShootAngleOffsetValidTime = 0;
        //主角被击中后瞄准方向偏移角度快速恢复时间
        public float ShootAngleFastRestoreTime = 0;
        //主角被击中后瞄准方向偏移角度快速恢复监控距离
        public float ShootFastRestoreDistance = 0;
        //主角被击中后瞄准方向偏移角度被恢复速度
        public float ShootAngleFastRestoreSpeed = 0;
        //玩家非控制恢复初始方向速度
        public float ShootAngleRestoreSpeed = 0;
        //主角被击中后会面恢复判断角度
        public int ShootFastRestoreTouchAngle = 0;
        //主角被击中后会面恢复判断角度生效时间
        public float ShootFastRestoreAreaDuringTime = 0;
        //多重射击随机区域间隔时间
        public float BurstShootTimeStep = 0;
        //多重射击随机区域半径
        public float BurstShootAngle = 0;
        //草丛遮挡状态的配置(可以被非root父亲的其他玩家看到)
        public int OtherClientPlayerOcclusionState = 0;
        //草丛遮挡状态的配置（可以被非root父亲的本机玩家看到）
        public int LocalPlayerOcclusionState = 0;
        //迷雾遮挡状态配置
        public int FogStateConfig = 0;
        /// <summary>
        /// The declared defaults here (60, 3, 3 and 3) apply only before Init, which overwrites all
        /// four with unscaled table values.
        /// </summary>
        public int MaxWaitFightReadySecond = 60;
        //--备战界面倒计时显示时间
        public int FightCountdownSecond=3;        
        public int DelayShowFightResultSecond = 3;
        //--[对战开始系统提示延迟显示时间]
        public int ShowGameStartPromptSecond=3;
        /// <summary>
        /// Init reads this as a raw integer with no scaling, unlike most of the float settings.
        /// </summary>
        public int inventoryCapacity = 0;//内存取最大容量
        //低血量播放Beep
        public float lowHealthAudioPlayPercent = 0;
        //触发掉落地图范围
        public float touchFollowDistancePercent = 0;
        //迷雾大大范围
        public float BlackFogRange = 0;
        //主角Range障碍物的大小 半径
        public float RangeObstacleRange = 0;
        /// <summary>
        /// Starts at 2, but Init replaces it with the table value divided by 1000, so a stored 2000
        /// gives the same 2.
        /// </summary>
        public float CloseMapItemWndDist = 2f;
        //从容器取出物品后关闭物品浮窗距离
        public float DropItemFromContainerDist = 2f;
        //拾取物品与自身朝向的最大角度(跟地图物品浮窗关闭距离有关，设置改值要特别注意！应该关闭地图物品浮窗之前做拾取判断)
        public int PickUpItemAngle = 60;
        //拾取物品与自身朝向的最大距离(跟地图物品浮窗关闭距离有关，设置改值要特别注意！应该关闭地图物品浮窗之前做拾取判断)
        public float PickUpItemDist = 0.5f;
        //容器拾取物品靠近半径（小于这个距离才能把物品取出）
        public float ContainerPickRange = 0;
        //物品拾取靠近半径（小于这个距离才能把物品拾取）
        public float ItemPickRange = 0;
        //切换姿态状态的过渡时间
        public float ChangePostureStateTempTime = 0;
        //敏感字
        public List<string> ForbiddenWords = new List<string>();
		public GlobalGameData()
		{
		}
		/// <summary>
		/// The single shared instance, built when the class is first used; its fields stay at their
		/// defaults until Inst.Init is called.
		/// </summary>
		public static GlobalGameData Inst = new GlobalGameData();
        /// <summary>
        /// Reads every setting in one pass. Repeated calls overwrite the same fields and rebuild
        /// ForbiddenWords rather than appending to it.
        /// </summary>
        public void Init()
        {
            // getConfById looks up a typed row by its string id, and the row object is stored as
            // it is.
            GrassConfig = TableConfigs.getConfById<VisionConfig>("VIS00001");
            BushConfig = TableConfigs.getConfById<VisionConfig>("VIS00002");
            // These first settings copy the stored value unchanged; most later ones divide it.
            ShootMinPressTime = TableConfigs.getConfById<CommonInfoConfig>("CCI00001").value;
            ShootMinDistance = TableConfigs.getConfById<CommonInfoConfig>("CCI00002").value;
            ShootDistanceThreshold = TableConfigs.getConfById<CommonInfoConfig>("CCI00003").value;
            // Dividing by 100.0f forces float division, so a stored 150 becomes 1.5 rather than
            // the integer 1.
            ShootIdleStateRadius = TableConfigs.getConfById<CommonInfoConfig>("CCI00004").value/100.0f;
            ShootMaxDistance = TableConfigs.getConfById<CommonInfoConfig>("CCI00005").value;
            // Divided by 1000, so a stored 500 becomes 0.5. Most of the angle, length and time
            // settings below use this scale.
            ShootAngleOffsetMax = TableConfigs.getConfById<CommonInfoConfig>("CCI00006").value/1000.0f;
            ShootAngleRestoreTime = TableConfigs.getConfById<CommonInfoConfig>("CCI00007").value/1000.0f;
            SkillSearchLengthNormal = TableConfigs.getConfById<CommonInfoConfig>("CCI00008").value/1000.0f;
            SkillSearchAngleNormal = TableConfigs.getConfById<CommonInfoConfig>("CCI00009").value/1000.0f;
            SkillSearchLengthAfterTouch = TableConfigs.getConfById<CommonInfoConfig>("CCI00010").value/1000.0f;
            SkillSearchAngleAfterTouch = TableConfigs.getConfById<CommonInfoConfig>("CCI00011").value/1000.0f;
            SkillSearchRangeDuration = TableConfigs.getConfById<CommonInfoConfig>("CCI00012").value/1000.0f;
            SkillRangeDuration = TableConfigs.getConfById<CommonInfoConfig>("CCI00013").value/1000.0f;
            ShootAngleOffsetValidTime = TableConfigs.getConfById<CommonInfoConfig>("CCI00014").value/1000.0f;
            ShootAngleFastRestoreTime= TableConfigs.getConfById<CommonInfoConfig>("CCI00015").value/1000.0f;
            // Unlike its neighbours, this distance is copied without scaling.
            ShootFastRestoreDistance = TableConfigs.getConfById<CommonInfoConfig>("CCI00016").value;
            ShootAngleFastRestoreSpeed = TableConfigs.getConfById<CommonInfoConfig>("CCI00017").value/1000.0f;
            ShootAngleRestoreSpeed = TableConfigs.getConfById<CommonInfoConfig>("CCI00018").value/1000.0f;
            // Stored into an int field, so the value is taken whole.
            ShootFastRestoreTouchAngle = TableConfigs.getConfById<CommonInfoConfig>("CCI00019").value;
            ShootFastRestoreAreaDuringTime = TableConfigs.getConfById<CommonInfoConfig>("CCI00020").value/1000.0f;
            inventoryCapacity = TableConfigs.getConfById<CommonInfoConfig>("CCI00021").value;
            BurstShootTimeStep = TableConfigs.getConfById<CommonInfoConfig>("CCI00022").value/1000.0f;
            BurstShootAngle = TableConfigs.getConfById<CommonInfoConfig>("CCI00023").value/1000.0f;
            // Percent-style settings are divided by 100, so a stored 30 becomes 0.3.
            lowHealthAudioPlayPercent = TableConfigs.getConfById<CommonInfoConfig>("CCI00024").value/100.0f;
            touchFollowDistancePercent = TableConfigs.getConfById<CommonInfoConfig>("CCI00025").value/100.0f;
            // These three ints come from Decoder.getIntUid applied to an id string, not from a
            // CommonInfoConfig row's value.
            OtherClientPlayerOcclusionState = Decoder.getIntUid("BST00006");
            LocalPlayerOcclusionState = Decoder.getIntUid("BST00007");
            FogStateConfig = Decoder.getIntUid("BST00005");
            BlackFogRange = TableConfigs.getConfById<CommonInfoConfig>("CCI00026").value/1000.0f;
            RangeObstacleRange= TableConfigs.getConfById<CommonInfoConfig>("CCI00027").value/1000.0f;
            ContainerPickRange= TableConfigs.getConfById<CommonInfoConfig>("CCI00028").value/1000.0f;
            ItemPickRange= TableConfigs.getConfById<CommonInfoConfig>("CCI00029").value/1000.0f;
            ChangePostureStateTempTime = TableConfigs.getConfById<CommonInfoConfig>("CCI00030").value / 1000.0f;
            CloseMapItemWndDist = TableConfigs.getConfById<CommonInfoConfig>("CCI00031").value / 1000.0f;
            DropItemFromContainerDist = TableConfigs.getConfById<CommonInfoConfig>("CCI00032").value / 1000.0f;
            // Kept as a raw integer, while the paired distance on the next line is divided by
            // 1000.
            PickUpItemAngle = TableConfigs.getConfById<CommonInfoConfig>("CCI00033").value;
            PickUpItemDist = TableConfigs.getConfById<CommonInfoConfig>("CCI00034").value/1000.0f;

            // These four integer settings are copied unscaled and replace the defaults set at
            // declaration.
            FightCountdownSecond = TableConfigs.getConfById<CommonInfoConfig>("CCI00035").value;	
            MaxWaitFightReadySecond = TableConfigs.getConfById<CommonInfoConfig>("CCI00036").value;	
            DelayShowFightResultSecond = TableConfigs.getConfById<CommonInfoConfig>("CCI00037").value;	
            ShowGameStartPromptSecond = TableConfigs.getConfById<CommonInfoConfig>("CCI00038").value;	

            // Rebuilds the word list from all rows of the ForbiddenWordConfig table.
            var forbiddenWordConfigs = TableConfigs.getTableConf<ForbiddenWordConfig>();
            // Clearing first keeps a second Init call from adding every word twice.
            ForbiddenWords.Clear();
            foreach (var kvp in forbiddenWordConfigs)
            {
                // The as cast yields null for a row of another type. Such rows are skipped,
                // together with rows whose word list is null.
                ForbiddenWordConfig forbiddenWordConfig = kvp.Value as ForbiddenWordConfig;
                if (forbiddenWordConfig == null
                    || forbiddenWordConfig.word == null)
                    continue;

                for (int i=0;i< forbiddenWordConfig.word.Count;i++)
                {
                    // Null or empty strings are dropped; duplicates within or across rows are
                    // kept.
                    if (string.IsNullOrEmpty(forbiddenWordConfig.word[i]))
                        continue;
                    ForbiddenWords.Add(forbiddenWordConfig.word[i]);
                }
            }
           
        }

    }
}
