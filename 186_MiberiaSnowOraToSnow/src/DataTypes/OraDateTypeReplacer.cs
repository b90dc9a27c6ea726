/*
 * Replaces DATE type nodes for the Ora->Snow conversion. DATE becomes TIMESTAMP unless the
 * DisableDateAsTimestamp flag is set, in which case the original node is returned as is.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow.DataTypes
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraDateTypeReplacer : SingleReplaceAstDelegate<SqlDate, SqlDateTime, OraToSnowContext>
    {
        private readonly OraConversionService ConversionFlagsService;

        [ImportingConstructor]
        public OraDateTypeReplacer([Import(AllowDefault = true)] OraConversionService conversionFlagsService)
        {
            this.ConversionFlagsService = conversionFlagsService;
        }

        protected override SqlDateTime NewNode(SqlDate node, OraToSnowContext ctx)
        {
            var type = !this.ConversionFlagsService.DisableDateAsTimestamp
                ? Sql.Timestamp()
                : (SqlDateTime)node;

            // The DateTypeMapping note goes on whichever node is returned, so even an unchanged
            // DATE is flagged. It is skipped inside a count-existence function or when the node
            // carries a count-existence type proof.
            if (!ctx.IsInsideCountExistenceFunction && !OraDecorations.HasCountExistenceTypeProof(node, ctx.ItemInstance))
            {
                EwiProcessor.AddEwiDecoration(type, ctx, IssueName.DateTypeMapping, CommentPos.Right);
            }

            return type;
        }
    }
}
