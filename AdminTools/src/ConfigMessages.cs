/*
 * Keeps a list of ten-slot message sets and a cursor into it. Add appends a set whose slots start
 * with Type and Result at zero, and GetMessData returns the set at ActiveIndex. At least
 * ActiveIndex+1 sets must have been added first, or the list indexer throws
 * ArgumentOutOfRangeException.
 */
namespace AdminTools
{
    using System.Collections.Generic;

    public class ConfigMessData
    {
        public cSetting.EXECUTE_CONFIG_MESSAGE[] Messages;

        public ConfigMessData()
        {
            // The length 10 has to match the loop bound in Reset, which clears every slot.
            Messages = new cSetting.EXECUTE_CONFIG_MESSAGE[10];
            Reset();
        }

        public void Reset()
        {
            for(int i = 0; i < 10; i++)
            {
                Messages[i].Type = 0;
                Messages[i].Result = 0;
            }
        }
    }

    public class ConfigMessages
    {
        public List<ConfigMessData> MessData;
        public bool FirstTimeFl;
        public int ActiveIndex;

        public ConfigMessages()
        {
            MessData = new List<ConfigMessData>();
            Reset();
        }

        public void Reset()
        {
            // After this the list is empty, so GetMessData throws until Add is called again.
            MessData.Clear();
            FirstTimeFl = true;
            ActiveIndex = 0;
        }

        public void Add()
        {
            MessData.Add(new ConfigMessData());
        }

        public cSetting.EXECUTE_CONFIG_MESSAGE[] GetMessData()
        {
            return MessData[ActiveIndex].Messages;
        }
    }


}
