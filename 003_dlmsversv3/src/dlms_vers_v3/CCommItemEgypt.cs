/*
 * Builds a configuration page for one meter port (0 to 3) and binds each of its parameters to
 * meter object reads and writes. CreateItem constructs the page and calls AddPort. AddPort first
 * registers the editors, then takes the port's group ID and logical names from four-entry tables,
 * then adds six parameters: protocol, profile bit, HDLC address, speed, HDLC time-out and wrapper
 * time-out. Each parameter keeps the port number in Tag, which the handlers use as a bit index or
 * to detect the optical port. Before-read and before-execute hooks clear the static
 * ReadАvailabilityComm flag shared by every instance, and validation hooks throw to refuse values
 * a port cannot take.
 */
using Zaltetra;

namespace dlms_vers_v3
{
    using Zaltetra.Config;
    using System;
    using System.Runtime.InteropServices;

    internal partial class CCommItemEgypt : ConfigItem
    {
        /// <summary>
        /// Static, so every page and port share one flag. ResetCommАvailability clears it before
        /// each read of every parameter here, and before execute of most of them.
        /// </summary>
        private static bool ReadАvailabilityComm;
        private static bool IsComАvailable;

        /// <summary>
        /// Init runs inside try so that if it throws, the finally disposes the partly built base
        /// object before the exception leaves the constructor. On success nothing is disposed.
        /// </summary>
        public CCommItemEgypt(int idItem, int captionID, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            bool success = false;
            try
            {
                this.Init(idItem, captionID, visible);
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

        /// <summary>
        /// The page is built first and then gets its one port group. portNumb must be 0 to 3,
        /// because AddPort indexes four-entry tables with it.
        /// </summary>
        public static ConfigItem CreateItem(int idItem, int captionID, int portNumb, [MarshalAs(UnmanagedType.U1)] bool visible)
        {
            CCommItemEgypt l_item = new CCommItemEgypt(idItem, captionID, visible);
            l_item.AddPort(portNumb);
            return l_item;
        }

        /// <summary>
        /// Adds the group of one port (0 to 3) with its editors to this page.
        /// </summary>
        protected void AddPort(int portNumb)
        {
            string[] itemStrID;
            string[] protStrID;
            int[] portIdenter;
            ConfigGroup group = null;
            CCommItemEgypt l_item = this;
            ///  -- Создание редакторов конфигурации
            int editorProtID;
            int editorTimeOutHldc;
            int editorAddressID;
            int editorBaudRateID;
            int editorHLDCWRAPEDID;
            // Editors are registered before any parameter because AddEditor returns the ID each
            // parameter later attaches. Passing portNumb + 1 lets CreateEditorProtocol tell port 0
            // (numbComm 1) from the other ports.
            editorProtID = l_item.CreateEditorProtocol(portNumb + 1);
            editorTimeOutHldc = l_item.AddEditor(new Range(3, 120));
            editorAddressID = l_item.AddEditor(new Range(16, 16381));
            // Every port's speed parameter gets the ten-entry list (values 0 to 9). The lower cap
            // for ports 0 and 1 is enforced only at write time by WriteBaudRateValueOptoAndCom1.
            editorBaudRateID = l_item.CreateBaudRateEditorCom2();
            l_item.CreateBaudRateEditorOpto();
            editorHLDCWRAPEDID = l_item.CreateEditorHLDCWRAPED();

            // Per-port lookup tables, all indexed by portNumb: the group ID, the protocol object's
            // logical name and the HDLC setup object's logical name. A portNumb outside 0 to 3
            // throws IndexOutOfRangeException at the first lookup, after the editors have already
            // been added.
            portIdenter        = new int[4];
            portIdenter[0]     = 4110;
            portIdenter[1]     = 4111;
            portIdenter[2]     = 4112;
            portIdenter[3]     = 4113;

            protStrID = new string[4];
            protStrID[0] = "0.0.20.0.0.255";
            protStrID[1] = "0.0.20.0.1.255";
            protStrID[2] = "0.1.20.0.1.255";
            protStrID[3] = "0.2.20.0.1.255";

            itemStrID = new string[4]; //CONST_OBIS_IC22
            itemStrID[0] = "0.0.22.0.0.255";
            itemStrID[1] = "0.1.22.0.0.255";
            itemStrID[2] = "0.2.22.0.0.255";
            itemStrID[3] = "0.3.22.0.0.255";

            // For example, portNumb 2 gives group 4112, protocol object 0.1.20.0.1.255 and HDLC
            // object 0.2.22.0.0.255.
            group = new ConfigGroup(portIdenter[portNumb]);
            group.AddValue(6002);
            l_item.AddGroup(group);

            // The parameters are added to the group in the order of these calls.
            l_item.AddParametrProt(ref group, portNumb, editorProtID, protStrID[portNumb]);
            l_item.AddParametrProfile(ref group, portNumb, editorHLDCWRAPEDID);
            l_item.AddParametrAddress(ref group, portNumb, editorAddressID, itemStrID[portNumb]);
            l_item.AddParametrBaudRate(ref group, portNumb, editorBaudRateID, itemStrID[portNumb]);
            l_item.AddParametrTimeOutHldc(ref group, portNumb, editorTimeOutHldc, itemStrID[portNumb]);
            // The wrapper time-out editor allows 10 to 65535 (0xffff), a wider range than the 3 to
            // 120 of the HDLC time-out.
            int editorTimeOutWrapped2 = l_item.AddEditor(new Range(10, 0xffffL));
            l_item.AddParametrTimeOutWrapped(ref group, portNumb, editorTimeOutWrapped2);
        }

        /// <summary>
        /// Before execute, the protocol parameter runs BeforeWritePort to refuse protocols the
        /// optical port lacks. The shared flag is cleared here only before reads.
        /// </summary>
        private unsafe void AddParametrProt(ref ConfigGroup group, int portNumb, int editorProtID, string obiseIC19)
        {
            int id;
            ConfigParametr parametr;
            id = 8181;
            parametr = new ConfigParametr(id, ParameterAccessType.ReadWrite, 0, obiseIC19);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadProtValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteProtValue);
            parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(this.BeforeWritePort);
            parametr.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            // Tag carries the port number to the handlers, and BeforeWritePort tests it for port
            // 0.
            parametr.Tag = portNumb;
            parametr.AddEditor(editorProtID);
            group.AddParametr(parametr);
        }


        private unsafe void AddParametrAddress(ref ConfigGroup group, int portNumb, int editorAddressID, string obiseIC22)
        {
            // Every port, port 0 included, gets ReadWrite access to its address.
            var len = portNumb == 0 ? ParameterAccessType.ReadWrite : ParameterAccessType.ReadWrite;

            ParameterAccessType accessIsMenoForEditor = len;
            ConfigParametr parametrMeterAddress = new ConfigParametr(4105, accessIsMenoForEditor, -1, obiseIC22);
            parametrMeterAddress.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadAddressValue);
            parametrMeterAddress.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteAddressValue);
            parametrMeterAddress.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametrMeterAddress.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametrMeterAddress.Tag = portNumb;
            parametrMeterAddress.AddEditor(editorAddressID);
            group.AddParametr(parametrMeterAddress);
        }


        private unsafe void AddParametrBaudRate(ref ConfigGroup group, int portNumb, int eBaudRateID, string obiseIC22)
        {
            ConfigParametr parametr;
            parametr = new ConfigParametr(4137, ParameterAccessType.ReadWrite, -1, obiseIC22);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadBaudRateValue);
            parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr.Tag = portNumb;
            // Ports 0 and 1 get the writer that refuses speeds above 6. Ports 2 and 3 write any
            // listed value from 0 to 9 directly. Any other port number gets no write handler.
            switch (portNumb)
            {
                case 0:
                case 1:
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteBaudRateValueOptoAndCom1);
                    break;
                case 2:
                case 3:
                    parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteBaudRateValue);
                    break;
            }
            parametr.AddEditor(eBaudRateID);
            group.AddParametr(parametr);
        }

        /// <summary>
        /// All ports share the one object 0.0.135.210.0.255. Each port owns the bit numbered by its
        /// Tag, which HldcTcpReadValue reads and WriteProtValue's bit branch writes.
        /// </summary>
        private unsafe void AddParametrProfile(ref ConfigGroup group, int portNumb, int eHLDCWRAPEDID)
        {
            int id;
            ConfigParametr parametr;
            id = 20180;
            parametr = new ConfigParametr(id, ParameterAccessType.ReadWrite, 0, "0.0.135.210.0.255");
            parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(this.BeforeWritePort);
            parametr.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr.Tag = portNumb;
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.HldcTcpReadValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteProtValue);
            parametr.AddEditor(eHLDCWRAPEDID);
            group.AddParametr(parametr);
        }


        private unsafe void AddParametrTimeOutWrapped(ref ConfigGroup group, int portNumb, int editorTimeOutID)
        {
            // Wrapper setup logical names for ports 0 to 3, indexed by portNumb.
            string[] itemStrID = { "0.0.25.0.0.255", "0.1.25.0.0.255", "0.2.25.0.0.255", "0.3.25.0.0.255" };


            ConfigParametr parametr1 = new ConfigParametr(8186, ParameterAccessType.ReadWrite, -1, itemStrID[portNumb]);    
            parametr1.OnRead += new ConfigParametr.ExecuteValueHandler(this.TimeOutTcpReadValue);
            parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler(this.TimeOutTcpWriteValue);
            parametr1.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr1.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr1.Tag = portNumb;
            parametr1.AddEditor(editorTimeOutID);
            group.AddParametr(parametr1);
        }

        private unsafe void AddParametrTimeOutHldc(ref ConfigGroup group, int portNumb, int editorTimeOutID, string obiseIC22)
        {
            ConfigParametr parametr;
            parametr = new ConfigParametr(8185, ParameterAccessType.ReadWrite, -1, obiseIC22);
            parametr.OnRead += new ConfigParametr.ExecuteValueHandler(this.ReadTimeOutValue);
            parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(this.WriteTimeOutValue);
            parametr.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr.Tag = portNumb;
            parametr.AddEditor(editorTimeOutID);
            group.AddParametr(parametr);
        }

        /// <summary>
        /// Same shape as the wrapper time-out parameter, but bound to the largest received frame of
        /// the HDLC setup (class 23, attribute 6).
        /// </summary>
        private unsafe void AddParametrMaxPDUSizeRecived(ref ConfigGroup group, int portNumb, int editorTimeOutID)
        {
            string[] itemStrID = { "0.0.22.0.0.255", "0.1.22.0.0.255", "0.2.22.0.0.255", "0.3.22.0.0.255" };

            ConfigParametr parametr1 = new ConfigParametr(8186, ParameterAccessType.ReadWrite, -1, itemStrID[portNumb]);
            parametr1.OnRead += new ConfigParametr.ExecuteValueHandler(this.MaxPduSizeReadValue);
            parametr1.OnWrite += new ConfigParametr.ExecuteValueHandler(this.MaxPduSizeWriteValue);
            parametr1.OnBeforeExecute += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr1.OnBeforeRead += new ConfigParametr.ExecuteValueHandler(ResetCommАvailability);
            parametr1.Tag = portNumb;
            parametr1.AddEditor(editorTimeOutID);
            group.AddParametr(parametr1);
        }

        /// <summary>
        /// numbComm 1 (port 0) gets only values 1 and 2. Any other number also gets 6 and then 5,
        /// in that order.
        /// </summary>
        private int CreateEditorProtocol(int numbComm)
        {
            ListEditor object1 = new ListEditor();

            object1.AddItem(4142, 1L);
            object1.AddItem(4143, 2L);

            if (numbComm != 1)
            {
                object1.AddItem(4145, 6L);
                object1.AddItem(4144, 5L);
            }

            return this.AddEditor(object1);
        }

        private int CreateEditorTimeOut()
        {
            Range range = new Range(3, 120);
            return this.AddEditor(range);
        }

        private int CreateEditorAddress()
        {
            Range range = new Range(16, 16381);
            return this.AddEditor(range);
        }

        private int CreateBaudRateEditorOpto()
        {
            ListEditor object1 = new ListEditor();
            int num = 0;
            // The do-while adds values 0 through 6 with caption IDs 4170 through 4176, seven
            // entries. The body runs before the test, so entry 0 is always added.
            do
            {
                object1.AddItem(num + 4170, num);
                ++num;
            }
            while (num <= 6);

            return this.AddEditor(object1);
        }

        /// <summary>
        /// Builds the same seven-entry list as CreateBaudRateEditorOpto.
        /// </summary>
        private int CreateBaudRateEditor()
        {
            ListEditor object1 = new ListEditor();
            int num = 0;
            do
            {
                object1.AddItem(num + 4170, num);
                ++num;
            }
            while (num <= 6);
            
            return this.AddEditor(object1);
        }

        private int CreateBaudRateEditorCom2()
        {
            ListEditor object1 = new ListEditor();
            int num = 0;
            // Same captions starting at 4170, but with values 0 through 9: ten entries with
            // captions 4170 to 4179, so value 7 gets caption 4177.
            do
            {
                object1.AddItem(num + 4170, num);
                ++num;
            }
            while (num <= 9);

            return this.AddEditor(object1);
        }



        /// <summary>
        /// The two choices for the profile bit, 0 and 1, are the values HldcTcpReadValue can
        /// return.
        /// </summary>
        private int CreateEditorHLDCWRAPED()
        {
            ListEditor colEditor = new ListEditor();
            colEditor.AddItem(20181, 0L);
            colEditor.AddItem(20182, 1L);
            return this.AddEditor(colEditor);
        }

        static CCommItemEgypt()
        {
        }

        /// <summary>
        /// Static handler bound as an event callback by every parameter. It ignores its arguments
        /// and only clears the shared flag, for all instances at once.
        /// </summary>
        private static unsafe void ResetCommАvailability(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            ReadАvailabilityComm = false;
        }

        /// <summary>
        /// The port's protocol (IEC local port setup, class 19, attribute 2) or, for the profile
        /// parameter, the port's bit in the word of HDLC (0) or wrapper (1) profiles.
        /// </summary>
        private unsafe void ReadProtValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The attribute is read as an int and stored as a long in the request's first value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 19, 2).IntValue);
        }

        private unsafe void HldcTcpReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Reads bit Tag of class 1, attribute 2. For port 2 that is bit 2.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.ReadBit(Session, sender.ObisCode, 1, 2, sender.Tag));
        }

        private unsafe void WriteProtValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            long value = CfgValue.GetLong(configRequest.GetValue(0));
            // ParameterID 0 writes the whole class 19 attribute 2. Any other ID changes only bit
            // Tag of class 1, attribute 2, so one handler serves both the protocol and profile
            // parameters.
            if (configRequest.ParameterID == 0)
                CfgValue.WriteSameType(Session, sender.ObisCode, 19, 2, value);
            else
                CfgValue.WriteBit(Session, sender.ObisCode, 1, 2, sender.Tag, value);
        }

        /// <summary>
        /// The optical port (0) speaks only the first two protocols and no wrapper.
        /// </summary>
        private unsafe void BeforeWritePort(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            // The bound is 2 for ParameterID 0 and 0 otherwise. On port 0, protocol value 6 (6 >
            // 2) or profile value 1 (1 > 0) throws. A null value or any other port passes.
            if (value != null && sender.Tag == 0 && CfgValue.GetLong(value) > (configRequest.ParameterID == 0 ? 2 : 0))
                throw new Exception("Оптический порт не поддерживает выбранный протокол");
        }

        /// <summary>
        /// The HDLC setup of the port (class 23): its address (attribute 9), speed (2), largest
        /// received frame (6) and inactivity time-out (8, seconds).
        /// </summary>
        private unsafe void ReadAddressValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Like the other class 23 readers, it widens the int result into the first request
            // value.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 23, 9).IntValue);
        }

        private unsafe void WriteAddressValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Writes the first request value to attribute 9. The address editor this parameter
            // carries spans 16 to 16381.
            CfgValue.WriteSameType(Session, sender.ObisCode, 23, 9, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private unsafe void ReadBaudRateValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 23, 2).IntValue);
        }

        private unsafe void WriteBaudRateValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 23, 2, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The optical port and the first serial port go no faster than 19200 baud (6).
        /// </summary>
        private unsafe void WriteBaudRateValueOptoAndCom1(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Value 7, for example, throws before anything is written, while 6 goes on to
            // WriteBaudRateValue.
            if (CfgValue.GetLong(configRequest.GetValue(0)) > 6)
                throw new Exception("Порт не поддерживает выбранную скорость обмена");
            WriteBaudRateValue(sender, Session, configRequest, pProcessCallBack);
        }

        /// <summary>
        /// Reader and writer of the largest received frame, attribute 6 of class 23.
        /// </summary>
        private unsafe void MaxPduSizeReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 23, 6).IntValue);
        }

        private unsafe void MaxPduSizeWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 23, 6, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        private unsafe void ReadTimeOutValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 8 of class 23. The editor attached to this parameter spans 3 to 120.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 23, 8).IntValue);
        }

        private unsafe void WriteTimeOutValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 23, 8, CfgValue.GetLong(configRequest.GetValue(0)));
        }

        /// <summary>
        /// The TCP-UDP setup of the port (class 41): its inactivity time-out (attribute 6).
        /// </summary>
        private unsafe void TimeOutTcpReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // Attribute 6 of class 41, read from the port's 0.x.25.0.0.255 object. The editor
            // attached to this parameter spans 10 to 65535.
            CfgValue.SetLong(configRequest.GetValue(0), CfgValue.Read(Session, sender.ObisCode, 41, 6).IntValue);
        }

        private unsafe void TimeOutTcpWriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            CfgValue.WriteSameType(Session, sender.ObisCode, 41, 6, CfgValue.GetLong(configRequest.GetValue(0)));
        }
    }
}
