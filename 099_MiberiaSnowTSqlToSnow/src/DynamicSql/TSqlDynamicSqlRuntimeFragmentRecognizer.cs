using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;

namespace Miberia.Snow.TSqlToSnow.DynamicSql;

public static class TSqlDynamicSqlRuntimeFragmentRecognizer
{
    // Recognizes a text expression split by a dynamic placeholder at a syntax
    // boundary, e.g. SELECT ... INTO @var FROM @table. An unterminated SELECT,
    // or an unterminated placeholder statement that already continued one, is
    // marked when the next statement of the batch is only a placeholder call.
    public static void RecordSourceFacts(IAst root, IDecorable instance)
    {
        if (root is not TSqlsUnit unit)
        {
            return;
        }

        foreach (var batch in unit.Batches)
        {
            // The pending statement is reset per batch, so a continuation never spans a batch
            // separator.
            TSqlsStat? pendingContinuation = null;
            foreach (var scriptStatement in batch.Statements)
            {
                var consumed = false;
                if (pendingContinuation is not null
                    && scriptStatement is TSqlsStat { Statement: SqlFunctionExpr placeholder }
                    && IsPlaceholderNamed(placeholder))
                {
                    // The previous statement is marked, not the placeholder call.
                    pendingContinuation.SetContinuedByRuntimeFragment(instance);
                    consumed = true;
                }
                // Any statement that is not a placeholder call ends the chain.
                pendingContinuation = null;

                if (scriptStatement is TSqlsStat statement
                    && statement.Termination is { HasValue: false }
                    && (statement.Statement is SqlSelect || consumed))
                {
                    pendingContinuation = statement;
                }
            }
        }
    }

    static bool IsPlaceholderNamed(SqlFunctionExpr call)
    {
        // A call with no name or an empty name is never treated as a placeholder.
        var name = call.GetName()?.GetName(NameFormat.Lexical);
        return !string.IsNullOrEmpty(name)
            && ProcedureConstants.DynamicSqlPlaceholderPattern.IsMatch(name);
    }
}
