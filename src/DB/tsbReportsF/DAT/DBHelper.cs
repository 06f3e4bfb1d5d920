using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using Npgsql;

namespace DB.tsbReportsF.DAT
{
    /// <summary>
    /// 資料庫存取: parameterised SQL on the connection string "tsb" of web.config
    /// </summary>
    public static class DBHelper
    {
        /// <summary>
        /// The rows of a query; the parameters come as name, value pairs ("year", 115, ...).
        /// </summary>
        public static DataTable Query(string sql, params object[] parameters)
        {
            DataTable result = new DataTable();
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["tsb"].ConnectionString))
            using (var command = new NpgsqlCommand(sql, connection))
            {
                for (int i = 0; i < parameters.Length; i += 2)
                    command.Parameters.AddWithValue((string)parameters[i], parameters[i + 1]);
                new NpgsqlDataAdapter(command).Fill(result);
            }
            return result;
        }

        /// <summary>
        /// A search value; "" (no filter) when the key is missing.
        /// </summary>
        public static string Value(Dictionary<string, string> search, string key)
        {
            string value;
            return search.TryGetValue(key, out value) && value != null ? value.Trim() : "";
        }

        /// <summary>
        /// A ROC date typed as "115/01/01"; whenEmpty when the text is no such date.
        /// </summary>
        public static DateTime RocDate(string text, DateTime whenEmpty)
        {
            string[] parts = text.Split('/');
            DateTime date;
            if (parts.Length == 3 && DateTime.TryParse((ToolsFun.StrFun.atoi(parts[0]) + 1911) + "-" + parts[1] + "-" + parts[2], out date))
                return date;
            return whenEmpty;
        }
    }
}
