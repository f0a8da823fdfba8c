/*
 * Runs SQL Server stored procedures through ADO.NET. getCommandSP builds a command on a new,
 * unopened connection, and the caller adds parameters and passes the command to one runner.
 * getReaderSP returns a live reader, GetDataSetwithCommand buffers every result set, and the two
 * WriteToDb methods add an @Result output parameter and return its text. Each runner rethrows
 * SqlException as ApplicationException with the same message and the original as inner exception.
 * The remaining methods fix one procedure name and its parameters.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4
{
    public static class DataManager
    {
        /// <summary>
        /// Read again on every access. If no "ConnectionString" entry exists, the lookup yields
        /// null and this getter throws NullReferenceException.
        /// </summary>
        private static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString; }
        }

        public static SqlCommand getCommandSP(string procName)
        {
            // Every command gets its own connection. The runners below open it and are responsible
            // for closing it.
            SqlCommand cmd = new SqlCommand(procName, new SqlConnection(ConnectionString));
            cmd.CommandType = CommandType.StoredProcedure;
            return cmd;
        }

        public static SqlDataReader getReaderSP(SqlCommand cmd)
        {
            try
            {
                cmd.Connection.Open();
                // CloseConnection ties the connection to the reader, so the caller must close or
                // dispose the returned reader or the connection stays open.
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (SqlException ex)
            {
                // No reader exists when this fails, so nothing else would close the connection; it
                // is closed here before rethrowing.
                cmd.Connection.Close();
                throw new ApplicationException(ex.Message, ex);
            }
        }

        public static DataSet GetDataSetwithCommand(SqlCommand cmd)
        {
            DataSet ds = new DataSet();
            try
            {
                using (SqlDataAdapter da = new SqlDataAdapter(cmd))
                {
                    // Fill opens a closed connection itself and closes it again. Only SqlException
                    // is wrapped; other exceptions pass through unchanged after the finally block
                    // runs.
                    da.Fill(ds);
                }
                return ds;
            }
            catch (SqlException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public static string WriteToDbWithResult(SqlCommand cmd)
        {
            SqlTransaction transaction = null;
            try
            {
                // The procedure must declare @Result as an output parameter. If it leaves @Result
                // unset, Value is DBNull and ToString gives an empty string.
                cmd.Parameters.Add(new SqlParameter() { ParameterName = "@Result", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 500 });
                cmd.Connection.Open();
                // The transaction begins only after Open succeeds. If Open throws, transaction is
                // still null and the catch skips the rollback.
                transaction = cmd.Connection.BeginTransaction();
                cmd.Transaction = transaction;
                cmd.ExecuteNonQuery();
                transaction.Commit();
                return cmd.Parameters["@Result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                if (transaction != null)
                    transaction.Rollback();
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public static string WriteToDbWithResultWithoutTransaction(SqlCommand cmd)
        {
            try
            {
                // Unlike WriteToDbWithResult, no transaction is opened here. A failure partway
                // through keeps the statements that already ran, unless the procedure manages its
                // own transaction.
                cmd.Parameters.Add(new SqlParameter() { ParameterName = "@Result", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 500 });
                cmd.Connection.Open();
                cmd.ExecuteNonQuery();
                return cmd.Parameters["@Result"].Value.ToString();
            }
            catch (SqlException ex)
            {
                throw new ApplicationException(ex.Message, ex);
            }
            finally
            {
                cmd.Connection.Close();
            }
        }

        public static SqlDataReader DestinationForDdl()
        {
            // The caller owns the returned reader and must close it to release the connection.
            return getReaderSP(getCommandSP("DestinationForDdl"));
        }

        public static DataTable PackageForDDL()
        {
            // Only the first result set is kept. Tables[0] throws IndexOutOfRangeException if the
            // procedure returns no result set.
            return GetDataSetwithCommand(getCommandSP("PackageForDDL")).Tables[0];
        }

        public static DataTable grsearch(string GRNo, long PartyId)
        {
            SqlCommand cmd = getCommandSP("rptGRTrack_DocketNoWise");
            cmd.Parameters.AddWithValue("@GrNo", GRNo);
            cmd.Parameters.AddWithValue("@PartyId", PartyId);
            return GetDataSetwithCommand(cmd).Tables[0];
        }

        // Table 0: the GR(s) with that number (one when GRId is given), 1: tracking, 2: invoices; no tables when none matches.
        public static DataSet rptGRTrackWebNewDetailed(string GRNo, DateTime GRDate, long GRId, long PartyId)
        {
            SqlCommand cmd = getCommandSP("rptGRTrackWebNewDetailed");
            cmd.Parameters.AddWithValue("@GRNo", GRNo);
            cmd.Parameters.AddWithValue("@GRDate", GRDate);
            cmd.Parameters.AddWithValue("@GRId", GRId);
            cmd.Parameters.AddWithValue("@PartyId", PartyId);
            DataSet ds = GetDataSetwithCommand(cmd);
            // Only the first table's row count is tested. If the procedure returns no tables at
            // all, ds is returned as is, which is also empty.
            if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count == 0)
                return new DataSet();
            return ds;
        }
    }
}
