using Miberia.Snow.Constants;

namespace Miberia.Snow.AnsiToSnow.CreateTable.CheckConstraints
{
    /// <summary>
    /// Maps <see cref="UnsupportedCheckConstraintReason"/> values onto user-facing labels
    /// and maps labels onto telemetry metric names.
    /// </summary>
    internal static class CheckConstraintUnsupportedExpressionHelper
    {
        /// <summary>Label for a user-defined function.</summary>
        internal const string UserDefinedFunctionLabel = "user-defined function";

        /// <summary>Label for a non-deterministic function; the function name may be appended.</summary>
        internal const string NonDeterministicFunctionLabel = "non-deterministic function";

        /// <summary>Label for any other unsupported expression.</summary>
        internal const string UnsupportedExpressionLabel = "unsupported expression";

        /// <summary>Builds the user-facing label for a reason.</summary>
        /// <param name="reason">Reason the expression is unsupported.</param>
        /// <param name="functionName">Optional function name; appended for non-deterministic functions.</param>
        internal static string MapReasonToLabel(UnsupportedCheckConstraintReason reason, string functionName = null)
        {
            // Unknown or newly added reasons fall to the generic label, so every enum value yields
            // some text even without its own case.
            string label = reason switch
            {
                UnsupportedCheckConstraintReason.UserDefinedFunction => UserDefinedFunctionLabel,
                UnsupportedCheckConstraintReason.NonDeterministicFunction => NonDeterministicFunctionLabel,
                _ => UnsupportedExpressionLabel
            };

            // The name is appended only for non-deterministic functions; for other reasons a
            // supplied name is ignored. Example: reason NonDeterministicFunction with "RAND" gives
            // "non-deterministic function: 'RAND'".
            if (!string.IsNullOrEmpty(functionName) && reason == UnsupportedCheckConstraintReason.NonDeterministicFunction)
            {
                return label + ": '" + functionName + "'";
            }

            return label;
        }

        /// <summary>Maps a user-facing label to its telemetry metric key, or <c>null</c> if the label has no metric.</summary>
        internal static string MapLabelToTelemetryKey(string label)
        {
            // Prefix match, not equality, so a label carrying an appended function name still maps
            // to the same metric key.
            if (label.StartsWith(UserDefinedFunctionLabel, System.StringComparison.Ordinal))
            {
                return "CC_UNSUPPORTED_EXPR_UDF_COUNT";
            }
            if (label.StartsWith(NonDeterministicFunctionLabel, System.StringComparison.Ordinal))
            {
                return "CC_UNSUPPORTED_EXPR_NONDET_COUNT";
            }
            // The generic unsupported-expression label has no metric, so callers must skip a null
            // key rather than record it.
            return null;
        }
    }
}
