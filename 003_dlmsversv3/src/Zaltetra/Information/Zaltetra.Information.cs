using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Zaltetra.Information
{
    /// <summary>
    /// Класс для инкапсулирования работы с редактором информации
    /// </summary>
    public class InfoItem
    {
        public unsafe delegate void GetInfoValue(char* Ident, char* pDesc);
        public delegate void GetGroupInfoValue();
        private GetInfoValue handler;
        protected int captionID;

        /// <summary>
        /// Конструктор класса "редактор информации"
        /// </summary>
        /// <param name="captionID"> ID подписи </param>
        public InfoItem(int captionID)
        {
            this.captionID = captionID;
        }
        public InfoItem()
        { }

        // The v1 form: the meter's name to read ("SNUMB()"), a format, and the handler that makes
        // the text shown of the meter's answer.
        protected string param;
        protected string format;
        public delegate void SetReadValueHandler(string readValue, ref string showValue);
        public event SetReadValueHandler OnSetReadValue;

        public InfoItem(int captionID, string param)
        {
            this.captionID = captionID;
            this.param = param;
        }
        public InfoItem(int captionID, string param, string format)
        {
            this.captionID = captionID;
            this.param = param;
            this.format = format;
        }

        public static void OnSetReadValueSimple(string readValue, ref string showValue)
        {
            showValue = readValue;
        }

        /// <summary>
        /// The text shown is the meter's answer as the OnSetReadValue handler makes it.
        /// </summary>
        public unsafe void SetReadValue(string readValue, char* pDesc)
        {
            string showValue = readValue;
            if (OnSetReadValue != null)
            {
                OnSetReadValue(readValue, ref showValue);
            }
            Tools.StrToWchar(showValue, pDesc);
        }

        /// <summary>
        /// Writes the item's text for the host; the items that read their value themselves
        /// override it, the others give the value read with the group (SetReadParam).
        /// </summary>
        public virtual unsafe void GetInfo(SESSION Session, char* pDesc)
        {
            SetReadParam(pDesc);
        }
        public int GetCaptionID()
        {
            return this.captionID;
        }

        /// <summary>
        /// Event метод для получения из программы информации
        /// </summary>
        public event InfoItem.GetInfoValue OnGetInfoValue
        {
            // The add and remove accessors are synchronized so that concurrent subscribers do not
            // lose each other's delegates.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                handler = (GetInfoValue)Delegate.Combine(handler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                handler = (GetInfoValue)Delegate.Remove(handler, value);
            }
        }
        
        unsafe protected void raise_OnGetInfoValue(char* value0, char* value1)
        {
            // Copies the delegate to a local so a concurrent remove cannot null it between the
            // check and the call.
            GetInfoValue value = this.handler;
            if (value != null)
            {
                value(value0, value1);
            }
        }

        public virtual void GetReadParam(ref string val)
        {
            if (param != null)
                val = param;
        }
        /// <summary>
        /// The base class returns false, meaning the parameter was not accepted.
        /// </summary>
        public virtual unsafe bool SetReadParam(char* pDesc)
        {
            return false;
        }
    };
}
