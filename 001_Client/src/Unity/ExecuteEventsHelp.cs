/*
 * Wraps Unity's ExecuteEvents to send pointer events to GameObjects from code: a generic recursive
 * dispatch plus hover enter, hover exit, press and release helpers. Each helper builds a fresh
 * PointerEventData on EventSystem.current and targets only the given object, not its children.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Cool.Unity
{
    /// <summary>
    /// ExecuteEvents的外部帮助类
    /// </summary>
    public static class ExecuteEventsHelp
    {
        /// <summary>
        /// 事件执行
        /// </summary>
        /// <typeparam name="T">事件类型</typeparam>
        /// <param name="target">目标</param>
        /// <param name="eventData">事件参数</param>
        /// <param name="functor">执行事件</param>
        public static void Execute<T>(GameObject target, BaseEventData eventData, ExecuteEvents.EventFunction<T> functor)where T:IEventSystemHandler
        {
            // Fires on the target first, then recurses depth-first into each child in sibling
            // order, so every object in the hierarchy receives the same eventData instance.
            ExecuteEvents.Execute<T>(target, eventData, functor);
            for(int i = 0; i < target.transform.childCount; i++)
            {
                var ts = target.transform.GetChild(i);
                Execute(ts.gameObject, eventData, functor);
            }
        }

        /// <summary>
        /// 悬停
        /// </summary>
        /// <param name="target">目标</param>
        public static void HoverEnter(GameObject target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute<IPointerEnterHandler>(target, eventData, ExecuteEvents.pointerEnterHandler);
        }

        /// <summary>
        /// 悬停推出
        /// </summary>
        /// <param name="target">目标</param>
        public static void HoverExit(GameObject target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            // Sends pointer-up before pointer-exit, so a press still held on the target is
            // released as the pointer leaves.
            ExecuteEvents.Execute<IPointerUpHandler>(target, eventData, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.Execute<IPointerExitHandler>(target, eventData, ExecuteEvents.pointerExitHandler);
        }

        /// <summary>
        /// 点击
        /// </summary>
        /// <param name="target">目标</param>
        public static void Click(GameObject target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            // Only pointer-down is sent; UnClick supplies the matching pointer-up, and neither
            // helper raises a pointer-click event.
            ExecuteEvents.Execute<IPointerDownHandler>(target, eventData, ExecuteEvents.pointerDownHandler);
        }

        /// <summary>
        /// 抬起
        /// </summary>
        /// <param name="target">目标</param>
        public static void UnClick(GameObject target)
        {
            PointerEventData eventData = new PointerEventData(EventSystem.current);
            ExecuteEvents.Execute<IPointerUpHandler>(target, eventData, ExecuteEvents.pointerUpHandler);
        }
    }
}
