using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Select;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Json
{
    /// <summary>
    /// Transforms SELECT FOR JSON PATH into a scalar query that produces one JSON array value,
    /// removing the FOR JSON clause from the inner query first. Selects that sit inside set
    /// operations, parenthesized selects or subqueries are left unchanged.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlForJsonPathSelectReplacer : TSqlSingleReplaceAstDelegate<SqlSelect, SqlSelect, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Level10;

        /// <summary>
        /// Accepts only a PATH clause with no ORDER BY, OFFSET, FETCH, INTO or OPTION, either on
        /// the query or on the select body.
        /// </summary>
        internal static bool TryReadForJsonPath(SqlSelect node, AstLocatorToken locator, out TSqlForJsonPathOptions options)
        {
            options = default(TSqlForJsonPathOptions);
            if (!(node?.SelectBody is TSqlSelectBody selectBody) ||
                !TSqlForJsonClauseReader.TryReadJsonPath(selectBody.ForClause, locator, out options) ||
                node.OrderBy.HasValue || node.ResultOffset.HasValue ||
                node.FetchFirstClause.HasValue || node.TryGetIntoClause(out _) ||
                selectBody.OrderByClause != null || selectBody.OptionClause != null)
            {
                return false;
            }
            return true;
        }
        internal static bool TryGetKeyTree(SqlSelect node, AstLocatorToken locator, out TSqlForJsonPathKeyNode root)
        {
            root = null;
            return (node?.SelectBody is TSqlSelectBody selectBody) &&
                TSqlForJsonPathSelectList.TryGetKeyTree(selectBody.Columns, locator, out root);
        }

        internal static bool AreValuesRenderable(SqlSelect node, AstLocatorToken locator) =>
            node?.SelectBody is TSqlSelectBody selectBody && TSqlForJsonPathSelectList.AreValuesRenderable(selectBody.Columns, locator);

        protected override bool IsApplicable(SqlSelect node, TSqlToSnowContext context)
        {
            // A select nested in a set operation, parentheses or a subquery is skipped. The set
            // operation replacer handles set arms itself.
            if (context.Parent is SqlSetOperation or SqlSetOperationPart or TSqlParenthesizedSelect or SqlSubQuery ||
                !TryReadForJsonPath(node, context.CurrentFileLocator, out _))
            {
                return false;
            }
            // The key tree also checks that every column is a column reference or an aliased renderable literal.
            return TryGetKeyTree(node, context.CurrentFileLocator, out _);
        }

        /// <summary>
        /// Options and keys are read from ctx.OriginalNode, not from node, because node may already
        /// carry changes from other delegates.
        /// </summary>
        protected override SqlSelect NewNode(SqlSelect node, TSqlToSnowContext ctx)
        {
            var original = ctx.OriginalNode as SqlSelect;
            if (!TryReadForJsonPath(original, ctx.CurrentFileLocator, out var options) ||
                !TryGetKeyTree(original, ctx.CurrentFileLocator, out var root))
            {
                return null;
            }
            // The FOR clause must be stripped before wrapping. Otherwise the inner query would
            // still carry FOR JSON.
            return TSqlForJsonPathQueryBuilder.Build(TSqlForClauseRemover.WithoutForClause(node, ctx), root, options);
        }
    }
}
