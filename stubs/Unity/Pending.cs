using System;
namespace UnityEngine {  public class AssetBundle : Object {} public class WWW {} }
namespace UnityEngine.UI { public class Graphic : MonoBehaviour {} public class Text : Graphic {} public class Image : Graphic {} public class RawImage : Graphic {} public class Button : MonoBehaviour {} public class Toggle : MonoBehaviour {} public class InputField : MonoBehaviour {} public class Dropdown : MonoBehaviour {} public class Slider : MonoBehaviour {} public class ScrollRect : MonoBehaviour {} }
namespace UnityEngine.EventSystems { public interface IEventSystemHandler {} public class BaseEventData {} public class PointerEventData : BaseEventData {} public static class ExecuteEvents { public delegate void EventFunction<T>(T handler, BaseEventData eventData); } public class EventSystem {} }
namespace UnityEngine.Events { public class UnityEvent {} public delegate void UnityAction(); }
namespace DG.Tweening { public class Tween {} }
namespace LitJson { public class JsonMapper {} }
