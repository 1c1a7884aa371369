/*
 * Registers every configuration table type and loads each table's bytes by name. init first sets
 * up Loader with the engine, then registers 25 types with TableConfigs, then passes the prefix map
 * data to TableConfigs.init. load maps a file name to the matching generic Loader.load call, and
 * finishLoad completes the tables and empties the module data map. The registration list,
 * XCONF_FILE_NAMES and the branches of load cover the same 25 tables in the same order.
 */
using System.Collections.Generic;

namespace config
{
public class XConfDefinition 
{
    public static void init(EngineInterface pEngine, byte[] cPrefixMapData) 
    {
        // Loader is initialized before any type registration or table init in this method.
        Loader.init (pEngine);

        // A new table needs a registerType line here, an entry in XCONF_FILE_NAMES, a matching
        // change to XCONF_FILE_NUMBER and a branch in load; these four currently match one to one.
        TableConfigs.registerType<scene.Scene>();
        TableConfigs.registerType<scene.Map>();
        TableConfigs.registerType<effect.AnimationConfig>();
        TableConfigs.registerType<effect.AudioConfig>();
        TableConfigs.registerType<player.PlayerConfig>();
        TableConfigs.registerType<player.PlayerAnimStateConfig>();
        TableConfigs.registerType<skill.SkillConfig>();
        TableConfigs.registerType<item.ItemConfig>();
        TableConfigs.registerType<item.DressConfig>();
        TableConfigs.registerType<function.FunctionConfig>();
        TableConfigs.registerType<search.SearchConfig>();
        TableConfigs.registerType<buff.BuffConfig>();
        TableConfigs.registerType<buff.StateConfig>();
        TableConfigs.registerType<collision.CollisionConfig>();
        TableConfigs.registerType<collision.CollisionSetConfig>();
        TableConfigs.registerType<tip.CommonTip>();
        TableConfigs.registerType<itemSpawn.ItemSpawnConfig>();
        TableConfigs.registerType<itemSpawn.ItemSpawnPairConfig>();
        TableConfigs.registerType<camera.CameraConfig>();
        TableConfigs.registerType<safeArea.SafeAreaConfig>();
        TableConfigs.registerType<common.CommonInfoConfig>();
        TableConfigs.registerType<vision.VisionConfig>();
        TableConfigs.registerType<common.ServerNeedInfo>();
        TableConfigs.registerType<effect.ParticleConfig>();
        TableConfigs.registerType<common.ForbiddenWordConfig>();

        // Runs only after all 25 registrations above.
        TableConfigs.init(cPrefixMapData);
    }

    /// <summary>
    /// Equals the length of XCONF_FILE_NAMES, 25, but it is a separate value and is not derived
    /// from the array.
    /// </summary>
    public static int XCONF_FILE_NUMBER = 25;

    /// <summary>
    /// Each name is config_, the namespace, an underscore and the class name; for example,
    /// config_skill_SkillConfig stands for skill.SkillConfig. These are the strings load compares
    /// against.
    /// </summary>
    public static string[] XCONF_FILE_NAMES = {
        "config_scene_Scene",
        "config_scene_Map",
        "config_effect_AnimationConfig",
        "config_effect_AudioConfig",
        "config_player_PlayerConfig",
        "config_player_PlayerAnimStateConfig",
        "config_skill_SkillConfig",
        "config_item_ItemConfig",
        "config_item_DressConfig",
        "config_function_FunctionConfig",
        "config_search_SearchConfig",
        "config_buff_BuffConfig",
        "config_buff_StateConfig",
        "config_collision_CollisionConfig",
        "config_collision_CollisionSetConfig",
        "config_tip_CommonTip",
        "config_itemSpawn_ItemSpawnConfig",
        "config_itemSpawn_ItemSpawnPairConfig",
        "config_camera_CameraConfig",
        "config_safeArea_SafeAreaConfig",
        "config_common_CommonInfoConfig",
        "config_vision_VisionConfig",
        "config_common_ServerNeedInfo",
        "config_effect_ParticleConfig",
        "config_common_ForbiddenWordConfig",
    };

    public static void load(string classname, byte[] bytes) 
    {
        // Exact, case-sensitive string comparisons are tried in sequence; a name that matches no
        // branch is ignored without error.
        if (classname == "config_scene_Scene") {
            Loader.load<scene.Scene>(bytes);
        } else
        if (classname == "config_scene_Map") {
            Loader.load<scene.Map>(bytes);
        } else
        if (classname == "config_effect_AnimationConfig") {
            Loader.load<effect.AnimationConfig>(bytes);
        } else
        if (classname == "config_effect_AudioConfig") {
            Loader.load<effect.AudioConfig>(bytes);
        } else
        if (classname == "config_player_PlayerConfig") {
            Loader.load<player.PlayerConfig>(bytes);
        } else
        if (classname == "config_player_PlayerAnimStateConfig") {
            Loader.load<player.PlayerAnimStateConfig>(bytes);
        } else
        if (classname == "config_skill_SkillConfig") {
            Loader.load<skill.SkillConfig>(bytes);
        } else
        if (classname == "config_item_ItemConfig") {
            Loader.load<item.ItemConfig>(bytes);
        } else
        if (classname == "config_item_DressConfig") {
            Loader.load<item.DressConfig>(bytes);
        } else
        if (classname == "config_function_FunctionConfig") {
            Loader.load<function.FunctionConfig>(bytes);
        } else
        if (classname == "config_search_SearchConfig") {
            Loader.load<search.SearchConfig>(bytes);
        } else
        if (classname == "config_buff_BuffConfig") {
            Loader.load<buff.BuffConfig>(bytes);
        } else
        if (classname == "config_buff_StateConfig") {
            Loader.load<buff.StateConfig>(bytes);
        } else
        if (classname == "config_collision_CollisionConfig") {
            Loader.load<collision.CollisionConfig>(bytes);
        } else
        if (classname == "config_collision_CollisionSetConfig") {
            Loader.load<collision.CollisionSetConfig>(bytes);
        } else
        if (classname == "config_tip_CommonTip") {
            Loader.load<tip.CommonTip>(bytes);
        } else
        if (classname == "config_itemSpawn_ItemSpawnConfig") {
            Loader.load<itemSpawn.ItemSpawnConfig>(bytes);
        } else
        if (classname == "config_itemSpawn_ItemSpawnPairConfig") {
            Loader.load<itemSpawn.ItemSpawnPairConfig>(bytes);
        } else
        if (classname == "config_camera_CameraConfig") {
            Loader.load<camera.CameraConfig>(bytes);
        } else
        if (classname == "config_safeArea_SafeAreaConfig") {
            Loader.load<safeArea.SafeAreaConfig>(bytes);
        } else
        if (classname == "config_common_CommonInfoConfig") {
            Loader.load<common.CommonInfoConfig>(bytes);
        } else
        if (classname == "config_vision_VisionConfig") {
            Loader.load<vision.VisionConfig>(bytes);
        } else
        if (classname == "config_common_ServerNeedInfo") {
            Loader.load<common.ServerNeedInfo>(bytes);
        } else
        if (classname == "config_effect_ParticleConfig") {
            Loader.load<effect.ParticleConfig>(bytes);
        } else
        if (classname == "config_common_ForbiddenWordConfig") {
            Loader.load<common.ForbiddenWordConfig>(bytes);
        }
    }

    public static void finishLoad() 
    {
        // TableConfigs finishes its own loading before the module data map is emptied.
        TableConfigs.finishLoad ();
        foreach (KeyValuePair<string, EngineData> pair in _module_data)
        {
        }
        _module_data.Clear();
    }
    
    /// <summary>
    /// Static and shared by all callers; finishLoad empties it.
    /// </summary>
    static Dictionary<string, EngineData> _module_data = new Dictionary<string,EngineData>();
}
}
