/*
 * Rules out both script and SQL expression UDFs for the enclosing function when a DML, transaction
 * control, DDL or cursor compound is found inside it, and adds the element's name to the
 * unsupported list. Set queries already marked to become assignments, the CREATE FUNCTION node
 * itself and nodes decorated as lowered in the UDF are exempt.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    /// <summary>
    /// This preprocess decorates the parent function as a non IsSqlExpressionUdf and IsScriptingUdf
    /// if the target script contains any DML, DDL, Cursor or Transaction control.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class SqlUnsupportedSsUdfPreProcess : BaseSearchAstDelegate<SqlCompound, PreProcessContext>
    {
        protected override bool IsApplicable(SqlCompound node, PreProcessContext ctx)
        {
            return ctx.IsInsideFunction;
        }

        protected override void Visit(SqlCompound node, PreProcessContext ctx)
        {
            if (!ShouldApply(node, ctx, out var element))
            {
                return;
            }

            ctx.ToSnowScriptUdf = false;
            ctx.ToSqlExpressionUdf = false;
            ctx.UnsupportedSsUdfElements.Add(element);
        }

        private bool ShouldApply(SqlCompound node, PreProcessContext ctx, out string element)
        {
            if (node is ISqlSetQuery setQuery && setQuery.ShouldTransformISqlSelectToAssign(ctx.ItemInstance))
            {
                element = string.Empty;
                return false;
            }

            // The function being preprocessed is never reported as its own element.
            if (node is SqlCreateFunction || Decorations.IsLoweredInSsUdf(node, ctx.ItemInstance))
            {
                element = string.Empty;
                return false;
            }

            // A node matching several types is reported once, under whichever rule the enumeration
            // reaches first; both cursor rules give CURSOR.
            foreach (var rule in InvalidNodeType)
            {
                if (rule.Key.IsInstanceOfType(node))
                {
                    element = rule.Value(node);
                    return true;
                }
            }

            element = string.Empty;

            return false;
        }

        /// <summary>
        /// Keys are types tested with IsInstanceOfType, so a subclass can override the property to
        /// add or drop node kinds; DML, TCL and DDL report the node's friendly name, cursors a
        /// fixed text.
        /// </summary>
        protected virtual IReadOnlyDictionary<Type, Func<SqlCompound, string>> InvalidNodeType { get; }
            = ImmutableDictionary.Create<Type, Func<SqlCompound, string>>()
                .Add(typeof(ISqlDml), n => n.GetFriendlyName())
                .Add(typeof(ISqlTcl), n => n.GetFriendlyName())
                .Add(typeof(ISqlDdl), n => n.GetFriendlyName())
                .Add(typeof(ISqlCursor), _ => "CURSOR")
                .Add(typeof(ISqlCursorUsage), _ => "CURSOR");
    }
}
