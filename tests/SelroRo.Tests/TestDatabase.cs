using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SelroRo.Tests
{
    /// <summary>
    /// The database the service uses, reached the way the service reaches it (App.config, the SQL
    /// Server stand-in that ./selroro.sh test starts).
    /// </summary>
    internal static class TestDatabase
    {
        static string ConnectionString
        {
            get
            {
                var settings = ConfigurationManager.AppSettings;
                return "Server=" + settings["ServerName"] + ";Database=" + settings["DatabaseName"] + ";User ID=" + settings["UserId"] + ";Password=" + settings["Password"] + ";";
            }
        }

        public static string RepositoryFile(string relativePath)
        {
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (dir != null && !File.Exists(Path.Combine(dir.FullName, relativePath)))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, relativePath);
        }

        /// <summary>
        /// Reset, then the queue server row the first tick inserts, with no interval, so that a
        /// pass of a job test adopts none and starts no timer.
        /// </summary>
        public static void ResetForJobs()
        {
            Reset();
            new Database(null).InsertSFC_QueueServerRecord();
            Execute("UPDATE sfc_queueserver SET runintervalseconds = NULL");
        }

        /// <summary>A file of tests/SelroRo.Tests/data.</summary>
        public static string Data(string file)
        {
            return File.ReadAllText(RepositoryFile("tests/SelroRo.Tests/data/" + file));
        }

        /// <summary>Empties every table and puts back the rows of a first start (db/data.sql).</summary>
        public static void Reset()
        {
            foreach (DataRow table in Query("SELECT table_name FROM information_schema.tables WHERE table_schema = 'public'").Rows)
                Execute("TRUNCATE TABLE " + table[0]);
            Execute(File.ReadAllText(RepositoryFile("db/data.sql")));
        }

        /// <summary>A queue item of the queue server MICRO, as the host application queues one.</summary>
        public static void Queue(int id, string action, string objectId, int state = 1)
        {
            Execute("INSERT INTO sfc_queueitem (commandsequenceid, queueserverid, commandaction, commandobjectid, commandstate) VALUES (" + id + ", 'MICRO', '" + action + "', '" + objectId + "', " + state + ")");
        }

        public static void Execute(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var command = new SqlCommand(sql, connection))
            {
                connection.Open();
                command.ExecuteNonQuery();
            }
        }

        public static DataTable Query(string sql)
        {
            using (var connection = new SqlConnection(ConnectionString))
            using (var adapter = new SqlDataAdapter(sql, connection))
            {
                var table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        /// <summary>The first column of every row, joined with ','.</summary>
        public static string Values(string sql)
        {
            return string.Join(",", Query(sql).Rows.Cast<DataRow>().Select(row => row[0].ToString()));
        }

        public static string Scalar(string sql)
        {
            DataTable table = Query(sql);
            return table.Rows.Count == 0 ? null : table.Rows[0][0].ToString();
        }
    }
}
