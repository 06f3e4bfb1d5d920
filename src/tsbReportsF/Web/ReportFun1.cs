using System.Collections.Generic;


namespace UI.tsbReportsF.Web
{
    /// <summary>
    /// Report 共用計算函數
    /// </summary>
    public class ReportFun1
    {
        /// <summary>
        /// 回傳 list 
        /// int
        /// </summary>
        /// <param name="col"></param>
        /// <returns></returns>
        public List<int> Init_Data(List<string> col)
        {
            // Makes one integer zero for each column name.
            List<int> NData = new List<int>();

            for (int i = 0; i <= col.Count - 1; i++)
            { NData.Add(0); }

            return NData;
        }

        /// <summary>
        /// 回傳 list
        /// int
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public List<int> Update_Data(List<int> Data)
        {
            // Copies the values into a new list that does not share storage with Data.
            List<int> NData = new List<int>();

            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData.Add(0);
                NData[i] = Data[i];
            }

            return NData;
        }

        /// <summary>
        /// 回傳 list
        /// int
        /// </summary>
        /// <param name="Data"></param>
        /// <returns></returns>
        public List<int> Reset_Data(List<int> Data)
        {
            // Returns a new list of zeros with the same length as Data.
            List<int> NData = new List<int>();

            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData.Add(0);
            }

            return NData;
        }
        /// <summary>
        /// 回傳 list
        /// 累加一筆資料
        /// </summary>
        /// <param name="Orgin"></param>
        /// <param name="Data"></param>
        /// <returns></returns>
        public List<int> Sum_Data(List<int> Orgin, List<string> Data)
        {
            List<int> NData = new List<int>();
            // NData points to Orgin itself, so the caller's list is changed in place and also
            // returned.
            NData = Orgin;

            for (int i = 0; i <= Data.Count - 1; i++)
            {
                NData[i] = Orgin[i];
                    // Each value is parsed with atoi and added at the same index. For example, [1,
                    // 2] plus ["3", "4"] gives [4, 6].
                    NData[i] += ToolsFun.StrFun.atoi( Data[i]);
                
            }

            return NData;
        }
    }

}
