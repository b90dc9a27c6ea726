/*
 * Replaces each SqlExceptionNotFound node, in every source-to-Snow conversion listed in the Export
 * attributes, with a one-element exception sequence that holds a Snow error-state condition built
 * on a fixed SQLSTATE literal. The base SingleReplaceAstDelegate takes the replacement node that
 * NewNode returns.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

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
    public sealed class SqlConditionNotFoundReplacer
        : SingleReplaceAstDelegate<SqlExceptionNotFound, SqlExceptionOrSequence, ToSnowContext>
    {
        private const string SQLStateNotFoundPattern = "02000";

        /// <summary>
        /// NewNode ignores both the node and ctx, so every not-found condition becomes the same
        /// condition: the constant literal with both flags set to true.
        /// </summary>
        protected override SqlExceptionOrSequence NewNode(SqlExceptionNotFound node, ToSnowContext ctx)
            => Sql.ExceptionOrSequence(
                Sf.ErrorStateCondition(Sql.LiteralExpr(SQLStateNotFoundPattern), true, true));
    }
}
