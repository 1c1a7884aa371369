/*
 * Login screen that keeps account entries in login.json under the persistent data path and
 * validates a player name before sending a login request. JsonHelper wraps a list in a
 * serializable object because JsonUtility cannot serialize a top-level list, so the wrapper's
 * field name becomes the JSON key. OnShow loads the saved list and fills in the last entry's name,
 * or writes an empty list file when none exists. The name field counts CJK ideographs as two units
 * and other accepted characters as one, and InputValidateCheck, InputValueChanged and
 * IsInputNameValid share that count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
namespace Cool
{
    /// <summary>
    /// These field names are the JSON keys of each entry in login.json.
    /// </summary>
    [Serializable]
    public class AccountInfo
    {
        public string account;
        public string password;
        public string name;
    }

    public static class JsonHelper
    {
        /// <summary>
        /// Expects JSON with an accountSaveInfos array, as written by ToJson.
        /// </summary>
        public static List<T> FromJson<T>(string json)
        {
            Wrapper<T> wrapper = JsonUtility.FromJson<Wrapper<T>>(json);
            return wrapper.accountSaveInfos;
        }

        public static string ToJson<T>(List<T> array)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.accountSaveInfos = array;
            return JsonUtility.ToJson(wrapper);
        }

        public static string ToJson<T>(List<T> array, bool prettyPrint)
        {
            Wrapper<T> wrapper = new Wrapper<T>();
            wrapper.accountSaveInfos = array;
            return JsonUtility.ToJson(wrapper, prettyPrint);
        }

        [Serializable]
        private class Wrapper<T>
        {
            public List<T> accountSaveInfos;
        }
    }

    public class UILogin : UIBase
    {
        public List<AccountInfo> accountSaveInfos = new List<AccountInfo>();
        public const string accountInfoName = "login.json";
        private InputField m_InputAccount;
        /// <summary>
        /// Limits are in length units, where a CJK ideograph counts as two; InputValueChanged keeps
        /// nameCurLength up to date.
        /// </summary>
        private int nameMaxLength = 10;
        private int nameMinLength = 4;
        private int nameCurLength = 0;
        public override void OnInit()
        {
            base.OnInit();

            Button btn = this.FindChild<Button>("EnterGame");
            btn.onClick.AddListener(onClick_Login);
            m_InputAccount = this.FindChild<InputField>("Input_Account");
            // characterLimit also caps the raw character count at 10, separately from the unit
            // count.
            m_InputAccount.contentType = InputField.ContentType.Name;
            m_InputAccount.characterLimit = nameMaxLength;
            m_InputAccount.onValidateInput += InputValidateCheck;
            m_InputAccount.onValueChanged.AddListener(InputValueChanged);
        }

        protected override void OnShow()
        {
            base.OnShow();
            if (FileUtility.GetFileExistInPersistentDataPath(accountInfoName))
            {
                string str = FileUtility.ReadFileTextFromPersistentDataPath(accountInfoName);
                accountSaveInfos = JsonHelper.FromJson<AccountInfo>(str);
                if (accountSaveInfos.Count > 0)
                {
                    // The last entry in the list fills in the name field.
                    AccountInfo info = accountSaveInfos[accountSaveInfos.Count - 1];
                    m_InputAccount.text = info.name;
                }
            }
            else
            {
                // Creates the file holding the empty list, so later shows can read it.
                string str = JsonHelper.ToJson(accountSaveInfos, prettyPrint: true);
                FileUtility.WriteFileTextToPersistentDataPath(accountInfoName, str);
            }
        }

        void onClick_Login()
        {
            if (!IsInputNameValid())
                return;
            string name = m_InputAccount.text;
            AccountInfo accountInfo = null;
            // Reuses the saved account and password when the name matches an entry; otherwise the
            // login uses empty ones.
            for (int i = 0; i < accountSaveInfos.Count; ++i)
            {
                if (accountSaveInfos[i].name == name)
                {
                    accountInfo = accountSaveInfos[i];
                    break;
                }
            }

            if (accountInfo == null)
            {
                accountInfo = new AccountInfo();
                accountInfo.account = string.Empty;
                accountInfo.password = string.Empty;
                accountInfo.name = name;
            }

            Main.Inst.Player.Account = accountInfo.account;
            Main.Inst.Player.Name = accountInfo.name;
            Main.Inst.Player.Password = accountInfo.password;
            Main.Inst.Player.CanLogin = true;
            Main.Inst.Player.SendPlayerLogin();
            Helper.UIMaskShow(UIMask.E_TextInfo.Logining);
        }

        public override void Shutdown()
        {
            base.Shutdown();
            m_InputAccount.onValidateInput -= InputValidateCheck;
        }

        char InputValidateCheck(string text, int pos, char ch)
        {
            // CJK ideographs cost two units, so they need at least two free: with 9 of 10 used, 10
            // - 9 = 1 rejects the character. Returning '\0' makes the InputField drop it.
            if (ch >= 0x4E00 && ch <= 0x9FA5)
            {
                if (nameMaxLength - nameCurLength <= 1)
                {
                    Helper.UIPrompt.SetTip("TSX00035");
                    return '\0';
                }
                return ch;
            }
            // Letters and digits cost one unit; any other character is dropped without a tip.
            if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9'))
            {
                if (nameMaxLength - nameCurLength <= 0)
                {
                    Helper.UIPrompt.SetTip("TSX00035");
                    return '\0';
                }
                return ch;
            }
            return '\0';
        }

        void InputValueChanged(string text)
        {
            // Recounts the whole text after each change; for example, two ideographs plus "ab"
            // give 2 + 2 + 1 + 1 = 6.
            char[] charAy = text.ToArray();
            int len = 0;
            foreach (char ch in charAy)
            {
                if (ch >= 0x4E00 && ch <= 0x9FA5)
                    len += 2;
                else
                    len += 1;
            }
            nameCurLength = len;
        }

        private bool IsInputNameValid()
        {
            string name = m_InputAccount.text;
            // Example: "abc" is 3 units and fails the minimum of 4, while two ideographs reach 4
            // and pass.
            if (nameCurLength < nameMinLength)
            {
                Helper.UIPrompt.SetTip("TSX00066");
                return false;
            }
            // A forbidden word found anywhere in the name rejects it, and the tip receives that
            // word.
            foreach (var word in GlobalGameData.Inst.ForbiddenWords)
            {
                if (name.Contains(word))
                {
                    Helper.UIPrompt.SetTip("TSX00067", word);
                    return false;
                }
            }
            return true;
        }
    }
}
