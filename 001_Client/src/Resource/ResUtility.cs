/*
 * Loads UI icon sprites for items, skills and heroes. Each loader passes a fixed category string
 * and the caller's icon path to PoolManager's atlas lookup, and the as-cast returns null when the
 * result is not a Sprite.
 */
using UnityEngine;

namespace Cool
{
public class ResUtility
{
	public static string UIItemIconPath="Item";
	public static string UISkillIconPath="Skill";
	public static string UIHeroIconPath = "Hero";
	
	public static Sprite LoadItemIcon(string iconPath)
	{
		return PoolManager.Instance().GetResObj (UIItemIconPath, iconPath, PoolManager.eRES_TYPE.RES_ATLAS) as Sprite;
	}
	
	public static Sprite LoadSkillIcon(string iconPath)
	{
		return PoolManager.Instance().GetResObj (UISkillIconPath, iconPath, PoolManager.eRES_TYPE.RES_ATLAS) as Sprite;
	}
	
	public static Sprite LoadHeroIcon(string iconPath)
	{
		return PoolManager.Instance().GetResObj (UIHeroIconPath, iconPath, PoolManager.eRES_TYPE.RES_ATLAS) as Sprite;
	}
}
}
