namespace Miberia.Snow.TSqlToSnow.Json
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;
    using Miberia.Snow.TSqlToSnow.Utilities;
    using Miberia.Snow.TSqlToSnow.Utils;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// Replaces each claimed <c>OPENJSON ... WITH</c> column reference with the mapped
    /// column coerced to the declared type. Applicability defers to the binder's claims;
    /// without one the node is unchanged.
    /// </summary>
    /// <remarks>
    /// The claim is looked up on the live node, else on the original node recorded by the
    /// replace state, as in <see cref="TSqlOpenJsonShredColumnReplacer"/>.
    /// </remarks>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenJsonWithSchemaColumnReplacer : TSqlSingleReplaceAstDelegate<TSqlQualifiedNameExpr, SqlExpr, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.HighSpecific;

        protected override bool IsApplicable(TSqlQualifiedNameExpr node, TSqlToSnowContext context)
            => TryGetClaim(node, context, out _, out _, out _, out _);

        protected override SqlExpr NewNode(TSqlQualifiedNameExpr node, TSqlToSnowContext ctx)
        {
            // A claim without a declared type leaves the node as is, since the coercion cannot be
            // built; IsApplicable does not check this, so such a node is matched and returned
            // unchanged.
            if (!TryGetClaim(node, ctx, out var column, out var path, out var declaredType, out var projectsName)
                || declaredType == null)
            {
                return node;
            }

            // The path from the claim selects the value within the flatten row, and the declared
            // type drives the coercion so the result matches the WITH column's type.
            var typed = TSqlOpenJsonWithSchemaShred.BuildColumnRead(TSqlOpenJsonShred.Normalize(node.Left.GetName(NameFormat.Normalized)), path, declaredType);
            // Projection under the column name applies only where the claim asks for it; otherwise
            // the typed read stands alone.
            return projectsName ? TSqlOpenJsonShred.ProjectAs(typed, column) : typed;
        }

        /// <summary>
        /// Same lookup order as in the shred column replacer: live node first, then the original
        /// recorded by the replace state.
        /// </summary>
        private static bool TryGetClaim(TSqlQualifiedNameExpr node, TSqlToSnowContext context, out string column, out string path, out SqlDataType declaredType, out bool projectsName)
            => TSqlOpenJsonWithSchemaShredDecorations.TryGetOpenJsonWithSchemaColumn(node, context.ItemInstance, out column, out path, out declaredType, out projectsName)
            || (context.OriginalNode is TSqlQualifiedNameExpr original
                && TSqlOpenJsonWithSchemaShredDecorations.TryGetOpenJsonWithSchemaColumn(original, context.ItemInstance, out column, out path, out declaredType, out projectsName));
    }
}
