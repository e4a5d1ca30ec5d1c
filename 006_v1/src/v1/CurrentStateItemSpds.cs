/*
 * Builds two state items with the same layout and provides small helpers for time, season and date
 * sorting. GetItemSpds and GetItemDlms each register three viewers (text, date-time, five-decimal
 * number), add one group with one parameter and twelve values numbered 410 to 421, and give each
 * value a viewer by its position. They differ only in the handler attached to the group's
 * OnGetGroupValue event.
 */
using System;
using System.Collections.Generic;
using Zaltetra;
using Zaltetra.State;
using Zaltetra.Config;
using System.Windows.Forms;
using v1;
using System.IO.Ports;

namespace v1
{
    unsafe partial class CurrentStateItemSpds
    {
        public static StateItem GetItemSpds(Int32 idItem)
        {
            Int32 i;
            StateItem item = new StateItem(idItem, 405, true);
            ConfigEditor ceString = StateTools.CreateStringEditor();
            // AddViewer returns an int that is kept and later passed to sp.AddViewer, so the
            // parameter refers to each viewer through this value.
            int iceTime = item.AddViewer(ceString);
            DateTimeEditor ceDateTime = new DateTimeEditor("dd.MM.yyyy HH:mm:ss");
            int iceDateTime = item.AddViewer(ceDateTime);
            NumericEditor cef5 = new NumericEditor(0d, 0d, "F5");
            int icef5 = item.AddViewer(cef5);


            StateGroup issGroup = new StateGroup(405);
            item.AddGroup(issGroup);

            // Values for this group are supplied through this event by GetStateEventExecuteSpds.
            issGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetStateEventExecuteSpds);

            StateParametr sp = new StateParametr(405, -1);
            issGroup.AddParametr(sp);

            
            // Each pass adds one value and then one viewer, so both are added in matching order.
            // Positions 0, 1 and 8 to 11 get the text viewer, 2 gets date-time, and 3 to 7 get F5
            // numeric; for example, i = 2 adds value 412 with the date-time viewer.
            for (i = 0; i < 12; i++)
            {
                issGroup.AddValue(i + 410);

                switch (i)
                {
                    case 0:
                    case 1:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        sp.AddViewer(iceTime);
                        break;
                    case 2:
                        sp.AddViewer(iceDateTime);
                        break;
                    default:
                        sp.AddViewer(icef5);
                        break;
                }

            }

            return item;
        }

        /// <summary>
        /// Same layout as GetItemSpds, but values come from GetStateEventExecuteDlms, so any change
        /// to the value list or viewer mapping must be made in both methods.
        /// </summary>
        public static StateItem GetItemDlms(Int32 idItem)
        {
            Int32 i;
            StateItem item = new StateItem(idItem, 405, true);
            ConfigEditor ceString = StateTools.CreateStringEditor();
            int iceTime = item.AddViewer(ceString);
            DateTimeEditor ceDateTime = new DateTimeEditor("dd.MM.yyyy HH:mm:ss");
            int iceDateTime = item.AddViewer(ceDateTime);
            NumericEditor cef5 = new NumericEditor(0d, 0d, "F5");
            int icef5 = item.AddViewer(cef5);


            StateGroup issGroup = new StateGroup(405);
            item.AddGroup(issGroup);

            issGroup.OnGetGroupValue += new StateGroup.GetGroupValueExecute(GetStateEventExecuteDlms);

            StateParametr sp = new StateParametr(405, -1);
            issGroup.AddParametr(sp);


            for (i = 0; i < 12; i++)
            {
                issGroup.AddValue(i + 410);

                switch (i)
                {
                    case 0:
                    case 1:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        sp.AddViewer(iceTime);
                        break;
                    case 2:
                        sp.AddViewer(iceDateTime);
                        break;
                    default:
                        sp.AddViewer(icef5);
                        break;
                }

            }

            return item;
        }

        private static int CompareGRAFByTime(dlms_vers_v1.GRAF x, dlms_vers_v1.GRAF y)
        {
            // Orders by minutes since midnight: 7:30 gives 450 and sorts before 8:05, which gives
            // 485.
            return (x.hh * 60 + x.mm).CompareTo(y.hh * 60 + y.mm);
        }
        /// <summary>
        /// Entries whose isnull() is true are dropped, and the rest keep their input order; an
        /// empty list yields an empty result.
        /// </summary>
        private static List<dlms_vers_v1.SesonValue> ConvertReadStringToSesons(List<string> list)
        {
            List<dlms_vers_v1.SesonValue> list2 = new List<dlms_vers_v1.SesonValue>();
            for (int num = 0; num < list.Count; num++)
            {
                dlms_vers_v1.SesonValue item = new dlms_vers_v1.SesonValue(list[num]);
                if (!item.isnull())
                {
                    list2.Add(item);
                }
            }
            return list2;
        }
        private static int DTForSort(int mm, int dd)
        {
            // Builds a month-day sort key: March 15 gives 315, which sorts before April 1 at 401,
            // as long as dd stays below 100.
            return ((mm * 100) + dd);
        }
    }

}
