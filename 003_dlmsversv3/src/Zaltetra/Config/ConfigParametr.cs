/*
 * Describes one configuration parameter to the host and forwards its execution to event handlers.
 * Each execute method wraps the config, group and parameter indexes and the shared value
 * dictionary in a new ConfigRequest, then raises the matching event. With no subscriber the call
 * does nothing. ConfigGroup decides which parameter runs and with which action; the parameter
 * never inspects the dictionary itself. Caption, access type and sub-group index are fixed by
 * Init, and editor IDs are kept by value position.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;

namespace Zaltetra.Config
{
    public class ConfigParametr
    {
        /// <summary>
        /// Sent as the Visible and Enable bytes of PARAMETER_DESC40; Init sets both to 1.
        /// </summary>
        public byte Visible;
        public byte Enable;

        public unsafe delegate void ExecuteValueHandler(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack);
        public event ExecuteValueHandler OnRead;
        public event ExecuteValueHandler OnWrite;
        public event ExecuteValueHandler OnBeforeExecute;
        public event ExecuteValueHandler OnBeforeRead;


        public unsafe delegate void ValuesStateUpdatedHandler(ConfigParametr sender, ConfigRequest configRequest, REFRESH_VIEW* pView);
        public event ValuesStateUpdatedHandler OnValuesStateUpdated;

        /// <summary>
        /// Set by the four-argument constructor after Init has reset it to an empty string;
        /// swapping those two steps would lose the code.
        /// </summary>
        public String ObisCode;
        public int Tag;

        // The v1 form: the meter's parameter name, its indexes, its scale and the operation that
        // converts its value; the names to read come from OnGetToRead and the meter's answer goes
        // to OnSetReadData.
        public String paramName;
        public int paramIndex0;
        public int paramIndex1;
        public int paramIndex2;
        public int paramIndex3;
        public int paramLength;
        public double ratio;
        public object operation;

        public unsafe delegate List<string> GetToReadValueHandler(ConfigParametr sender, SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack);
        public event GetToReadValueHandler OnGetToRead;
        public event ExecuteValueHandler OnSetReadData;

        /// <summary>
        /// Editor IDs by value position. GetValueEditor reads entry ValueID, so AddEditor calls
        /// must follow the value order, and an ID past the end throws ArgumentOutOfRangeException.
        /// </summary>
        private List<int> _editorIDList;
        /// <summary>
        /// Holds -1 when no sub-group is given, as the two-argument constructor passes.
        /// </summary>
        private int _subGroupIndex;
        private int _captionID;
        private byte _paramType;

        public ConfigParametr(int CaptionID, ParameterAccessType ParamType, int SubGroupIndex,String obisCode)
        {
            Init(CaptionID, ParamType, SubGroupIndex);
            ObisCode = obisCode;
        }

        public ConfigParametr(int CaptionID, ParameterAccessType ParamType, int SubGroupIndex)
        {
            Init(CaptionID, ParamType, SubGroupIndex);
        }

        public ConfigParametr(int CaptionID, ParameterAccessType ParamType)
        {
            Init(CaptionID, ParamType, -1);
        }

        /// <summary>
        /// The byte is cast to ParameterAccessType without a check, so a byte that matches no named
        /// member is still stored and reported as given.
        /// </summary>
        public ConfigParametr(int CaptionID, byte ParamType, int SubGroupIndex)
        {
            Init(CaptionID, (ParameterAccessType)ParamType, SubGroupIndex);
        }

        public ConfigParametr(int CaptionID, byte ParamType, int SubGroupIndex, String paramName, double ratio = 1)
        {
            Init(CaptionID, (ParameterAccessType)ParamType, SubGroupIndex);
            this.paramName = paramName;
            // ratio defaults to 1, so a parameter built without it gets paramIndex0 1. The int
            // cast truncates, so 2.5 would give 2.
            this.ratio = ratio;
            // The v1 items pass the parameter's index in the same place (PSW0 1 or 2, the relay,
            // the tariff list), which the handlers read as paramIndex0.
            this.paramIndex0 = (int)ratio;
        }

        /// <summary>
        /// Chains to the ratio constructor with its default, which leaves ratio 1 and paramIndex0 1
        /// alongside the operation.
        /// </summary>
        public ConfigParametr(int CaptionID, byte ParamType, int SubGroupIndex, String paramName, object operation)
            : this(CaptionID, ParamType, SubGroupIndex, paramName)
        {
            this.operation = operation;
        }

        /// <summary>
        /// Replaces the editor list and clears ObisCode, so calling Init again on a built parameter
        /// drops its editors and its OBIS code.
        /// </summary>
        public void Init(int CaptionID, ParameterAccessType ParamType, int SubGroupIndex)
        {
            Visible = 1;
            Enable = 1;
            this._captionID = CaptionID;
            this._paramType = (byte)ParamType;
            this._subGroupIndex = SubGroupIndex;
            _editorIDList = new List<int>();
            ObisCode = "";

        }

        public unsafe void GetParameterSubGroupIndex(int* pSubGroupIndex)
        {
            *pSubGroupIndex = this._subGroupIndex;
        }

        public void AddEditor(int EditorId) { this._editorIDList.Add(EditorId); }
        public unsafe void GetValueEditor(int ValueID, int* pEditorID) { *pEditorID = this._editorIDList[ValueID]; }

        public unsafe void GetParameterDesc(PARAMETER_DESC* pDesc)
        {
            pDesc->CaptionID = this._captionID;
            pDesc->ParamType = this._paramType;
        }
        public unsafe void GetParameterDesc40(PARAMETER_DESC40* pDesc)
        {
            pDesc->CaptionID = this._captionID;
            pDesc->ParamType = this._paramType;
            pDesc->Visible = this.Visible;
            pDesc->Enable = this.Enable;
        }

        /// <summary>
        /// Builds a fresh ConfigRequest that shares the caller's dictionary, so the handler reaches
        /// the same value pointers the group matched.
        /// </summary>
        public unsafe void ReadValue(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            SESSION Session2 = Session;
            if (OnRead != null)
            {
                OnRead(this, Session2, configRequest, pProcessCallBack);
            }
        }
        public unsafe void WriteValue(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            SESSION Session2 = Session;
            if (OnWrite != null)
            {
                OnWrite(this, Session2, configRequest, pProcessCallBack);
            }
        }
        public unsafe void BeforWriteValue(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            SESSION Session2 = Session;

            if (OnBeforeExecute != null)
            {
                OnBeforeExecute(this, Session2, configRequest, pProcessCallBack);
            }
        }
        public unsafe void BeforReadValue(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            SESSION Session2 = Session;

            if (OnBeforeRead != null)
            {
                OnBeforeRead(this, Session2, configRequest, pProcessCallBack);
            }
        }
        /// <summary>
        /// The names the meter is asked for this parameter; none without a handler.
        /// </summary>
        public unsafe List<string> GetToRead(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            if (OnGetToRead != null)
            {
                return OnGetToRead(this, Session, ConfigID, GroupID, ParameterID, cValueList, pProcessCallBack);
            }
            // An empty list rather than null, so callers can iterate the result without checking.
            return new List<string>();
        }
        /// <summary>
        /// Hands the meter's answer to the names from GetToRead on to the handler, which fills the
        /// parameter's values.
        /// </summary>
        public unsafe void SetReadData(SESSION Session, int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            if (OnSetReadData != null)
            {
                OnSetReadData(this, Session, configRequest, pProcessCallBack);
            }
        }
        /// <summary>
        /// Without a handler, pView is left unchanged.
        /// </summary>
        public unsafe void ValuesStateUpdated(int ConfigID, int GroupID, int ParameterID, Dictionary<string, IntPtr> cValueList, REFRESH_VIEW* pView)
        {
            ConfigRequest configRequest = new ConfigRequest(ConfigID, GroupID, ParameterID, cValueList);
            if (OnValuesStateUpdated != null)
            {
                OnValuesStateUpdated(this, configRequest, pView);
            }


        }
    }
}
