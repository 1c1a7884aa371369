/*
 * A battle-running panel with no behaviour of its own; initialisation only defers to UIBase.
 */
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.Rendering;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine;
using Cool;
using Cool.Share;
using Cool.Share.Protocol;

namespace Cool
{
    public class UIFightRunning : UIBase
    {
        public override void OnInit()
        {
            base.OnInit();
        }
    }
}
