using System;
using System.Configuration;

namespace MyLibrary
{
    /// <summary>
    /// 頁面設定
    /// </summary>
    public static class WebPage
    {
        /// <summary>
        /// A new T with its own defaults; each property that has an appSettings entry named
        /// "pageName.Property" takes that value instead.
        /// </summary>
        public static T GetPageSettingsByModel<T>(string pageName) where T : new()
        {
            T model = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                string value = ConfigurationManager.AppSettings[pageName + "." + property.Name];
                if (value != null && property.CanWrite)
                    property.SetValue(model, Convert.ChangeType(value, property.PropertyType));
            }
            return model;
        }
    }
}
