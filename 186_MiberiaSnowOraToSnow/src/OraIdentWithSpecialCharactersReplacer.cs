/*
 * Rewrites SQL identifiers with special characters wherever the shared helper finds them
 * applicable, with no procedural or symbol checks. It uses the Oracle identifier converter, which
 * is an optional import. A failure keeps the node and attaches a failed-transformation EWI.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraIdentWithSpecialCharactersReplacer: OraSingleReplaceAstDelegate<SqlIdent, SqlIdent, OraToSnowContext>
    {
        private readonly OraIdentifierConverter IdentifierConverter;
        [ImportingConstructor]
        public OraIdentWithSpecialCharactersReplacer([Import(AllowDefault = true)] OraIdentifierConverter identifierConverter)
        {
            IdentifierConverter = identifierConverter;
        }
        protected override bool IsApplicable(SqlIdent node, OraToSnowContext context)
        {
            return IdentWithSpecialCharactersHelper.IsApplicable(node, context);
        }

        protected override bool ReplaceNode(SqlIdent node, OraToSnowContext ctx, out SqlIdent result)
        {
            bool success;
            try
            {
                // The shouldAddEwi flag is discarded here, so this replacer never adds the
                // special-characters EWI, unlike the procedural variant.
                result = IdentWithSpecialCharactersHelper.ReplaceNode(node, ctx, SourceCalculator, IdentifierConverter, out bool shouldAddEwi);
                success = true;
            }
            catch(Exception)
            {
                result = node;
                string nodeParentType = ctx.Parent.GetType().ToString();
                var loc = LocationService.GetLocation(ctx.Parent, ctx);
                var itemInstance = ctx.CurrentItem.SourceBuilder.Name;
                // The argument list is passed positionally, with default filling the parameter
                // that comes before it. The list holds the parent type, the line and the item
                // name.
                EwiProcessor.AddEwiDecoration(ctx.Parent, ctx, IssueName.FailedTransformation, default, new string[] { nodeParentType, loc.Line.ToString(), itemInstance });
                success = false;
            }
            return success;            
        }
    }
}
