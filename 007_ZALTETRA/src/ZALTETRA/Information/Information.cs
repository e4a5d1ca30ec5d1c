using System;
using ZALTETRA.Util;
using ZALTETRA.SDK.Session;
using ZALTETRA.Common.ProcessContext;
using ZALTETRA.SDK.Information;
using TPL = ZALTETRA.SDK.Trace.Log;
using TFIO = ZALTETRA.SDK.FileInputOutput;

namespace ZALTETRA.Information
{
    // Delegate for event call back
    public unsafe delegate void GetInformationEventHandler(SESSION Session, INFO_DESC *pInfo,
        uint Count, void* pProcessCallBack);
}
