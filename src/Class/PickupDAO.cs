/*
 * Wraps the pickup-request stored procedures: creating a request, creating one and then a GR from
 * it, deleting a request, listing a party's requests and checking two pincodes. Each method builds
 * a command from DataManager and adds input values from a PickupDTO or its arguments. Output
 * parameters are declared up front and read only after the write call has executed, and the
 * command is disposed in finally. PickupRequestAddwithGRAdd yields the pickup id that
 * GRAddByPickup and PickupRequestDelete take; those three use the WithoutTransaction write call
 * rather than WriteToDbWithResult. Most failures are rethrown as new exceptions carrying only the
 * original message.
 */
using System;
using System.Web;
using System.Data;
using System.Data.SqlClient;

namespace CustomerPortal_NewBS4.Class
{
    public class PickupDAO
    {
        public static string PickupRequestAdd(PickupDTO objdto, int otp, out string smsString, out string requestno)
        {
            SqlCommand command = null;
            try
            {
                command = DataManager.getCommandSP("PickupRequestAdd");
                // Output parameters need a declared type and size: the request number is cut to 50
                // characters and the SMS text to 500. The empty initial Value is replaced by
                // whatever the procedure sets.
                command.Parameters.Add(new SqlParameter() { ParameterName = "@RequestNo", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 50 });
                command.Parameters.Add(new SqlParameter() { ParameterName = "@smsString", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 500 });
                command.Parameters.AddWithValue("@PickupFrom", objdto.PickupFrom);
                command.Parameters.AddWithValue("@PickupUpto", objdto.PickupUpto);
                command.Parameters.AddWithValue("@PartyId", objdto.PartyId);
                command.Parameters.AddWithValue("@PickupAddress", objdto.PickupAddress);
                command.Parameters.AddWithValue("@PickupCity", objdto.PickupCity);
                command.Parameters.AddWithValue("@PickupPincode", objdto.PickupPincode);
                command.Parameters.AddWithValue("@DeliveryAddress", objdto.DeliveryAddress);
                command.Parameters.AddWithValue("@DeliveryCity", objdto.DeliveryCity);
                command.Parameters.AddWithValue("@DeliveryPincode", objdto.DeliveryPincode);
                command.Parameters.AddWithValue("@StationFrom", objdto.PickupStationFrom);
                command.Parameters.AddWithValue("@StationTo", objdto.DeliveryStationTo);
                command.Parameters.AddWithValue("@ItemContent", objdto.ItemContent);
                command.Parameters.AddWithValue("@ItemWeight", objdto.ItemWeight);
                command.Parameters.AddWithValue("@ItemQuantity", objdto.ItemQuantity);
                command.Parameters.AddWithValue("@EWBN", objdto.EWBN);
                command.Parameters.AddWithValue("@InvoiceNo", objdto.InvoiceNo);
                command.Parameters.AddWithValue("@InvoiceValue", objdto.InvoiceValue);
                command.Parameters.AddWithValue("@specialInstruction", objdto.SpecialInstruction);
                command.Parameters.AddWithValue("@OTP", otp);
                string result = DataManager.WriteToDbWithResult(command);
                // Read only after WriteToDbWithResult has executed the command; a SQL NULL output
                // becomes an empty string through DBNull.ToString.
                requestno = command.Parameters["@RequestNo"].Value.ToString();
                smsString = command.Parameters["@smsString"].Value.ToString();
                return result;
            }
            catch (Exception ex)
            {
                // Rethrowing as a plain Exception keeps the message but not the original type,
                // stack trace or inner exception. The out values are left unassigned because the
                // method exits by throwing.
                throw new Exception(ex.Message);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }
        public static string PickupRequestAddwithGRAdd(PickupDTO objdto, int otp, out string requestno, out long pickupid)
        {
            SqlCommand command = null;
            try
            {
                command = DataManager.getCommandSP("PickupRequestAdd");
                command.Parameters.Add(new SqlParameter() { ParameterName = "@RequestNo", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 50 });
                // This BigInt output carries the new pickup id; its empty-string initial Value is
                // overwritten when the procedure sets it.
                command.Parameters.Add(new SqlParameter() { ParameterName = "@PickupId", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.BigInt });
                command.Parameters.AddWithValue("@PickupFrom", objdto.PickupFrom);
                command.Parameters.AddWithValue("@PickupUpto", objdto.PickupUpto);
                command.Parameters.AddWithValue("@PartyId", objdto.PartyId);
                command.Parameters.AddWithValue("@PickupAddress", objdto.PickupAddress);
                command.Parameters.AddWithValue("@PickupCity", objdto.PickupCity);
                command.Parameters.AddWithValue("@PickupPincode", objdto.PickupPincode);
                command.Parameters.AddWithValue("@MobileNoFrom", objdto.PickupMobileNoFrom);

                command.Parameters.AddWithValue("@DeliveryAddress", objdto.DeliveryAddress);
                command.Parameters.AddWithValue("@DeliveryCity", objdto.DeliveryCity);
                command.Parameters.AddWithValue("@DeliveryPincode", objdto.DeliveryPincode);
                command.Parameters.AddWithValue("@MobileNoTo", objdto.DeliveryMobileNoTo);

                command.Parameters.AddWithValue("@GSTNoFrom", objdto.PickupGSTNo);
                command.Parameters.AddWithValue("@GSTNoTo", objdto.DeliveryGSTNo);


                command.Parameters.AddWithValue("@StationFrom", objdto.PickupStationFrom);
                command.Parameters.AddWithValue("@StationTo", objdto.DeliveryStationTo);
                command.Parameters.AddWithValue("@ItemContent", objdto.ItemContent);
                command.Parameters.AddWithValue("@PackageId", objdto.PackageId);
                command.Parameters.AddWithValue("@PackageName", objdto.PackageName);
                command.Parameters.AddWithValue("@ItemWeight", objdto.ItemWeight);
                command.Parameters.AddWithValue("@ItemQuantity", objdto.ItemQuantity);
                command.Parameters.AddWithValue("@EWBN", objdto.EWBN);
                command.Parameters.AddWithValue("@InvoiceNo", objdto.InvoiceNo);
                command.Parameters.AddWithValue("@InvoiceValue", objdto.InvoiceValue);
                command.Parameters.AddWithValue("@PONumber", objdto.PONumber);
                command.Parameters.AddWithValue("@specialInstruction", objdto.SpecialInstruction);
                command.Parameters.AddWithValue("@OTP", otp);
                string result = DataManager.WriteToDbWithResultWithoutTransaction(command);
                requestno = command.Parameters["@RequestNo"].Value.ToString();
                // The value goes through ToString and then Convert.ToInt64, so a NULL id becomes
                // an empty string and throws FormatException. The caller receives that as the
                // rewrapped exception.
                pickupid = Convert.ToInt64(command.Parameters["@PickupId"].Value.ToString());
                return result;
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }
        public static string GRAddByPickup(long PickupId, out string GRNo, out long GRId)
        {
            SqlCommand command = null;
            try
            {
                command = DataManager.getCommandSP("GRAddByPickup");
                command.Parameters.Add(new SqlParameter() { ParameterName = "@GRNo", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 50 });
                command.Parameters.Add(new SqlParameter() { ParameterName = "@GRId", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.BigInt });
                command.Parameters.AddWithValue("@PickupId", PickupId);
                string result = DataManager.WriteToDbWithResultWithoutTransaction(command);
                GRNo = command.Parameters["@GRNo"].Value.ToString();
                GRId = Convert.ToInt64(command.Parameters["@GRId"].Value.ToString());
                return result;
            }
            catch (Exception ex)
            {

                throw new Exception(ex.Message);

            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }
        /// <summary>
        /// Removes the pickup identified by PickupId and returns the procedure's status text
        /// unchanged.
        /// </summary>
        public static string PickupRequestDelete(long PickupId)
        {
            SqlCommand command = null;
            try
            {
                command = DataManager.getCommandSP("PickupRequestDelete");
                command.Parameters.AddWithValue("@PickupId", PickupId);
                return DataManager.WriteToDbWithResultWithoutTransaction(command);
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
            finally
            {
                if (command != null)
                {
                    command.Dispose();
                    command = null;
                }
            }
        }
        /// <summary>
        /// Lists a party's pickup requests for the two date strings and the keyword, returning the
        /// first table of the result set. The dates are passed as text, so their format must be one
        /// the procedure accepts.
        /// </summary>
        public static DataTable PickUpRequestAll(long PartyId, string fromdate, string todate, string keyword)
        {
            SqlCommand command = null;
            {
                try
                {
                    command = DataManager.getCommandSP("Customer_PickupRequestAll");
                    command.Parameters.AddWithValue("@PartyId", PartyId);
                    command.Parameters.AddWithValue("@fromdate", fromdate);
                    command.Parameters.AddWithValue("@todate", todate);
                    command.Parameters.AddWithValue("@keyword", keyword);
                    return DataManager.GetDataSetwithCommand(command).Tables[0];
                }
                catch (ApplicationException ex)
                {
                    // Only ApplicationException is caught and rewrapped here. SqlException and
                    // every other type leave the method unchanged, after finally has disposed the
                    // command.
                    throw new ApplicationException(ex.Message);
                }
                finally
                {
                    if (command != null)
                        command.Dispose();
                }
            }
        }
        /// <summary>
        /// Asks CheckPincode_Web about the pickup and delivery pincodes and returns its status
        /// text. The two station names come back through 50-character output parameters.
        /// </summary>
        internal static string CheckPincodeService(string PincodeFrom, string PincodeTo, out string StationFrom, out string StationTo)
        {
            SqlCommand command = null;
            {
                try
                {
                    command = DataManager.getCommandSP("CheckPincode_Web");
                    command.Parameters.AddWithValue("@PincodeFrom", PincodeFrom);
                    command.Parameters.AddWithValue("@PincodeTo", PincodeTo);
                    command.Parameters.Add(new SqlParameter() { ParameterName = "@StationFrom", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 50 });
                    command.Parameters.Add(new SqlParameter() { ParameterName = "@StationTo", Value = "", Direction = ParameterDirection.Output, SqlDbType = SqlDbType.VarChar, Size = 50 });
                    string result = DataManager.WriteToDbWithResult(command);
                    StationFrom = command.Parameters["@StationFrom"].Value.ToString();
                    StationTo = command.Parameters["@StationTo"].Value.ToString();
                    return result;
                }
                catch (Exception ex)
                {
                    // Unlike the methods above, every exception type is turned into an
                    // ApplicationException carrying only the message.
                    throw new ApplicationException(ex.Message);
                }
                finally
                {
                    if (command != null)
                    {
                        command.Dispose();
                        command = null;
                    }
                }
            }
        }
    }
}
