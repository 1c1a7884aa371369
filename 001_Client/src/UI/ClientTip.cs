/*
 * Formats a configured CommonTip's text with the given values and passes the result to
 * MakeTipDirect, which switches on the tip's type; both methods return at once for a null tip.
 */
using Cool;
using config.tip;
using UnityEngine;

namespace Cool
{
    /// <summary>
    /// 飘字，弹出UI错误提示，UI消息。区别于CommonTip
    /// </summary>
    public class ClientTip : CompBase
    {
        public ClientTip()
        {
        }

        public void MakeTip(CommonTip tip, params object[] values)
        {
            if (tip == null)
            {
                return;
            }
            // tip.tip is a composite format string, so placeholders {0}, {1} take the values in
            // order: "{0} left" with 30 gives "30 left".
            string content = string.Format(tip.tip, values);
            MakeTipDirect(tip, content);
        }
        public void MakeTipDirect(CommonTip tip, string content)
        {
            if (tip == null)
            {
                return;
            }
            switch (tip.tipType)
            {
                case TipType.AllUI:
                    break;
                case TipType.Blood:
                    break;
                case TipType.Lobby:
                    break;
                case TipType.NetPacket:
                    break;
                default:
                    break;
            }
        }
    }
}
