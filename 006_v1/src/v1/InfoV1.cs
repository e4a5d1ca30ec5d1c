using System.Globalization;
using Zaltetra;

namespace v1
{
    /// <summary>
    /// The serial number answer (SNUMB) holds the serial number and the technological text
    /// joined by '='.
    /// </summary>
    static class InfoSnumb
    {
        public static void GetSnumbPart(string readValue, ref string showValue)
        {
            showValue = Tools.GetSnumbPart(readValue);
        }

        public static void GetTechPart(string readValue, ref string showValue)
        {
            showValue = Tools.GetTechnol(readValue);
        }
    }

    /// <summary>
    /// The model code (MODEL), decimal, shown with its bits in hex.
    /// </summary>
    static class InfoMODELSPODES
    {
        public static void SetReadValue(string readValue, ref string showValue)
        {
            showValue = string.Format("{0} (0x{0:X2})", int.Parse(readValue, CultureInfo.InvariantCulture));
        }
    }

    /// <summary>
    /// The subscriber's identifier (SUBSC) as the meter keeps it.
    /// </summary>
    static class Info_SUBSC
    {
        public static void SetReadValue(string readValue, ref string showValue)
        {
            showValue = readValue.Trim();
        }
    }

    /// <summary>
    /// The dates of the built-in software (FWDAT): "birthday,last write".
    /// </summary>
    static class InfoFW_DAT_SPODES
    {
        public static void SetReadBirthdayValue(string readValue, ref string showValue)
        {
            showValue = readValue.Split(',')[0];
        }

        public static void SetReadLastWriteVPOValue(string readValue, ref string showValue)
        {
            string[] fields = readValue.Split(',');
            showValue = fields.Length > 1 ? fields[1] : "";
        }
    }
}
