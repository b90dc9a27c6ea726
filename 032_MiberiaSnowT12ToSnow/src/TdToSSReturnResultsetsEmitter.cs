/*
 * Static builders for the Snowflake Scripting statements that return a single result set from a
 * procedure. A RESULTSET variable named res is assigned the query, and RETURN TABLE(res) hands it
 * back. A VARCHAR variable named tbl_nm can also be declared.
 */
using System.Collections.Generic;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public class TdToSSReturnResultsetsEmitter : SqlReturnResultsetsEmitter
    {
        /// <summary>
        /// Builds RETURN TABLE(res). The name res matches the variable declared by
        /// EmitSingleResultsetAsignment, so that assignment has to be emitted first.
        /// </summary>
        public static SfStat EmitReturnStatForSingleResultset()
        {
            SqlArgumentList argList = Sql.ArgumentList(
                new List<SqlArgumentBase>
                {
                    Sql.Argument(Sql.SingleNameExpr("res")),
                });
            SqlFunctionExpr func = Sql.FunctionExpr(Sql.SingleNameExpr("TABLE"), argList);
            SqlReturnStatement returnStat = Sql.ReturnStatement(func);
            SfStat retTableFuncStat = Sf.Stat(returnStat, true);
            return retTableFuncStat;
        }

        public static SfStat EmitSingleResultsetAsignment(ISqlQuery query)
        {
            SfResultsetDeclaration resultsetDecl = Sf.ResultsetDeclaration(
                Sql.SimpleName("res"),
                Sf.ColonAssign(),
                Sql.NestedQuery(query));
            // Emitted as an inline declaration of the form res := (query), followed by a
            // semicolon.
            SfStat asignStat = Sf.Stat(Sf.InlineDeclaration(resultsetDecl), true);
            return asignStat;
        }

        public static void EmitTemporalTableDeclareVariable(
            List<SqlDeclarationItemWithSemiColon> declarationStatementList)
        {
            List<SqlName> arg1 = new List<SqlName> { Sql.SimpleName("tbl_nm") };
            SqlLocalVariableDeclare statDecl = Sql.LocalVariableDeclare(
                Sql.NameList(arg1),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR))));
            // Appends to the caller's list instead of returning a node, so the caller controls
            // where the declaration falls among the others.
            declarationStatementList.Add(Sql.DeclarationItemWithSemiColon(statDecl));
        }
    }
}
