using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.PreConversionAssessment;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// TSql SELECT statement assessment 
    /// </summary>
    [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
    public class TSqlSelectPreConversionAssessment : BaseAssessmentVisitor<SqlSelect, TSqlPreConversionAssessmentContext>
    {
        /// <summary>
        /// Highest priority runs this visitor ahead of the others, so the SELECT category is pushed
        /// before they inspect child nodes.
        /// </summary>
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.Highest;

        protected override void EnterNodeLogic(SqlSelect node, TSqlPreConversionAssessmentContext ctx)
        {
            // Push and Pop must stay balanced around the children. A SELECT is an ISqlDml too, and
            // TSqlDmlPreConversionAssessment pushes DML around the same children, so SELECT is pushed
            // on entering the node and popped on leaving it, outside that DML frame.
            ctx.Push(NestedStatementCategories.Select);
        }

        protected override void ExitNodeLogic(SqlSelect node, TSqlPreConversionAssessmentContext ctx)
        {
            ctx.Pop(NestedStatementCategories.Select);
        }
    }
}
