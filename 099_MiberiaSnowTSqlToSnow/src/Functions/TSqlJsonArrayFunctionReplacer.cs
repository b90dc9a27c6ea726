/*
 * Rewrites a JSON_ARRAY call into a compacted array passed to TO_JSON, followed by a chain of
 * REPLACE calls that adjust escape sequences in the resulting text. IsApplicable decides through
 * TSqlJsonArrayArgumentGate whether this call should be rewritten here. NewNode builds the
 * replacement with the base class's array and call helpers.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using static Miberia.AnsiSql.AST.SqlEmit;

namespace Miberia.Snow.TSqlToSnow.Functions;

[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public sealed class TSqlJsonArrayFunctionReplacer : TSqlJsonArrayFunctionReplacerBase
{
    /// <summary>
    /// CHR(1) holds the place of escaped backslashes while the delete-character escape is
    /// rewritten.
    /// </summary>
    private const int ProtectedBackslashCode = 1;
    private const int DeleteCharacterCode = 127;

    private const string EscapedBackslash = "'\\\\\\\\'";
    private const string EscapedDeleteCharacter = "'\\\\u007f'";
    private const string Slash = "'/'";
    private const string EscapedSlash = "'\\\\/'";

    public override PriorityLevel SCPriority => PriorityLevel.Normal;

    protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
    {
        if (!TSqlJsonArrayArgumentGate.IsConvertible(SourceCall(node, context), context))
        {
            return false;
        }

        // A call that may reach JSON_MODIFY's new-value argument is left unchanged.
        if (TSqlJsonArrayArgumentGate.MayReachJsonModifyNewValue(context))
        {
            return false;
        }

        // A call nested in another convertible call is skipped, so only a call with no convertible
        // enclosing call is rewritten.
        var enclosingCall = TSqlJsonArrayArgumentGate.FindEnclosingCall(context);
        return enclosingCall is null || !TSqlJsonArrayArgumentGate.IsConvertible(enclosingCall, context);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
    {
        var array = BuildArray(node, ctx);
        var json = Call("TO_JSON", array);
        // Escaped backslashes become the placeholder first, so their characters cannot be matched
        // as part of the delete-character escape in the next step; the step after that restores
        // them.
        json = Call("REPLACE", json, Text(EscapedBackslash), Character(ProtectedBackslashCode));
        json = Call("REPLACE", json, Text(EscapedDeleteCharacter), Character(DeleteCharacterCode));
        json = Call("REPLACE", json, Character(ProtectedBackslashCode), Text(EscapedBackslash));
        // Each slash in the JSON text is then escaped.
        return Call("REPLACE", json, Text(Slash), Text(EscapedSlash));
    }

    private static SqlExpr Text(string quotedLiteral) =>
        Sql.LiteralExpr(Sql.Literal(quotedLiteral, LiteralKind.String));

    private static SqlExpr Character(int code) =>
        Call("CHR", Sql.SignedNumericLiteral(code));
}
