using Zaltetra;

namespace dlms_vers_v1
{
    /// <summary>
    /// An information line of the DLMS v1 and SMP meters: attribute 2 of the data object (class
    /// 1) at its OBIS code, as text, read in a session of its own; an object the meter lacks
    /// shows nothing.
    /// </summary>
    class InfoItemSimple : Zaltetra.Information.InfoItem
    {
        protected string obis;

        public InfoItemSimple(int captionID, string name, string obis, string pattern = "") : base(captionID, name, pattern)
        {
            this.obis = obis;
        }

        protected InfoItemSimple(int captionID, string obis) : base(captionID)
        {
            this.obis = obis;
        }

        protected virtual string Show(dlms_vers.VARVALUE_CS value)
        {
            return value.Display(true);
        }

        public override unsafe void GetInfo(SESSION Session, char* pDesc)
        {
            Tools.StrToWchar(Read(Session, obis, Show), pDesc);
        }

        internal static unsafe string Read(SESSION Session, string obis, System.Func<dlms_vers.VARVALUE_CS, string> show)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                DLMSClasses* data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obis, 1, 2);
                return data == null ? "" : show(new dlms_vers.VARVALUE_CS(data->VarValue));
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
        }
    }

    /// <summary>
    /// The meter's model: the model code of its object as InfoSpodes names it.
    /// </summary>
    class InfoItemDlmsModel : InfoItemSimple
    {
        public InfoItemDlmsModel(int captionID, string obis) : base(captionID, obis)
        {
        }

        protected override string Show(dlms_vers.VARVALUE_CS value)
        {
            return dlms_vers_v3.InfoSpodes.GetModelCaption((uint)value.IntValue);
        }
    }

    /// <summary>
    /// The model line of the DLMS v1 meter, under its name in the meter's IEC names.
    /// </summary>
    class InfoMODEL : InfoItemDlmsModel
    {
        public InfoMODEL(int captionID, string name, string obis) : base(captionID, obis)
        {
        }
    }
}
