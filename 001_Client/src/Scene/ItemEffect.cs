using UnityEngine;
using Cool;

public enum ItemEffect
{
    /// <summary>
    /// Values are implicit from 0, so Fade is 1 and None is 2. Reordering changes them.
    /// </summary>
    Pulsing = 0,//明灭,用于碰撞后矮墙的指引状态
    Fade,//淡隐，用于角色靠近矮墙后矮墙的激活状态
    None,//常规矮墙表现
}
