/*
 * Builds one DECLARE statement from the procedure declarations collected in the context, after
 * flagging uninitialized cursors, and then empties that collection.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.TSqlToSnow;
using Sql = AnsiSql.AST.SqlEmit;

using SqlStatement = AnsiSql.AST.ISqlStatement;

/// <inheritdoc cref="ITSqlDeclareStatementProvider" />
[Export(typeof(ITSqlDeclareStatementProvider))]
public class TSqlDeclareStatementProvider : ITSqlDeclareStatementProvider
{
    private static SqlEmit Sql => SqlEmit.Instance;


    /// <inheritdoc />
    public SqlDeclareStatement GetSnowScriptDeclareStatement(TSqlToSnowContext context,
        List<SqlStatement> emittedStatements = null)
    {
        // Cursor marking runs before the empty check, so it happens even when no DECLARE is
        // produced.
        TSqlToSSCursorUtils.MarkUninitializedCursorsAsError(context, context.SnowScriptProcedureDeclarations,
            emittedStatements);

        // A null or empty declaration list returns null instead of an empty DECLARE.
        if (context.SnowScriptProcedureDeclarations is not { Count: > 0 } declarations)
        {
            return null;
        }

        var snowScriptDeclareStatement = Sql.DeclareStatement(true, Sql.DeclarationItemList(context.SnowScriptProcedureDeclarations));
        context.SnowScriptProcedureDeclarations?.Clear();
        return snowScriptDeclareStatement;
    }
}
