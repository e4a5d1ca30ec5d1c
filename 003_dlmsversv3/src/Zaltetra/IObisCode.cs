/*
 * Declares what a meter type provides: a settable meter object and one method per UI section
 * (config, command, data, info, state, time, function, journal). It also declares section and item
 * kinds, a section-init callback signature, and time read, set and correction calls over a
 * session.
 */
using System.Data.SqlClient;
using Zaltetra.Config;
using System.Windows.Forms;

namespace Zaltetra
{
	internal interface IMeter
	{
		ZALTETRA_Meter Meter { get; set; }
		void CreateConfigSection();
        void CreateCommandSection();
		void CreateDataSection();
		void CreateInfoSection();
		void CreateStateSection();
        void CreateTimeSection();
        void CreateFuncSection();
        void CreateJournalSection();
    }
    public enum SectionType
    {
        COMMAND,
        CONFIG,
        STATE,
        DATA,
        JOURNAL,
        FUNCTION
    }

    public delegate void InitSectionHandler(object sender);

    public enum ItemType
    {
        TREE,
        PAGE
    }

    internal interface ITPO_Time
    {
        void GetDateTime(SESSION Session, ref DT pGMT, ref DT pLocal, out byte pZone, out byte pDst);
        void SetDateTime(SESSION Session, DATETIME GMT, DATETIME Local);
        void TimeCorrection(SESSION Session, ref CORRECTION Сorrection);
    }
}
