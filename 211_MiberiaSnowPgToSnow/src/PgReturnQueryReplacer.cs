using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;


namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Pg RETURN QUERY has no direct Snow equivalent.
    /// Replaces Pg RETURN QUERY with its subquery
    /// </summary>
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgReturnQueryReplacer: SingleReplaceAstDelegate<PgReturnQuery, ISqlReturnValue, PgToSnowContext>
    {
        /// <summary>
        /// Runs at critical priority so the RETURN QUERY wrapper is removed before lower priority
        /// rules see it.
        /// </summary>
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;
        /// <summary>
        /// <see cref="SingleReplaceAstDelegate.NewNode"/>
        /// </summary>
        protected override ISqlReturnValue NewNode(PgReturnQuery node, PgToSnowContext ctx)
        {
            // The subquery itself becomes the return value, so the RETURN QUERY keywords vanish
            // and only the query text remains.
            return node.SubQuery;
        }
    }
}
