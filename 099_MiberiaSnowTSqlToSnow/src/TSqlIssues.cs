using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// The T-SQL EXECUTE replacer's issue names, each the shared issue of the same meaning.
    /// </summary>
    internal static class TSqlIssues
    {
        /// <summary>A standalone EXECUTE AS: the execution context switch has no equivalent.</summary>
        public const IssueName ESS0021 = IssueName.ExecutionContextSwitchNotSupported;

        /// <summary>A part of the executed statement (its argument names it) that is not carried over.</summary>
        public const IssueName SSC_EWI_TSQL0001INFO = IssueName.NotSupported;

        /// <summary>Executed dynamic SQL whose text could not be confirmed safe to run.</summary>
        public const IssueName SSC_EWI_TSQL0001 = IssueName.IsDynamicSqlUsage;
    }
}
