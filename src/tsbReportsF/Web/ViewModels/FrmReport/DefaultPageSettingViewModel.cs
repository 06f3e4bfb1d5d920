/*
 * Serializable settings object holding how many rows a page shows, set to 10 at construction.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Web.UI.WebControls;
using Core.Model;

namespace UI.tsbReportsF.Web.ViewModels.FrmReport
{
    /// <summary>
    /// 網頁預設頁面設定
    /// </summary>
    [Serializable]
    public class DefaultPageSettingViewModel
    {
        #region 建構函式

        /// <summary>
        /// 設定初始值
        /// </summary>
        public DefaultPageSettingViewModel()
        {
            // 10 stays as the page size unless a value is assigned after construction.
            PageSize = 10;
        }
        #endregion

        /// <summary>
        /// 每個 網頁一次顯示多少筆 資料
        /// </summary>
        public int PageSize { get; set; }
        
    }
}
