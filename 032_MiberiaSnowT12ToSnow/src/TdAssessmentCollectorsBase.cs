/*
 * Shared generic bases for the T12 pre-conversion assessment collectors. Three thin classes bind
 * the generic collector, dynamic-statement and procedure-element bases to
 * TdPreConversionAssessmentContext. Two further bases narrow collection to table or view
 * definitions by overriding IsApplicable with the context's IsTable or IsView flag, so subclasses
 * only pick the node type.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Delegates.PreConversionAssessment;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class TdBaseAssessmentCollector<TNode> : BaseAssessmentCollector<TNode, TdPreConversionAssessmentContext>
        where TNode : SqlCompound
    {
    }

    public abstract class TdBaseDynamicStatementCollector<TNode> : BaseDynamicStatementCollector<TNode, TdPreConversionAssessmentContext>
        where TNode : SqlCompound
    {
    }

    public abstract class TdBaseProcedureElementCollector<TNode> : BaseProcedureElementCollector<TNode, TdPreConversionAssessmentContext>
        where TNode : SqlCompound
    {
    }

    public abstract class TdBaseTableElementCollector<TNode> : TdBaseAssessmentCollector<TNode>
        where TNode : SqlCompound
    {
        protected override bool IsApplicable(TNode node, TdPreConversionAssessmentContext ctx)
        {
            return ctx.IsTable;
        }

        /// <summary>
        /// Applicability is checked before flagging, so a non-table context leaves
        /// TableElementFlags untouched and skips the base visit. In a table context the entry for
        /// Key is set to true ahead of the base visit, and repeated matches only rewrite the same
        /// true value.
        /// </summary>
        protected override void Visit(TNode node, TdPreConversionAssessmentContext ctx)
        {
            if(!IsApplicable(node, ctx))
            {
                return; 
            }
            ctx.TableElementFlags[Key] = true;
            base.Visit(node, ctx);
        }
    }

    public abstract class TdBaseViewElementCollector<TNode> : TdBaseAssessmentCollector<TNode>
        where TNode : SqlCompound
    {
        protected override bool IsApplicable(TNode node, TdPreConversionAssessmentContext ctx)
        {
            return ctx.IsView;
        }
    }
}
