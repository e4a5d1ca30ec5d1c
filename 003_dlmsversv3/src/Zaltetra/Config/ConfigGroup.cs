/*
 * Holds one configuration group: a list of parameters and a list of value caption IDs. It reports
 * them to the host through descriptor structs and executes them by walking the parameters by
 * position. For each position the group scans the host's value dictionary for a key that
 * IsKeyValueContane matches to this config, group and position. Only then does it call that
 * parameter's before, read, write or state method. ExecuteValue and ExecuteValue40 write the
 * IsOpenSes flag through the caller's pointer, so a caller that passes the same flag across groups
 * opens the module session once, at the first matching value.
 */
using System;
using System.Collections.Generic;

using Microsoft.Win32;
using System.Threading;
using System.Windows.Forms;

namespace Zaltetra.Config
{
    partial class ConfigGroup
    {
        /// <summary>
        /// Reported to the host as sbyte 1 or 0 by GetGroupDesc40.
        /// </summary>
        public bool Visible;
        /// <summary>
        /// ExecuteValue reads this flag only after OnBeforeExecuteGroup has run. When it is set,
        /// none of the group's parameters are read or written. Init sets it false, and ExecuteValue
        /// never clears it.
        /// </summary>
        public bool isStopByGroup;
        public bool isReadGroup;
        public bool isOneBefore;

        /// <summary>
        /// Runs before the group's parameters execute; a handler that finds the group cannot be
        /// executed sets isStopByGroup, and the parameters are skipped.
        /// </summary>
        public unsafe delegate void ExecuteGroupHandler(ConfigGroup sender, SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack);
        public event ExecuteGroupHandler OnBeforeExecuteGroup;

        /// <summary>
        /// Parameters by position: a parameter's index here is the ParameterID used in every lookup
        /// and passed to IsKeyValueContane.
        /// </summary>
        private List<ConfigParametr> ParametrList;
        /// <summary>
        /// Caption IDs of the group's values. ValueID in GetValueDesc is a position in this list,
        /// and its count is sent as ValueCount.
        /// </summary>
        private List<int> ValuesList;
        private int CaptionID;

        public ConfigGroup(int CaptionID)
        {
            Init(CaptionID);
        }
        /// <summary>
        /// Leaves both lists null, so Init must be called before adding parameters or building
        /// descriptors; otherwise those calls throw NullReferenceException.
        /// </summary>
        public ConfigGroup()
        {
            Visible = true;
        }
        public void Init(int CaptionID)
        {
            ParametrList = new List<ConfigParametr>();
            ValuesList = new List<int>();
            this.CaptionID = CaptionID;
            Visible = true;
            isOneBefore = false;
            isStopByGroup = false;
            isReadGroup = false;
        }

        public unsafe void GetParameterSubGroupIndex(int ParameterID, int* pSubGroupIndex)
        { this.GetParametr(ParameterID).GetParameterSubGroupIndex(pSubGroupIndex); }

        public unsafe void GetGroupDesc(GROUP_DESC* pDesc)
        {
            pDesc->CaptionID = this.CaptionID;
            pDesc->ParameterCount = ParametrList.Count;
            pDesc->ValueCount = ValuesList.Count;
        }
        public unsafe void GetParameterDesc(int ParameterID, PARAMETER_DESC* pDesc)
        {
            this.GetParametr(ParameterID).GetParameterDesc(pDesc);
        }

        public unsafe void GetValueEditor(int ParameterID, int ValueID, int* pEditorID)
        {
            this.GetParametr(ParameterID).GetValueEditor(ValueID, pEditorID);
        }
        /// <summary>
        /// Same as GetGroupDesc, plus visibility as 1 or 0. Enable is set to 1 for every group.
        /// </summary>
        public unsafe void GetGroupDesc40(GROUP_DESC40* pDesc)
        {
            pDesc->CaptionID = this.CaptionID;
            pDesc->ParameterCount = ParametrList.Count;
            pDesc->ValueCount = ValuesList.Count;
            pDesc->Visible = (Visible == true ? (sbyte)1 : (sbyte)0);
            pDesc->Enable = 1;
        }
        public unsafe void GetParameterDesc40(int ParameterID, PARAMETER_DESC40* pDesc)
        {
            this.GetParametr(ParameterID).GetParameterDesc40(pDesc);
        }


        /// <summary>
        /// ParameterID is a list position, so an ID outside 0..Count-1 throws
        /// ArgumentOutOfRangeException here and in every method that goes through this lookup.
        /// </summary>
        public ConfigParametr GetParametr(int ParameterID) { return this.ParametrList[ParameterID]; }
        public unsafe void GetValueDesc(int ValueID, int* pCaptionID) { *pCaptionID = this.ValuesList[ValueID]; }

        public void AddParametr(ConfigParametr parametr) { this.ParametrList.Add(parametr); }
        public void AddValue(int ValueCaptionID) { this.ValuesList.Add(ValueCaptionID); }

        /// <summary>
        /// For each parameter position, every key in cValueList that matches it calls
        /// BeforWriteValue when Action is 1 and BeforReadValue for any other action. There is no
        /// break, so a parameter with two matching keys has its before handler raised twice.
        /// </summary>
        public virtual unsafe void BeforExecuteValue(SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack)
        {

            int I = 0;
            if (0 < ParametrList.Count)
            {
                do
                {


                    foreach (KeyValuePair<string, IntPtr> currValue in cValueList)
                    {
                        if (ConfigSection.IsKeyValueContane(currValue.Key, ConfigID, GroupID, I, -1))
                        {
                            if (Action == 1)
                            {
                                this.GetParametr(I).BeforWriteValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                            }
                            else
                            {
                                this.GetParametr(I).BeforReadValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                            }
                        }
                    }

                    I++;
                } while (I < ParametrList.Count);
            }
        }
        /// <summary>
        /// Raises OnBeforeExecuteGroup first and returns without touching any parameter if the
        /// handler set isStopByGroup. A group with no handler ignores the flag.
        /// </summary>
        public virtual unsafe void ExecuteValue(SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack, bool* IsOpenSes)
        {
            if (OnBeforeExecuteGroup != null)
            {
                OnBeforeExecuteGroup(this, Session, Action, ConfigID, GroupID, cValueList, pProcessCallBack);
                if (isStopByGroup)
                    return;
            }

            int I = 0;
            if (0 < ParametrList.Count)
            {
                do
                {

                    // Because of the break after the first matching key, each parameter is read or
                    // written at most once per call. For example, three matching keys for position
                    // 2 still give one ReadValue.
                    foreach (KeyValuePair<string, IntPtr> currValue in cValueList)
                    {
                        if (ConfigSection.IsKeyValueContane(currValue.Key, ConfigID, GroupID, I, -1))
                        {
                            // The session is opened only at the first match, so a call with no
                            // matching keys never opens it.
                            if (!*IsOpenSes)
                            {
                                ModuleSession.Open(Session);
                                *IsOpenSes = true;
                            }
                            // DoEvents processes pending window messages between parameter calls,
                            // and the 2 ms sleep spaces the calls out.
                            Application.DoEvents();
                            Thread.Sleep(2);
                            // Action 0 reads and any other value writes. In BeforExecuteValue the
                            // test is the other way: only 1 writes.
                            if (Action == 0)
                            {
                                this.GetParametr(I).ReadValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                            }
                            else
                            {
                                this.GetParametr(I).WriteValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                            }
                            break;
                        }
                    }
                    I++;
                } while (I < ParametrList.Count);
            }
        }

        /// <summary>
        /// Unlike ExecuteValue, this raises no OnBeforeExecuteGroup, so isStopByGroup has no effect
        /// here. After each read it also runs the parameter's state update and sets the first byte
        /// of pView to 1.
        /// </summary>
        public virtual unsafe void ExecuteValue40(SESSION Session, byte Action, int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, void* pProcessCallBack, REFRESH_VIEW* pView, bool* IsOpenSes)
        {

            int I = 0;
            if (0 < ParametrList.Count)
            {
                do
                {

                    foreach (KeyValuePair<string, IntPtr> currValue in cValueList)
                    {
                        if (ConfigSection.IsKeyValueContane(currValue.Key, ConfigID, GroupID, I, -1))
                        {

                            if (!*IsOpenSes)
                            {
                                ModuleSession.Open(Session);
                                *IsOpenSes = true;
                            }
                            Application.DoEvents();
                            Thread.Sleep(2);
                            if (Action == 0)
                            {
                                this.GetParametr(I).ReadValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                                this.GetParametr(I).ValuesStateUpdated(ConfigID, GroupID, I, cValueList, pView);
                                *(sbyte*)pView = 1;
                            }
                            else
                            {
                                this.GetParametr(I).WriteValue(Session, ConfigID, GroupID, I, cValueList, pProcessCallBack);
                            }
                            break;
                        }
                    }
                    I++;
                } while (I < ParametrList.Count);
            }
        }

        /// <summary>
        /// Calls the parameter's ValuesStateUpdated once per matching key in cValueList, with the
        /// same pView for every call.
        /// </summary>
        public virtual unsafe void ValuesStateUpdated(int ConfigID, int GroupID, Dictionary<string, IntPtr> cValueList, REFRESH_VIEW* pView)
        {

            int I = 0;
            if (0 < ParametrList.Count)
            {
                do
                {

                    foreach (KeyValuePair<string, IntPtr> currValue in cValueList)
                    {
                        if (ConfigSection.IsKeyValueContane(currValue.Key, ConfigID, GroupID, I, -1))
                        {
                            this.GetParametr(I).ValuesStateUpdated(ConfigID, GroupID, I, cValueList, pView);
                        }
                    }

                    I++;
                } while (I < ParametrList.Count);
            }
        }
    }
}
