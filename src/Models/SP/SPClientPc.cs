/*
 * Calls two PostgreSQL functions directly through Npgsql, outside Entity Framework, with the
 * connection string named LanvetiaEntities: one registers or updates a client PC and answers its
 * id, the other reads the PC's row into a DataSet. Each call opens and disposes its own
 * connection, and both methods take the PC name as an argument instead of reading the clientpcname
 * property.
 */
using System.Configuration;
using System.Data;
using Npgsql;

namespace apiSmartLanvetia.Models.SP
{
    public class SPClientPc
    {
        public string clientpcname { get; set; }

        /// <summary>Adds the PC, or updates its row when the name is there already; returns its CLIENT_ID.</summary>
        public string AddClientPc(string clientpcname, string dbStatus, string width, string height, string exePath, string audioDevice, string videoDevice)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["LanvetiaEntities"].ConnectionString))
            using (var command = new NpgsqlCommand("SELECT dbo.\"PROC_SM_ADD_CLIENT_PC\"(@clientpcname, @dbStatus, @width, @height, @exePath, @audioDevice, @videoDevice)", connection))
            {
                command.Parameters.AddWithValue("clientpcname", clientpcname);
                command.Parameters.AddWithValue("dbStatus", dbStatus);
                command.Parameters.AddWithValue("width", width);
                command.Parameters.AddWithValue("height", height);
                command.Parameters.AddWithValue("exePath", exePath);
                command.Parameters.AddWithValue("audioDevice", audioDevice);
                command.Parameters.AddWithValue("videoDevice", videoDevice);
                connection.Open();
                // ExecuteScalar yields the first column of the first row, the function's return
                // value; the tests get the same id back when the same name is posted twice.
                return command.ExecuteScalar().ToString();
            }
        }

        /// <summary>The PC's SM_CLIENT_PC row.</summary>
        public DataSet GetClientAccessKey(string clientpcname)
        {
            DataSet ds = new DataSet();
            using (var adapter = new NpgsqlDataAdapter("SELECT * FROM dbo.\"PROC_SM_GET_CLIENT_ACCESS_KEY\"(@clientpcname)", ConfigurationManager.ConnectionStrings["LanvetiaEntities"].ConnectionString))
            {
                adapter.SelectCommand.Parameters.AddWithValue("clientpcname", clientpcname);
                // Fill opens and closes the connection itself and puts the returned rows into a
                // new table of the DataSet.
                adapter.Fill(ds);
            }
            return ds;
        }
    }
}
