/*
 * Handles two lobby server messages. Process_LoginRep clears the logging-in mask. On success it
 * stores the player's account, name and id, updates the saved account list in login.json, and
 * moves the game state machine to the lobby; for the listed error codes it shows a prompt or
 * returns to the login state. Process_KickPlayer returns to the login state with a prompt when the
 * kick reason is another login.
 */
using Cool.Share.Protocol;
using System;
using ProtoID = Cool.Share.Define.ProtoID;

namespace Cool.LobbyProtocolHandlers
{
    /// <summary>
    /// 用户登录服务器
    /// </summary>
    public static class LoginResponseProtocol
    {
        /// <summary>
        /// 登录返回
        /// </summary>
        [ProtocolHandler(ProtoID.L2C_LoginRep)]
        public static void Process_LoginRep(INetSession session, object obj)
        {
            L2C_LoginRep msg = obj as L2C_LoginRep;

            Global.Log.Debug("登录代码：" + (int)msg.code);
            Helper.UIMaskHide(UIMask.E_TextInfo.Logining);
            // Codes other than the four listed show no prompt; for them only the Logining mask has
            // been hidden.
            switch (msg.code)
            {
                case Errno.Success:
                    Helper.UIMaskHide(UIMask.E_TextInfo.UnLogin);

                    Global.Log.Debug("登录成功，playerid：{0},name:{1},account:{2}", msg.id, msg.name, msg.account);
                    Main.Inst.Player.Account = msg.account;
                    Main.Inst.Player.Name = msg.name;
                    Main.Inst.Player.Id = msg.id;


                    #region 记录登录信息
                    // login.json holds the remembered accounts; the whole list is read, updated
                    // and written back.
                    string json = FileUtility.ReadFileTextFromPersistentDataPath("login.json");

                    var accounts = JsonHelper.FromJson<AccountInfo>(json);

                    // The saved entry stores an empty string as its password.
                    AccountInfo item = new AccountInfo()
                    {
                        account = msg.account,
                        password = string.Empty,
                        name = msg.name
                    };

                    bool isNew = true;
                    int max = accounts.Count;
                    for (int i = 0; i < max; i++)
                    {
                        // Entries are matched by name, not by account. A match is swapped with the
                        // last entry so the latest login ends up last: [A, B, C] with B logging in
                        // becomes [A, C, B].
                        if (accounts[i].name == item.name)
                        {
                            isNew = false;

                            // 把登陆过的换到最后
                            var tmp = accounts[i];
                            accounts[i] = accounts[max - 1];
                            accounts[max - 1] = tmp;
                            break;
                        }
                    }

                    // A new name is appended, which also puts it last.
                    if (isNew)
                    {
                        accounts.Add(item);
                    }

                    json = JsonHelper.ToJson(accounts, true);

                    FileUtility.WriteFileTextToPersistentDataPath("login.json", json);
                    #endregion


                    // The UI change and the state switch happen only after the file write.
                    Main.Inst.LoginUI.HideAll();
                    Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Lobby>();
                    break;


                case Errno.L_DUP_NICKNAME:
                    // Before login completes, a duplicate nickname sends the client back to the
                    // login state; once logged in, only a tip is shown.
                    if (!Helper.IsLogin)
                    {
                        Global.Log.Warning("SendPlayerLogin failed, L_DUP_NICKNAME , name:{0}, account:{1}", Main.Inst.Player.Name, Main.Inst.Player.Account);
                        Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Login>();
                    }
                    else
                    {
                        Helper.UIPrompt.SetTip("TSX00042");
                    }
                    break;

                case Errno.L_MAX_PLAYER:
                    Helper.UIPrompt.SetTip("TSX00046"); // 当前服务器登录的玩家数量已经达到上限
                    break;

                case Errno.L_OTHER_LOGIN:
                    Helper.UIPrompt.SetTip("TSX00049");
                    break;
            }
        }

        /// <summary>
        /// 玩家在其他地方登录导致玩家被踢
        /// </summary>
        [ProtocolHandler(ProtoID.L2C_KickPlayer)]
        public static void Process_KickPlayer(INetSession session, object obj)
        {
            L2C_KickPlayer msg = obj as L2C_KickPlayer;
            // Exceptions raised while handling the kick are logged and do not leave the handler.
            try
            {
                switch (msg.reason)
                {
                    // 被T
                    case Errno.L_OTHER_LOGIN:
                        Global.Log.Warning("Process_KickPlayer , be kicked by other player !");
                        Helper.UIPrompt.SetTip("TSX00071");
                        Main.Inst.ClientWorld.GameProcedure.gameFSM.ChangeState<GameState_Login>();
                        break;
                }
             
          
            }
            catch (Exception ex)
            {
                Global.Log.Exception(ex);
            }
           
        }
    }
}
