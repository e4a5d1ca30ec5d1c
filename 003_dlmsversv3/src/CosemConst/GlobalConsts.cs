/*
 * Keeps per-meter DLMS object setups and stores them as XML in the local application-data folder.
 * MeterSettList holds one static MetersDlmsSettingsList. GetMeterSeetings loads that list from the
 * file when it finds the list empty, then picks the MetersDlmsSetting whose CSSD matches in V0 to
 * V4. Each setting holds SaveObj entries, and each entry pairs a COSEM object with its capture
 * list. GetCaptureItems returns the capture list for an OBIS code, and Save writes the whole list
 * back to the same file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.IO;
using dlms_vers;
using dlms_vers_v3;

namespace CosemConst
{
    /// <summary>
    /// One COSEM object and the capture objects stored for it. XmlSerializer writes both public
    /// read/write properties.
    /// </summary>
    public class SaveObj
    {
        private CosemObjectM _saveCode;
        private List<CaptureObject> _captureItems;

        public SaveObj()
        {
            _saveCode = new CosemObjectM();
            _captureItems = new List<CaptureObject>(100);
        }

        public CosemObjectM SaveCode { get => _saveCode; set => _saveCode = value; }
        public List<CaptureObject> CaptureItems { get => _captureItems; set => _captureItems = value; }
    }

    public class MetersDlmsSetting
    {
        private CSSD _cssd;
        private List<SaveObj> _dlmsObjects;

        public CSSD Cssd { get => _cssd; set => _cssd = value; }
        public List<SaveObj> DlmsObjects { get => _dlmsObjects; set => _dlmsObjects = value; }

        public MetersDlmsSetting()
        {
            _cssd = new CSSD();
            _dlmsObjects = new List<SaveObj>(100);
        }

        /// <summary>
        /// Scans the list in order and returns the capture list of the first SaveObj whose OBIS
        /// equals code by IsEqual. An empty list or no match returns null, so callers must check. A
        /// later entry with the same OBIS is never reached.
        /// </summary>
        public List<CaptureObject> GetCaptureItems(ObisCodeM code)
        {
            Int32 iDlmsObjects = 0;
            if(iDlmsObjects < _dlmsObjects.Count)
            {
                do
                {
                    var savObj = _dlmsObjects[iDlmsObjects];
                    if (savObj.SaveCode.Obis.IsEqual(code))
                    {
                        return savObj.CaptureItems;
                    }
                    ++iDlmsObjects;
                }
                while (iDlmsObjects < _dlmsObjects.Count);
            }

            return null;
        }
    }

    /// <summary>
    /// Root object of the XML file. SList holds one setting per meter.
    /// </summary>
    public class MetersDlmsSettingsList
    {
        private List<MetersDlmsSetting> _list;

        public MetersDlmsSettingsList()
        {
            _list = new List<MetersDlmsSetting>(10);
        }

        public List<MetersDlmsSetting> SList { get => _list; set => _list = value; }

        /// <summary>
        /// Serializes this whole object and overwrites any existing file. Any exception is caught
        /// and ignored, so the caller gets no sign that the file was not written.
        /// </summary>
        public void SaveToFile(String fileName)
        {
            try
            {
                XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                StreamWriter streamWriter = new StreamWriter(fileName, false);
                xmlSerializer.Serialize(streamWriter, this);
                streamWriter.Close();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// A missing file leaves the current list untouched. Otherwise the list read from the file
        /// replaces the current one; it is not merged. Any read error is caught, which also leaves
        /// the list as it was.
        /// </summary>
        public void LoadFromFile(String fileName)
        {
            try
            {
                if (File.Exists(fileName))
                {
                    XmlSerializer xmlSerializer = new XmlSerializer(this.GetType());
                    using (FileStream sr = new FileStream(fileName, FileMode.Open))
                    {
                        MetersDlmsSettingsList settings = (MetersDlmsSettingsList)xmlSerializer.Deserialize(sr);
                        if (settings != null)
                        {
                            // Only the list is kept from the new deserialized instance.
                            _list = settings.SList;
                        }
                    }
                }
            }
            catch (Exception)
            {}
        }

    }

    public partial class MeterSettTools
    {
        public static String GetCurrentPath()
        {
            FileInfo fileInfo = new FileInfo(GetCurrentFullFileName());
            return fileInfo.DirectoryName;
        }

        /// <summary>
        /// The LocalApplicationData folder combined with MetersDlmsSettingsList.txt, although the
        /// content written there is XML.
        /// </summary>
        public static String GetTempPathMy()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "MetersDlmsSettingsList.txt");
        }
    }

    public class MeterSettList
    {
        /// <summary>
        /// Shared by the whole process. FileName is fixed from GetTempPathMy when the class is
        /// first used.
        /// </summary>
        public static MetersDlmsSettingsList Settings = new MetersDlmsSettingsList();
        public static String FileName = MeterSettTools.GetTempPathMy();

        public static void Save()
        {
            Settings.SaveToFile(MeterSettList.FileName);
        }

        /// <summary>
        /// An empty list triggers a load from FileName. If the file is missing or unreadable, the
        /// list stays empty and the load is tried again on the next call. Returns the first setting
        /// whose CSSD matches the argument in all of V0 to V4, or null.
        /// </summary>
        public static MetersDlmsSetting GetMeterSeetings(CSSD cssd)
        {
            if (Settings.SList.Count == 0)
            {
                Settings.LoadFromFile(FileName);
            }

            MetersDlmsSetting setting;
            Int32 iSList = 0;
            if (iSList < Settings.SList.Count)
            {
                do
                {
                    setting = Settings.SList[iSList];
                    if (setting.Cssd.V0 == cssd.V0
                        && setting.Cssd.V1 == cssd.V1
                        && setting.Cssd.V2 == cssd.V2
                        && setting.Cssd.V3 == cssd.V3
                        && setting.Cssd.V4 == cssd.V4)
                    {
                        return setting;
                    }
                    ++iSList;
                }
                while (iSList < Settings.SList.Count);
            }

            return null;
        }

    }
}
