/*
 * Configuration handlers for a meter's passwords, keys and one user text point over a DLMS
 * session. Before-write handlers throw when the text has a character that IsUTF7String rejects.
 * Write handlers send the value either as an attribute write or through Action. Action runs a
 * COSEM method and frees the unmanaged memory its argument used. СUserPointItem builds an item
 * with one text parameter on 0.0.96.1.10.255 and applies the same character check before writing
 * it.
 */
using System;
using System.Windows.Forms;
using Zaltetra;
using Zaltetra.Config;
using dlms_vers_v3;
using Zaltetra.Journal;
using static dlms_vers.Prot;
using dlms_vers;
using CosemConst;

    namespace dlms_vers_v3
    {
        partial class CCommsParametr
        {
            /// <summary>
            /// Returns true only when every character has a code from 32 to 127 and is not 33, 40,
            /// 41, 47, 63 or 126. An empty string returns true. Example: "abc" returns true; "a/b"
            /// stops at index 1 and returns false.
            /// </summary>
            static public Boolean IsUTF7String(String writeValue)
            {
                Int32 items = 0;
                if (0 < writeValue.Length)
                {
                    do
                    {
                        if (writeValue[items] < 32
                            || writeValue[items] > 127
                            || writeValue[items] == 33
                            || writeValue[items] == 40
                            || writeValue[items] == 41
                            || writeValue[items] == 47
                            || writeValue[items] == 63
                            || writeValue[items] == 126)
                        {
                            return false;
                        }
                        ++items;
                    }
                    while (items < writeValue.Length);
                }

                return true;
            }

            /// <summary>
            /// The seven BeforeWritePassw handlers differ only in name. Each one runs the same
            /// check on the first value of the request.
            /// </summary>
            unsafe static public void BeforeWritePasswUser(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswAdmin(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswReader(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswConfig(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswAuth(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswShifr(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            unsafe static public void BeforeWritePasswKek(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                CheckWritePassw(configRequest);
            }

            /// <summary>
            /// The reader's password is the secret of its association (0.0.40.0.2.255, attribute
            /// 7); the configurator's is changed by its association's method 2.
            /// </summary>
            unsafe static public void WritePsw32Value(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                // Collects the unmanaged blocks allocated for the text and is passed with the text
                // to CfgValue.Write.
                System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
                CfgValue.Write(Session, "0.0.40.0.2.255", 15, 7, CfgValue.Text(CfgValue.GetText(configRequest.GetValue(0)), memory), memory);
            }

            unsafe static public void WritePsw48Value(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                // The password text is built inside Action, so its memory is freed there once the
                // method has run.
                Action(Session, СAccessItem48.ConfigAssociationObis, 15, 2, m => CfgValue.Text(CfgValue.GetText(configRequest.GetValue(0)), m));
            }

            /// <summary>
            /// Runs the method with the parameter, freeing the memory its items took.
            /// </summary>
            unsafe static void Action(SESSION Session, string obis, byte ic, byte method, Func<System.Collections.Generic.List<IntPtr>, VarValue> param)
            {
                System.Collections.Generic.List<IntPtr> memory = new System.Collections.Generic.List<IntPtr>();
                // The parameter is built first, so every block it allocates is recorded in memory
                // before the call.
                VarValue value = param(memory);
                try
                {
                    // The address of the local value is passed. It stays valid through the call
                    // because value lives in this frame.
                    dll.dlms_ExecuteAction(Session, obis, ic, method, &value);
                }
                finally
                {
                    // Runs whether or not the action throws, and releases each recorded block with
                    // FreeHGlobal.
                    foreach (IntPtr p in memory)
                        System.Runtime.InteropServices.Marshal.FreeHGlobal(p);
                }
            }

            /// <summary>
            /// A key goes to the security setup by its key transfer (method 2): key 2 the
            /// authentication key, 0 the encryption key, 3 the master key (KEK).
            /// </summary>
            unsafe static void WriteKey(SESSION Session, ConfigRequest configRequest, int keyId)
            {
                string text = CfgValue.GetText(configRequest.GetValue(0));
                // The method argument is an array holding one structure: the key id as an enum,
                // then the key text.
                Action(Session, СAccessItem48.SecuritySetupObis, 64, 2, m => CfgValue.Items(DLMS_TYPE.Array, new VarValue[] { CfgValue.Items(DLMS_TYPE.Structure, new VarValue[] { CfgValue.Num(DLMS_TYPE.Enum, keyId), CfgValue.Text(text, m) }, m) }, m));
            }

            unsafe static public void WritePsw64AuthValue(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                WriteKey(Session, configRequest, 2);
            }

            unsafe static public void WritePsw64ShifrValue(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                WriteKey(Session, configRequest, 0);
            }

            unsafe static public void WritePsw64KekValue(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                WriteKey(Session, configRequest, 3);
            }

            /// <summary>
            /// A password to write must be of the characters IsUTF7String accepts; otherwise the
            /// write stops here, before the meter is asked.
            /// </summary>
            unsafe static void CheckWritePassw(ConfigRequest configRequest)
            {
                VALUE* value = configRequest.GetValue(0);
                // A null value skips the check. Text that fails the check throws before any write.
                if (value != null && !IsUTF7String(CfgValue.GetText(value)))
                {
                    throw new Exception("Пароль содержит недопустимые символы");
                }
            }

            /// <summary>
            /// The same check for the text of an identification point.
            /// </summary>
            unsafe static public void BeforeWriteIdpas(ConfigParametr sender, SESSION Session,
                                                            ConfigRequest configRequest, void* pProcessCallBack)
            {
                VALUE* value = configRequest.GetValue(0);
                if (value != null && !IsUTF7String(CfgValue.GetText(value)))
                {
                    throw new Exception("Текст содержит недопустимые символы");
                }
            }
        }

        partial class СUserPointItem : ConfigItem
        {
            /// <summary>
            /// If Init, the editor or the group setup throws, the partly built item is disposed and
            /// the exception passes on to the caller.
            /// </summary>
            public СUserPointItem(Int32 idItem, Int32 captID, Boolean visible = true)
            {
                Boolean success = false;
                try
                {
                    Init(idItem, captID, visible);
                    IntegerEditor e = new IntegerEditor(0, 32);
                    // The editor index returned by AddEditor is bound to the text parameter in
                    // AddGroupPoint.
                    int ePoinr_ID = AddEditor(e);
                    AddGroupPoint(ePoinr_ID);
                    success = true;
                }
                finally
                {
                    if (!success)
                    {
                        base.Dispose(true);
                    }
                }

            }

            unsafe private void AddGroupPoint(Int32 ePoinr_ID)
            {
                ConfigParametr p;

                // The group and its parameter both use 10690, and the group gets value 6002.
                ConfigGroup cg = new ConfigGroup(10690);
                cg.AddValue(6002);
                AddGroup(cg);

                p = new ConfigParametr(10690, ParameterAccessType.ReadWrite, -1, "0.0.96.1.10.255");
                // Reads and writes go through IC1StringParametr, as the text of attribute 2 of a
                // class 1 object. BeforeWriteIdpas runs before the write.
                p.OnRead += IC1StringParametr.ReadValue;
                p.OnWrite += WriteUserPointValue;
                p.OnBeforeExecute += CCommsParametr.BeforeWriteIdpas;
                p.AddEditor(ePoinr_ID);
                cg.AddParametr(p);
            }

            /// <summary>
            /// Passes the same arguments on to IC1StringParametr.WriteValue.
            /// </summary>
            unsafe private static void WriteUserPointValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
            {
                IC1StringParametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
            }

            private Int32 CreatePointEditor()
            {
                var e = new IntegerEditor(0, 32);
                return AddEditor(e);
            }
        }
    }
