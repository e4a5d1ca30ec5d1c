using Zaltetra.Config;

namespace dlms_vers_v3
{
    /// <summary>
    /// The energy output page: the gear ratios of the LED (test output) for active and reactive
    /// energy, registers 0.0.128.60.2.255 and 0.0.128.60.3.255 (class 3), with their scaler.
    /// </summary>
    internal static class CEnergyOutSettings
    {
        public static unsafe ConfigItem CreateItem(int idItem, int captionID, bool visible)
        {
            ConfigItem item = new ConfigItem();
            item.Init(idItem, captionID, visible);
            int editor = item.AddEditor(new ConfigEditorDoubleFormat(0, 100000, "F0"));
            ConfigGroup group = new ConfigGroup(captionID);
            group.AddValue(6002);
            item.AddGroup(group);
            CosemConst.CosemObjectM[] ratios = { CeX07_Obises.CeX07.LED_INDICATOR_GEAR_RATIO_ACTIVE_ENERGY, CeX07_Obises.CeX07.LED_INDICATOR_GEAR_RATIO_REACTIVE_ENERGY };
            for (int i = 0; i < ratios.Length; i++)
            {
                ConfigParametr ratio = new ConfigParametr(captionID + 1 + i, ParameterAccessType.ReadWrite, -1, ratios[i].Obis.ToString());
                ratio.OnRead += IC3Parametr.ReadValue;
                ratio.OnWrite += IC3Parametr.WriteValue;
                ratio.AddEditor(editor);
                group.AddParametr(ratio);
            }
            return item;
        }
    }
}
