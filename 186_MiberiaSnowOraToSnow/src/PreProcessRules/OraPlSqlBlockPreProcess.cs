/*
 * Tracks scope while PL/SQL blocks are visited. Entering a block pushes two sets: the normalized
 * names of its local variables and constants, and, inside a function, its ambiguous record
 * variable names. Leaving the block pops both sets. The first block entered becomes ctx.TopBlock
 * and is decorated when it sits inside a routine declare-section body; nested blocks leave
 * TopBlock unchanged until it is exited.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Zenletia.Common.Tools.Composition;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraPlSqlBlockPreProcess : BaseSearchAstDelegate<OraPlSqlBlock, OraPreprocessContext>
    {
        protected override void BeforeChildren(OraPlSqlBlock node, OraPreprocessContext ctx)
        {
            // This flag is not a counter: it stays set until the outermost block (TopBlock) is left.
            ctx.IsInsideAnonymousBlock = true;

            // Both sets are pushed even when empty, which keeps the pops in ExitNode paired with
            // these pushes.
            var nestedBindingNames = new HashSet<string>(StringComparer.Ordinal);
            var ambiguousRecordVariableNames = new HashSet<string>(StringComparer.Ordinal);

            //Collect of the nested block variable names
            if (node.DeclareSection is { HasValue: true } declareSection &&
                declareSection.Value is { } declareStatement &&
                declareStatement.Value.Value is SqlDeclarationItemList declarationList)
            {
                if (ctx.IsInsideFunction)
                {
                    ambiguousRecordVariableNames =
                        OraFunctionScalarRecordTypeClassifier.Classify(declarationList, ctx);
                }

                foreach (var declaration in declarationList.List)
                {
                    if (declaration.Item is SqlLocalVariableDeclare varDeclaration)
                    {
                        // Every name in a multi-name declaration is recorded; other item kinds in
                        // the list are skipped.
                        foreach (var name in varDeclaration.VariablesNames.Names)
                            nestedBindingNames.Add(OraIdentifierUtils.NormalizeIdentifier(name.GetName(NameFormat.Original)));
                    }
                    else if (declaration.Item is OraPlConstantDeclaration constantDeclaration)
                        nestedBindingNames.Add(OraIdentifierUtils.NormalizeIdentifier(constantDeclaration.ConstantName.GetName(NameFormat.Original)));
                }
            }

            ctx.ActiveLocalBindingNames.Push(nestedBindingNames);
            ctx.ActiveAmbiguousRecordVariableNames.Push(ambiguousRecordVariableNames);

            if (ctx.TopBlock == null)
            {
                ctx.TopBlock = node;
                // A top block inside a routine body is marked as routine-nested;
                // OraPlProcedureCallPreProcess returns early for such blocks.
                if (ctx.GetParents().HasOfType<OraPlProcedureDeclareSectionBody>(ctx))
                    OraDecorations.SetRoutineNestedTopBlock(node, ctx.ItemInstance);
            }
        }

        protected override void ExitNode(OraPlSqlBlock node, OraPreprocessContext ctx)
        {
            if (ctx.ActiveLocalBindingNames.Count > 0)
            {
                ctx.ActiveLocalBindingNames.Pop();
            }

            if (ctx.ActiveAmbiguousRecordVariableNames.Count > 0)
            {
                ctx.ActiveAmbiguousRecordVariableNames.Pop();
            }

            // For example, with block B nested in top block A, leaving B keeps the flag true.
            // Leaving A sets the flag to false and then clears TopBlock.
            ctx.IsInsideAnonymousBlock = ctx.TopBlock != null && ctx.TopBlock != node;

            if (ctx.TopBlock == node)
            {
                ctx.TopBlock = null;
            }
        }
    }
}
