/*
 * Builds the meter's serial-number info entry and a set of state items for display. InfoSnumb
 * answers GetInfo first from the shared dlms_vers.Prot.dll.groupValues table, which holds values
 * read with the group. It reads the object at obis itself only when that table has no key for it.
 * On either path the text goes through GetTechnol or GetSnumbPart and is copied into the caller's
 * wide-character buffer. The state factories share one pattern: they register editors on a
 * StateItem with AddViewer, build StateGroups whose parameters refer to viewers by index, attach a
 * read callback and add each group to the item, so the order of AddViewer calls fixes what each
 * index means.
 */
using System.Collections.Generic;

namespace dlms_vers_v1 {
    internal class InfoSnumb : Zaltetra.Information.InfoItem {

        /// <summary>
        /// Every constructor overwrites this. GetReadParam hands it out unchanged, and SetReadParam
        /// uses it with "()" removed as the key into the group-value table.
        /// </summary>
        private string param = "5FC";
        /// <summary>
        /// The object GetInfo reads directly when the group table has no entry; every constructor
        /// sets it.
        /// </summary>
        private string obis = "0.0.Я96.7.5";
        private string testText = "3HE22123=F*0410-B";
        /// <summary>
        /// When true, both read paths return GetTechnol of the raw text instead of GetSnumbPart.
        /// </summary>
        private bool _isFull = false;

        /// <summary>
        /// The serial number under the meter's name param (read with the group) and the object at
        /// obis; isFull shows its technological part instead of the number.
        /// </summary>
        public InfoSnumb(int captionID, string param, string obis, string pattern, bool isFull) : base(captionID, param, pattern) {
            // Kept here as well as passed to the base, because GetReadParam and SetReadParam read
            // this copy.
            this.param = param;
            this.obis = obis;
            _isFull = isFull;
        }
        /// <summary>
        /// Same as the main constructor with an empty pattern.
        /// </summary>
        public InfoSnumb(int captionID, string param, string obis, bool isFull) : this(captionID, param, obis, "", isFull) {
        }

        /// <summary>
        /// The value read with the group, else the object's own.
        /// </summary>
        public override unsafe void GetInfo(Zaltetra.SESSION Session, char* pDesc) {
            // On a hit SetReadParam has already written pDesc, so the direct read below runs only
            // on a miss.
            if(!SetReadParam(pDesc)) {
                string r = InfoItemSimple.Read(Session, obis, v => v.Display(true));
                // Makes the same conversion choice as SetReadParam, so both paths give the same
                // kind of text for the same raw value.
                Zaltetra.Tools.StrToWchar(_isFull ? Zaltetra.Tools.GetTechnol(r) : Zaltetra.Tools.GetSnumbPart(r), pDesc);
            }
        }
        #region методы InfoItem
        public override void GetReadParam(ref string val) {
            // Returns the name as stored, including any "()" that SetReadParam strips before its
            // lookup.
            val = param;
        }
        public override unsafe bool SetReadParam(char* pDesc) {
            string tmp;
            string[] vals = null;
            // Every "()" is removed from the key, e.g. a param of "A()" is looked up as "A". With
            // no entry the method returns false and leaves pDesc untouched.
            if(!dlms_vers.Prot.dll.groupValues.TryGetValue(param.Replace("()", ""), out vals)) {
                return false;
            }
            // An empty array still counts as found: an empty string is converted and written, and
            // returning true stops GetInfo from reading the object. Only the first element is used
            // when there are several.
            if(vals.Length == 0) {
                tmp = "";
            } else {
                tmp = vals[0];
            }
            string r;
            if(_isFull) {
                r = Zaltetra.Tools.GetTechnol(tmp);
            } else {
                r = Zaltetra.Tools.GetSnumbPart(tmp);
            }
            Zaltetra.Tools.StrToWchar(r, pDesc);
            return true;
        }
        #endregion
    }
}
namespace dlms_vers_v3 {
    partial class CurrentStateItemSpds {
        #region ConstructorGetItemSpds
        /// <summary>
        /// ContructorGetItemSpds
        /// </summary>
        /// <param name="idItem"> индентификатор итема </param>
        public static unsafe Zaltetra.State.StateItem GetItemSpds(int idItem, bool visible) {
            // GetItem always creates the item visible; only this factory overwrites the flag
            // afterwards.
            Zaltetra.State.StateItem a1 = GetItem(idItem, GetStateEventExecuteSpds);
            a1.Visible = visible;
            return a1;
        }
        /// <summary>
        /// This and the three factories after it build the same layout as GetItemSpds and differ
        /// only in the read callback passed to GetItem.
        /// </summary>
        public static unsafe Zaltetra.State.StateItem GetItem208SmpC2(int idItem) {
            return GetItem(idItem, GetStateEventExecute208SmpC2);
        }
        public static unsafe Zaltetra.State.StateItem GetItem208SmpS7(int idItem) {
            return GetItem(idItem, GetStateEventExecute208SmpS7);
        }
        public static unsafe Zaltetra.State.StateItem GetItem308Iec(int idItem) {
            return GetItem(idItem, GetStateEventExecute308Iec);
        }
        public static unsafe Zaltetra.State.StateItem GetItemDlms(int idItem) {
            return GetItem(idItem, GetStateEventExecuteDlms);
        }
        public static unsafe Zaltetra.State.StateItem GetItem308Smp(int idItem) {
            return GetItem(idItem, GetStateEventExecute308Smp);
        }
        private static Zaltetra.State.StateItem GetItem(int idItem, Zaltetra.State.StateGroup.GetGroupValueExecute funcRead) {
            // The item, its single group and its single parameter all use caption 405, and the
            // item starts visible.
            Zaltetra.State.StateItem fixedState = new Zaltetra.State.StateItem(idItem, 405, true);

            // Three editors are registered in order. s1, s3 and s5 keep the indices that AddViewer
            // returns, and the loop below passes those indices to the parameter.
            Zaltetra.Config.ConfigEditor s0 = new Zaltetra.Config.IntegerEditor(0, 50);
            int s1 = fixedState.AddViewer(s0);
            Zaltetra.Config.DateTimeEditor s2 = new Zaltetra.Config.DateTimeEditor("dd.MM.yyyy HH:mm:ss");
            int s3 = fixedState.AddViewer(s2);
            Zaltetra.Config.NumericEditor s4 = new Zaltetra.Config.NumericEditor(0d, 0d, "F5");
            int s5 = fixedState.AddViewer(s4);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(405);
            fixedState.AddGroup(group);
            // The caller's callback is attached here, which is the only thing that differs between
            // the public factories above.
            group.OnGetGroupValue += funcRead;
            Zaltetra.State.StateParametr parametr = new Zaltetra.State.StateParametr(405, -1);
            group.AddParametr(parametr);
            // Adds twelve values, captions 410 to 421, and adds one parameter viewer per value in
            // the same pass, so both lists stay in step. Position 2 gets the date-time viewer,
            // positions 3 to 7 the numeric viewer with five decimals, and positions 0, 1 and 8 to
            // 11 the integer viewer.
            for(int v4 = 0; v4 < 12; v4++) {
                group.AddValue(v4 + 410);
                switch(v4) {
                    case 2:
                        parametr.AddViewer(s3);
                        break;
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        parametr.AddViewer(s5);
                        break;
                    default:
                        parametr.AddViewer(s1);
                        break;
                }
            }
            return fixedState;
        }

        private static int CompareGRAFByTime(dlms_vers_v1.GRAF x, dlms_vers_v1.GRAF y) {
            // Orders by minutes since midnight, e.g. 06:30 is 390 and 22:00 is 1320; tt plays no
            // part.
            int timeY = y.hh * 60 + y.mm;
            int timeX = x.hh * 60 + x.mm;
            return timeX.CompareTo(timeY);
        }

        /// <summary>
        /// Turns a schedule into 12 texts, one per tt value, each a list of time ranges. tt is used
        /// as a 1-based slot, so values 1 to 12 land in arr1[0] to arr1[11]. The list passed in is
        /// sorted and extended in place, so the caller sees those changes.
        /// </summary>
        private static string[] SetGraficToTextCaption(List<dlms_vers_v1.GRAF> list) {
            int v1;
            // Every slot starts empty, so a tt that never occurs yields "" and an empty list
            // returns twelve empty strings.
            string[] arr1 = new string[12];
            for(int v0 = 0; v0 < 12; v0++) {
                arr1[v0] = "";
            }
            if(list.Count > 0) {
                list.Sort(CompareGRAFByTime);
                // When the first switch is later than 00:00, the span from midnight takes the tt
                // of the latest entry, as if it wrapped round from the end of the day.
                if(list[0].hh != 0 || list[0].mm != 0) {
                    /* начало 00:00 */
                    list.Insert(0, new dlms_vers_v1.GRAF(0, 0, list[list.Count - 1].tt));
                }
                // A 24:00 entry with tt -1 differs from every slot value, so the last real range
                // is always closed.
                list.Add(new dlms_vers_v1.GRAF(24, 0, -1));
                // v3 holds the tt of the range that is currently open, and 0 means none is open
                // yet.
                int v3 = 0;
                int v4, v5;
                // Trace: entries 06:00 tt 1 and 22:00 tt 2 become 00:00 tt 2, 06:00 tt 1, 22:00 tt
                // 2 and 24:00. Slot 0 ends as "06:00 - 22:00" and slot 1 as "00:00 - 06:00; 22:00
                // - 24:00".
                for(int v2 = 0; v2 < (list.Count - 1); v2++) {
                    v1 = list[v2].tt;
                    // A range opens only when tt changes, so consecutive entries with the same tt
                    // merge into one range.
                    if(v1 != v3) {
                        if(arr1[v1 - 1].Length > 0) {
                            arr1[v1 - 1] += "; ";
                        }
                        arr1[v1 - 1] += string.Format("{0:D2}:{1:D2} - ", list[v2].hh, list[v2].mm);
                        v3 = v1;
                    }
                    v4 = v2 + 1;
                    // A range closes at the next entry's time, but only when that entry has a
                    // different tt.
                    if(list[v4].tt != v1) {
                        v5 = v1 - 1;
                        arr1[v5] += string.Format("{0:D2}:{1:D2}", list[v4].hh, list[v4].mm);
                    }
                }
            }
            return arr1;
        }
        #endregion
    }
    #region Превышение напряжения - 1_9
    partial class StateItemQual_1_9 {
        #region Constructor GetItem208
        /// <summary>
        /// Конструктор итема для 208 порта
        /// </summary>
        /// <param name="idItem">индентификатор итема</param>
        /// <param name="visible">видимость итема</param>
        public static Zaltetra.State.StateItem GetItem208(int idItem, bool visible) {
            // Uses the same caption 20790 as GetItem308; the two differ only in the voltage group
            // added second.
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, 20790, visible);
            AddGroupQualState(a);
            AddGroupUState208(a);
            return a;
        }
        #endregion
        #region GetItem308
        /// <summary>
        /// Конструктор итема для 308 порта
        /// </summary>
        /// <param name="idItem">индентификатор итема</param>
        /// <param name="visible">видимость итема</param>
        public static Zaltetra.State.StateItem GetItem308(int idItem, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, 20790, visible);
            AddGroupQualState(a);
            AddGroupUState308(a);
            return a;
        }
        #endregion
        #region AddGroupQualState
        /// <summary>
        /// Registers two flag editors and one group with a single value and two parameters, each
        /// shown through one of the returned indices.
        /// </summary>
        static unsafe void AddGroupQualState(Zaltetra.State.StateItem fixedState) {
            Zaltetra.Config.FlagsEditor s = new Zaltetra.Config.FlagsEditor();
            s.AddItem(10419, 1);
            s.AddItem(20446, 1);
            s.AddItem(20447, 1);

            int s1 = fixedState.AddViewer(s);

            Zaltetra.Config.FlagsEditor s2 = new Zaltetra.Config.FlagsEditor();
            s2.AddItem(10419, 1);
            // Appends captions 10400 to 10407 after 10419, nine flags in all.
            for(int v4 = 0; v4 < 8; v4++) {
                s2.AddItem(v4 + 10400, 1);
            }
            int s3 = fixedState.AddViewer(s2);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(20445);
            group.AddValue(6002);
            group.OnGetGroupValue += GetEventQualState;

            Zaltetra.State.StateParametr s4 = new Zaltetra.State.StateParametr(20444, -1);
            s4.AddViewer(s1);
            group.AddParametr(s4);

            Zaltetra.State.StateParametr s5 = new Zaltetra.State.StateParametr(20445, -1);
            s5.AddViewer(s3);
            group.AddParametr(s5);

            fixedState.AddGroup(group);
        }
        #endregion
        #region AddGroupUState208
        /// <summary>
        /// One integer editor with range 0 to 50 serves the group. The single parameter gets it
        /// twice, matching the two values 20711 and 20712.
        /// </summary>
        static unsafe void AddGroupUState208(Zaltetra.State.StateItem fixedState) {
            Zaltetra.Config.IntegerEditor s0 = new Zaltetra.Config.IntegerEditor(0, 50);
            int s1 = fixedState.AddViewer(s0);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(20713);
            group.AddValue(20711);
            group.AddValue(20712);
            group.OnGetGroupValue += GetEventUDiff_208;

            Zaltetra.State.StateParametr s4 = new Zaltetra.State.StateParametr(20713, -1);
            s4.AddViewer(s1);
            s4.AddViewer(s1);
            group.AddParametr(s4);

            fixedState.AddGroup(group);
        }
        #endregion
        #region AddGroupUState308
        /// <summary>
        /// Uses the same values and editor as AddGroupUState208, but adds three parameters, 20714
        /// to 20716, each with the integer viewer twice, and a different callback.
        /// </summary>
        static unsafe void AddGroupUState308(Zaltetra.State.StateItem fixedState) {
            Zaltetra.Config.IntegerEditor s0 = new Zaltetra.Config.IntegerEditor(0, 50);

            int s1 = fixedState.AddViewer(s0);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(20713);
            group.AddValue(20711);
            group.AddValue(20712);
            group.OnGetGroupValue += GetEventUDiff_308;

            for(int v4 = 0; v4 < 3; v4++) {
                Zaltetra.State.StateParametr s4 = new Zaltetra.State.StateParametr(20714 + v4, -1);
                s4.AddViewer(s1);
                s4.AddViewer(s1);
                group.AddParametr(s4);
            }

            fixedState.AddGroup(group);
        }
        #endregion
    }
    #endregion
    #region превышение токов, активной, реактивной и полной мощности - 1_9
    partial class StateItemLoad_1_9 {
        #region GetItem
        /// <summary>
        /// Builds three groups that share one integer editor with range 0 to 50, and each group
        /// gets its own callback. They are: two values with three two-viewer parameters (20801 to
        /// 20803), then one value with four parameters (23962 to 23965), then one value with two
        /// (20793 and 20794).
        /// </summary>
        public static unsafe Zaltetra.State.StateItem GetItem(int idItem, int captId, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captId, visible);

            Zaltetra.Config.IntegerEditor s0 = new Zaltetra.Config.IntegerEditor(0, 50);

            int s1 = a.AddViewer(s0);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(20791);
            group.AddValue(20750);
            group.AddValue(20751);
            group.OnGetGroupValue += GetStatePowep;
            for(int v4 = 0; v4 < 3; v4++) {
                Zaltetra.State.StateParametr s4 = new Zaltetra.State.StateParametr(20801 + v4, -1);
                s4.AddViewer(s1);
                s4.AddViewer(s1);
                group.AddParametr(s4);
            }
            a.AddGroup(group);

            Zaltetra.State.StateGroup group2 = new Zaltetra.State.StateGroup(23961);
            group2.AddValue(6002);
            group2.OnGetGroupValue += GetStatePMax;
            for(int v4 = 0; v4 < 4; v4++) {
                Zaltetra.State.StateParametr s5 = new Zaltetra.State.StateParametr(23962 + v4, -1);
                s5.AddViewer(s1);
                group2.AddParametr(s5);
            }
            a.AddGroup(group2);

            Zaltetra.State.StateGroup group3 = new Zaltetra.State.StateGroup(20792);
            group3.AddValue(6002);
            group3.OnGetGroupValue += GetStateSin;
            for(int v4 = 0; v4 < 2; v4++) {
                Zaltetra.State.StateParametr s6 = new Zaltetra.State.StateParametr(20793 + v4, -1);
                s6.AddViewer(s1);
                group3.AddParametr(s6);
            }
            a.AddGroup(group3);

            return a;
        }
        #endregion
    }
    #endregion
    #region Срабатывание встроенного реле
    partial class StateItemSpodesRele1_9 {
        /// <summary>
        /// The first two flag editors are registered without keeping their indices, so the literal
        /// 0 and 1 below refer to them; a viewer added before them would change what those indices
        /// show.
        /// </summary>
        public static unsafe Zaltetra.State.StateItem GetItem(int idItem, int captID, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captID, visible);

            Zaltetra.Config.FlagsEditor s = new Zaltetra.Config.FlagsEditor();
            s.AddItem(10751, 1);
            s.AddItem(10752, 1);
            s.AddItem(10753, 1);
            a.AddViewer(s);

            Zaltetra.Config.FlagsEditor s2 = new Zaltetra.Config.FlagsEditor();
            s2.AddItem(10707, 1);
            s2.AddItem(10708, 1);
            s2.AddItem(10709, 1);
            s2.AddItem(10715, 1);
            s2.AddItem(10636, 1);
            a.AddViewer(s2);

            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(3853);
            group.AddValue(6002);
            Zaltetra.State.StateParametr s4 = new Zaltetra.State.StateParametr(10710, 0);
            s4.AddViewer(0);
            group.AddParametr(s4);
            Zaltetra.State.StateParametr s5 = new Zaltetra.State.StateParametr(10706, 0);
            s5.AddViewer(1);
            group.AddParametr(s5);

            // Counter editor with range 0 to 100000. Its index comes from AddViewer, unlike the
            // literals used for the first two editors.
            Zaltetra.Config.IntegerEditor s6 = new Zaltetra.Config.IntegerEditor(0, 100000);
            int s7 = a.AddViewer(s6);

            Zaltetra.State.StateParametr s8 = new Zaltetra.State.StateParametr(20404, -1);
            s8.AddViewer(s7);
            group.AddParametr(s8);

            group.OnGetGroupValue += GetReleState_EventExecute;
            a.AddGroup(group);

            // The second group has one flags parameter over captions 22592 and 22593 and its own
            // callback.
            Zaltetra.Config.FlagsEditor s9 = new Zaltetra.Config.FlagsEditor();
            s9.AddItem(22592, 1);
            s9.AddItem(22593, 1);
            int s10 = a.AddViewer(s9);

            Zaltetra.State.StateGroup group2 = new Zaltetra.State.StateGroup(22594);
            group2.AddValue(6002);
            Zaltetra.State.StateParametr s11 = new Zaltetra.State.StateParametr(22594, 0);
            s11.AddViewer(s10);
            group2.AddParametr(s11);
            group2.OnGetGroupValue += GetReleStateFilter_EventExecute;
            a.AddGroup(group2);

            // The third group has the same shape with three captions and the block callback.
            Zaltetra.Config.FlagsEditor s12 = new Zaltetra.Config.FlagsEditor();
            s12.AddItem(20958, 1);
            s12.AddItem(20959, 1);
            s12.AddItem(20960, 1);
            int s13 = a.AddViewer(s12);

            Zaltetra.State.StateGroup group3 = new Zaltetra.State.StateGroup(22595);
            group3.AddValue(6002);
            Zaltetra.State.StateParametr s14 = new Zaltetra.State.StateParametr(22595, 0);
            s14.AddViewer(s13);
            group3.AddParametr(s14);
            group3.OnGetGroupValue += GetReleStateBlock_EventExecute;
            a.AddGroup(group3);
            return a;
        }
        /// <summary>
        /// Same first group as GetItem but without the counter parameter 20404 and without group
        /// 22594. Group 22595 gets a different callback here.
        /// </summary>
        public static unsafe Zaltetra.State.StateItem GetItem_6_18(int idItem, int captID, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captID, visible);

            Zaltetra.State.StateGroup HeadGroup;
            Zaltetra.Config.FlagsEditor s = new Zaltetra.Config.FlagsEditor();
            s.AddItem(10751, 1);
            s.AddItem(10752, 1);
            s.AddItem(10753, 1);
            a.AddViewer(s);

            Zaltetra.Config.FlagsEditor s_2 = new Zaltetra.Config.FlagsEditor();
            s_2.AddItem(10707, 1);
            s_2.AddItem(10708, 1);
            s_2.AddItem(10709, 1);
            s_2.AddItem(10715, 1);
            s_2.AddItem(10636, 1);
            a.AddViewer(s_2);

            HeadGroup = new Zaltetra.State.StateGroup(3853);
            HeadGroup.AddValue(6002);
            Zaltetra.State.StateParametr s1, s2;
            s1 = new Zaltetra.State.StateParametr(10710, 0);
            s1.AddViewer(0);
            HeadGroup.AddParametr(s1);
            s2 = new Zaltetra.State.StateParametr(10706, 0);
            s2.AddViewer(1);
            HeadGroup.AddParametr(s2);
            HeadGroup.OnGetGroupValue += GetReleState_EventExecute;
            a.AddGroup(HeadGroup);

            Zaltetra.State.StateGroup HeadGroup_5;
            Zaltetra.Config.FlagsEditor s_6 = new Zaltetra.Config.FlagsEditor();
            s_6.AddItem(20958, 1);
            s_6.AddItem(20959, 1);
            // Captions 20958..20960, the same as the list in GetItem.
            s_6.AddItem(20960, 1);
            int at5 = a.AddViewer(s_6);
            HeadGroup_5 = new Zaltetra.State.StateGroup(22595);
            HeadGroup_5.AddValue(6002);
            // s1 is reused for the new parameter; the one created earlier is already held by
            // HeadGroup.
            s1 = new Zaltetra.State.StateParametr(22595, 0);
            s1.AddViewer(at5);
            HeadGroup_5.AddParametr(s1);
            HeadGroup_5.OnGetGroupValue += GetReleStateBlock6_18_EventExecute;
            a.AddGroup(HeadGroup_5);
            return a;
        }
    }
    #endregion
    #region Дверь....Токовой
    partial class StateOpenCover {
        /// <summary>
        /// Builds three groups with GetGroup, each with four parameters on consecutive captions,
        /// all shown through the single integer viewer at index 0.
        /// </summary>
        public static Zaltetra.State.StateItem GetItem(int idItem, int captID, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captID, visible);
            Zaltetra.Config.IntegerEditor s = new Zaltetra.Config.IntegerEditor(0L, 50L);
            a.AddViewer(s);

            a.AddGroup(GetGroup(9071, 9074));
            a.AddGroup(GetGroup(9072, 9079));
            a.AddGroup(GetGroup(9083, 9084));
            return a;
        }
        /// <summary>
        /// Same as GetItem plus a fourth group, 9088, whose parameters are 9089 to 9092.
        /// </summary>
        public static Zaltetra.State.StateItem GetItemEgypt(int idItem, int captID, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captID, visible);
            Zaltetra.Config.IntegerEditor s = new Zaltetra.Config.IntegerEditor(0L, 50L);
            a.AddViewer(s);

            a.AddGroup(GetGroup(9071, 9074));
            a.AddGroup(GetGroup(9072, 9079));
            a.AddGroup(GetGroup(9083, 9084));
            a.AddGroup(GetGroup(9088, 9089));
            return a;
        }
        /// <summary>
        /// Parameter captions run from firstParametrCaption to firstParametrCaption + 3, e.g. 9079
        /// gives 9079 to 9082. Viewer 0 must be an editor already on the item, which both callers
        /// add before any group.
        /// </summary>
        public static unsafe Zaltetra.State.StateGroup GetGroup(int groupCaptionId, int firstParametrCaption) {
            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(groupCaptionId);
            group.AddValue(6002);
            group.OnGetGroupValue += GetPeredEventExecute;
            for(int v4 = 0; v4 < 4; v4++) {
                Zaltetra.State.StateParametr s5 = new Zaltetra.State.StateParametr(firstParametrCaption + v4, -1);
                s5.AddViewer(0);
                group.AddParametr(s5);
            }
            return group;
        }
        #region SecToDT
        /// <summary>
        /// Splits seconds into hours, minutes and seconds without wrapping the hours. For example,
        /// 3725 gives "1:02:05" and 90000 gives "25:00:00". Minutes and seconds are padded to two
        /// digits and hours are not.
        /// </summary>
        public static string SecToDT(ulong sec) {
            ulong h = sec / 3600L;
            return string.Format("{0}:{1:D2}:{2:D2}", h, (sec - h * 3600L) / 60L, sec - sec / 60L * 60L);
        }
        #endregion
    }
    #endregion
    #region Переход на зимнее/летнее время
    partial class PushStateItem {
        /// <summary>
        /// One group with one parameter that shows viewer 0. The 32-flag editor becomes that viewer
        /// because it is the item's only one, even though it is added after the parameter refers to
        /// it.
        /// </summary>
        public static unsafe Zaltetra.State.StateItem GetItem(int idItem, int captID, bool visible) {
            Zaltetra.State.StateItem a = new Zaltetra.State.StateItem(idItem, captID, visible);
            Zaltetra.State.StateGroup group = new Zaltetra.State.StateGroup(20152);
            group.AddValue(6002);
            group.OnGetGroupValue += GetEventExecute;
            Zaltetra.Config.FlagsEditor s = new Zaltetra.Config.FlagsEditor();
            // Adds captions 22900 to 22931, one per flag.
            for(int v4 = 0; v4 < 32; v4++) {
                s.AddItem(v4 + 22900, 1);
            }
            Zaltetra.State.StateParametr s2 = new Zaltetra.State.StateParametr(20152, -1);
            s2.AddViewer(0);
            group.AddParametr(s2);

            a.AddViewer(s);
            a.AddGroup(group);
            return a;
        }
    }
    #endregion
}
