using System.Data;
using Mono.Data.Sqlite;

namespace FT.GenericBL
{
    public class SqliteHelper
    {
        // Runs a SELECT whose values are bound as @p0, @p1, ... in the order given.
        public static DataSet GetDataSet(string conString, string sql, params object[] values)
        {
            using (SqliteConnection con = new SqliteConnection(conString))
            using (SqliteCommand cmd = new SqliteCommand(sql, con))
            {
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                DataSet ds = new DataSet();
                new SqliteDataAdapter(cmd).Fill(ds);
                return ds;
            }
        }
    }
}
