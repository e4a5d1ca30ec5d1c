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
