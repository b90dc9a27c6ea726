using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// <C2SHelper>
    /// Marks the substitutable CROSS/OUTER APPLY clauses of a select body. When there are any, it
    /// also marks the sub queries that read their cells.
    /// </C2SHelper>
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlUdfApplyCandidatePreprocess : BaseSearchAstDelegate<TSqlSelectBody, TSqlPreProcessContext>
    {
        protected override void EnterNodeLogic(TSqlSelectBody node, TSqlPreProcessContext ctx)
        {
            List<TSqlCrossOuterApplyClause> substitutableApplies =
                TSqlUdfApplyInliner.FindSubstitutableApplies(node);
            foreach (TSqlCrossOuterApplyClause apply in substitutableApplies)
            {
                TSqlUdfApplyDecorations.SetSubstitutableApply(apply, ctx.ItemInstance);
            }
            // Sub queries reading cells are only marked beside a substitutable APPLY
            if (substitutableApplies.Count > 0)
            {
                foreach ((SqlSubQuery subQuery, List<string> applyAliases)
                    in TSqlUdfApplyInliner.FindCellSubQueryReads(node, ctx.Mappings))
                {
                    TSqlUdfApplyDecorations.SetCellSubQueryReadAliases(
                        subQuery, ctx.ItemInstance, applyAliases);
                }
            }
            // The base call is made last so that nested nodes are still visited after this body's
            // marks are set.
            base.EnterNodeLogic(node, ctx);
        }
    }
}
