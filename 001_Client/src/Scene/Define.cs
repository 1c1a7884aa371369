using UnityEngine;
using Cool;

public static class Define
{
    /// <summary>
    /// 场景对象类型
    /// </summary>
    public enum ObjType
    {
        LowWall = 0,

        Player = 1,

        /// <summary>
        /// BLOCK is an alias of LowWall with the same value 0, so a switch cannot give them
        /// separate cases and printing the value may show either name.
        /// </summary>
        BLOCK = LowWall,
    }

    /// <summary>
    /// 场景内的物件环境类型
    /// </summary>
    public enum EnvType
    {
        Default,
        /// <summary>
        /// 草丛，人站在上面会隐身
        /// </summary>
        Grass,
        /// <summary>
        /// 灌木，人在里面会被隐身，可将里面的角色探测出来
        /// </summary>
        Bush,
        /// <summary>
        /// 地/墙，人不允许靠近，会被阻挡
        /// </summary>
        BlockEnv,
        /// <summary>
        /// 房子
        /// </summary>
        Room
    }

    /// <summary>
    /// Layer names for raycasts. Each string must equal a layer name defined in the project
    /// exactly, or a lookup by that name finds no layer.
    /// </summary>
    public static class Layers
    {
        //编辑器下，射线相关
        public const string Grass = "Grass";//草丛（可隐身）
        public const string Bush = "Bush";//灌木（谨慎入内）
        public const string Player = "Player";//人（人对角色射线）
        public const string BlockEnv = "BlockEnv";//普通阻挡
        public const string RoomCell = "RoomCell";//房间阻挡
    }

    public static class BuffStateConst
    {
        public const string InGrass = "BST00001";
        public const string InBush = "BST00002";
        public const string InRoom = "BST00003";
    }
}
