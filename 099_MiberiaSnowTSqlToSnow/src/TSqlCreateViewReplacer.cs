/*
 * Rewrites a T-SQL CREATE VIEW as CREATE OR REPLACE VIEW for both the "Sy->Snow" and "TSql->Snow"
 * pipelines. The context's IsInsideView flag is raised while the view's children are visited. The
 * rebuilt view is then checked for a CTE whose statement is not a SELECT.
 */
using Miberia.Assessment.AssessmentMode;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using AstEmit = Miberia.AnsiSql.AST.SqlEmit;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.SnowFlake.Script.Ast;
using Zenletia.Common.AST;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlCreateViewReplacer : TSqlTopLevelObjectReplaceAstDelegate<SqlCreateView, SqlCreateView>
    {
        const string CTEWARNING = "COMMON TABLE EXPRESSION IN VIEW";
        public override PriorityLevel SCPriority { get => PriorityLevel.level10; }
        /// <summary>
        /// The flag is set before the base call so every child visited during it already sees the
        /// flag. AfterChildren clears it, so it is an on/off value, not a nesting count.
        /// </summary>
        protected override void BeforeChildren(SqlCreateView node, TSqlToSnowContext ctx)
        {
            ctx.IsInsideView = true;
            base.BeforeChildren(node, ctx);
        }

        protected override void AfterChildren(SqlCreateView node, TSqlToSnowContext ctx)
        {
            ctx.IsInsideView = false;
            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// Materialized views are skipped; any other SqlCreateView goes through ReplaceTopLevel.
        /// </summary>
        protected override bool IsApplicable(SqlCreateView node, TSqlToSnowContext context)
        {
            return !(node is SqlCreateMaterializedView);
        }

        protected override bool ReplaceTopLevel(SqlCreateView node, TSqlToSnowContext ctx, out SqlCreateView result) 
        {
            // A view inside a procedural block adds one to the "DynamicTotalViews" source count.
            if (ctx.IsEmbeddedInProceduralBlock)
            {
                SourceCalculator.Add("DynamicTotalViews", 1);
            }
            //Adding: CREATE OR REPLACE VIEW
            List<SqlStartOption> startOptions = new List<SqlStartOption>();
            startOptions.Add(AstEmit.Instance.OrReplace());
            var currentStart = Sql.CreateViewStart(startOptions);
            var viewName = node.ViewName;

            var viewSpecification = node.ViewSpecification;
            // WITH clause elements are removed from the specification before tags are added, so
            // they do not reach the output.
            if (node.ViewWithClause() is not null) //see KB: TSQL2SNOW4003 #136396
            {
                viewSpecification = node.ViewSpecification.RemoveElementsFromSequence<ISqlViewSpecification, TSqlViewWithClause>();
            }

            var viewSpecificationList = viewSpecification.ToList();
            ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(viewSpecificationList, ctx);
            // Name, query expression and view options are reused unchanged, and only the start and
            // specification are new. Replacement always reports success.
            result = Sql.CreateView(currentStart, viewName, viewSpecificationList.ToSeq(), true, node.QueryExpression.Value, node.ViewOptions);
            CommentInvalidCte(result, ctx);
            return true;
        }

        void CommentInvalidCte(SqlCreateView node, TSqlToSnowContext ctx)
        {
            if (node.QueryExpression.Value is not SqlViewQueryExpression { QueryExpression: SqlWithCte { Statement: not ISqlSelect } })
            {
                return;
            }
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.SnowConvertAddedTODO, args: [CTEWARNING]);
            Decorations.SetInvalidTopLevelObject(ctx.ItemInstance, node);
        }
    }
}
