/*
 * Holds one tariff limit and its price, parsed from two comma-separated integers, with Used true
 * only for a nonzero limit.
 */
using System;

namespace v1
{
    class LimTarifValue
    {
        public int Lim;
        public double Price;
        public bool Used;

        public LimTarifValue(string value)
        {
            Prase(value);
        }

        public LimTarifValue()
        {
            Used = false;
            Lim = 0;
            Price = 0;
        }

        void Prase(string value)
        {
            string[] lp = value.Split(',');
            Lim = Int32.Parse(lp[0]);
            // Example: "150,1234" gives Lim 150 and Price 12.34; "0,500" leaves Used false.
            Price = Int32.Parse(lp[1]) / 100.0;
            if (Lim == 0)
                Used = false;
            else
                Used = true;
        }
    }
}
