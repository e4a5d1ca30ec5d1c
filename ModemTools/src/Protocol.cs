/*
 * Holds shared constants and small helper types for network-node data. Cstr maps meter-description
 * text to a meter type index and defines column keys together with their Russian display labels.
 * It also builds the node-table columns and holds frequency limits and delay choices. IntPar marks
 * whether an int has been set, and ProtocolPos pairs a protocol with a position so that a list can
 * be sorted by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DraraRia;

namespace ModemTools
{
    public class Cstr
    {
        /// <summary>
        /// Pairs the Cyrillic and Latin spellings of a meter type label, so that text written in
        /// either alphabet can be matched.
        /// </summary>
        public class MeterTypeName
        {
            public string RusName;
            public string EngName;

            public MeterTypeName(string rusName, string engName)
            {
                RusName = rusName;
                EngName = engName;
            }

            /// <summary>
            /// Searches the description for each entry's RusName or EngName as a substring and
            /// returns the index of the first entry that matches, in array order. If nothing
            /// matches it returns -1, and a null description throws. For example, "meter CE303"
            /// matches EngName "CE303" at index 2.
            /// </summary>
            static public int GetMeterTypeNameIndex(string meterTypeDesc)
            {
                for (int i = 0; i < MeterTypeNames.Length; i++)
                {
                    MeterTypeName mtn = MeterTypeNames[i];
                    if (meterTypeDesc.IndexOf(mtn.RusName) >= 0 ||
                        meterTypeDesc.IndexOf(mtn.EngName) >= 0)
                    {
                        return i;
                    }
                }
                return -1;
            }
        }
        /// <summary>
        /// The entries are in the same order as the first five MeterType members, so an index from
        /// GetMeterTypeNameIndex lines up with the member at that position.
        /// </summary>
        public static MeterTypeName[] MeterTypeNames = { new MeterTypeName("СЕ208 (TELTAVAN)", "CE208 (TELTAVAN)"),
                                                           new MeterTypeName("СЕ308 (TELTAVAN)", "CE308 (TELTAVAN)"),
                                                           new MeterTypeName("СЕ303", "CE303"),
                                                           new MeterTypeName("СЕ301", "CE301"),
                                                           new MeterTypeName("СЕ201", "CE201") };

        /// <summary>
        /// N comes after the five real types, so its value, 5, equals the number of MeterTypeNames
        /// entries.
        /// </summary>
        public enum MeterType { CE208, CE308, CE303, CE301, CE201, N };

        /// <summary>
        /// These strings are used as DataColumn names. The Russian constants further down supply
        /// the matching display labels.
        /// </summary>
        public const string NodesFieldNumber = "Number";
        public const string NodesFieldModuleId = "ModuleId";
        public const string NodesFieldRoutingLevel = "RoutingLevel";
        public const string NodesFieldMeterFucNum = "MeterFucNum";
        public const string NodesFieldMeterAddress = "MeterAddress";
        public const string NodesFieldMeterType = "MeterType";
        public const string NodesFieldNet = "Net";
        public const string NodesFieldFrequency = "Frequency";
        public const string NodesFieldIsRetranslator = "IsRetranslator";
        public const string NodesFieldTest = "CommunicationTest";
        public const string NodesFieldInDeviceFl = "InDeviceFl";
        public const string NodesFieldInDataBaseFl = "InDataBaseFl";
        public const string NodesFieldInFileFl = "InFileFl";
        public const string NodesFieldMeterRote = "MeterRote";

        public const string NodesFieldMeterId = "MeterId";
        public const string NodesFieldMeterModemId = "MeterModemId";

        /// <summary>
        /// Adds ten columns in display order, each with a key constant and a label. Number is Int32
        /// and the others are strings. The Net column takes its label from NetId.
        /// </summary>
        public static void DataTableNetSetColumns(ref DataTable dt)
        {
            ComFunc.AddColumnToTable(dt, "System.Int32", NodesFieldNumber, Cstr.Number, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldModuleId, Cstr.ModuleId, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldRoutingLevel, Cstr.RoutingLevel, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldMeterFucNum, Cstr.NodeMeterFucNum, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldMeterAddress, Cstr.NodeMeterAddress, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldMeterType, Cstr.NodeMeterType, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldNet, Cstr.NetId, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldFrequency, Cstr.NodeFeq, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldTest, Cstr.NodeCommunicationTest, false, false, false, false);
            ComFunc.AddColumnToTable(dt, "System.String", NodesFieldMeterRote, Cstr.NodeRote, false, false, false, false);
        }
        
        public const string NetId = "Идентификатор сети";
        public const string NetIdShort = "Идентификатор сети";
        public const string Freq = "Частота, используемая сетью, кГц";
        public const string FreqShort = "Частота";
        public const string Number = "№";
        public const string NumberToolTip = "Номер";
        public const string ModuleId = "Идентификатор модуля";
        public const string ModuleIdToolTip = "Идентификатор радиомодуля счётчика";
        public const string RoutingLevel = "Уровень маршрутизации";
        public const string RoutingLevelToolTip = "Уровень маршрутизации радиомодуля";
        public const string NodeMeterFucNum = "Заводской номер";
        public const string NodeMeterFucNumToolTip = "Заводской номер счётчика";
        public const string NodeMeterAddress = "Адрес счётчика";
        public const string NodeMeterAddressToolTip = "Адрес счётчика";
        public const string NodeMeterType = "Тип счётчика";
        public const string NodeMeterTypeToolTip = "Тип счётчика";
        public const string NodeNet = "Идентификатор сети";
        public const string NodeNetToolTip = "Идентификатор сети";
        public const string NodeFeq = "Частота";
        public const string NodeFreqToolTip = "Частота, используемая сетью, кГц";
        public const string NodeIsRetranslator = "Ретранслятор";
        public const string NodeIsRetranslatorToolTip = "Указывает, является ли узел сети ретранслятором";
        public const string NodeCommunicationTest = "Результат операции";
        public const string NodeCommunicationTestToolTip = "Результат выполнения операции";
        public const string NodeInDeviceFl = "В устройстве";
        public const string NodeInDeviceFlToolTip = "Информация об узле сети актульна для устройства";
        public const string NodeInDataBaseFl = "В БД";
        public const string NodeInDataBaseFlToolTip = "Информация об узле сети актульна для БД";
        public const string NodeInFileFl = "В файле";
        public const string NodeInFileFlToolTip = "Информация об узле сети актульна для файла";
        public const string NodeRote = "Маршруты";
        public const string NodeRoteToolTip = "Маршруты к узлу в радиосети";
        /// <summary>
        /// Text that marks node data as current.
        /// </summary>
        public const string NodeDataIsActual = "+";

        /// <summary>
        /// Frequency-change limits: 433200 at the low end and 434600 at the high end.
        /// </summary>
        public const int FreqChangeValMin = 433200;
        public const int FreqChangeValMax = 434600;

        /// <summary>
        /// The three arrays run in parallel with eight entries each, and index i is the same delay
        /// in every array. For example, index 2 is "1.5", "1,5" and 1.5, which gives a matching
        /// string for either decimal separator.
        /// </summary>
        public static string[] IOdelaysValsDot = { "0.5", "1", "1.5", "2", "2.5", "3", "3.5", "4" };
        public static string[] IOdelaysValsComma = { "0,5", "1", "1,5", "2", "2,5", "3", "3,5", "4" };
        public static double[] IOdelaysUserValsDouble = { 0.5, 1, 1.5, 2, 2.5, 3, 3.5, 4 };
    }

    /// <summary>
    /// Val has no meaning unless Setfl is true. A new instance starts with Setfl false and Val 0.
    /// </summary>
    public class IntPar
    {
        public int Val;
        public bool Setfl;

        public IntPar()
        {
            this.Setfl = false;
        }

        /// <summary>
        /// Keeps only the entries whose flag is set, in their original order. For example, (5,
        /// set), (7, unset) and (9, set) give [5, 9]. An empty list gives an empty result, and a
        /// null list throws.
        /// </summary>
        public static List<int> GetIntList(List<IntPar> intParList)
        {
            List<int> intList = new List<int>();
            for (int i = 0; i < intParList.Count; i++)
            {
                if (intParList[i].Setfl)
                {
                    intList.Add(intParList[i].Val);
                }
            }
            return intList;
        }
    }

    /// <summary>
    /// Protocol with its position in the buffer
    /// </summary>
    public class ProtocolPos
    {
        public int Pos;
        public PNP_METERS_PROTOCOLS Protocol;

        public ProtocolPos(PNP_METERS_PROTOCOLS protocol, int pos)
        {
            Protocol = protocol;
            Pos = pos;
        }

        /// <summary>
        /// Sorts in ascending Pos order by returning x.Pos − y.Pos. For example, Pos 10 against Pos
        /// 4 returns 6, so x sorts after y. A null argument throws.
        /// </summary>
        public class SortByPos : IComparer<ProtocolPos>
        {
            #region IComparer<ProtocolPos> Members

            public int Compare(ProtocolPos x, ProtocolPos y)
            {
                return x.Pos - y.Pos;
            }

            #endregion
        }
    }
}
