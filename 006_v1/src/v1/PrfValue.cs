namespace v1
{
    /// <summary>
    /// One interval of a profile as the meter answers it: its value and its quality (PRF_QUALITY
    /// bits).
    /// </summary>
    class PrfValue
    {
        public double Value;
        public int State;

        public PrfValue(double value, int state)
        {
            Value = value;
            State = state;
        }
    }
}
