using Zaltetra.Command;

namespace dlms_vers_v3
{
    internal class RelayDirectCommandValue : CommandValue
    {
        /// <summary>
        /// Private with no accessor, unlike relayNumber in ResetArbitratorCommandValue.
        /// </summary>
        int _realeyNumb;
    }

    internal class ResetArbitratorCommandValue : CommandValue
    {
        public int relayNumber;
    }
}
