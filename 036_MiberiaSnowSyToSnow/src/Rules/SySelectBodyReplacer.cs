/*
 * Extends the TSql select-body rule to turn a Sy TOP clause into an Sf limit appended to the
 * body's clauses. BeforeChildren pushes the first SyTopClause among the start options, or null,
 * onto the context's TopClauses stack. NewNode pops it after the base rewrite, so nested selects
 * each get their own clause back.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.SyToSnow;
using Miberia.Snow.TSqlToSnow;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Sybase.Sql.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.SyToSnow.Rules
{
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class SySelectBodyReplacer : TSqlSelectBodyReplacer
    {
        [ImportingConstructor]
        public SySelectBodyReplacer(ITSqlProcedureVariableTransformationProvider procedureVariableTransformationProvider) : base(procedureVariableTransformationProvider)
        {
        }

        protected override void BeforeChildren(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            var syCtx = (SyToSnowContext)ctx;
            // The clause is read here, before the children are visited, because
            // SyTopClauseReplacer replaces each SyTopClause with null.
            syCtx.TopClauses.Push(
                (SyTopClause?)node.StartOptions.FirstOrDefault(item => item is SyTopClause));
            base.BeforeChildren(node, ctx);
        }

        protected override TSqlSelectBody NewNode(TSqlSelectBody node, TSqlToSnowContext ctx)
        {
            var syCtx = (SyToSnowContext)ctx;
            var newNode = base.NewNode(node, ctx);

            var sourceTopClause = syCtx.TopClauses.Pop();
            // A body without a TOP clause keeps the base result as it is.
            if (sourceTopClause == null) return newNode;

            var newTopClause = TransformTop(sourceTopClause);

            var body = newNode.SelectBodyClauses.ToBuilder();
            body.Add(newTopClause);

            return newNode.Copy(
                selectBodyClauses: body.Build(),
                trackerTokenSource: ctx);
        }

        /// <summary>
        /// A top expression of 10 with a start-at expression of 5 becomes an Sf limit of 10 with an
        /// offset of 5; without a start-at, the offset passed is null.
        /// </summary>
        private SfLimit TransformTop(SyTopClause topClause) 
                => Sf.Limit(topClause.Expression, 
                        topClause.StartAt.HasValue ? Sf.Offset(topClause.StartAt.Value.Expression) : null);

    }
}
