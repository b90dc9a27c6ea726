/*
 * Turns an Oracle exception declaration into a Snowflake exception declaration with the same name.
 * The error code comes from exception-init information attached to the innermost declare section.
 * That section is read from the top of CurrentDeclareSection, the stack that is pushed while a
 * declaration list is visited.
 */
using Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSExceptionDeclarationReplacer : OraToSSSingleReplaceAstDelegate<OraPlExceptionDeclaration, ISqlDeclarationItem, OraToSnowContext>
{
    protected override ISqlDeclarationItem NewNode(OraPlExceptionDeclaration node, OraToSnowContext ctx)
    {
        var exceptionInitInformation = OraDecorations.GetExceptionInitInformation(ctx.CurrentDeclareSection.Peek(), ctx.ItemInstance);
        var exceptionName = node.ExceptionName.GetName();
        var exceptionNameWithoutQuotes = NameManipulationUtils.RemoveDoubleQuotesWithCaseSensitivity(exceptionName);

        SfExceptionData? exceptionData = null;
        var unsupportedCode = false;
        // The lookup uses the name without double quotes. If the map or the name is missing,
        // exceptionData stays null, and the declaration is emitted with no code and no issue.
        if (exceptionInitInformation?.TryGetValue(exceptionNameWithoutQuotes, out var code) == true)
        {
            if (SnowflakeExceptionCodeRange.IsSupported(code))
            {
                exceptionData = Sf.ExceptionData((SqlLiteral)code, (SqlLiteral)string.Empty);
            }
            else
            {
                // An out-of-range code is left out of the declaration and flagged below with an
                // inline issue instead.
                unsupportedCode = true;
            }
        }

        var exceptionDeclaration = Sf.ExceptionDeclaration(Sql.SimpleName((SqlIdent)exceptionName), exceptionData);

        if (unsupportedCode)
        {
            this.EwiProcessor.AddEwiDecoration(exceptionDeclaration, ctx, IssueName.OraUnsupportedConversionExceptionCode, CommentPos.Inline, []);
        }

        return exceptionDeclaration;
    }
}
