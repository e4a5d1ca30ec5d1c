/*
 * Turns a meter model word into a readable caption. The result is the word in hex, then a caption
 * chosen by its low four bits, then one caption for each option bit that is set, joined by "; ".
 * GetModelCaption builds the string step by step and calls AddSepartor before every appended
 * caption, so the separator only ever goes between parts. Bits 14 and 15 are read together and
 * give a single combined caption when both are set. Captions come from Zaltetra.Tools.GetCaption
 * by numeric ID.
 */
using System;
using Tools = Zaltetra.Tools;

namespace dlms_vers_v3
{
   partial class InfoSpodes : Zaltetra.Information.InfoItem
   {
       string obis;
       InfoDateType valueType;
       int icNumber;
       /// <summary>
       /// Trims trailing spaces and adds "; " only when the string already has text, so an empty
       /// string gets no leading separator. In GetModelCaption the string is never empty after its
       /// first step, so every flag caption there is preceded by "; ".
       /// </summary>
       static void AddSepartor(ref string modelStr)
       {
           if (modelStr.Length > 0)
           {
               string text = modelStr.TrimEnd(new char[] { ' ' });
               modelStr = text;
               modelStr = text + "; ";
           }
       }
       /// <summary>
       /// Appends the caption with the given ID after a separator, following the same rule as the
       /// inline appends in GetModelCaption.
       /// </summary>
       static void AddModelCaption(int captionId, ref string modelStr)
       {
           AddSepartor(ref modelStr);
           modelStr = modelStr + Zaltetra.Tools.GetCaption(captionId);
       }
       public static string GetModelCaption(uint modelVal)
       {
           string modelStr = null;
           // The low four bits pick one of sixteen captions from 7981 upward. Example: modelVal
           // 0x0023 gives "(23) " plus caption 7984 (3 + 7981); bit 0x0020 is also set, so "; "
           // and caption 7972 follow.
           modelStr = string.Format("({0:X}) {1}", modelVal, Zaltetra.Tools.GetCaption((int)(modelVal & 0xf) +7981 ));

           if ((modelVal & 0x0020) != 0)
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7972);
           }

           if ((modelVal & 0x0040) != 0)
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7958);
           }

           if ((modelVal & 0x1000) != 0)
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7961);
           }

           if ((modelVal & 0x2000) != 0)
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7962);
           }

           uint wireType = (modelVal >> 14) & 0x01;

           // When bits 14 and 15 are both set, caption 7973 is added alone; otherwise each set bit
           // adds its own caption. Example: 0xC000 yields only 7973, 0x4000 only 7963, and 0x8000
           // only 7964.
           if (wireType != 0 && ((modelVal & 0x8000) == 0x8000))
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7973);
           }
           else
           {
               if (wireType != 0)
               {
                   AddSepartor(ref modelStr);
                   modelStr += Zaltetra.Tools.GetCaption(7963);
               }

               if ((modelVal & 0x8000) != 0)   //бит 15
               {
                   AddSepartor(ref modelStr);
                   modelStr += Zaltetra.Tools.GetCaption(7964);
               }
           }

           // Bits 8 to 11 each add their own caption, 7967 to 7970, in ascending bit order after
           // the bits above.
           if ((modelVal & 0x0100) != 0)   //08 
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7967);
           }

           if ((modelVal & 0x0200) != 0)   //09
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7968);
           }

           if ((modelVal & 0x0400) != 0)   //10
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7969);
           }

           if ((modelVal & 0x0800) != 0)   //11
           {
               AddSepartor(ref modelStr);
               modelStr += Zaltetra.Tools.GetCaption(7970);
           }

           return modelStr;
       }
   }
}
