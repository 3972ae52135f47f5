/*
 * Writes one checksum value for a PC through the PROC_UPDATE_RESEPTION_CHECKSUM PostgreSQL
 * function over its own Npgsql connection; the tests post the same PC and parameter twice, get "1"
 * back both times and find one stored value, the later one.
 */
using System.Configuration;
using Npgsql;

namespace apiSmartLanvetia.Models.SP
{
    public class SPReseptionDesck
    {
        public string clientpcname { get; set; }

        /// <summary>Stores the value under the parameter for that PC, inserting or updating; returns the rows written.</summary>
        public string UpdateReseptionChecksum(string clientpcname, string param, string value)
        {
            using (var connection = new NpgsqlConnection(ConfigurationManager.ConnectionStrings["LanvetiaEntities"].ConnectionString))
            using (var command = new NpgsqlCommand("SELECT dbo.\"PROC_UPDATE_RESEPTION_CHECKSUM\"(@clientpcname, @param, @value)", connection))
            {
                command.Parameters.AddWithValue("clientpcname", clientpcname);
                command.Parameters.AddWithValue("param", param);
                command.Parameters.AddWithValue("value", value);
                connection.Open();
                // ExecuteScalar takes the first column of the first row.
                return command.ExecuteScalar().ToString();
            }
        }
    }
}
