/*
 * Builds WMI connection settings. ProcessConnectionOptions returns options that impersonate the
 * caller with privileges enabled. ConnectionScope joins a machine name and a namespace path into a
 * scope and connects it before returning, so callers get either a live scope or an exception.
 */
namespace RaltaLia.Acq
{
    using System.Management;

    /// <summary>
    /// Contains all the details to enable processes to connect to objects.
    /// </summary>
    class ProcessConnection
    {
        public static ConnectionOptions ProcessConnectionOptions()
        {
            ConnectionOptions options = new ConnectionOptions();
            options.Impersonation     = ImpersonationLevel.Impersonate;
            options.Authentication    = AuthenticationLevel.Default;
            options.EnablePrivileges  = true;

            return options;
        }

        public static ManagementScope ConnectionScope(string machineName, ConnectionOptions options, string path)
        {
            ManagementScope connectScope = new ManagementScope();
            // path must begin with a backslash. Machine PC1 with path \root\CIMV2 gives
            // \\PC1\root\CIMV2.
            connectScope.Path = new ManagementPath(@"\\" + machineName + path);
            connectScope.Options = options;
            connectScope.Connect();
            return connectScope;
        }
    }
}
