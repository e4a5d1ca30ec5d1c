using System.Collections.Generic;

namespace ModemTools
{
    public class ModemPar
    //параметр модема
    {
        //выполнять ли 
        public bool ExecuteFl;

        //если число
        public uint Val;

        //если строковый
        public string StrVal;
        public string StrVal1;

        //если много строковых (разделенных "$")
        public string[] Strs;

        //если вызод/выход
        public OPER_TYPE OperType;


        public SetDataVisual SetVisual;

        //если параметр для pnp
        public PnpExecuteParams PnpPars;

        //если параметр - список
        public List<string> StrList;
    }

    //набор операций модема
    public struct ModemOperations
    {
        //операции, которые выполнены в результате при запросе action из control
        public ModemPar[] Operations;

        //конструктор
        public ModemOperations(byte parsN)
        {
            Operations = new ModemPar[parsN];
            for (byte i = 0; i < parsN; i++)
            {
                Operations[i] = new ModemPar();
            }
        }

        /// <summary>
        /// Resets only the first PARS.MaxN slots, so the array must have been built with at least
        /// that many.
        /// </summary>
        public void Reset()
        {
            for (byte i = 0; i < (byte)PARS.MaxN; i++)
            {
                Operations[i].ExecuteFl = false;
            }
        }
    }
}
