/*
 * Rebuilds each SqlErrorStateCondition as a Snow error-state condition for the conversions named
 * in the Export attributes. The original state code expression is kept, and only the two flags are
 * set, so the state itself passes through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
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
    public sealed class SqlConditionSqlStateReplacer
        : SingleReplaceAstDelegate<SqlErrorStateCondition, SqlErrorStateCondition, ToSnowContext>
    {
        /// <summary>
        /// StateCode is reused as is. The two true flags match those the not-found replacer passes,
        /// so an explicit state condition and a not-found condition come out with the same shape.
        /// </summary>
        protected override SqlErrorStateCondition NewNode(SqlErrorStateCondition node, ToSnowContext ctx)
            => Sf.ErrorStateCondition(node.StateCode, true, true);
    }
}
