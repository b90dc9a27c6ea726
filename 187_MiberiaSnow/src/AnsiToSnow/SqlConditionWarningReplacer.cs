/*
 * Converts condition-handler values of type SQLWARNING into a Snow exception sequence that holds
 * one negated error-state condition on a wildcard pattern literal. It is registered for the same
 * conversions as the other condition replacers, plus RS->Snow. IsApplicable filters the nodes
 * first, so this delegate leaves every other condition type untouched, and NewNode builds the
 * replacement only for matching nodes.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.AnsiToSnow
{
    /// <summary>
    /// <para>
    ///     Provides functionality to transform ANSI SQL conditions.
    /// </para>
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class SqlConditionWarningReplacer
        : SingleReplaceAstDelegate<SqlConditionHandlerValue, SqlExceptionOrSequence, ToSnowContext>
    {
        /// <summary>
        /// The comparison ignores case, so "sqlwarning" and "SqlWarning" match too.
        /// </summary>
        protected override bool IsApplicable(SqlConditionHandlerValue node, ToSnowContext context)
            => node.GetConditionType().Equals("SQLWARNING", StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Unlike the not-found and state replacers, the second flag here is false and
        /// ErrorStateOptions.Not is passed. The literal contains a % wildcard rather than a full
        /// state code. The exception sequence gets an explicit null second argument.
        /// </summary>
        protected override SqlExceptionOrSequence NewNode(SqlConditionHandlerValue node, ToSnowContext ctx)
            => Sql.ExceptionOrSequence(
                Sf.ErrorStateCondition(
                    Sql.LiteralExpr("01%"), true, false,
                    ErrorStateOptions.Not), null);
    }
}
