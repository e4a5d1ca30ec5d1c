/*
 * Builds one group in which every parameter shares a name and index and differs only by caption
 * and editor. AddEditors registers the editors with the item and returns their indexes in the
 * order given. AddFieldsGroup then pairs those indexes with the parameters, one each. Reads go
 * through ParamValue.Read; the set-read and write handlers pick the field by the request's
 * ParameterID.
 */
using Zaltetra;
using Zaltetra.Config;

namespace v1
{
    /// <summary>
    /// An item of one group whose parameters are the fields of one meter name: parameter i
    /// (caption firstCaptionID + i) reads and writes field i of the answer, with editor editors[i].
    /// </summary>
    unsafe class CFieldsItem : ConfigItem
    {
        protected void AddFieldsGroup(int groupCaptionID, int firstCaptionID, string name, int index, int[] editors, ConfigParametr.GetToReadValueHandler getToRead)
        {
            ConfigGroup group = new ConfigGroup(groupCaptionID);
            group.AddValue(6002);
            for (int i = 0; i < editors.Length; i++)
            {
                // Captions count up from firstCaptionID. With 4569 and three editors, the
                // parameters get 4569, 4570 and 4571.
                ConfigParametr parametr = new ConfigParametr(firstCaptionID + i, 2, -1, name, index);
                // Only the get-to-read handler comes from the caller. Read, write and set-read are
                // the same for every fields item.
                parametr.OnRead += new ConfigParametr.ExecuteValueHandler(ParamValue.Read);
                parametr.OnWrite += new ConfigParametr.ExecuteValueHandler(WriteValue);
                parametr.OnGetToRead += getToRead;
                parametr.OnSetReadData += new ConfigParametr.ExecuteValueHandler(SetReadValue);
                parametr.AddEditor(editors[i]);
                group.AddParametr(parametr);
            }
            AddGroup(group);
        }

        /// <summary>
        /// The returned array is in argument order, so editors[i] in AddFieldsGroup is the editor
        /// of parameter i.
        /// </summary>
        protected int[] AddEditors(params ConfigEditor[] editors)
        {
            int[] indexes = new int[editors.Length];
            for (int i = 0; i < editors.Length; i++)
                indexes[i] = AddEditor(editors[i]);
            return indexes;
        }

        static void SetReadValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            // The field index is the request's ParameterID, not the caption, so the group's
            // parameter order decides which field each one holds.
            ParamValue.SetField(configRequest.GetValue(0), sender.paramName, configRequest.ParameterID);
        }

        static void WriteValue(ConfigParametr sender, SESSION Session, ConfigRequest configRequest, void* pProcessCallBack)
        {
            VALUE* value = configRequest.GetValue(0);
            ParamValue.WriteField(value, sender.paramName, configRequest.ParameterID, ParamValue.GetText(value));
        }
    }
}
