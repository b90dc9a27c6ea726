using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Rewrites reads of <c>@@CURSOR_ROWS</c> after a cursor open.
    /// The translated cursor exposes no SQL Server cursor object, but Snowflake does
    /// report the batch's preceding query — so the open writes
    /// <c>COUNT(*) FROM TABLE(RESULT_SCAN(LAST_QUERY_ID()))</c> into a generated host
    /// variable, and the later read becomes that variable. The capture is suppressed
    /// inside dynamic SQL.
    /// </summary>
    public static class TSqlCursorRowsCapture
    {
        /// <summary>The host variable that holds the batch's preceding row count.</summary>
        public const string CountVariable = "CURSOR_ROWS_AT_OPEN";
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;
        /// <summary>
        /// Host-variable names are matched with Transact identifier rules, so a declaration that
        /// differs only in case still counts as already present.
        /// </summary>
        private static readonly Miberia.Snow.Assessment.IdentifierNameComparer TransactNames = IdentifierNameComparerFactory.Create("Transact", null);
        private const string AllColumns = "*";

        /// <summary>
        /// True when the capture can run: a procedure body migrated to SnowScript,
        /// outside any dynamic-SQL block and not a batch turned into an anonymous block.
        /// </summary>
        public static bool HasScope(TSqlToSnowContext ctx)
        {
            if (ctx == null) return false;
            return ctx.ShouldMigrateToSnowScript && ctx.IsInsideProcedure
                && !ctx.IsInsideDynamicSqlBlock && !ctx.BatchToAnonymousBlock;
        }

        /// <summary>True when <paramref name="open"/> is a capturing open that the capture may run at.</summary>
        public static bool IsCaptured(TSqlOpen open, TSqlToSnowContext ctx)
            => HasScope(ctx) && TSqlDecorations.IsCursorRowsCapturedAtOpen(open, ctx.ItemInstance);

        /// <summary>
        /// The replacement for <c>@@CURSOR_ROWS</c> — the generated host variable
        /// holding the batch's preceding row count.
        /// </summary>
        public static SqlExpr Read() => Sql.HostParameterName(Sql.SingleNameExpr(CountVariable));

        /// <summary>
        /// The statement filling <see cref="CountVariable"/> at a capturing open.
        /// Declares the variable too, unless the procedure declarations already hold it.
        /// </summary>
        public static SqlStat Capture(TSqlToSnowContext ctx)
        {
            // The declaration is added before the statement is built, so every capturing open
            // shares one variable and the declaration list gets at most one entry for it.
            EnsureDeclared(ctx);
            // LAST_QUERY_ID() with no arguments names the query run just before this one, which
            // must be the cursor's open query for the count to be right.
            var predecessor = Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), null);
            var source = Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(predecessor))));
            var fromTable = Sql.TableValuedFunctionCall(Sql.SimpleName("TABLE"),
                Sql.ArgumentList(Sequence.Create<SqlArgumentBase, SqlComma>(Sql.Argument(source))));
            var from = Sql.FromClause(true, Sequence.Create<SqlFromElement, SqlComma>(fromTable), default);
            var count = Sql.FunctionExpr(Sql.SingleNameExpr("COUNT"),
                Sql.ArgumentList(Sql.Argument(Sql.SingleNameExpr(AllColumns))));
            var query = Sql.Select(Sql.SelectBody(null,
                    Sequence.Create<SqlExpr, SqlComma>(count),
                    Sequence.Create<SqlSelectBodyClause>(from)));
            // Becomes CURSOR_ROWS_AT_OPEN := (SELECT COUNT(*) FROM
            // TABLE(RESULT_SCAN(LAST_QUERY_ID())));
            return Sf.Stat(Sf.AssignStat(Sql.SimpleName(CountVariable),
                    Sql.SubQuery(query)),
                semicolon: true);
        }

        private static void EnsureDeclared(TSqlToSnowContext ctx)
        {
            // The procedure declaration list is created on first use, so callers need not set it
            // up beforehand.
            var declarations = ctx.SnowScriptProcedureDeclarations ??= [];
            // Only local-variable declarations are searched; a parameter or other item with the
            // same name does not stop a new declaration.
            if (declarations.Any(existing => existing.Item is SqlLocalVariableDeclare declared
                    && declared.GetAssignedVariableNames().Any(name => name.Names.Contains(CountVariable, TransactNames))))
            {
                return;
            }
            // INT holds the count, so a result set above the INT range does not fit.
            var declare = Sql.LocalVariableDeclare(
                Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(CountVariable))),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Int))));
            declarations.Add(Sql.DeclarationItemWithSemiColon(declare));
        }
    }
}
