/*
 * Applies server property updates to fighters in the current scene, writing each value as the
 * CurValueBase of that property in the fighter's GfxPropertyComp. A single update passes on the
 * source info, so a hit can show effects and damage numbers. The reconnect sync replays a list of
 * values without source info.
 */
using Cool.Share.Protocol;
using Cool.ESNetProcess;
using System;

namespace Cool.PlayerProtocolHandlers
{
    /// <summary>
    /// 属性
    /// </summary>
    public static class ProtocolProcess_Property
    {
        [ProtocolHandlerAttribute(Share.Define.ProtoID.F2C_UpdateProperty)]
        static void Handler_UpdateProperty(INetSession session, Object _msg)
        {
            // The cast throws if the message is of another type; the null check covers only a null
            // message.
            F2C_UpdateProperty msg = (F2C_UpdateProperty)_msg;
            if (msg == null)
            {
                Global.Log.Error("Handler_UpdateProperty failed , msg == null");
                return;
            }

            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            // Updates for objects that are not in the scene, or are not fighters, are dropped.
            if (fighter == null) return;

            config.property.PropertyType propertyType = (config.property.PropertyType)msg.propType;
            fighter.GfxPropertyComp.SetProperty(propertyType, config.property.PropertyValueType.CurValueBase, msg.curValue, msg.psInfo);
        }

        [ProtocolHandlerAttribute(Share.Define.ProtoID.F2C_SyncReconnectUpdateProperty)]
        static void Handler_SyncReconnectUpdateProperty(INetSession session, Object _msg)
        {
            F2C_SyncReconnectUpdateProperty msg = (F2C_SyncReconnectUpdateProperty)_msg;
            if (msg == null)
            {
                Global.Log.Error("Handler_SyncReconnectUpdateProperty failed , msg == null");
                return;
            }

            Fighter fighter = Helper.CurrScene.GetGameObj(msg.playerid) as Fighter;
            if (fighter == null) return;

            msg.updatePropertyList.ForEach((mg) =>
            {
                // psInfo is null here, so SetProperty still notifies listeners, but the hit effect
                // and damage number steps return early for these values.
                fighter.GfxPropertyComp.SetProperty((config.property.PropertyType)mg.propType, config.property.PropertyValueType.CurValueBase, mg.curValue, null);
            }
            );
        }


    }
}
