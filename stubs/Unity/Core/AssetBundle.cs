// Stand-in for Unity's UnityEngine.AssetBundle: placeholder until the bundle loading path is filled.
namespace UnityEngine
{
    public class AssetBundle : Object
    {
    }

    public class WWW
    {
    }
}
