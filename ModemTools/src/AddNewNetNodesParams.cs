/*
 * Carries a list of module identifier strings that starts out empty.
 */
using System.Collections.Generic;

namespace ModemTools
{
    public class AddNewNetNodesParams
    {
        public List<string> ModulesIds;
        public AddNewNetNodesParams()
        {
            ModulesIds = new List<string>();
        }
    }
}
