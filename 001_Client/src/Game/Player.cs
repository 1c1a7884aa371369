/*
 * Client-side player record holding login credentials, the chosen hero, the fighter in play and
 * the match result; it also builds the two login messages. SendPlayerLogin sends account data,
 * plus device and network details, to the lobby. SendFighterLogin later uses the stored
 * match-success message to log in to the fight server, and consumes that message.
 */
using System;
using UnityEngine;

namespace Cool
{
    public class Player : LogicGameObj
    {
        /// <summary>
        /// 角色
        /// </summary>
        public Fighter Fighter { get; set; }
        public Fighter CurrViewFighter { get; set; }
        public string Name { get; set; }
        public string Account { get; set; }
        public string Password { get; set; }
        public long Id { get; set; }
        /// <summary>
        /// SendPlayerLogin sends nothing unless this is true.
        /// </summary>
        public bool CanLogin;
        public int SelectedHeroConfigID { get; set; }
        /// <summary>
        /// SendFighterLogin reads this message and then sets it to null.
        /// </summary>
        public Cool.Share.Protocol.L2C_MatchSuccess MatchSuccessMsg { get; set; }

        /// <summary>
        /// Maps the running platform to the numeric OS code sent in login data: Windows 0, Android
        /// 1, iOS 2, Linux 3, Windows Store players 5, and anything else -1. Editor and player
        /// builds of Windows and Linux share a code, while macOS falls to -1.
        /// </summary>
        public int device_os
        {
            get
            {
                switch (Application.platform)
                {
                    case RuntimePlatform.WindowsEditor:
                    case RuntimePlatform.WindowsPlayer:
                        return 0;
                    case RuntimePlatform.Android:
                        return 1;
                    case RuntimePlatform.IPhonePlayer:
                        return 2;
                    case RuntimePlatform.LinuxPlayer:
                    case RuntimePlatform.LinuxEditor:
                        return 3;
                    case RuntimePlatform.WSAPlayerX86:
                    case RuntimePlatform.WSAPlayerX64:
                    case RuntimePlatform.WSAPlayerARM:
                        return 5;
                    default:
                        return -1;
                }
            }
        }

        /// <summary>
        /// Turns Unity's reachability value into the network label for login data; NotReachable and
        /// any unlisted value both give "Disconnect".
        /// </summary>
        public string network_type
        {
            get
            {
                switch (Application.internetReachability)
                {
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                        return "2G/3G/4G";
                    case NetworkReachability.ReachableViaLocalAreaNetwork:
                        return "wifi";
                    case NetworkReachability.NotReachable:
                    default:
                        return "Disconnect";
                }

            }
        }

        /// <summary>
        /// Copies the player UID, table ID, verification code and world ID from the match message
        /// into the fight-server login. With no stored match message, it logs an error and sends
        /// nothing.
        /// </summary>
        public void SendFighterLogin()
        {
            try
            {
                var matchSuccessInfo = MatchSuccessMsg;

                if (matchSuccessInfo == null)
                {
                    Global.Log.Error("SendFighterLogin failed, MatchSuccessMsg == null !");
                    return;
                }
                Share.Protocol.C2F_FighterLogin loginMsg = new Share.Protocol.C2F_FighterLogin();
                loginMsg.uPlayerUID = matchSuccessInfo.player.uRoleUID;
                loginMsg.playerConfigId = matchSuccessInfo.player.nPlayerTblId;
                loginMsg.uVerifyCode = matchSuccessInfo.player.verifyCode;
                loginMsg.uWorldID = matchSuccessInfo.uWorldID;
                loginMsg.szAccount = Account;

                Main.Inst.NetWork.SendToFightServer(loginMsg);

                // Clearing the message after the send makes a second call fail the null check
                // instead of logging in twice. If anything above throws, the catch logs it and the
                // message stays stored.
                MatchSuccessMsg = null;
            }
            catch (Exception ex)
            {
                Global.Log.Exception(ex);
            }
        }

        public void SendPlayerLogin()
        {
            if (CanLogin)
            {
                Share.Protocol.C2L_Login loginMsg = new Share.Protocol.C2L_Login();
                loginMsg.account = Account;
                loginMsg.password = Password;
                loginMsg.name = Name;

                loginMsg.logData_Login = new Share.Protocol.LogData_Login();
                loginMsg.logData_Login.version = "1.0.0";
                loginMsg.logData_Login.device_type = SystemInfo.deviceModel;
                // Writes the resolution as width*height, for example 1920*1080.
                loginMsg.logData_Login.device_res = string.Format("{0}*{1}", Screen.currentResolution.width, Screen.currentResolution.height);
                loginMsg.logData_Login.device_os = device_os;
                loginMsg.logData_Login.device_ver = SystemInfo.operatingSystem;
                loginMsg.logData_Login.device_imei = SystemInfo.deviceUniqueIdentifier;
                loginMsg.logData_Login.network_type = network_type;
                loginMsg.logData_Login.network_isp = "unknown";
                Global.Log.Debug("SendPlayerLogin name:{0}, account:{1}", loginMsg.name, loginMsg.account);
                Main.Inst.NetWork.SendToLobby(loginMsg);
            }
            else {
                Global.Log.Warning("SendPlayerLogin failed does not record login infos .");
            }
           
        }
    }
}
