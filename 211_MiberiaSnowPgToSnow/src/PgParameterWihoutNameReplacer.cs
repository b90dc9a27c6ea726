using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Treat unnamed argument
    /// </summary>
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgParameterWihoutNameReplacer : SingleReplaceAstDelegate<SqlParameterDeclarationValue, SqlParameterDeclarationValue, PgToSnowContext>
    {

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        /// <summary>
        /// Determines whether this instance is applicable.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns>
        /// 	<c>true</c> if this instance is applicable; otherwise, <c>false</c>.
        /// </returns>
        protected override bool IsApplicable(SqlParameterDeclarationValue node, PgToSnowContext ctx)
        {
            return !node.Name.HasValue;
        }

        /// <summary>
        /// New node transformation.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The CTX.</param>
        /// <returns></returns>
        protected override SqlParameterDeclarationValue NewNode(SqlParameterDeclarationValue node, PgToSnowContext ctx)
        {
            // The declaration is located in its parent list, so this replacer expects the parent
            // to be a SqlParameterList.
            var parent = ctx.Parent as SqlParameterList;
            // IndexOf is called on the original declaration, because the node passed in may
            // already be a rewritten copy that the list does not hold.
            int index = parent.ParametersDeclarionList.IndexOf((SqlParameterDeclaration)ctx.OriginalNode);
            // Positions are 1-based to match $n references: the third parameter, at index 2, gets
            // the prefix followed by 3.
            int entryArgNumber = index + 1;
            string argName = NamelessParamaterHelper.ARGUMENT_PREFIX + entryArgNumber;
            SqlSimpleName newNodeName = Sql.SimpleName(argName);
            // The type and mode are kept and only the name is added, so an out parameter without a
            // name is still treated as an out parameter.
            return Sql.ParameterDeclarationValue(node.ColumnType, node.ParameterMode.Value, newNodeName);
        }
    }
}
