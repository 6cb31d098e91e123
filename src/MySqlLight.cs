/*
 * Static MySQL helpers that open a fresh connection for each query and return a forward-only
 * reader. A failed connection is logged and yields null. A failed command is logged, its
 * connection closed, and an Exception carrying the message thrown.
 */
using System;
using System.Transactions;
using MySql.Data.MySqlClient;
using System.IO;


namespace DalneTo {
    class MySqlLight {
        /// <summary>
        /// Returns an open connection or null, so every caller checks for null before use.
        /// </summary>
        static MySqlConnection getConn(string connString) {
            MySqlConnection conn = new MySqlConnection(connString);
            try {
                conn.Open();
                if (conn.State == System.Data.ConnectionState.Open) {
                    return conn;
                }
                return null;
            } catch (Exception ex) {
                WriteLog("连续失败" + ex.Message);
                return null;
            }
        }
        /// <summary>
        /// 带参数的查询
        /// </summary>
        public static MySqlDataReader GetReader(string connString, string sql, MySqlParameter[] param = null) {
            MySqlConnection conn = getConn(connString);
            if (conn == null) {
                return null;
            } else {
                MySqlCommand command = new MySqlCommand(sql, conn);
                try {
                    if (param != null) {
                        command.Parameters.AddRange(param);
                    }
                    // CloseConnection ties the connection to the reader, so the caller must close
                    // the reader to release it.
                    return command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
                } catch (Exception ex) {
                    conn.Close();
                    string failStr = "调用带参数GetReader时发生错误" + ex.Message;
                    WriteLog(failStr);
                    throw new Exception(failStr);
                }
            }
        }
        public static MySqlDataReader GetReaderByProcedure(string connString, string spName, MySqlParameter[] param = null) {
            MySqlConnection conn = getConn(connString);
            if (conn == null) {
                return null;
            }
            MySqlCommand command = new MySqlCommand(spName, conn);
            // Procedures whose names contain getConStat give up after 5 s instead of the default
            // timeout.
            if (spName.IndexOf("getConStat") > -1) command.CommandTimeout = 5;
            try {
                if (conn.State != System.Data.ConnectionState.Open) {
                    conn.Close();
                    return null;
                }
                command.CommandType = System.Data.CommandType.StoredProcedure;
                if (param != null) {
                    command.Parameters.AddRange(param);
                }
                return command.ExecuteReader(System.Data.CommandBehavior.CloseConnection);
            } catch (Exception ex) {
                conn.Close();
                string failStr = "调用存储过程GetReader时发生错误" + ex.Message;
                WriteLog(failStr);
                throw new Exception(failStr);
            }
        }
        /// <summary>
        /// 记录错误日志
        /// </summary>
        static void WriteLog(string log) {
            // Appends to sqllog0.rar in the current working directory. Write errors are not caught
            // here, so one raised from getConn's catch block escapes to the caller.
            FileStream xFs = new FileStream("sqllog0.rar", FileMode.Append);
            StreamWriter xSw = new StreamWriter(xFs);
            xSw.WriteLine(DateTime.Now.ToString() + " " + log);
            xSw.Close(); xFs.Close();
        }
    }
}
