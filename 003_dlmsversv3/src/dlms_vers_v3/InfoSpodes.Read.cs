using System;
using Zaltetra;

namespace dlms_vers_v3
{
    /// <summary>
    /// How an information item shows the value it reads (the names the meters give it).
    /// </summary>
    enum InfoDateType
    {
        CHAR, ASCII, String, DEC, INT, HEX, HEXVERS, BCD16, CRC, CRC_CS, FWAdd, Vers, Prot, Date, DateBuild,
        CycleDays, EClassAndYear, Manufacture_date, ProgramVersion, SerialNumber, Skip6Devisor, Sost, SOFT_VER,
        Type_Time, datetime, MANUF_INFO, MDT_HARD, MDT_NAME, MDT_RELEASE, MDT_SOFT, SPACE_LINE,
        INFO_DATE_CREATE, INFO_DATE_FW, INFO_DATE_MAN, INFO_DATE_RELEASE_POV, INFO_SNUMB, INFO_TIME
    }

    partial class InfoSpodes
    {
        public InfoSpodes(int captionID, string obis, int icNumber) : this(captionID, obis, icNumber, InfoDateType.CHAR)
        {
        }

        public InfoSpodes(int captionID, string obis, int icNumber, InfoDateType valueType) : base(captionID)
        {
            this.obis = obis;
            this.icNumber = icNumber;
            this.valueType = valueType;
        }

        /// <summary>
        /// Reads the item's object (attribute 2; a register's value with its scaler) and shows it
        /// as its type says: the serial number part or the technological part of the serial
        /// number, a number in decimal or hex, or the value's text. An item without an object
        /// shows the meter's model (MODEL_NEW's code as GetModelCaption gives it), its CSSD, its
        /// clock, or nothing (a blank line); so does an
        /// object the meter lacks. Each item reads in a session of its own.
        /// </summary>
        public override unsafe void GetInfo(SESSION Session, char* pDesc)
        {
            dlms_vers.Prot.dll.dlms_OpenSession(Session);
            try
            {
                Zaltetra.Tools.StrToWchar(ReadInfo(Session), pDesc);
            }
            finally
            {
                dlms_vers.Prot.dll.dlms_CloseSession(Session);
            }
        }

        unsafe string ReadInfo(SESSION Session)
        {
            string text = "";
            if (obis.Split(new char[] { '.', ',' }, StringSplitOptions.RemoveEmptyEntries).Length < 6)
            {
                switch (valueType)
                {
                    case InfoDateType.MDT_NAME:
                        DLMSClasses* model = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, CeX07_Obises.CeX07.MODEL_NEW.Obis.ToString(), 1, 2);
                        text = model == null ? "" : GetModelCaption((uint)new dlms_vers.VARVALUE_CS(model->VarValue).IntValue);
                        break;
                    case InfoDateType.Vers:
                    case InfoDateType.SOFT_VER:
                        text = dlms_vers.Prot.dll.GetSkop(Session).ToString();
                        break;
                    case InfoDateType.INFO_TIME:
                    case InfoDateType.datetime:
                    case InfoDateType.Type_Time:
                        text = dlms_vers.Prot.dll.dlms_ReaIC8(Session, "0.0.1.0.0.255").ToString("dd.MM.yyyy HH:mm:ss");
                        break;
                }
                return text;
            }
            DLMSClasses* data = dlms_vers.Prot.dll.dlms_GetDataWithoutErrOnNullData(Session, obis, (byte)icNumber, 2);
            if (data == null)
            {
                return text;
            }
            dlms_vers.VARVALUE_CS value = new dlms_vers.VARVALUE_CS(data->VarValue);
            switch (valueType)
            {
                case InfoDateType.SerialNumber:
                case InfoDateType.INFO_DATE_RELEASE_POV:
                case InfoDateType.DateBuild:
                    text = Zaltetra.Tools.GetSnumbPart(value.Display(true));
                    break;
                case InfoDateType.MANUF_INFO:
                case InfoDateType.INFO_SNUMB:
                case InfoDateType.BCD16:
                    text = Zaltetra.Tools.GetTechnol(value.Display(true));
                    break;
                case InfoDateType.HEX:
                case InfoDateType.HEXVERS:
                    text = value.Bytes != null && value.Type != dlms_vers.DLMS_TYPE.BitString ? value.Display(false).Replace(" ", "") : value.IntValue.ToString("X");
                    break;
                default:
                    text = icNumber == 3 && value.Bytes == null && value.Items == null ? dlms_vers.Prot.dll.dlms_ReaIC3WithScale(Session, obis).ToString(System.Globalization.CultureInfo.InvariantCulture) : value.Display(true);
                    break;
            }
            return text;
        }
    }
}
