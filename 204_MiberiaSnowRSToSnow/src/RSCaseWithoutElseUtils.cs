/*
 * Builds a declaration, ending in a semicolon, for an exception named case_not_found with code
 * -20002 and the message "Case not found.".
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.RSToSnow;

public class RSCaseWithoutElseUtils
{
    private const int ExceptionCode = -20002;
    private const string ExceptionName = "case_not_found";
    private const string ExceptionMessage = "Case not found.";
    /// <summary>
    /// A new declaration node is built on each call, so each caller gets its own item to place in a
    /// declaration section.
    /// </summary>
    protected internal static SqlDeclarationItemWithSemiColon EmitExceptionDeclareItem() =>
        Sql.DeclarationItemWithSemiColon(
            Sf.ExceptionDeclaration(
                Sql.SimpleName(Sql.Ident(ExceptionName)),
                Sf.ExceptionData(ExceptionCode, Sql.Literal(ExceptionMessage))));

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
}
