using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation
{
    /// <summary>
    /// The user's <c>param_values</c>, read as the raw values a parameter may take. One place for
    /// "what do the supplied values become", so its consumers cannot drift apart on it.
    /// </summary>
    internal static class SuppliedParameterValues
    {
        /// <summary>
        /// The supplied values as args of <paramref name="category"/>, kept only where
        /// <see cref="ParameterBoundChecker"/> admits them for the parameter.
        /// </summary>
        internal static IReadOnlyList<ExecArg> Admitted(ProcedureParameterState parameter, ExecArgCategory category)
        {
            var admitted = new List<ExecArg>();
            // A null list is read as no values. Each surviving value keeps its supplied order and
            // is tagged Typical with source Data, whatever the caller's category.
            admitted.AddRange((parameter.SuppliedValues ?? Array.Empty<string>())
                .Select(v => new ExecArg(parameter.Name, ExecArgKind.Value, v,
                    category, ExecCaseCategory.Typical, ExecCandidateSource.Data))
                .Where(arg => ParameterBoundChecker.Admits(parameter, arg)));
            return admitted.AsReadOnly();
        }

        /// <summary>
        /// The record that these values WERE supplied but produced no argument — one sentence,
        /// or null when none were supplied.
        /// </summary>
        internal static string? RejectedReason(ProcedureParameterState parameter)
        {
            var supplied = parameter.SuppliedValues;
            // An empty list is treated like null: nothing was supplied, so there is nothing to
            // report.
            if (supplied == null || supplied.Count == 0)
            {
                return null;
            }

            return
                "has no derivable value, and its param_values "
                + $"{Render(supplied)} break the bounds the body imposes";
        }

        /// <summary>
        /// The record that these values WERE supplied, and that a mined value for the parameter
        /// was kept instead. One sentence, or null when none were supplied.
        /// </summary>
        internal static string? IgnoredNote(string target, ProcedureParameterState parameter, ExecArg kept)
        {
            var supplied = parameter.SuppliedValues;
            if (supplied == null || supplied.Count == 0)
            {
                return null;
            }

            // The name is trimmed only for display, and the message names both the kept value and
            // every supplied value.
            return
                $"{target}: parameter '{parameter.Name.Trim()}' keeps its mined value {Render(kept)}; "
                + $"param_values {Render(supplied)} ignored.";
        }

        /// <summary>
        /// A Null arg prints as bare NULL, so it cannot be confused with the quoted string 'NULL'.
        /// </summary>
        private static string Render(ExecArg kept)
            => kept.Kind == ExecArgKind.Null ? "NULL" : $"'{kept.RawValue}'";

        /// <summary>
        /// Each value is quoted and joined by commas, e.g. ["1", "x"] renders as '1', 'x'.
        /// </summary>
        private static string Render(IReadOnlyList<string> values)
            => string.Join(", ", values.Select(v => $"'{v}'"));
    }
}
