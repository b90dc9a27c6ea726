/*
 * Attaches an EWI comment to the right of simple data types that are unsupported or pending
 * functional review, for the GP, Nz, Pg and RS conversions. Set membership comes from
 * PgSimpleDataTypeUtils. The node itself is returned unchanged, so the only effect is the
 * decoration.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;
using System.Reflection;
using AST = Zenletia.Common.AST;
using Miberia.Snow.Issues;
using Miberia.Pg.SymbolTable;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.PgToSnow
{
    /// <summary>
    /// Marks with an EWI comment any type that is not supported in the target.
    /// </summary>
    [Export("GP->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("RS->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class PgNotSupportedDataTypeReplacer
    : SingleReplaceAstDelegate<
        Miberia.AnsiSql.AST.SqlSimpleDataType,
        Miberia.AnsiSql.AST.SqlDataType,
        PgToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Lowest;

        protected override bool IsApplicable(SqlSimpleDataType node, PgToSnowContext context)
        {
            // Cidr, Inet and Macaddr8 match through the unsupported set. Json, Jsonb, the
            // geometric types and the range types match through the pending-review set.
            return PgSimpleDataTypeUtils.IsUnsupportedDataType(node) 
                    || PgSimpleDataTypeUtils.IsPendingFunctionalReviewDataType(node);
        }

        protected override SqlDataType NewNode(SqlSimpleDataType node, PgToSnowContext ctx)
        {
            var output = node;

            // The pending-review check runs first, so a type found in both sets gets the
            // pending-review issue. That issue carries the compound name taken from the node's
            // services. The unsupported branch instead uses the upper-cased simple qualified name.
            if (PgSimpleDataTypeUtils.IsPendingFunctionalReviewDataType(node))
            {
                var datatypeName = node.Services.GetCompoundName(node.TypeId);
                this.EwiProcessor.AddEwiDecoration(output, ctx, IssueName.PgUnsupportedDatatypePendingFunctionalReview,
                    AST.CommentPos.Right, datatypeName);
            }
            else
            {
                this.EwiProcessor.AddEwiDecoration(output, ctx, IssueName.DtUnsupported,
                    AST.CommentPos.Right, node.GetName(NameFormat.SimpleQualified).ToUpper());
            }

            return output;
        }
    }
}
