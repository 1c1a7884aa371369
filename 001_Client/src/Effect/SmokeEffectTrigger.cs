/*
 * Applies a smoke state to player fighters while they stand inside a sphere trigger, for a limited
 * time after the object is enabled. Fighters are tracked in addList on enter and exit, so Clean
 * can remove the state from everyone still inside when the duration ends or the object is
 * disabled.
 */
using UnityEngine;
using System.Collections.Generic;
using config;

namespace Cool
{
    // For smoke effect trigger
    public class SmokeEffectTrigger : MonoBehaviour
    {
        // 烟雾持续时间
        public float DuringTime = 10;
        /// <summary>
        /// Copied to the SphereCollider once in Start, so later changes have no effect.
        /// </summary>
        public float radius = 5;

        private float createTime;
        private const string smokeStateID = "BST00008";
        private SphereCollider collider;

        private static System.Action<Fighter> at;

        private List<Fighter> addList = new List<Fighter>();

        private bool bActive = false;

        // Use this for initialization
        void Start()
        {
            collider = gameObject.GetComponent<SphereCollider>();
            if (collider == null)
            {
                collider = gameObject.AddComponent<SphereCollider>();
            }

            collider.radius = radius;
        }

        // Update is called once per frame
        void Update()
        {
            // Time.time is in seconds, so with DuringTime 10 the smoke clears on the first frame
            // more than 10 s after OnEnable; bActive keeps Clean from running on every frame after
            // that.
            if (bActive && Time.time - createTime > DuringTime)
            {
                Clean();
            }
        }

        void OnEnable()
        {
            bActive = true;
            createTime = Time.time;
            addList.Clear();
        }

        void OnDisable()
        {
            createTime = Time.time;
            Clean();
        }

        void Clean()
        {
            addList.ForEach(x => x.StateComp.DelState(smokeStateID));
            bActive = false;
            addList.Clear();
        }

        void OnTriggerEnter(Collider other)
        {
            DoTriggerFunction(other, true);
        }

        void OnTriggerExit(Collider other)
        {
            DoTriggerFunction(other, false);
        }

        void DoTriggerFunction(Collider collider, bool bEnter)
        {
            // Only objects whose ObjInfo marks them as players and whose obj is a Fighter are
            // affected.
            ObjInfo info = collider.gameObject.GetComponent<ObjInfo>();
            if (info != null && info.objType == Define.ObjType.Player)
            {
                Fighter fighter = info.obj as Fighter;
                if(fighter != null)
                {
                    if (bEnter)
                    {
                        addList.Add(fighter);
                        // The state is added using the integer form from Decoder.getIntUid but
                        // deleted by its string ID.
                        fighter.StateComp.AddState(Decoder.getIntUid(smokeStateID), fighter.SrcInfo.next);
                    }
                    else
                    {
                        if (addList.Contains(fighter))
                        {
                            addList.Remove(fighter);
                        }
                        fighter.StateComp.DelState(smokeStateID);
                    }
                }
            }
        }
    }
}
