/*
 * Drives a user-control page that reads and writes modem settings whose operations are named
 * WITLINK in ModemOpsIndex: the firmware version, the radio network parameters, the channel list
 * and the address data, plus a module reset. Each button handler calls fMain.ModemOps.Reset, marks
 * the operations it needs through fMain, then calls Device.ExecuteModemCmd(-1) once.
 * SetWCommonVisual copies each selected operation's StrList into the fields. The checkboxes choose
 * which parameters take part, and ChB_NetParams sets the three network checkboxes together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using DraraRia;

namespace ModemTools
{
    public partial class ucWCommon : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed instance; the constructor overwrites it each time a
        /// new control is created.
        /// </summary>
        public static ucWCommon ThisObj = null;

        #region Constants

        /// <summary>
        /// Captions for the group boxes, labels and button; ucWCommon_Load appends a colon to each
        /// label caption.
        /// </summary>
        private const string CstrCenterNode = "Центральный узел";
        private const string CstrVersion = "Версия ВПО";
        private const string CstrNetParams = "Параметры радиосети";
        private const string CstrFreq = "Частота, кГц";
        private const string CstrChannelNumber = "Номер частотного канала";
        private const string CstrNetworkId = "Идентификатор сети";
        private const string CstrNetworkTransmitPower = "Мощность передачи, дБм";
        private const string CstrSuppFreqs = "Список каналов";
        private const string CstrResetCnModule = "Пересброс ПО";
        private const string CstrAddressLabel = "Адресные данные";
        private const string CstrId = "Идентификатор";
        private const string CstrAreaCode = "Код участка";
        private const string Empty = "";

        /// <summary>
        /// Upper limits passed to VisLib.TB_ControlMaxVal by the TextChanged handlers;
        /// ChannelNumberMaxVal is also the padding threshold in the channel list.
        /// </summary>
        private const int ChannelNumberMaxVal = 10;
        private const int NetworkIdMaxVal = 65535;
        private const int NetworkTransmitPowerMinVal = 0;
        private const int NetworkTransmitPowerMaxVal = 20;

        #endregion

        public ucWCommon()
        {
            InitializeComponent();
            ThisObj = this;
        }

        /// <summary>
        /// Captions and input limits are set here at load time, over the placeholder texts assigned
        /// in the designer code.
        /// </summary>
        private void ucWCommon_Load(object sender, EventArgs e)
        {
            GrB_CenterNode.Text = CstrCenterNode;
            B_Read.Text = "Считать";
            B_Write.Text = "Записать";

            L_CnVersion.Text = CstrVersion + ":";
            // The version and frequency fields are made read-only through VisLib; SetWCommonVisual
            // fills them.
            VisLib.SetTextBoxReadOnlyTrue(Tb_CnVersion);
            ChB_CnVersion.Checked = true;

            GrB_NetParams.Text = CstrNetParams;
            L_Freq.Text = CstrFreq + ":";
            L_ChannelNumber.Text = CstrChannelNumber + ":";
            L_NetworkId.Text = CstrNetworkId + ":";
            L_NetworkTransmitPower.Text = CstrNetworkTransmitPower + ":";
            VisLib.SetTextBoxReadOnlyTrue(Tb_Freq);
            // MaxLength matches the digit count of each maximum: 10 and 20 need 2 digits, 65535
            // needs 5.
            Tb_ChannelNumber.MaxLength = 2;
            Tb_NetworkId.MaxLength = 5;
            Tb_NetworkTransmitPower.MaxLength = 2;
            // This raises ChB_NetParams_CheckedChanged, which checks all three network checkboxes
            // as well.
            ChB_NetParams.Checked = true;
            B_Read.Focus();
            B_ReadFreqs.Text = "Считать";
            Rb_Freqs.ReadOnly = true;
            Grb_Freqs.Text = CstrSuppFreqs;
            B_ResetCnModule.Text = CstrResetCnModule;

            GrB_Address.Text = CstrAddressLabel;
            L_Id.Text = CstrId + ":";
            L_AreaCode.Text = CstrAreaCode + ":";
            Tb_Id.MaxLength = 6;
            Tb_AreaCode.MaxLength = 4;
            ChB_Address.Checked = true;
        }

        /// <summary>
        /// Установка видимости
        /// </summary>
        public void SetWCommonVisual()
        {
            fMain.SetVisualData(ref Tb_CnVersion, ModemOpsIndex.WITLINK_FIRST_N, SetDataVisual.WCommon);
            if (fMain.IsOperationSelected(ModemOpsIndex.WITLINK_NET_PARAMS, SetDataVisual.WCommon))
            {
                // The strings are read by position: frequency, channel number, network id,
                // transmit power; a list shorter than four throws when indexed.
                string[] strs = fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_NET_PARAMS].StrList.ToArray();
                byte cnt = 0;
                Tb_Freq.Text = strs[cnt++];
                Tb_ChannelNumber.Text = strs[cnt++];
                Tb_NetworkId.Text = strs[cnt++];
                Tb_NetworkTransmitPower.Text = strs[cnt++];
            }
            if (fMain.IsOperationSelected(ModemOpsIndex.WITLINK_ReadChannelList, SetDataVisual.Def))
            {
                List<String> lStr = fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_ReadChannelList].StrList;
                int i = 0;
                foreach (String str in lStr)
                {
                    // Each entry gets a numbered prefix, and indices below 10 get two extra
                    // spaces: entry 3 becomes "3)   " plus the string, while entry 12 becomes "12)
                    // " plus the string.
                    Rb_Freqs.AppendText(i.ToString() + ") ");
                    if (i < ChannelNumberMaxVal)
                    {
                        Rb_Freqs.AppendText("  ");
                    }
                    Rb_Freqs.AppendText(str + "\r\n");
                    Rb_Freqs.ScrollToCaret();
                    ++i;
                }
            }
            if (fMain.IsOperationSelected(ModemOpsIndex.WITLINK_Address, SetDataVisual.Def))
            {
                // Index 0 is the id and index 1 the area code, the same order ExecuteWriteOps uses
                // when it builds this list.
                List<String> lStr = fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].StrList;
                Tb_Id.Text = lStr[0];
                Tb_AreaCode.Text = lStr[1];
            }
        }

        /// <summary>
        /// Exceptions from queuing or running the operations go to Main.ExceptionCommonProc instead
        /// of leaving the event handler.
        /// </summary>
        void B_Read_Click(object sender, EventArgs e)
        {
            try
            {
                ExecuteReadOps();
            }
            catch (Exception E)
            {
                Main.ExceptionCommonProc(E);
            }
        }

        void B_Write_Click(object sender, EventArgs e)
        {
            try
            {
                ExecuteWriteOps();
            }
            catch (Exception E)
            {
                Main.ExceptionCommonProc(E);
            }
        }

        private void ExecuteReadOps()
        {
            bool opsSelected = false;

            fMain.ModemOps.Reset();
            // A true result from fMain.ReadPar counts as a selected operation.
            if (fMain.ReadPar(ChB_CnVersion, Tb_CnVersion, ModemOpsIndex.WITLINK_FIRST_N, SetDataVisual.WCommon))
            {
                opsSelected = true;
            }
            // The network read runs if the master box or any one of the three sub-boxes is
            // checked, because all four values come from the single WITLINK_NET_PARAMS operation.
            if (ChB_NetParams.Checked || GetNetParamsChecked())
            {
                fMain.ExecuteOp(ModemOpsIndex.WITLINK_NET_PARAMS, OPER_TYPE.READ, SetDataVisual.WCommon);
                // The fields are cleared so they do not keep values from an earlier read.
                Tb_Freq.Text = Empty;
                Tb_ChannelNumber.Text = Empty;
                Tb_NetworkId.Text = Empty;
                Tb_NetworkTransmitPower.Text = Empty;
                opsSelected = true;
            }
            if (ChB_Address.Checked)
            {
                fMain.ExecuteOp(ModemOpsIndex.WITLINK_Address, OPER_TYPE.READ, SetDataVisual.Def);
                Tb_Id.Text = Empty;
                Tb_AreaCode.Text = Empty;
                opsSelected = true;
            }

            // With nothing selected, the method warns and returns without calling
            // Device.ExecuteModemCmd.
            if (!opsSelected) // Если нет отмеченного, то выход
            {
                VisLib.ShowWar("Для выполнения операции необходимо выбрать хотя бы один параметр.");
                return;
            }
            Device.ExecuteModemCmd(-1);
        }

        private void ExecuteWriteOps()
        {
            fMain.ModemOps.Reset();
            // The WritePar checks run in order: channel, id, power. A false result returns at
            // once, so no command is sent even if earlier checks passed.
            if (!fMain.WritePar(ChB_ChannelNumber, Tb_ChannelNumber, ModemOpsIndex.WITLINK_ChannelNumber, CstrChannelNumber))
            {
                return;
            }
            if (!fMain.WritePar(ChB_NetworkId, Tb_NetworkId, ModemOpsIndex.WITLINK_NetworkId, CstrNetworkId))
            {
                return;
            }
            if (!fMain.WritePar(ChB_NetworkTransmitPower, Tb_NetworkTransmitPower, ModemOpsIndex.WITLINK_NetworkTransmitPower,
                CstrNetworkTransmitPower))
            {
                return;
            }

            // Address data go out as one operation whose StrList holds the id and then the area
            // code; both fields must pass CheckTbVal first.
            if (ChB_Address.Checked)
            {
                if (!fMain.CheckTbVal(Tb_Id, CstrId))
                {
                    return;
                }
                if (!fMain.CheckTbVal(Tb_AreaCode, CstrAreaCode))
                {
                    return;
                }
                // A fresh list replaces any strings left from an earlier read, so exactly two
                // entries are written.
                fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].StrList = new List<string>();
                fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].StrList.Add(Tb_Id.Text);
                fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].StrList.Add(Tb_AreaCode.Text);
                fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].OperType = OPER_TYPE.WRITE;
                fMain.ModemOps.Operations[(byte)ModemOpsIndex.WITLINK_Address].ExecuteFl = true;
            }

            // This test runs after the WritePar calls, so with no box checked the method only
            // warns and sends nothing.
            if (!ChB_ChannelNumber.Checked && !ChB_NetworkId.Checked && !ChB_NetworkTransmitPower.Checked && !ChB_Address.Checked)
            {
                VisLib.ShowWar("Для выполнения операции необходимо выбрать хотя бы один параметр, поддерживающий запись.");
                return;
            }
            Device.ExecuteModemCmd(-1);
        }

        /// <summary>
        /// Изменении отметки в ChB_NetParams
        /// </summary>
        void ChB_NetParams_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the master clears all three network boxes; checking a single sub-box does
            // not change the master.
            SetNetParamsChecked(ChB_NetParams.Checked);
        }

        /// <summary>
        /// Установка ChB_NetParams
        /// </summary>
        void SetNetParamsChecked(bool state)
        {
            ChB_ChannelNumber.Checked = state;
            ChB_NetworkId.Checked = state;
            ChB_NetworkTransmitPower.Checked = state;
        }

        /// <summary>
        /// Получить состояние ChB_NetParams
        /// </summary>
        bool GetNetParamsChecked()
        {
            // Returns true if any one of the three is checked; ExecuteReadOps uses this so that a
            // single sub-box still triggers the network read.
            if (ChB_ChannelNumber.Checked || ChB_NetworkId.Checked || ChB_NetworkTransmitPower.Checked)
            {
                return true;
            }
            return false;
        }

        private void Tb_ChannelNumber_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The same VisLib.TB_OnlyNum call, with false as its third argument, handles key input
            // for all five numeric fields.
            VisLib.TB_OnlyNum(sender, e, false);
        }

        private void Tb_NetworkId_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyNum(sender, e, false);
        }

        private void Tb_NetworkTransmitPower_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyNum(sender, e, false);
        }

        private void Tb_ChannelNumber_TextChanged(object sender, EventArgs e)
        {
            // The limit passed here is ChannelNumberMaxVal, which is 10; the two handlers below
            // pass 65535 and 20.
            VisLib.TB_ControlMaxVal(sender, ChannelNumberMaxVal);
        }

        private void Tb_NetworkId_TextChanged(object sender, EventArgs e)
        {
            VisLib.TB_ControlMaxVal(sender, NetworkIdMaxVal);
        }

        private void Tb_NetworkTransmitPower_TextChanged(object sender, EventArgs e)
        {
            VisLib.TB_ControlMaxVal(sender, NetworkTransmitPowerMaxVal);
        }

        private void B_ReadFreqs_Click(object sender, EventArgs e)
        {
            try
            {
                // The box is cleared first because SetWCommonVisual appends to Rb_Freqs instead of
                // replacing its text.
                Rb_Freqs.Clear();
                fMain.ModemOps.Reset();
                fMain.ExecuteOp(ModemOpsIndex.WITLINK_ReadChannelList, OPER_TYPE.READ, SetDataVisual.Def);
                Device.ExecuteModemCmd(-1);

            }
            catch (Exception E)
            {
                Main.ExceptionCommonProc(E);
            }
        }

        private void B_ResetCnModule_Click(object sender, EventArgs e)
        {
            try
            {
                fMain.ModemOps.Reset();
                // The reset is queued as an EXECUTE operation rather than a READ or WRITE, with no
                // checkbox or field input.
                fMain.ExecuteOp(ModemOpsIndex.WITLINK_ResetCnModule, OPER_TYPE.EXECUTE, SetDataVisual.Def);
                Device.ExecuteModemCmd(-1);
            }
            catch (Exception E)
            {
                Main.ExceptionCommonProc(E);
            }
        }

        private void Tb_Id_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The id and area code use the same key handling as the network fields; ucWCommon_Load
            // caps their lengths at 6 and 4 through MaxLength.
            VisLib.TB_OnlyNum(sender, e, false);
        }

        private void Tb_AreaCode_KeyPress(object sender, KeyPressEventArgs e)
        {
            VisLib.TB_OnlyNum(sender, e, false);
        }
    }
}
