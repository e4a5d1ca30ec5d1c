/*
 * Declares a callback that writes display text for a read value through its ref string.
 */
namespace dlms_vers_x07
{
    public delegate void ConvertDataInfoEventHandler(dlms_vers.VARVALUE_CS readValue, ref string showValue);
}
