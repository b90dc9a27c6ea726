/*
 * Builds the operator-facing text for a failed source connection check. The text has three parts:
 * a verdict saying whether the ODBC driver manager or the source's driver could not be loaded, the
 * check's own detail normalized into one sentence, and an install step. Message puts the text
 * together. InstallStep picks the install step from the missing part, the source dialect and the
 * host OS, with SQL Server getting per-OS commands and every other dialect getting generic steps.
 */
using System;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;
namespace Snowflake.SnowConvert.Cli.Services.Drivers
{
    /// <summary>
    /// Maps a source connection failure to the operator-facing cause and the fix.
    /// The check reports only WHICH of the two parts is missing; the
    /// install step lives here, in CLI presentation.
    /// </summary>
    public static class OdbcStackUnavailable
    {
        // Per-OS install pages.
        private const string MicrosoftLinuxInstall =
            "https://learn.microsoft.com/sql/connect/odbc/linux-mac/installing-the-microsoft-odbc-driver-for-sql-server";
        private const string MicrosoftMacInstall =
            "https://learn.microsoft.com/sql/connect/odbc/linux-mac/install-microsoft-odbc-driver-sql-server-macos";
        private const string MicrosoftWindowsInstall =
            "https://learn.microsoft.com/sql/connect/odbc/download-odbc-driver-for-sql-server";

        public static string Message(
            SourceConnectionCheck check,
            SourceDialect dialect,
            OdbcHostOs os)
        {
            // An empty or whitespace library name adds nothing; otherwise it is shown in
            // parentheses, so Library "x.so" gives " (x.so)".
            var library = string.IsNullOrWhiteSpace(check.Library) ? string.Empty : " (" + check.Library + ")";
            // Any MissingPart other than DriverManager is worded as a missing driver.
            var verdict = check.MissingPart == SourceConnectionPart.DriverManager
                ? $"This process cannot load the ODBC driver manager{library}"
                : $"This process loads the ODBC driver manager but not an ODBC driver for the source{library}";

            // Splitting with null separators breaks at any whitespace and drops empty entries, so
            // "bad\n   path" becomes "bad path". A null Detail becomes empty.
            var detail = string.Join(' ', (check.Detail ?? string.Empty)
                .Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
            // The period is added only to non-empty detail that lacks one, so the detail always
            // reads as a finished sentence before the install step.
            if (detail.Length > 0 && !detail.EndsWith('.'))
            {
                detail += ".";
            }

            return verdict + ", so 'scai testbed load' cannot open the source connection: "
                   + detail + " " + InstallStep(check.MissingPart, dialect, os);
        }

        internal static string InstallStep(
            SourceConnectionPart? part,
            SourceDialect dialect,
            OdbcHostOs os)
        {
            // A null part takes the missing-driver branches, like any part other than
            // DriverManager.
            bool driverManager = part == SourceConnectionPart.DriverManager;

            // Sources other than SQL Server get the generic steps.
            if (dialect != SourceDialect.SqlServer)
            {
                return driverManager
                    ? "Install the unixODBC driver manager and the source's ODBC driver, then re-run."
                    : "Install the source's ODBC driver and register it with the driver manager, then re-run.";
            }

            // On macOS the steps are Homebrew commands, and unixODBC is added first only when the
            // driver manager itself is missing.
            if (os == OdbcHostOs.MacOs)
            {
                return (driverManager ? "Install unixODBC and Microsoft ODBC Driver 18 for SQL Server: brew install unixodbc, then " : "Install Microsoft ODBC Driver 18 for SQL Server: ")
                    + "brew tap microsoft/mssql-release https://github.com/Microsoft/homebrew-mssql-release && HOMEBREW_ACCEPT_EULA=Y brew install msodbcsql18 (" + MicrosoftMacInstall + "), then re-run.";
            }

            // Windows gets the same single step whichever part is missing.
            if (os == OdbcHostOs.Windows)
            {
                return "Install Microsoft ODBC Driver 18 for SQL Server (" + MicrosoftWindowsInstall + "), then re-run.";
            }

            // SQL Server on Linux
            var unixodbcPackage = driverManager ? "unixodbc msodbcsql18" : "msodbcsql18";
            // The apt and dnf commands spell the unixODBC package with different casing, so each
            // gets its own package list.
            var dnfPackages = driverManager ? "unixODBC msodbcsql18" : "msodbcsql18";
            var lead = driverManager
                ? "Install unixODBC (it provides libodbc.so.2) and Microsoft ODBC Driver 18 for SQL Server"
                : "Install Microsoft ODBC Driver 18 for SQL Server";
            // The home-directory advice follows the part: "they need" covers both libraries, "it
            // needs" covers the driver alone.
            return lead
                + " from Microsoft's package repository: sudo apt-get install " + unixodbcPackage
                + " on Debian or Ubuntu, sudo dnf install " + dnfPackages + " on RHEL"
                + " (" + MicrosoftLinuxInstall + "). "
                // LD_LIBRARY_PATH/ODBCSYSINI in <project>/.env are read on project load, after
                // scai has started — too late to affect this process's dlopen.
                + "Installed under your home directory instead, " + (driverManager ? "they need" : "it needs")
                + " LD_LIBRARY_PATH (the unixODBC and driver library " + "directories) and ODBCSYSINI (the directory of the odbcinst.ini that"
                + " registers the driver) set where scai is started, then that process restarted:"
                + " LD_LIBRARY_PATH in the project's .env is read after scai starts, too late to load a library.";
        }
    }
}
