using System.CodeDom.Compiler;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>Names the routine-request variant of one BTEQ export.</summary>
public static class BteqExportRoutineRequestClassifier
{
    private const string ExecRequestVariant = "EXEC REQUEST";
    private const string CallRequestVariant = "CALL REQUEST";

/// <summary>
/// The request variant of the first statement in the export's window that executes or calls a routine, or <see langword="null"/> when none does.
/// </summary>
public static string? Classify(IReadOnlyList<TdsStatementSColon> statementWrappers, int exportIndex)
    {
        // Only the first routine statement in the window counts. EXEC and CALL are checked in
        // window order, so whichever comes first decides the variant.
        foreach (var wrapper in BteqExportWindowWalker.Statements(statementWrappers, exportIndex))
        {
            switch (wrapper.Statement)
            {
                case SqlExecute:    return ExecRequestVariant;
                case SqlCall:       return CallRequestVariant;
            }
        }

        // A window with no EXEC or CALL statement, including an empty one, has no routine-request
        // variant.
        return null;
    }
}
