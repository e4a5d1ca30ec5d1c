/*
 * Holds a native module handle for protocol access and offers reads that return raw bytes or text,
 * or copy an address into a caller's wide-character buffer. Dispose frees the handle, and
 * Prot.Default gives one shared instance.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Config;
using v1;

namespace Protocols
{
    public unsafe partial class Protocol: IDisposable
    {
        private HINSTANCE__* hProt;
        private HINSTANCE__* hComm;
        private String errorCaption;

        public Protocol()
        {
            hProt = null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                if (hProt != null)
                {
                    Module1.FreeLibrary(hProt);
                }
                // Nulling the handle after freeing it keeps a second Dispose from freeing it
                // again.
                hProt = null;
            }
        }

        #region Освобождение управляемых ресурсов
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion

        public String GetError()
        {
            return errorCaption;
        }

       
        public byte[] Read(char* pIdentifier, byte* param, [MarshalAs(UnmanagedType.U1)] bool isoterwise) 
        {
            return Read(pIdentifier, 0, param, isoterwise);
        }

        public void ReadMAKAddress(char* pIdentifier)
        {
            Zaltetra.Tools.StrToWchar(GetCEAddress(), pIdentifier);
        }
        public String ReadToString(char* pIdentifier, byte* param, [MarshalAs(UnmanagedType.U1)] bool isoterwise)
        {
            byte[] arr = Read(pIdentifier, 0, param, isoterwise);
            // The length passed is taken from the returned array, so the text covers every byte
            // Read returned.
            return Tools.ToString(arr, (uint)arr.Length);
        }
    }

    public class Prot
    {
        /// <summary>
        /// Created once, when Prot is first used; every caller shares this instance and its handle.
        /// </summary>
        public static Protocol Default = new Protocol();
    }
}
