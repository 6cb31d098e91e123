using System.Text;
using MySql.Data.MySqlClient;

namespace DalneTo.Tests {
    /// <summary>
    /// The teacher database that tests/run.sh starts with db/start.sh: each test lays out its own
    /// rows in it, as a teacher would.
    /// </summary>
    static class Teacher {
        const string Connection = "server=127.0.0.1;port=5166;Database=zxrdtser;User Id=root;password=pass";

        public static void Reset() {
            Sql("DELETE FROM syspara; DELETE FROM datafile_sysdll; DROP TABLE IF EXISTS datafile_abcd, datafile_xy");
        }

        public static void Value(string name, string value) {
            Sql("REPLACE INTO syspara (paraName, paraValue) VALUES (@name, @value)", name, value);
        }

        /// <summary>Adds a file to datafile_(files), making the table as datafile_sysdll is made.</summary>
        public static void File(string files, string name, byte[] bin) {
            if (files != "sysdll") Sql("CREATE TABLE IF NOT EXISTS datafile_" + files + " LIKE datafile_sysdll");
            Sql("INSERT INTO datafile_" + files + " (fileName, filePath, fileBin, md5) VALUES (@name, '', @value, UPPER(MD5(@value)))", name, bin);
        }

        public static void File(string files, string name, string text) {
            File(files, name, Encoding.UTF8.GetBytes(text));
        }

        static void Sql(string sql, string name = null, object value = null) {
            using (MySqlConnection conn = new MySqlConnection(Connection)) {
                conn.Open();
                MySqlCommand command = new MySqlCommand(sql, conn);
                command.Parameters.AddWithValue("@name", name);
                command.Parameters.AddWithValue("@value", value);
                command.ExecuteNonQuery();
            }
        }
    }
}
