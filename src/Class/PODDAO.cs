/*
 * Reads and writes proof-of-delivery data for a GR through stored procedures.
 * GetGRDetailForPODUpload maps the procedure's row into a GRDTO. The caller later passes that
 * GRDTO's GRId back to PodUpdate, together with the saved file name. PodUpdate returns the
 * procedure's status text, which the page compares with "OK". Both methods dispose what they
 * opened in finally, whether the call succeeded or threw.
 */
using System;
using System.Web;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4.Class
{
    public class PODDAO
    {
        /// <summary>
        /// Sends DeliverDate and PODDate as separate parameters; the upload page passes the same
        /// parsed value for both, and user id 0. The returned string is the status text
        /// WriteToDbWithResult reports.
        /// </summary>
        public static string PodUpdate(long GRId, string PODUrl, DateTime DeliverDate, string podremark, DateTime PODDate, int UserId)
        {
            SqlCommand command = null;
            try
            {
                command = DataManager.getCommandSP("PodUpdate_web");
                command.Parameters.AddWithValue("@GrId", GRId);
                command.Parameters.AddWithValue("@DeliveryDate", DeliverDate);
                command.Parameters.AddWithValue("@PODDate", PODDate);
                command.Parameters.AddWithValue("@Attachment", PODUrl);
                command.Parameters.AddWithValue("@Remark", podremark);
                command.Parameters.AddWithValue("@UserId", UserId);

                return DataManager.WriteToDbWithResult(command);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (command != null)
                { command.Dispose(); }
            }
        }
        /// <summary>
        /// Returns null when the procedure yields no rows, which the page treats as an unknown GR.
        /// UserBranch and UserType are accepted, but the procedure always receives 0 for both.
        /// </summary>
        internal static GRDTO GetGRDetailForPODUpload(string GRNo, long UserId, long UserBranch, int UserType)
        {
            SqlDataReader reader = null;
            SqlCommand command = null;
            GRDTO dto = null;
            try
            {
                command = DataManager.getCommandSP("GetGRDetailForPODUpload_Web");
                command.Parameters.AddWithValue("@GRNo", GRNo);
                command.Parameters.AddWithValue("@UserId", UserId);
                command.Parameters.AddWithValue("@UserBranch", 0);
                command.Parameters.AddWithValue("@UserType", 0);

                reader = DataManager.getReaderSP(command);
                if (reader.HasRows)
                {
                    // Each row overwrites dto, so if several rows match, the last one read is
                    // returned.
                    while (reader.Read())
                    {
                        dto = new GRDTO();
                        // Convert.ToInt64 throws on a DBNull GRId or DeliveryBranch, and the catch
                        // rethrows it. Text columns that are DBNull become empty strings through
                        // ToString.
                        dto.GRId = Convert.ToInt64(reader["GRId"]);
                        dto.GRDate = reader["GRDate"].ToString();
                        dto.StationTo = reader["StationTo"].ToString();
                        dto.Consignor = reader["ConsignorName"].ToString();
                        dto.Consignee = reader["ConsigneeName"].ToString();
                        dto.PODUrl = reader["PODAttachment"].ToString();
                        dto.DeliveryDate = reader["DeliveryDate"].ToString();
                        dto.PODRemark = reader["PodRemark"].ToString();
                        dto.DeliveryBranch = Convert.ToInt64(reader["DeliveryBranch"]);
                        dto.DeliveryBranchName = reader["branchName"].ToString();
                    }
                }

                return dto;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // The reader is closed before the command is disposed, and both run even when the
                // mapping throws.
                if (reader != null)
                {
                    reader.Close();
                    reader.Dispose();
                }
                if (command != null)
                {
                    command.Dispose();
                }

            }
        }

    }
}
