using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities;

// Reads an `IF OBJECT_ID(...) ...` guard whose single statement is a CREATE
// TABLE, for example:
//
//   if OBJECT_ID(N'[db].[TABLE1]') is not null
//   begin
//     create table dbo.TABLE1 (COL1 INT) ;
//   end;
internal static class TSqlIfStatementWithCreateTableGuard
{
    // The create may sit directly in the If or inside a compound block; any
    // other statement beside it makes the guard skip.
    public static SqlCreateTable? ExtractInnerCreateTable(SqlBaseIf node)
    {
        // An If with several statements, or none, is not a guard.
        if (node.Statements.Count != 1)
        {
            return null;
        }

        if (node.Statements[0] is TSqlStat { Stat: SqlCreateTable directCreate })
        {
            return directCreate;
        }

        // The compound block must itself hold exactly one statement.
        if (node.Statements[0] is TSqlStat { Stat: SqlCompoundStat { Statements.Count: 1 } compound }
            && compound.Statements[0] is TSqlStat { Stat: SqlCreateTable insideCompound })
        {
            return insideCompound;
        }

        return null;
    }

    // The condition's OBJECT_ID argument literal, or empty when the If has an
    // error, an alternative arm, or an unrecognized condition.
    public static string GetObjectIdArgumentLiteral(SqlBaseIf node, string temporaryDatabase)
    {
        if (node.IsError || TSqlObjectIdStatementHelper.HasAlternativeArm(node))
        {
            return string.Empty;
        }

        // A predicate read with an error counts as unrecognized, the same as one that fails to
        // read.
        if (!TSqlObjectIdExistencePredicate.TryRead(node.ConditionalExpression, temporaryDatabase,
            out var functionExpr, out bool hasError) || hasError)
        {
            return string.Empty;
        }

        return TSqlObjectIdStatementHelper.TryGetObjectNameLiteralArgument(functionExpr);
    }
}
