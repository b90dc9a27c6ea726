using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Runs the chained T12->Snow replacer cascade over a node and returns the
    /// resulting AST, so callers can assign the transformed subtree back into
    /// the original reference.
    ///
    /// Generic constraint <c>T : class, IAst</c> covers both reference AST
    /// nodes and polymorphic refs that must be held as <c>IAst</c>.
    /// </summary>
    internal static class T12ScriptReplacersApplier
    {
        /// <summary>
        /// Apply the full T12-Script cascade to <paramref name="node"/> using
        /// the supplied script-translation context.
        ///
        /// If the cascade produces an AST node of type <typeparamref name="T"/>,
        /// that node is returned. Otherwise the original node is returned unchanged.
        /// </summary>
        public static T Apply<T>(T node, T12ScriptsToSnowTransformerContext ctx)
            where T : class, IAst
        {
            // A fresh orchestrator is built on every call, so no replacer state carries over
            // between calls.
            var orchestrator = new T12ToSnowOrchestrator(ctx.T12ToSnowReplacerContext);
            // The node is held as IAst because Execute takes the node by ref and may replace it
            // with a node of another type.
            IAst current = node;
            orchestrator.Execute(ref current, ctx);
            // If the result is no longer a T, the untransformed input is returned rather than
            // null, and the replacement is dropped.
            return current as T ?? node;
        }

        /// <summary>
        /// Apply the cascade with <c>RootQueryResultSetIsReportText</c>
        /// set to <paramref name="writesReportText"/>, restoring it afterwards.
        /// </summary>
        public static T ApplyToReportQuery<T>(T node, bool writesReportText, T12ScriptsToSnowTransformerContext ctx)
            where T : class, IAst
        {
            var rootCtx = ctx.T12ToSnowReplacerContext;
            // The old flag is saved so a nested call restores the outer caller's value instead of
            // resetting it to false.
            bool previous = rootCtx.RootQueryResultSetIsReportText;
            rootCtx.RootQueryResultSetIsReportText = writesReportText;
            try
            {
                return Apply(node, ctx);
            }
            finally
            {
                // This runs in finally, so the flag is restored even when the cascade throws.
                rootCtx.RootQueryResultSetIsReportText = previous;
            }
        }

        /// <summary>
        /// Apply the cascade with <c>ScriptLayoutFieldNames</c> set to the given
        /// column names (compared case-insensitively), restoring the previous set afterwards.
        /// </summary>
        public static T ApplyWithLayoutContext<T>(T node, IReadOnlyList<string> columnNames, T12ScriptsToSnowTransformerContext ctx)
            where T : class, IAst
        {
            var rootCtx = ctx.T12ToSnowReplacerContext;
            // The previous set is restored by reference afterwards. It may be null if no outer
            // layout context was active.
            var previous = rootCtx.ScriptLayoutFieldNames;
            // A copy is made, so later changes to columnNames do not affect the running cascade.
            // Names differing only in case collapse into one entry.
            rootCtx.ScriptLayoutFieldNames = new HashSet<string>(columnNames, StringComparer.OrdinalIgnoreCase);
            try
            {
                return Apply(node, ctx);
            }
            finally
            {
                rootCtx.ScriptLayoutFieldNames = previous;
            }
        }
    }
}
