/*
 * Holds a month, day, week index and week label with a null flag, filled from a DLMSClasses entry
 * by SetPassive or SetActive, chosen by isPassive.
 */
namespace dlms_vers_v1 {
internal partial class SesonDlmsValue {
    public WeekLabel WeekName;
    public int Month;
    public int Day;
    public bool IsNull;
    public int WeekIndex;
    /// <summary>
    /// Init runs first, so every field starts at its null defaults before either setter is called.
    /// </summary>
    public unsafe SesonDlmsValue(DLMSClasses* dlms_un, int index, bool isPassive)
    {
        Init();
        if (isPassive) {
            SetPassive(dlms_un,index);
        } else {
            SetActive(dlms_un,index);
        }

    }
    public SesonDlmsValue()
    {
        Init();
	}
    /// <summary>
    /// Unlike Init, sets day and month to 1 and leaves WeekIndex and WeekName unchanged.
    /// </summary>
    public void ApplyNull()
    {
        Day = 1;
        Month = 1;
        IsNull = true;
    }
    public void Init()
    {
        IsNull = true;
        WeekIndex = -1;
        Month = 0;
        Day = 0;
        WeekName = new WeekLabel();
    }
    /// <summary>
    /// A null value on either side returns false, so two null values never match.
    /// </summary>
    public bool IsEqualDate(SesonDlmsValue val)
    {
        if (IsNull) {
            return false;
        }
        if (val.IsNull) {
            return false;
        }
        if ((Day == val.Day) && (Month == val.Month)) {
            return true;
        }
        return false;
    }
}
}
