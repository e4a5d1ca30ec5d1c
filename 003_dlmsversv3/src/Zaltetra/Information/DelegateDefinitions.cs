/*
 * Declares an unsafe callback taking a session, an INFO_DESC pointer, a count and a callback
 * pointer.
 */
namespace Zaltetra.Information
{
    public unsafe delegate void GetInformationEventHandler(SESSION Session, INFO_DESC* pInfo, uint Count, void* pProcessCallBack);
}
