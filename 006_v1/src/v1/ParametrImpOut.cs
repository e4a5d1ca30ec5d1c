using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// What the pulse output gives: bit 2 of the register that ParametrReactEnergy shares.
    /// </summary>
    unsafe class ParametrImpOut
    {
        public static void ReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParametrReactEnergy.ReadBits(sender, configRequest, 2, 1);
        }

        public static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ParametrReactEnergy.WriteBits(sender, configRequest, 2, 1);
        }
    }
}
