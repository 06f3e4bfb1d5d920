/*
 * Helpers for running column totals held as lists of doubles. Init_Data makes one zero per column
 * name, and Sum_Data adds a row of string values into a running list. Update_Data copies a list,
 * and Reset_Data makes a zeroed list of the same length. Sum_Data returns the same list it was
 * given, changed in place; the others build new lists.
 */
using System.Collections.Generic;


namespace UI.tsbReportsF.Web
{
    /// <summary>
    /// Report 共用計算函數
    /// </summary>
    public class ReportFun
    {
        /// <summary>
        /// 回傳 list
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public  List<double> Init_Data(List<string> col)
        {
            List<double> NData = new List<double>();

            // One zero per name, for example ["A","B","C"] gives [0,0,0].
            for (int i = 0; i <= col.Count - 1; i++)
            { NData.Add(0); }

            return NData;
        }

        /// <summary>
        /// 回傳 list
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public  List<double> Update_Data(List<double> Data)
        {
            List<double> NData = new List<double>();

            // Element-by-element copy into a new list, so later changes to the result leave Data
            // unchanged.
            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData.Add(0);
                NData[i] = Data[i];
            }

            return NData;
        }

        /// <summary>
        /// 回傳 list
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public  List<double> Reset_Data(List<double> Data)
        {
            List<double> NData = new List<double>();

            // A new list of zeros with Data's length; Data itself is not changed.
            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData.Add(0);
            }

            return NData;
        }
        /// <summary>
        /// 回傳 list
        /// </summary>
        /// <param name="Orgin"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        public  List<double> Sum_Data(List<double> Orgin, List<string> Data)
        {
            List<double> NData = new List<double>();
            // NData refers to Orgin itself, so the sums land in the caller's list.
            NData = Orgin;

            // Loops over Data.Count: a longer Data throws ArgumentOutOfRangeException, and a
            // shorter one leaves the rest unchanged. For example, [1,2] with ["3","4.5"] gives
            // [4,6.5].
            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData[i] = Orgin[i];
                NData[i] += ToolsFun.StrFun.atof(Data[i]);
            }

            return NData;
        }
    }

}
