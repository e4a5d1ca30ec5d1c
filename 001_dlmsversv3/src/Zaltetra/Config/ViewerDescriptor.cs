/*
 * Config editors that describe how a value is shown by filling a native VIEWER_DESC through a
 * pointer. Each sets a type code, copies its format string into the descriptor's data buffer with
 * Tools.StrToWchar, and sets the data length to 0. The limits are taken only by the constructors.
 */
namespace Zaltetra.Config
{
    class ConfigEditorLongFormat : ConfigEditor
    {
        long minLimit;
        long maxLimit;
        string format;

        public ConfigEditorLongFormat(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        public unsafe override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 0;
            Tools.StrToWchar(format, pDesc->pData.pData);
            pDesc->pData.dataLen = 0;
        }

    }

    class ConfigEditorDoubleFormat : ConfigEditor
    {
        double minLimit;
        double maxLimit;
        string format;

        public ConfigEditorDoubleFormat(double minLimit, double maxLimit, string format)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
            this.format = format;
        }

        /// <summary>
        /// The format string given to the constructor, such as "F1" from CItemTmprCtrl, is written
        /// here, and the type comes from VIEWER_TYPE rather than a literal.
        /// </summary>
        public unsafe override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = (sbyte)VIEWER_TYPE.vt_DoubleFormated;
            Tools.StrToWchar(format, pDesc->pData.pData);
            pDesc->pData.dataLen = 0;
        }
    }

    class ConfigEditorDateFormat : ConfigEditor
    {
        long minLimit;
        long maxLimit;
        string format;

        public ConfigEditorDateFormat(long minLimit, long maxLimit)
        {
            this.minLimit = minLimit;
            this.maxLimit = maxLimit;
        }

        public unsafe override void GetViewerDesc(VIEWER_DESC* pDesc)
        {
            pDesc->type = 2;
            Tools.StrToWchar(format, pDesc->pData.pData);
            pDesc->pData.dataLen = 0;
        }

    }
}
