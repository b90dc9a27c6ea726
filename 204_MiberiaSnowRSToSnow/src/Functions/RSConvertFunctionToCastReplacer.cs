using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Runtime.InteropServices;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.RS.SymbolTable;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow.Functions;

/// <summary>
/// Replaces a qualifying Redshift <c>CONVERT</c> function call whose type token
/// resolves to a type alias with a Snowflake cast <c>CAST(value AS target)</c>.
/// A digit-only literal cast to a timestamp, and a cast to TIMESTAMP_NTZ, are
/// flagged with an issue.
///
/// <para>
/// Declined — the call is kept and marked as unsupported:
/// <list type="bullet">
///   <item>a call without a readable type token or value;</item>
///   <item>a type token that does not resolve to a type alias;</item>
///   <item>a width list longer than two entries (<c>W,S</c> is the largest form).</item>
/// </list>
/// </para>
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSConvertFunctionToCastReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, RSToSnowContext>
{
    private const int PrecisionIndex = 0;
    private const int ScaleIndex = 1;

    private readonly ISqlDataTypeMapper dataTypeMapper;

    [ImportingConstructor]
    public RSConvertFunctionToCastReplacer([Import("RS->Snow")] ISqlDataTypeMapper dataTypeMapper)
    {
        this.dataTypeMapper = dataTypeMapper;
    }

    /// <inheritdoc />
    protected override object SelectionKey => "CONVERT";

    /// <inheritdoc />
    protected override bool IsApplicable(SqlFunctionExpr node, RSToSnowContext context)
    {
        return TryReadPremise(node, out _, out _);
    }

    /// <summary>
    /// Reads the premise from the original call captured as
    /// <c>ReplaceState.OriginalNode</c>; when there is none, falls back to the
    /// supplied node.
    /// </summary>
    protected override SqlExpr NewNode(SqlFunctionExpr node, RSToSnowContext ctx)
    {
        // The original call is read because earlier rewrites may have changed the supplied node's
        // type token.
        SqlFunctionExpr original = ctx.OriginalNode as SqlFunctionExpr ?? node;

        SqlExpr sourceValue = RSConvertCall.ReadValue(original);
        // The value comes from the current node so that rewrites already made inside it are kept.
        SqlExpr castValue = RSConvertCall.ReadValue(node);
        if (!TryReadPremise(original, out RSConvertTypeToken token, out SqlTypeAlias alias) || castValue == null)
        {
            EwiProcessor.AddEwiDecoration(node, ctx,
                IssueName.Convert_UnsupportedValuesCall, CommentPos.Left, node.GetNodeName());
            return node;
        }

        if (alias == SqlTypeAlias.Char || alias == SqlTypeAlias.Varchar)
        {
            // With a width such as VARCHAR(10) the value becomes LEFT(value, 10), which truncates
            // it to that width before the cast.
            if (token.Widths.Count > 0)
            {
                // Truncate the value to the declared width before the cast.
                castValue = Sql.FunctionExpr(
                    Sql.SingleNameExpr((SqlIdent)"LEFT"),
                    Sql.ArgumentList(new List<SqlArgumentBase>
                    {
                        Sql.Argument(castValue),
                        Sql.Argument(Sql.LiteralExpr(token.Widths[PrecisionIndex]))
                    }));
            }
        }

        // The type token was seen as an unresolved object name; once resolved it is removed from
        // the missing-object lists on this node and its parents.
        DropTypeTokenFromMissingObjects(original, ctx);

        // Snowflake: CAST(value AS target).
        SqlDataType sourceType = BuildSourceType(alias, token.Widths);
        SqlDataType resultType = sourceType;
        // The type is mapped only when the mapper asks for it; otherwise the source type is used
        // as it stands.
        if (dataTypeMapper.ShouldBeTransformed(sourceType))
        {
            resultType = dataTypeMapper.Transform(sourceType, ctx);
        }

        SqlCastSpecification cast = Sql.CastSpecification(
            Sql.CastOperand(castValue),
            Sql.CastTargetType(resultType));

        // A digit-only literal cast to a timestamp is flagged.
        if (IsDigitStringTimestamp(alias, sourceValue))
        {
            EwiProcessor.AddEwiDecoration(cast, ctx,
                IssueName.DigitTimestampCast3596, CommentPos.Left);
        }

        if (alias == SqlTypeAlias.Timestamp)
        {
            EwiProcessor.AddEwiDecoration(cast, ctx,
                IssueName.PreserveRedshiftTimestampFormrat3597, CommentPos.Left);
        }

        return cast;
    }

    private static void DropTypeTokenFromMissingObjects(SqlFunctionExpr source, RSToSnowContext ctx)
    {
        if (!RSConvertCall.TryReadTypeToken(source, out RSConvertTypeToken token))
        {
            return;
        }

        void dropResolvedToken(ICompound compound)
        {
            HashSet<string> missingObjects = Decorations.GetMissingObjects(compound, ctx.ItemInstance);
            // The comparison ignores quotes and case, so "Varchar" and "VARCHAR" both match the
            // token.
            missingObjects?.RemoveWhere(name => name.Trim('"').Equals(
                token.Spelling,
                System.StringComparison.OrdinalIgnoreCase));
        }

        dropResolvedToken(source);
        foreach (ICompound parent in ctx.GetParents())
        {
            dropResolvedToken(parent);
        }
    }

    private static SqlDataType BuildSourceType(
        SqlTypeAlias alias, System.Collections.Generic.IReadOnlyList<int> widths)
    {
        SqlDataTypeSize size = null;
        // One width gives (P); two widths give (P,S); none leaves the type unsized.
        if (widths.Count > 0)
        {
            SqlDataTypeSizeArgument scaleArgument = null;
            if (widths.Count > 1)
            {
                scaleArgument = Sql.LiteralPrecision(widths[ScaleIndex]);
            }

            size = Sql.DataTypeSize(
                Sql.LiteralPrecision(widths[PrecisionIndex]),
                widths.Count > 1,
                scaleArgument);
        }

        return Sql.SimpleDataType(Sql.TypeAliasKeyword(alias), size);
    }

    private static bool IsDigitStringTimestamp(SqlTypeAlias alias, SqlExpr operand)
    {
        // Only literal operands are well-defined at translation time.
        if (alias != SqlTypeAlias.Timestamp ||
            operand is not SqlLiteralExpr { Literal.Kind: LiteralKind.Real or LiteralKind.Integer } literal)
        {
            return false;
        }

        // Both float and integer literals are checked, but only text made entirely of digits
        // qualifies, so "1.5" does not.
        string text = literal.GetLiteral(LiteralFormat.Raw);
        return text.Length > 0 && text.All(char.IsAsciiDigit);
    }

    private static bool TryReadPremise(
        SqlFunctionExpr node,
        [NotNullWhen(true)] out RSConvertTypeToken token,
        out SqlTypeAlias alias)
    {
        token = null;
        alias = default;
        // This fails when there is no type token or value, when the spelling does not resolve to
        // an alias, or when there are more than two widths; on failure both outputs are reset.
        if (!RSConvertCall.TryReadTypeToken(node, out token) ||
            RSConvertCall.ReadValue(node) == null ||
            !RSConvertTypeSpellings.TryResolveAlias(token.Spelling, out alias) ||
            token.Widths.Count > 2)
        {
            token = null;
            alias = default;
            return false;
        }
        return true;
    }

}
