/*
 * Rewrites SQL identifiers that contain special characters, but only inside a procedural object
 * and only when the identifier resolves to a local variable. The rewrite goes through the shared
 * special-characters helper, using the procedural identifier converter. On success, the helper can
 * ask for a special-characters EWI naming the original text. If anything throws, the node is kept
 * unchanged and a failed-transformation EWI is attached instead.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraIdentWithSpecialCharactersProcedureReplacer : OraSingleReplaceAstDelegate<SqlIdent, SqlIdent, OraToSnowContext
    >
    {
        private readonly IdentifierConverter ProceduralIdentifierConverter;

        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        [ImportingConstructor]
        public OraIdentWithSpecialCharactersProcedureReplacer([Import("ProceduralIdentifierConverter")] IdentifierConverter proceduralIdentifierConverter)
        {
            ProceduralIdentifierConverter = proceduralIdentifierConverter;
        }

        protected override bool IsApplicable(SqlIdent node, OraToSnowContext context)
        {
            // The && operators short-circuit, so the symbol lookup in ValidateVariable only runs
            // when the helper and procedural checks have already passed.
            return IdentWithSpecialCharactersHelper.IsApplicable(node, context) && context.IsInsideProceduralObject && ValidateVariable(node, context);
        }

        protected override bool ReplaceNode(SqlIdent node, OraToSnowContext ctx, out SqlIdent result)
        {
            try
            {
                result = IdentWithSpecialCharactersHelper.ReplaceNode(node, ctx, SourceCalculator, ProceduralIdentifierConverter, out bool shouldAddEwi);
                if (shouldAddEwi)
                {
                    // The EWI is attached to the parent node rather than to the rewritten
                    // identifier.
                    EwiProcessor.AddEwiDecoration(ctx.Parent, ctx, IssueName.AnsiSpecialCharactersIdentifier, args: new string[] { node.Text });
                }
                return true;
            }
            catch (Exception)
            {
                // The original node is returned together with false, so the identifier stays as it
                // was. The EWI records the parent's type name, its line and the current item's
                // name.
                result = node;
                string nodeParentType = ctx.Parent.GetType().ToString();
                var loc = LocationService.GetLocation(ctx.Parent, ctx);
                var itemInstance = ctx.CurrentItem.SourceBuilder.Name;
                EwiProcessor.AddEwiDecoration(ctx.Parent, ctx, IssueName.FailedTransformation, args: new string[] { nodeParentType, loc.Line.ToString(), itemInstance });
                return false;
            }
        }

        private bool ValidateVariable(SqlIdent node, OraToSnowContext context)
        {
            // A symbol of any other kind, or no symbol at all, fails the type test, so the method
            // returns false.
            ISymbol symbol = context.SymbolResolver.GetSymbol<ISymbol>(node);
            return symbol is ILocalVariableSymbol;
        }
    }
}
