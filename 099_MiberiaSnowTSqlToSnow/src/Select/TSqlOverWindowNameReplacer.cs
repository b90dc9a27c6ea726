/*
 * Replaces a reference to a named window with the specification defined for that name in the
 * innermost WINDOW clause the context tracks. As a result, OVER w is emitted with its full
 * specification inline. IsApplicable and NewNode repeat the same lookup, and the second relies on
 * the first having succeeded.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Select
{
    /// <summary>
    /// Expands named OVER clauses inside SELECT OVER w clauses so the emitted
    /// Snowflake SQL is self-contained.
    /// </summary>
    [Export("Sy->Snow", typeof (IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof (IExtensibleAstDelegate))]
    public class TSqlOverWindowNameReplacer
        : SingleReplaceAstDelegate<SqlWindowNameOrSpecification, SqlExpr, TSqlToSnowContext>
    {
        /// <inheritdoc />
        protected override bool IsApplicable(SqlWindowNameOrSpecification node, TSqlToSnowContext context)
        {
            // A missing or empty window name leaves the node untouched.
            var windowName = node.NameOrSpec.Value1?.GetName(NameFormat.Undefined_Type) ?? string.Empty;
            if (string.IsNullOrEmpty(windowName))
            {
                return false;
            }

            // Only the top of the window-clause stack is searched. An empty stack or a null entry
            // means no rewrite.
            if (!context.WindowClauses.TryPeek(out var clause) || clause is null)
            {
                return false;
            }

            return GetWindowSpecification(clause, windowName) is not null;
        }

        /// <inheritdoc />
        protected override SqlExpr NewNode(
            SqlWindowNameOrSpecification node,
            TSqlToSnowContext ctx)
        {
            var windowName = node.NameOrSpec.Value1?.GetName(NameFormat.Undefined_Type) ?? string.Empty;
            // Peek relies on IsApplicable having found a non-empty stack and a matching
            // definition, so the returned specification is not null.
            return GetWindowSpecification(ctx.WindowClauses.Peek(), windowName);
        }

        private SqlWindowSpecification GetWindowSpecification(
            SqlWindowClause windowClause,
            string windowName)
        {
            // Names compare ordinal case-insensitively, so W matches w. When several definitions
            // share a name, the first one wins.
            return windowClause?.WindowDefinitionList?.FirstOrDefault(definition =>
                       string.Equals(
                           definition.WindowName.GetName(NameFormat.Undefined_Type),
                           windowName,
                           StringComparison.OrdinalIgnoreCase))
                   ?.Specification;
        }
    }
}
