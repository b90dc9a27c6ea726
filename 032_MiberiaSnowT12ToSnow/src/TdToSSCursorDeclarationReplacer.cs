/*
 * Rewrites a T12 cursor declaration wrapped in a TdStat into zero or more Snow statements, for
 * declarations that carry a query or a name. EnterNode marks the context as inside a cursor
 * declaration and records the cursor's name, and AfterChildren clears both. NewNodes registers a
 * name-based cursor in the context and its declaration list without emitting a statement.
 * Otherwise, unless there are multiple returnable cursors and at least two dynamic result sets, it
 * emits an inline cursor declaration that keeps the original comments. In the remaining case a
 * query-based cursor becomes a temporary table name assignment, a table declaration from the query
 * and a cursor over IDENTIFIER(?), with a VARCHAR variable declared at procedure scope.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdToSSCursorDeclarationReplacer : TdMultiReplaceAstDelegate<TdStat, SqlStat, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.LOWEST;
        public override bool AutoPreserveComments => false;
        /// <summary>
        /// Name of the VARCHAR helper variable declared for cursors over a prepared statement.
        /// </summary>
        private const string PrepareQuerySql = "sc_prepareQuery_aux_sql";
        /// <summary>
        /// With fewer dynamic result sets than this, cursors are declared inline even when several
        /// are returnable.
        /// </summary>
        private const int MinimumDynamicResultSets = 2;

        protected override void AfterChildren(TdStat node, T12ToSnowReplacerContext ctx)
        {
            ctx.IsInsideCursorDeclaration = false;
            ctx.ParentCursorDeclarationName = string.Empty;
            base.AfterChildren(node, ctx);
        }

        protected override void EnterNode(TdStat node, T12ToSnowReplacerContext ctx)
        {
            ctx.IsInsideCursorDeclaration = true;
            ctx.ParentCursorDeclarationName = NamingUtils.GetNonTopLevelObjectName(node.Stat);
            base.EnterNode(node, ctx);
        }

        protected override bool IsApplicable(TdStat node, T12ToSnowReplacerContext context)
        {
            // Declarations without a query or name are not rewritten here.
            var isApplicable = context.ShouldMigrateToSnowScript && node.Stat is SqlCursorDeclare decl && decl.SetQueryOrName.HasValue;
            return isApplicable;
        }

        protected override SqlStat?[] NewNodes(TdStat node, T12ToSnowReplacerContext ctx)
        {
            // IsApplicable has already checked that Stat is a SqlCursorDeclare and that
            // SetQueryOrName has a value, so the cast and Value access hold.
            var stat = ((SqlCursorDeclare)node.Stat);
            var setQueryOrName = stat.SetQueryOrName.Value;
            var cName = stat.CursorName.GetName();
            var result = new List<SqlStat?>();

            // The name form: the cursor refers to a statement by name, so only context entries and
            // declarations are produced.
            if (setQueryOrName.Expr.HasValue2)
            {
                // TryAdd keeps the first mapping when the same cursor name is declared again.
                ctx.CursorPrepareWithQueryNames.TryAdd(cName, setQueryOrName.Expr.Value2.GetName());
                var toolTip = Sf.ResultsetDeclaration(setQueryOrName.Expr.Value2);
                var stmtIdList = new List<SqlName>() { Sql.SimpleName(PrepareQuerySql) };
                var localVariable = Sql.LocalVariableDeclare(Sql.NameList(stmtIdList), Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR))));
                ctx.AddDeclarationItem(toolTip);
                var preparedCursorName = setQueryOrName.Expr.Value2.GetName();
                ctx.CursorPreparedStatements.Add(preparedCursorName);
                if (stat.CursorProperties.HasValue && stat.CursorProperties.Value.Returnability is TdCursorWithReturn)
                {
                    ctx.ReturnablePreparedCursorStatements.Add(preparedCursorName);
                }

                // The helper variable is declared only when the statement has an entry in
                // PreparePatternUsingItems or was marked returnable just above; otherwise only the
                // resultset declaration is added.
                if (ctx.PreparePatternUsingItems.ContainsKey(preparedCursorName) || ctx.ReturnablePreparedCursorStatements.Contains(preparedCursorName))
                {
                    ctx.AddDeclarationItem(localVariable);
                }

                // result is still empty here, so the original declaration is replaced by no
                // statement.
                return result.ToArray();
            }

            // With one returnable cursor, or with several but only 1 dynamic result set, this
            // branch is taken; only multiple returnable cursors together with 2 or more dynamic
            // result sets reach the else branch.
            if (!ctx.CursorsWithReturnInformation.HasMultipleReturnableCursors || ctx.NumberOfDynamicResultSets < MinimumDynamicResultSets)
            {
                var cursorReturnability = stat.CursorProperties.Value.Returnability;

                var commentId = Sf.InlineDeclaration(
                    Sf.CursorDeclaration(stat.CursorName, setQueryOrName)
                ).AddOriginalComments(CommentUtils.CopyNodeComments<TdStat>(node));

                var isDynamicCursor = setQueryOrName.Expr.HasValue1 && setQueryOrName.Expr.Value is SqlSelect;

                // We need to emit an EMPTY QUERY
                if (ctx.NumberOfDynamicResultSets > 0 && cursorReturnability is TdCursorWithReturn && isDynamicCursor)
                {
                    if (setQueryOrName.Expr.HasValue2)
                    {
                        var tableToolTip = Sf.ResultsetDeclaration(setQueryOrName.Expr.Value2);
                        var cursorTmpName = setQueryOrName.Expr.Value2.GetName();
                        ctx.CursorsWithReturnInformation.AddCursorWithDynamicSql(cursorTmpName, commentId);
                        ctx.AddDeclarationItem(tableToolTip);
                        result.Add(Sf.EmptyQuery());

                        return result.ToArray();
                    }
                }

                // The inline declaration carries the node's original comments, since automatic
                // comment preservation is off.
                result.Add(Sf.Stat(commentId, true));
                return result.ToArray();
            }
            else
            {
                if (setQueryOrName.Expr.HasValue1)
                {
                    // For cursor C1 the variable is tbl_C1: it is assigned a temporary table name,
                    // used to declare that table from the cursor's query, and the new cursor
                    // selects from IDENTIFIER(?).
                    var tmpTableVariableName = $"tbl_{cName}";

                    result.Add(SqlReturnResultsetsEmitter.EmitTemporalTableNameAsignment(tmpTableVariableName));
                    result.Add(SqlReturnResultsetsEmitter.EmitTemporalTableDeclaration(setQueryOrName.Expr.Value1, tmpTableVariableName));
                    result.Add(EmitCursorDeclarationIdentifier(cName));
                    // We must hold the procedure scoped variable declaration
                    var localVariableMainScope = Sql.DeclarationItemWithSemiColon(
                        Sql.LocalVariableDeclare(
                            Sql.NameList(
                                new List<SqlName>() { Sql.SimpleName(tmpTableVariableName) }
                            ),
                            Sql.DataTypeAttribute(
                                Sql.SimpleDataType(
                                    Sql.TypeAliasKeyword(
                                        SqlTypeAlias.VARCHAR,
                                        default
                                    )
                                )
                            ),
                            null
                        ),
                        default);
                        
                    // Handed to the procedure-level tracker instead of being returned with the
                    // statements, so the variable is declared once in the procedure's main scope.
                    ctx.ProcedureDeclarationItemTracker.AddDeclaration(localVariableMainScope);
                }
            }
            return result.ToArray();
        }

        /// <summary>
        /// Emits a cursor declaration for the given cursor name that selects all columns from IDENTIFIER(?).
        /// </summary>
        /// <param name="cursorName">Name of the declared cursor.</param>
        /// <returns>The statement holding the cursor declaration.</returns>
        private SqlStat EmitCursorDeclarationIdentifier(string cursorName)
        {
            // Builds SELECT * FROM IDENTIFIER(?), leaving the table to be named through the
            // placeholder.
            var selectFactorSeq = (Sequence<SqlExpr, SqlComma>)new List<SqlExpr> { Sql.SingleNameExpr("*") };
            var emptyQueryFrom = new List<SqlFromElement>();
            emptyQueryFrom.Add(Sql.TableOrQueryFactor(
                Sql.SimpleName(
                    "IDENTIFIER(?)"
                )
            ));
            var fromClause = (Sequence<SqlFromElement, SqlComma>)emptyQueryFrom;

            var emptyQuery = Sql.Select(
                Sql.SelectBody(
                    null,
                        selectFactorSeq,
                    Sql.SelectBodySequence(new SqlSelectBodyClause[] { Sql.FromClause(true, fromClause) })
                ),
                default
            );
            
            // Wrapped as an inline cursor declaration statement, like the cursors emitted by the
            // inline branch of NewNodes.
            return Sf.Stat(Sf.InlineDeclaration(Sf.CursorDeclaration(Sql.SimpleName(cursorName), Sql.CursorSetQueryOrName(emptyQuery))), true, default);
        }
    }
}
