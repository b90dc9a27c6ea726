/*
 * Records each %ISOPEN read of a named cursor into the resolved scope's usage. It also records the
 * read as a guard when the enclosing statement has exactly the shape IF c%ISOPEN THEN CLOSE c; END
 * IF, with no ELSIF, no ELSE and a single statement in the body. Other cursor attributes are
 * ignored. The helper methods only inspect the shape of that enclosing statement.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class OraCursorIsOpenReadPreProcess : BaseSearchAstDelegate<OraPlNamedCursorPercentBoolean, OraPreprocessContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;

        protected override void Visit(OraPlNamedCursorPercentBoolean node, OraPreprocessContext ctx)
        {
            // The comparison ignores case, so ISOPEN and IsOpen both match, while attributes such
            // as FOUND return here.
            if (!string.Equals(node.Keyword.Text, "isopen", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }

            if (!OraCursorIsOpenScopeResolver.TryResolve(ctx, node.NamedCursor, out var scopeUsage, out var entityKey))
            {
                return;
            }

            // The read is recorded even when it turns out not to be a guard, so every read gets
            // the flag.
            scopeUsage.RecordRead(entityKey, node.NamedCursor, node);

            // The locator supplies both the statement's ordinal and the statement node, which the
            // guard test needs.
            var (statementOrdinal, statement) = OraCursorIsOpenStatementLocator.Locate(node, ctx);
            if (IsCloseIfOpenGuard(node, ctx, statement))
            {
                scopeUsage.RecordGuard(entityKey, node.NamedCursor, statement, statementOrdinal);
            }
        }

        private static bool IsCloseIfOpenGuard(
            OraPlNamedCursorPercentBoolean node,
            OraPreprocessContext ctx,
            ICompound? statement)
        {
            // A cursor that is an OUT parameter never forms a guard, though its reads are still
            // recorded.
            if (node.NamedCursor.IsOutParameter(ctx.SymbolResolver))
            {
                return false;
            }

            if (statement is not OraStat { Stat: SqlBaseIf baseIf })
            {
                return false;
            }

            // After parentheses are stripped, the condition must be this very node, so IF NOT
            // c%ISOPEN or IF c%ISOPEN AND x is not a guard.
            if (!ReferenceEquals(Unwrap(baseIf.ConditionalExpression), node)
                || baseIf.ElseIf.Count != 0
                || baseIf.Else.HasValue
                || baseIf.Statements.Count != 1)
            {
                return false;
            }

            // Names are compared case-insensitively: IF c%ISOPEN THEN CLOSE C; qualifies, but
            // CLOSE d does not.
            var closedCursorName = GetClosedCursorName(baseIf.Statements.First);
            return closedCursorName is not null
                && string.Equals(
                    closedCursorName.GetName(NameFormat.DEFAULT),
                    node.NamedCursor.GetName(NameFormat.DEFAULT),
                    StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Unwraps an OraStat wrapper and returns the cursor name of a simple CLOSE, or null for
        /// any other statement.
        /// </summary>
        private static ISqlName? GetClosedCursorName(ISqlStatement statement)
        {
            if (statement is OraStat oraStatement)
            {
                statement = oraStatement.Stat;
            }

            return statement is SqlCloseStatement { Value: SqlCloseStatementName cursorReference }
                ? cursorReference.Name
                : null;
        }

        private static SqlExpr? Unwrap(SqlExpr? expression)
        {
            // Stops when the inner expression is the same object, so a self-wrapping node cannot
            // loop forever.
            while (expression is SqlParenthesizedExpr parenthesized && parenthesized.GetExpr() is SqlExpr inner && !ReferenceEquals(inner, expression))
            {
                expression = inner;
            }

            return expression;
        }
    }
}
