/*
 * Builds Snowflake Scripting AST fragments for a stored procedure that returns a table. These
 * include VARCHAR parameters, a RETURNS TABLE clause with typed columns, a RESULTSET variable and
 * a compound block that assigns a query to that variable and returns TABLE(res). The one-argument
 * BuildResultsetReturnCompound joins these pieces: it declares res, assigns the query to it, then
 * returns it. The RESULT_SCAN(LAST_QUERY_ID()) builders read the rows of the query run just before
 * them, either into a temp table built by InfPcSourceQualifierSqlHelper or as a FROM factor, so
 * where they are emitted decides which rows they see.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SqlHelpers
{
    /// <summary>
    /// Snowflake DDL stubs used when materializing a reusable Informatica def_proc into a
    /// standalone Snowflake stored procedure named after the def_proc.
    /// </summary>
    public static class InfPcReusableDefProcSqlHelper
    {
        /// <summary>
        /// The declaration, the assignment and the TABLE(res) return all use this one constant, so
        /// changing it renames the variable in all three places together.
        /// </summary>
        public const string ResultSetVariableName = "res";
        public const string SourceTableParameterName = "source_table";

        /// <summary>
        /// Emitter singletons: Sql builds generic ANSI nodes, and Sf builds Snowflake-only nodes
        /// such as the resultset declaration, the assignment and the compound block.
        /// </summary>
        private static readonly SqlEmit Sql = SqlEmit.Instance;
        private static readonly SfEmit Sf = SfEmit.Instance;

        public static ISqlStatement BuildResultScanOutputTable(string outputTableName)
        {
            // LAST_QUERY_ID() gets a null argument list, so it points to the most recent query in
            // the session.
            var resultScanArgs = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), null))
            });
            var resultScanFn = Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"), resultScanArgs);
            // The parenthesized RESULT_SCAN call becomes a table-function factor with no alias,
            // which the SELECT * below reads from.
            var factor = Sql.TableFunctionFactor(Sql.ParenthesizedExpr(new List<SqlExpr> { resultScanFn }), null);
            var select = Sql.Select(
                Sql.SelectBody(null, new[]
                {
                    (SqlExpr)Sql.SingleNameExpr("*"),
                }, new[]
                {
                    (SqlSelectBodyClause)Sql.FromClause(true, new[]
                    {
                        (SqlFromElement)factor,
                    })
                }));
            // The SELECT * FROM RESULT_SCAN(...) query is turned into a temp table named
            // outputTableName.
            return InfPcSourceQualifierSqlHelper.BuildTempTableFromSelect(outputTableName, select);
        }

        /// <summary>
        /// Builds the same factor as BuildResultScanOutputTable but without the surrounding select,
        /// so callers can write their own query around it.
        /// </summary>
        public static SqlTableFunctionFactor BuildResultScanTableFunctionFactor()
        {
            var resultScanArgs = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.FunctionExpr(Sql.SingleNameExpr("LAST_QUERY_ID"), null))
            });
            var resultScanFn = Sql.FunctionExpr(Sql.SingleNameExpr("RESULT_SCAN"), resultScanArgs);
            return Sql.TableFunctionFactor(Sql.ParenthesizedExpr(new List<SqlExpr> { resultScanFn }), null);
        }

        public static Miberia.AnsiSql.AST.SqlParameterDeclaration BuildVarcharParameter(string name)
            => Sql.ParameterDeclarationValue(
                Sql.SimpleDataType(Sql.TypeAliasKeyword(Miberia.AnsiSql.AST.SqlTypeAlias.VARCHAR)),
                null, Sql.SimpleName(name));

        public static SqlReturnsClause BuildTypedReturnsClause(
            IReadOnlyList<(string ColumnName, SqlDataType DataType)> columns)
        {
            // Columns keep their input order, and an empty list produces a TABLE type with no
            // columns.
            var elements = new List<ISqlTableElement>(columns.Count);
            foreach (var (name, dt) in columns)
            {
                elements.Add(Sql.ColumnDefinition(Sql.SimpleName(name), dt));
            }
            return Sql.ReturnsClause(
                Sql.ReturnsDataType(
                    Sql.TableType(Sql.TableTypeColumnDefinition(Sql.TableElementList(elements.ToArray())))));
        }

        public static SqlDeclarationItemWithSemiColon BuildResDeclarationItem() =>
            Sql.DeclarationItemWithSemiColon(
                Sf.ResultsetDeclaration(Sql.SimpleName(ResultSetVariableName)));

        public static ISqlStatement BuildReturnTableResStatement()
        {
            var tableCall = Sql.FunctionExpr(
                Sql.SingleNameExpr("TABLE"),
                Sql.ArgumentList(new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr(ResultSetVariableName)),
                }));
            // Returning TABLE(res) turns the resultset variable into the procedure's table result.
            return Sf.Stat(Sql.ReturnStatement(tableCall), true);
        }

        public static ISqlStatement BuildResultsetReturnCompound(
            List<SqlDeclarationItemWithSemiColon> declarationItems,
            List<ISqlStatement> bodyStatements)
        {
            // The caller's declaration items and body statements are used in the order given.
            var declare = Sql.DeclareStatement(true, Sql.DeclarationItemList(declarationItems));
            var compound = Sf.CompoundStat(declare, bodyStatements, null, null);
            return Sf.Stat(compound, true);
        }

        /// <summary>
        /// For a body such as SELECT a FROM t, this produces a block that declares res as a
        /// RESULTSET, runs res := (SELECT a FROM t) and then returns TABLE(res).
        /// </summary>
        public static ISqlStatement BuildResultsetReturnCompound(ISqlSetQuery bodyQuery)
        {
            var assignRes = Sf.Stat(
                Sf.AssignStat(Sql.SimpleName(ResultSetVariableName), Sql.SelectExpr(bodyQuery)),
                true);
            return BuildResultsetReturnCompound(
                new List<SqlDeclarationItemWithSemiColon> { BuildResDeclarationItem() },
                new List<ISqlStatement> { assignRes, BuildReturnTableResStatement() });
        }
    }
}
