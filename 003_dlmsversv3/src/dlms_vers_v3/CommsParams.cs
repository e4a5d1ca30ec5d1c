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
            /// Accepts only printable ASCII 32..127 and rejects ! ( ) / ? ~; an empty string
            /// returns true and null throws.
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
            /// All seven password hooks below run the same check and ignore sender, session and
            /// callback, so a rule for only one password type cannot be added here.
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
            /// A password to write must be of the characters IsUTF7String accepts; otherwise the
            /// write stops here, before the meter is asked.
            /// </summary>
            unsafe static void CheckWritePassw(ConfigRequest configRequest)
            {
                VALUE* value = configRequest.GetValue(0);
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
            public СUserPointItem(Int32 idItem, Int32 captID, Boolean visible)
            {
                // If any step throws, the base object is disposed before the exception propagates,
                // so a half-built item is not left holding resources.
                Boolean success = false;
                try
                {
                    Init(idItem, captID, visible);
                    v e = new v(0, 32);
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

                ConfigGroup cg = new ConfigGroup(10690);
                cg.AddValue(6002);
                AddGroup(cg);

                // Group and parameter share id 10690; reads and writes go to "0.0.96.1.10.255" and
                // run BeforeWriteIdpas first.
                p = new ConfigParametr(10690, ParameterAccessType.ReadOrWrite, -1, "0.0.96.1.10.255");
                p.OnRead += IC1StringParametr.ReadValue;
                p.OnWrite += WriteUserPointValue;
                p.OnBeforeExecute += CCommsParametr.BeforeWriteIdpas;
                p.AddEditor(ePoinr_ID);
                cg.AddParametr(p);
            }

            unsafe private static void WriteUserPointValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
            {
                IC1StringParametr.WriteValue(sender, Session, configRequest, pProcessCallBack);
            }

            private Int32 CreatePointEditor()
            {
                var e = new v(0, 32);
                return AddEditor(e);
            }
        }
    }
