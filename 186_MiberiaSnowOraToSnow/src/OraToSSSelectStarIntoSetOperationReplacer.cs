/*
 * Rewrites a set operation whose first member is SELECT * INTO scalar variables so the INTO moves
 * to an outer SELECT * that reads the whole set operation, with INTO removed, as a derived table
 * aliased SELECT_INTO_SRC. CustomIsApplicable requires every column of that member to be a star
 * and every INTO target to resolve through the symbol resolver to a scalar type. It also requires
 * that OraSelectIntoTarget.TryGetNonBindable reports no target and that the set operators pass
 * HasSamePrecedenceOnBothEngines. NewNode then builds the outer query. The symbol type helper is
 * supplied by the composition container through the importing constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Hoists scalar-variable <c>SELECT * INTO ...</c> out of parser-folded set operations before the
    /// generic set-operation delegate can rewrite the members and lose the clause context.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraToSSSelectStarIntoSetOperationReplacer : OraToSSSingleReplaceAstDelegate<SqlSetOperation, SqlSetQuery, OraToSnowContext>
    {
        private const string SubqueryAlias = "SELECT_INTO_SRC";
        private readonly IOraSymbolTypeHelper symbolTypeHelper;

        public override PriorityLevel SCPriority => PriorityLevel.Normal;

        [ImportingConstructor]
        public OraToSSSelectStarIntoSetOperationReplacer(IOraSymbolTypeHelper symbolTypeHelper)
        {
            this.symbolTypeHelper = symbolTypeHelper;
        }

        protected override bool CustomIsApplicable(SqlSetOperation node, OraToSnowContext context)
        {
            if (node.Left is SqlSelect { SelectBody: { IntoClause: { } into } body }
                && into is not OraPlBulkCollectIntoClause
                && body.Columns.Count > 0
                && body.Columns.All(column => column is ISqlSelectAllColumns { HasAsterisk: true })
                && into.Arguments.Count > 0
                && into.Arguments.All(argument => IsScalarVariableTarget(argument, context))
                && !Utilities.OraSelectIntoTarget.TryGetNonBindable(
                    into,
                    context.SymbolResolver,
                    context.ItemInstance,
                    out _,
                    out _))
            {
                return HasSamePrecedenceOnBothEngines(node);
            }

            return false;
        }

        protected override SqlSetQuery NewNode(SqlSetOperation node, OraToSnowContext ctx)
        {
            if (node.Left is not SqlSelect left || left.SelectBody?.IntoClause is not { } into)
            {
                return node;
            }

            var selectIntoClauses = left.SelectBody.SelectBodyClauses
                .Where(clause => clause is not SqlInto)
                .ToList();
            // The first member's clause list is rebuilt without the INTO clause. For example,
            // SELECT * INTO v1, v2 FROM t UNION SELECT * FROM u becomes SELECT * INTO v1, v2 FROM
            // (SELECT * FROM t UNION SELECT * FROM u) SELECT_INTO_SRC.
            var body = left.SelectBody.Copy(null, null, selectIntoClauses, ctx);
            var source = node.Copy(left.Copy(body, null, null, null, ctx), null, null, null, null, ctx);
            var subQuery = Sql.SubQuery(source, true, true);
            var correlationName = Sql.AsCorrelationName(false, Sql.SimpleName(SubqueryAlias));
            var derivedTable = Sql.DerivedTableFactor(
                subQuery,
                TableFactorOptionEmitter.CreateSequence(correlationName));
            var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(derivedTable));
            var outerBody = Sql.SelectBody(
                null,
                Sequence.Create<SqlExpr, SqlComma>(Sql.SingleNameExpr("*")),
                Sequence.Create<SqlSelectBodyClause>(into, from));
            var outerSelect = Sql.Select(outerBody);
            ctx.CurrentItem.SourceBuilder.CopyDecorations(outerSelect, node);
            return outerSelect;
        }

        /// <summary>
        /// Accepts a chain only when every part is a SqlSetOperationPart and either none or all of
        /// its operators are INTERSECT. UNION then MINUS passes. UNION then INTERSECT gives one
        /// INTERSECT out of two and is declined, as is a chain with no parts.
        /// </summary>
        private static bool HasSamePrecedenceOnBothEngines(SqlSetOperation node)
        {
            var operators = node.Parts
                .OfType<SqlSetOperationPart>()
                .Select(part => part.Operator)
                .ToList();
            if (operators.Count != node.Parts.Count || operators.Count == 0)
            {
                return false;
            }

            var intersectCount = operators.Count(setOperator => setOperator is SqlIntersect);
            return intersectCount == 0 || intersectCount == operators.Count;
        }

        private bool IsScalarVariableTarget(SqlArgumentBase argument, OraToSnowContext ctx)
        {
            // A host parameter such as :v is looked up by its identifier and a plain name by
            // itself. Any other expression is not a scalar variable target, which makes
            // CustomIsApplicable decline.
            var expression = FunctionArgumentUtils.GetExpression(argument);
            var name = expression switch
            {
                SqlHostParameterName { Identifier: ISqlName hostName } => hostName,
                ISqlName sqlName => sqlName,
                _ => null,
            };
            if (name is null)
            {
                return false;
            }

            var symbol = ctx.SymbolResolver.GetSymbol<ISqlTypeSymbol>(name.GetName(NameFormat.Case));
            return symbolTypeHelper.IsScalarType(symbol?.Type);
        }
    }
}
