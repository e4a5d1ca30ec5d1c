/*
 * Builds the configuration item for one communication port of the meter. CreateItem constructs the
 * item, registers its value editors, then fills a single group with protocol, profile, address,
 * baud rate and two timeout parameters. Each parameter is tied to an editor by the index AddEditor
 * returned, and to its port through Tag, so the shared handlers elsewhere in this partial class
 * know which port they serve. Before each read, and before execution for most parameters,
 * ResetCommАvailability clears the static flag ReadАvailabilityComm, which all ports share. The
 * port number indexes four-element arrays, so it must be 0 to 3.
 */
using System.Runtime.InteropServices;
using Zaltetra;
using Zaltetra.Config;
using Zaltetra.Interface_classes;
using System.Windows.Forms;
using static Zaltetra.Config.ParameterAccessType;

namespace dlms_vers_v3
{
    internal partial class CCommItemEgypt : ConfigItem
    {
        /// <summary>
        /// Init runs inside try/finally: flag becomes true only after Init returns. If Init throws,
        /// base.Dispose(true) releases the half-built item before the exception leaves the
        /// constructor.
        /// </summary>
        public CCommItemEgypt(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var flag = false;
            try
            {
                this.Init(idItem, captionID, visible);
                flag = true;
            }
            finally
            {
                if (!flag)
                {
                    base.Dispose(true);
                }
            }
        }

        /// <summary>
        /// Editors are created first because their indices are handed to the parameter builders
        /// below. portNumb indexes IC20, IC22 and captID, so any value outside 0..3 throws
        /// IndexOutOfRangeException. The protocol editor gets portNumb + 1, so port 2 passes 3.
        /// </summary>
        public static ConfigItem CreateItem(int idItem, int captionID, int portNumb, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            var conf = new dlms_vers_v3.CCommItemEgypt(idItem, captionID, visible);

            //Создаём редакторы для протокола, таймаута и адреса
            int eProtID = conf.CreateEditorProtocol(portNumb + 1);
            int eTimeOutID = conf.CreateEditorTimeOut();
            int eAddressID = conf.CreateEditorAddress();
            int eBaudRateID = conf.CreateBaudRateEditorCom2();
            conf.CreateBaudRateEditorOpto();
            int eHLDCWRAPEDID = conf.CreateEditorHLDCWRAPED();


            // One entry per port. For portNumb 1 the protocol parameter gets "0.0.20.0.1.255",
            // while address, baud rate and HDLC timeout all get "0.1.22.0.0.255".
            string[] IC20 = { "0.0.20.0.0.255", "0.0.20.0.1.255", "0.1.20.0.1.255", "0.2.20.0.1.255" };
            string[] IC22 = { "0.0.22.0.0.255", "0.1.22.0.0.255", "0.2.22.0.0.255", "0.3.22.0.0.255" };
            int[] captID = { 4110, 4111, 4112, 4113 };
            // Group caption follows the port, e.g. port 3 gives 4113, the same captionID
            // Ce308Egypt passes for that port.
            var group = new ConfigGroup(captID[portNumb]);
            group.AddValue(6002);
            conf.AddGroup(group);
            conf.AddParametrProt(ref group, portNumb, eProtID, IC20[portNumb]);
            conf.AddParametrProfile(ref group, portNumb, eHLDCWRAPEDID);
            conf.AddParametrAddress(ref group, portNumb, eAddressID, IC22[portNumb]);
            conf.AddParametrBaudRate(ref group, portNumb, eBaudRateID, IC22[portNumb]);            
            conf.AddParametrTimeOutHldc(ref group, portNumb, eTimeOutID, IC22[portNumb]);
            // The wrapped timeout gets its own editor accepting 10..65535, not the 3..120 editor
            // used by the HDLC timeout.
            conf.AddParametrTimeOutWrapped(ref group, portNumb, conf.AddEditor(new CAmountValidator(10, 65535)));

            return conf;
        }

        /// <summary>
        /// OnBeforeExecute uses BeforeWritePort here, while address, baud rate and timeouts use
        /// ResetCommАvailability instead.
        /// </summary>
        private unsafe void AddParametrProt(ref ConfigGroup group, int portNumb, int editorProtID, string obiseIC19)
        {
            var p = new ConfigParametr(8181, Read_Write, 0, obiseIC19);
            p.OnRead += ReadProtValue;
            p.OnWrite += WriteProtValue;
            p.OnBeforeExecute += BeforeWritePort;
            p.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            p.Tag = portNumb;
            p.AddEditor(editorProtID);
            group.AddParametr(p);
        }

        private unsafe void AddParametrAddress(ref ConfigGroup group, int portNumb, int editorAddressID, string obiseIC22)
        {
            // Port 0 gets a read-only address, and ports 1 to 3 get a writable one. Written values
            // go through the 16..16381 editor.
            ParameterAccessType c = (portNumb == 0) ? Read_Only : Read_Write;
            ParameterAccessType access = c;
            var pAddress = new ConfigParametr(4105, access, -1, obiseIC22);
            //Создаём обработчики чтения и записи
            pAddress.OnRead += ReadAddressValue;
            pAddress.OnWrite += WriteAddressValue;
            pAddress.OnBeforeExecute += ResetCommАvailability;
            pAddress.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            pAddress.Tag = portNumb;
            pAddress.AddEditor(editorAddressID);
            group.AddParametr(pAddress);
        }

        private unsafe void AddParametrBaudRate(ref ConfigGroup group, int portNumb, int eBaudRateID, string obiseIC22)
        {
            ConfigParametr pBaudRate = new ConfigParametr(4137, Read_Write, -1, obiseIC22);
            //Создаём обработчики чтения и записи
            pBaudRate.OnRead += ReadBaudRateValue;  
            pBaudRate.OnBeforeExecute += ResetCommАvailability;
            pBaudRate.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            pBaudRate.Tag = portNumb;
            // The write handler depends on the port: 0 and 1 share WriteBaudRateValueOptoAndCom1,
            // and 2 and 3 use WriteBaudRateValue. Any other value leaves the parameter with no
            // write handler.
            switch (portNumb)
            {
                case 0:
                case 1:
                    pBaudRate.OnWrite += WriteBaudRateValueOptoAndCom1;
                    break;
                case 2:
                case 3:
                    pBaudRate.OnWrite += WriteBaudRateValue;
                    break;
            }
            pBaudRate.AddEditor(eBaudRateID);
            group.AddParametr(pBaudRate);
        }

        private unsafe void AddParametrProfile(ref ConfigGroup group, int portNumb, int eHLDCWRAPEDID)
        {
            // Every port uses the same fixed OBIS name here; only Tag distinguishes them. Reads go
            // through HldcTcpReadValue, but writes share WriteProtValue with the protocol
            // parameter.
            var pProfile = new ConfigParametr(20180, Read_Write, 0, "0.0.135.210.0.255");
            pProfile.OnBeforeExecute += BeforeWritePort;
            pProfile.OnBeforeRead += ResetCommАvailability;
            pProfile.Tag = portNumb;
            pProfile.OnRead += HldcTcpReadValue;
            pProfile.OnWrite += WriteProtValue;
            pProfile.AddEditor(eHLDCWRAPEDID);
            group.AddParametr(pProfile);
        }

        private unsafe void AddParametrTimeOutWrapped(ref ConfigGroup group, int portNumb, int editorTimeOutID)
        {
            // Logical names indexed by port; port 0 gives "0.0.25.0.0.255" and port 3 gives
            // "0.3.25.0.0.255".
            var IC25 = new[] { "0.0.25.0.0.255", "0.1.25.0.0.255", "0.2.25.0.0.255", "0.3.25.0.0.255" };
            ConfigParametr pTimeOut;
            pTimeOut = new ConfigParametr(8186, Read_Write, -1, IC25[portNumb]);
            //Создаём обработчики чтения и записи
            pTimeOut.OnRead += TimeOutTcpReadValue;
            pTimeOut.OnWrite += TimeOutTcpWriteValue;
            pTimeOut.OnBeforeExecute += ResetCommАvailability;
            pTimeOut.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            pTimeOut.Tag = portNumb;
            pTimeOut.AddEditor(editorTimeOutID);
            group.AddParametr(pTimeOut);
        }

        private unsafe void AddParametrTimeOutHldc(ref ConfigGroup group, int portNumb, int editorTimeOutID, string obiseIC22)
        {
            ConfigParametr pTimeOut;
            // Uses the same per-port name as address and baud rate; parameter ID 8185 and the
            // timeout handlers set it apart.
            pTimeOut = new ConfigParametr(8185, Read_Write, -1, obiseIC22);
            //Создаём обработчики чтения и записи
            pTimeOut.OnRead += ReadTimeOutValue;
            pTimeOut.OnWrite += WriteTimeOutValue;
            pTimeOut.OnBeforeExecute += ResetCommАvailability;
            pTimeOut.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            pTimeOut.Tag = portNumb;
            pTimeOut.AddEditor(editorTimeOutID);
            group.AddParametr(pTimeOut);
        }

        private unsafe void AddParametrMaxPDUSizeRecived(ref ConfigGroup group, int portNumb, int editorTimeOutID)
        {
            // Names come from a local per-port array, so portNumb must again be 0 to 3.
            var IC22 = new[] { "0.0.22.0.0.255", "0.1.22.0.0.255", "0.2.22.0.0.255", "0.3.22.0.0.255" };
            ConfigParametr pMaxPduSizeRecived;
            pMaxPduSizeRecived = new ConfigParametr(8186, Read_Write, -1, IC22[portNumb]);
            //Создаём обработчики чтения и записи
            pMaxPduSizeRecived.OnRead += MaxPduSizeReadValue;
            pMaxPduSizeRecived.OnWrite += MaxPduSizeWriteValue;
            pMaxPduSizeRecived.OnBeforeExecute += ResetCommАvailability;
            pMaxPduSizeRecived.OnBeforeRead += ResetCommАvailability;
            //Сохраняем номер порта
            pMaxPduSizeRecived.Tag = portNumb;
            pMaxPduSizeRecived.AddEditor(editorTimeOutID);
            group.AddParametr(pMaxPduSizeRecived);
        }
        #region CreateEditors
        /// <summary>
        /// Offers two choices, stored values 1 and 2 under captions 4142 and 4143.
        /// </summary>
        private int CreateEditorProtocol(int numbComm)
        {
            var editorProt = new CVariantsList();
            editorProt.AddItem(4142, 1);
            editorProt.AddItem(4143, 2);           
            var result = this.AddEditor(editorProt);
            return result;
        }

        /// <summary>
        /// HDLC timeout values are limited to 3..120.
        /// </summary>
        private int CreateEditorTimeOut()
        {
            return this.AddEditor(new CAmountValidator(3, 120));
        }

        private int CreateEditorAddress()
        {
            return AddEditor(new CAmountValidator(16, 16381));
        }

        private int CreateBaudRateEditorOpto()
        {
            CVariantsList variantList = new CVariantsList();
            int num = 0;
            // The do/while adds seven entries for num 0 to 6, caption 4170 + num with value num,
            // so the third entry is caption 4172 with value 2.
            do
            {
                variantList.AddItem(4170 + num, (long)num);
                num++;
            }
            while (num <= 6);
            return AddEditor(variantList);
        }

        private int CreateBaudRateEditor()
        {
            CVariantsList l = new CVariantsList();
            int num = 0;
            do
            {
                l.AddItem(4170 + num, (long)num);
                num++;
            }
            while (num <= 6);
            return AddEditor(l);
        }

        private int CreateBaudRateEditorCom2()
        {
            CVariantsList l = new CVariantsList();
            int num = 0;
            // Same pattern run to 9, giving ten entries (captions 4170..4179, values 0..9). Its
            // first seven entries match the seven-entry lists.
            do
            {
                l.AddItem(4170 + num, (long)num);
                num++;
            }
            while (num <= 9);
            return AddEditor(l);
        }

        private int CreateEditorHLDCWRAPED()
        {
            // Two choices with stored values 0 and 1.
            var editorProt = new CVariantsList();
            editorProt.AddItem(20181, 0);
            editorProt.AddItem(20182, 1);
            var result = this.AddEditor(editorProt);
            return result;
        }
        #endregion

        #region Event reset bool
        /// <summary>
        /// Matches the ConfigParametr event signature but ignores all its arguments. Because the
        /// flag it clears is static, a read on any port resets it for every port.
        /// </summary>
        private unsafe static void ResetCommАvailability(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadАvailabilityComm = false;
        }
        #endregion

        /// <summary>
        /// Static, so both flags are shared by every CCommItemEgypt instance, that is by all four
        /// ports.
        /// </summary>
        private static bool ReadАvailabilityComm;
        private static bool IsComАvailable;


    }
}
