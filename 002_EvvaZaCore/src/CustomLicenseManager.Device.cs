/*
 * Supplies the identities sent to the licensing service: a device ID built from the machine name,
 * and a lowercase MD5 of the user name that falls back to an empty string when hashing fails.
 */
using System;
using System.Net.NetworkInformation;
using EvvaZa.Core.Properties;
using DeviceId;

namespace EvvaZa.Core
{
    #region License Manager

    public partial class CustomLicenseManager
    {
        public static string GetComputerID()
        {
            Logging.Step();

            // Only the machine name feeds the builder, so renaming the machine changes the ID that
            // stored confirmations are checked against.
            return new DeviceId.DeviceIdBuilder()
                .AddMachineName()
                .ToString();
        }

        public static string GetUserMD5Hash()
        {
            Logging.Step();
            try
            {
                return ChecksumHelper.GetCalculatedMD5(Environment.UserName).ToLowerInvariant();
            }
            catch (Exception ex)
            {
                Logging.Debug(ex);
                Logging.Error(ex);
            }

            return string.Empty;
        }
    }

    #endregion
}
