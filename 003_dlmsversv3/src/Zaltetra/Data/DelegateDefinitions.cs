/*
 * Declares unsafe callback signatures for data and meter-info requests. Handlers get a session and
 * read or fill results through raw pointers instead of returning them.
 */
namespace Zaltetra.Data
{
    public unsafe delegate void GetDataInfoEventHandler(SESSION Session, DATA_INFO* pDataInfo, bool* IsOpenSes);
    public unsafe delegate void GetDataByMCEventHandler(SESSION Session, System.Collections.Generic.List<CData> datas, void* pProcessCallBack, bool* IsOpenSes);
    public unsafe delegate void GetData40ByMCEventHandler(SESSION Session, System.Collections.Generic.List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes);
    public unsafe delegate void GetDataItemEventHandler(SESSION Session, System.Collections.Generic.List<CData> datas, void* pProcessCallBack, bool* IsOpenSes);
    public unsafe delegate void GetDataItem40EventHandler(SESSION Session, System.Collections.Generic.List<CData40> datas, void* pProcessCallBack, bool* IsOpenSes);
    /// <summary>
    /// This is the only delegate here that returns its result as a value instead of writing it
    /// through a pointer.
    /// </summary>
    public delegate uint GetDataLastIndexEventHandler();
    public unsafe delegate void GetMCInfoEventHandler(object sender, SESSION Session, bool* IsOpenSes, MC_INFO* pDesc);
}
