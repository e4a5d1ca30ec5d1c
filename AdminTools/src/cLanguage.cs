/*
 * Loads translated captions for eight module slots from files in cMain.LANGUAGE_FOLDER and looks
 * them up by slot and caption ID. LoadLanguageList reads language.dss into LanguageList and
 * empties every slot's captions. SetModuleName gives a slot its file name and loads its .lng file.
 * SetLanguage switches the active ID only to a listed one and reloads all eight slots. Lookups
 * return captions of the active language as a string, or write them as UTF-16 into caller memory.
 * All state is static, and malformed lines are skipped without notice.
 */
namespace AdminTools
{
    public class cLanguage
    {
        /// <summary>
        /// Every member is static, and the private constructor stops instances being created
        /// outside the class.
        /// </summary>
        private cLanguage()
 		{
       	}

        public struct LANGUAGE_DESC
        {
            public uint ID;
            public string Description;
        }

        public struct CAPTION_DESC
        {
            public int ID;
            public string Description;
        }

        /// <summary>
        /// Name is the base of the slot's .lng file name and the value its MODULE line must match.
        /// </summary>
        public struct MODULE_DESC
        {
            public string Name;
            public CAPTION_DESC[] Caption;
        }

        /// <summary>
        /// Default language ID 1049; it only changes through SetLanguage, which accepts IDs present
        /// in LanguageList.
        /// </summary>
        // Caption slots of the program's own parts; the module types 2 to 5 use their own numbers.
        public const byte MODULE_MAIN_TYPE = 0;
        public const byte MODULE_AUDIT_TYPE = 6;
        public const byte MODULE_USER_TYPE = 7;

        public static uint LanguageID = 1049;
        public static LANGUAGE_DESC[] LanguageList = new LANGUAGE_DESC[0];
        /// <summary>
        /// Indexed by module type; every method checks ModuleType &lt; 8 before indexing, and each
        /// Caption array starts null until LoadLanguageList or LoadModuleLanguage sets it.
        /// </summary>
        private static MODULE_DESC[] ModuleDesc = new MODULE_DESC[8];


        /// <summary>
        /// Searches LanguageList in order; on a match it stores the ID and reloads all eight slots,
        /// ignoring each load result, so a slot whose file is missing ends with no captions. An
        /// unlisted ID, or any ID while the list is empty, returns false and changes nothing.
        /// </summary>
        public static bool SetLanguage(uint LangID)
        {
            for (int i = 0; i < LanguageList.Length; i++)
            {
                if (LangID == LanguageList[i].ID)
                {
                    LanguageID = LangID;
                    for (byte j = 0; j < 8; j++)
                    {
                        LoadModuleLanguage(j);
                    }
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Each line of language.dss is a hex ID, '=' and a description, e.g. "1A=Text" gives ID 26
        /// and Description "Text". Lines without '=', or with a key that is not hex, throw inside
        /// the try and are skipped, and repeated IDs are appended as separate entries.
        /// </summary>
        public static void LoadLanguageList()
        {
            System.IO.StreamReader objStreamReader = null;
            LANGUAGE_DESC[] LanguageDesc;
            uint LID = 0;
            string CaptionInfo, StrTemp1;
            int i;

            LanguageList = new LANGUAGE_DESC[0];

            // Emptying every slot here means captions are blank until SetModuleName or SetLanguage
            // loads them again.
            for (i = 0; i < 8; i++)
            {
                ModuleDesc[i].Caption = new CAPTION_DESC[0];
            }

            CaptionInfo = cMain.LANGUAGE_FOLDER + "language.dss";

                // If the file is missing or fails to open, LanguageList stays empty and
                // SetLanguage rejects every ID.
                if (System.IO.File.Exists(CaptionInfo))
                {
                    try
                    {
                        objStreamReader = System.IO.File.OpenText(CaptionInfo);
                    }
                    catch (System.Exception)
                    {
                        objStreamReader = null;
                    }
                }


            if (objStreamReader != null)
            {
                while (!objStreamReader.EndOfStream)
                {
                    CaptionInfo = objStreamReader.ReadLine();
                    CaptionInfo = CaptionInfo.Trim();

                    try
                    {
                        StrTemp1 = CaptionInfo.Substring(0, CaptionInfo.IndexOf("="));
                        LID = System.Convert.ToUInt32(StrTemp1, 16);
                        // The array grows by one per line by copying into a temporary array and
                        // back, so entries keep file order.
                        LanguageDesc = new LANGUAGE_DESC[LanguageList.Length];
                        for (i = 0; i < LanguageList.Length; i++)
                        {
                            LanguageDesc[i].ID = LanguageList[i].ID;
                            LanguageDesc[i].Description = LanguageList[i].Description;
                        }

                        LanguageList = new LANGUAGE_DESC[LanguageDesc.Length + 1];
                        for (i = 0; i < LanguageDesc.Length; i++)
                        {
                            LanguageList[i].ID = LanguageDesc[i].ID;
                            LanguageList[i].Description = LanguageDesc[i].Description;
                        }

                        LanguageList[LanguageList.Length - 1].ID = LID;
                        // Everything after the first '=' is the description, so any later '='
                        // characters stay in the text.
                        LanguageList[LanguageList.Length - 1].Description = CaptionInfo.Substring(CaptionInfo.IndexOf("=") + 1);
                    }
                    catch (System.Exception)
                    {
                    }
                }

                objStreamReader.Close();
            }
        }

        /// <summary>
        /// Rebuilds one slot's captions from its .lng file, keeping only lines for the active
        /// LanguageID. Returns true once the file has been read to the end. Returns false for a
        /// slot of 8 or more, a missing or unopenable file, or a MODULE line naming another module;
        /// in that last case, captions read before the line stay in the slot.
        /// </summary>
        private static bool LoadModuleLanguage(byte ModuleType)
        {
            System.IO.StreamReader objStreamReader = null;
            CAPTION_DESC[] CaptionDesc;
            int i, tempLen;
            uint LangID;
            string CaptionInfo, StrTemp1, StrTemp2;

            if (ModuleType < 8)
            {
                // The slot is emptied before the file check, so a failed load leaves no captions
                // rather than those of the previous language.
                ModuleDesc[ModuleType].Caption = new CAPTION_DESC[0];
                CaptionInfo = cMain.LANGUAGE_FOLDER + ModuleDesc[ModuleType].Name + ".lng";

                if (System.IO.File.Exists(CaptionInfo))
                {
                    try
                    {
                        objStreamReader = System.IO.File.OpenText(CaptionInfo);
                    }
                    catch (System.Exception)
                    {
                        objStreamReader = null;
                    }
                }

                if (objStreamReader != null)
                {
                    while (!objStreamReader.EndOfStream)
                    {
                        CaptionInfo = objStreamReader.ReadLine();
                        // A whitespace-only line gets past this check but has no '=' after
                        // trimming, so Substring throws and the catch drops it.
                        if (CaptionInfo != "")
                        {
                            try
                            {
                                CaptionInfo = CaptionInfo.Trim();
                                StrTemp1 = CaptionInfo.Substring(0, CaptionInfo.IndexOf("="));

                                // A MODULE=name line ties the file to this slot; a different name
                                // closes the reader and stops the load.
                                if (StrTemp1 == "MODULE")
                                {
                                    StrTemp1 = CaptionInfo.Substring(CaptionInfo.IndexOf("=") + 1);
                                    if (StrTemp1 != ModuleDesc[ModuleType].Name)
                                    {
                                        objStreamReader.Close();
                                        return (false);
                                    }
                                }
                                else
                                {
                                    // Other keys are hex: the first 8 digits give the language ID
                                    // and the next 8 the caption ID, e.g. "0000001A00000003" gives
                                    // language 26 and caption 3. Too short a key throws and is
                                    // skipped, and Convert reads FFFFFFFF in base 16 as -1.
                                    LangID = System.Convert.ToUInt32(StrTemp1.Substring(0, 8), 16);
                                    if (LangID == LanguageID)
                                    {
                                        tempLen = System.Convert.ToInt32(StrTemp1.Substring(8, 8), 16);
                                        CaptionDesc = new CAPTION_DESC[ModuleDesc[ModuleType].Caption.Length];
                                        for (i = 0; i < ModuleDesc[ModuleType].Caption.Length; i++)
                                        {
                                            CaptionDesc[i].ID = ModuleDesc[ModuleType].Caption[i].ID;
                                            CaptionDesc[i].Description = ModuleDesc[ModuleType].Caption[i].Description;
                                        }

                                        ModuleDesc[ModuleType].Caption = new CAPTION_DESC[CaptionDesc.Length + 1];
                                        for (i = 0; i < CaptionDesc.Length; i++)
                                        {
                                            ModuleDesc[ModuleType].Caption[i].ID = CaptionDesc[i].ID;
                                            ModuleDesc[ModuleType].Caption[i].Description = CaptionDesc[i].Description;
                                        }

                                        StrTemp2 = CaptionInfo.Substring(CaptionInfo.IndexOf("=") + 1);

                                        // Repeated caption IDs are all kept, and lookups return
                                        // the first in file order.
                                        ModuleDesc[ModuleType].Caption[ModuleDesc[ModuleType].Caption.Length - 1].ID = tempLen;
                                        ModuleDesc[ModuleType].Caption[ModuleDesc[ModuleType].Caption.Length - 1].Description = StrTemp2;
                                    }
                                }
                            }
                            catch (System.Exception)
                            {
                            }
                        }
                    }

                    objStreamReader.Close();
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Returns LoadModuleLanguage's result, so the new name is kept even when its file fails to
        /// load.
        /// </summary>
        public static bool SetModuleName(byte ModuleType, string ModuleName)
        {
            if (ModuleType < 8)
            {
                ModuleDesc[ModuleType].Name = ModuleName;
                return (LoadModuleLanguage(ModuleType));
            }

            return (false);
        }

        /// <summary>
        /// Copies the first matching caption into unmanaged memory as UTF-16 with a two-byte zero
        /// terminator, cut to Length-1 characters. For example, Length 5 with "Settings" writes
        /// "Sett" and the terminator, 10 bytes. Returns false for an unknown slot or caption ID.
        /// </summary>
        public static bool GetCaptionText(byte ModuleType, int CaptionID, System.IntPtr pDescription, uint Length)
        {
            if (ModuleType < 8)
            {
                for (int i = 0; i < ModuleDesc[ModuleType].Caption.Length; i++)
                {
                    if (ModuleDesc[ModuleType].Caption[i].ID == CaptionID)
                    {
                        int j;
                        int tempLen;
                        if (ModuleDesc[ModuleType].Caption[i].Description.Length >= (int)(Length - 1))
                        {
                            tempLen = (int)Length - 1;
                        }
                        else
                        {
                            tempLen = ModuleDesc[ModuleType].Caption[i].Description.Length;
                        }
                        char[] tempChar = ModuleDesc[ModuleType].Caption[i].Description.ToCharArray();
                        // Zeroing tempLen*2+2 bytes covers the characters plus the terminator; the
                        // next loop overwrites everything except the last two bytes.
                        for (j = 0; j < tempLen * 2 + 2; j++)
                        {
                            System.Runtime.InteropServices.Marshal.WriteByte(pDescription, j, 0);
                        }
                        for (j = 0; j < tempLen; j++)
                        {
                            // Each char is written as a 16-bit value at byte offset j*2.
                            System.Runtime.InteropServices.Marshal.WriteInt16(pDescription, j * 2, tempChar[j]);
                        }
                        return (true);
                    }
                }
            }

            return (false);
        }

        /// <summary>
        /// Uses the same first-match search as GetCaptionText, but an unknown slot or ID gives an
        /// empty string.
        /// </summary>
        public static string GetCaptionDesc(byte ModuleType, int CaptionID)
        {
            if (ModuleType < 8)
            {
                for (int i = 0; i < ModuleDesc[ModuleType].Caption.Length; i++)
                {
                    if (ModuleDesc[ModuleType].Caption[i].ID == CaptionID)
                    {
                        return (ModuleDesc[ModuleType].Caption[i].Description);
                    }
                }
            }

            return ("");
        }
    }
}
