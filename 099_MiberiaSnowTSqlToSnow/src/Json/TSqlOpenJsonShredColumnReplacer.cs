namespace Miberia.Snow.TSqlToSnow.Json
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.TSqlToSnow.Utilities;
    using Miberia.SnowFlake.Sql.Ast;
    using Miberia.Transact.Sql.Ast;
    using Miberia.Snow.TSqlToSnow.Utils;

    /// <summary>
    /// Replaces each claimed <c>OPENJSON</c> column reference with a read of that column
    /// from the flatten source, projected under the column's name where the claim asks for it.
    /// Without a claim the node is unchanged.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenJsonShredColumnReplacer : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HighSpecific;

        /// <summary>
        /// Applicability and replacement share TryGetClaim so both agree on whether a claim exists.
        /// </summary>
        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
            => TryGetClaim(node, context, out _, out _);

        protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            if (!TryGetClaim(node, ctx, out var column, out var projectsName))
            {
                return node;
            }

            // The qualifier is normalized before use so the read refers to the same alias spelling
            // the flatten source was given.
            SqlExpr read = TSqlOpenJsonShred.BuildColumnRead(TSqlOpenJsonShred.Normalize(node.Left.GetName(NameFormat.Normalized)), column);
            // Projection applies only where the claim asks for it, so a reference in a select list
            // keeps the original column name while other uses stay a bare read.
            return projectsName ? TSqlOpenJsonShred.ProjectAs(read, column) : read;
        }

        /// <summary>
        /// Claims the live node, else the original node recorded by the replace state.
        /// </summary>
        private static bool TryGetClaim(TSqlQualifiedNameExpr node, TSqlToSnowContext context, out string column, out bool projectsName)
            => TSqlOpenJsonShredDecorations.TryGetOpenJsonShredColumn(node, context.ItemInstance, out column, out projectsName)
            || (context.OriginalNode is TSqlQualifiedNameExpr original
                && TSqlOpenJsonShredDecorations.TryGetOpenJsonShredColumn(original, context.ItemInstance, out column, out projectsName));
    }
}
