/*
 * Flags TO_CHAR calls whose first argument is a name that resolves to no known symbol, leaving the
 * call itself unchanged. IsApplicable checks the function name and reads the first regular
 * argument, then ArgumentNeedsWarning decides. That method returns false inside the nearest SELECT
 * with a BULK COLLECT INTO clause, and for bindings, non-names and member accesses not rooted in a
 * name. Otherwise it warns only when symbol lookup fails. NewNode attaches an unrecognized-symbol
 * issue below the call, naming the argument, and marks the original call as pending migration.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    ///   Handles the case where the first argument of the TO_CHAR function is a name that cannot be resolved
    ///   to a known symbol. The call is kept as it is and an issue is raised regarding the unrecognized symbol.
    /// </summary>
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraToCharUnrecognizedSymbolReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, OraToSnowContext>
    {
        private const string ToChar = "TO_CHAR";

        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override object SelectionKey => ToChar;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            var hasFunctionName = node.Name is SqlExprName sqlExprName && sqlExprName.GetName().Equals(ToChar, System.StringComparison.OrdinalIgnoreCase);
            var firstArgument = node.ArgumentList.Arguments.FirstOrDefault();
            if (!hasFunctionName || firstArgument == null)
            {
                return false;
            }

            var toCharArgument = firstArgument.ToRegularArgument()?.Expr;
            return toCharArgument != null && ArgumentNeedsWarning(toCharArgument, context);
        }

        protected override SqlExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            // The argument is read from the original node rather than the replaced one. When it is
            // not a plain name, the issue text receives an empty string.
            var toCharArgument = ((SqlFunctionExpr)ctx.OriginalNode).ArgumentList.Arguments.FirstOrDefault();
            string toCharArgumentString = string.Empty;
            if(toCharArgument?.GetExpression() is SqlExprName toCharArgumentExpr)
            {
                toCharArgumentString = toCharArgumentExpr.GetName();
            }
            SqlFunctionExpr compound = node;
            EwiProcessor.AddEwiDecoration(compound, ctx, IssueName.UNRECOGNIZED_SYMBOL_CHAR, CommentPos.Below, toCharArgumentString);
            ((SqlFunctionExpr)ctx.OriginalNode).SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
            return compound;
        }


        /// <summary>
        /// Since Expressions in select list are taken into account, resource and symbol resolution are required to check valid symbols
        /// </summary>
        private bool ArgumentNeedsWarning(SqlExpr argumentExpr, OraToSnowContext context)
        {
            SqlSelect parentSelect = context.GetParents().FirstOfType<SqlSelect>(context);
            OraPlBulkCollectIntoClause bulkCollectIntoClause = parentSelect?.SelectBody.IntoClause as OraPlBulkCollectIntoClause;

            if (bulkCollectIntoClause != null)
            {
                return false;
            }

            // The flag starts true and is set to "symbol found" only for names that get resolved.
            // The method returns its negation, so every path that skips resolution yields false
            // and only an unresolved name yields a warning.
            var argumentNeedsWarning = true;
            if (!OraBindingManager.Instance.IsBinding(argumentExpr, context.ItemInstance))
            {
                var argumentExprName = argumentExpr as SqlExprName;
                if (argumentExprName != null)
                {
                    // Plain names are resolved directly. A member access is resolved only when its
                    // owner chain ends in a name, as in a.b, so a member access on a function call
                    // is never flagged.
                    if (!(argumentExprName is SqlMemberAccessExpr) || IsQualifiedNameExpr(argumentExprName))
                    {
                        var argumentExprNameStr = argumentExprName?.GetName();
                        var key = SqlSymbolKeyFactory.Instance.CreateKey(argumentExprNameStr);
                        argumentNeedsWarning = context.SymbolResolver.GetSymbol(key) != null;
                    }
                }
            }
            return !argumentNeedsWarning;
        }

        private bool IsQualifiedNameExpr(SqlExpr argument)
        {
            // Checking qualified name with at least one '.' structure.
            // E.g. a.b
            SqlExpr parentExpr = (argument as SqlMemberAccessExpr)?.Owner;
            // Walks Owner links through nested member accesses. An argument that is not a member
            // access leaves parentExpr null, which gives false.
            while ((parentExpr as SqlMemberAccessExpr) != null)
            {
                parentExpr = (parentExpr as SqlMemberAccessExpr).Owner;
            }

            return parentExpr is SqlExprName;
        }

    }
}
