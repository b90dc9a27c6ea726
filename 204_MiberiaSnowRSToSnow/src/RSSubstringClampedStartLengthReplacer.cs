/*
 * Handles the SUBSTRING shape that has a length operand. TryGetOverload accepts the parsed
 * operands only when Length is present, and packs them into LengthCall. BuildArguments first
 * registers the start and length expressions with the base class's repeated-cursor bookkeeping. It
 * then emits the value, a clamped start and a remaining length.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Rewrites three-argument RS <c>SUBSTRING(value, start, length)</c> with a clamped start
/// and the remaining length. The two-argument overload is handled by
/// <see cref="RSSubstringClampedStartReplacer"/>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSubstringClampedStartLengthReplacer : RSSubstringClampedStartReplacerBase<
    RSSubstringClampedStartLengthReplacer.LengthCall>
{
    /// <summary>
    /// Count passed to RegisterRepeatedCursorBindings: the start expression is given to both
    /// BuildClampedStart and BuildRemainingLength.
    /// </summary>
    private const int RepeatedStartCount = 2;

    protected override bool TryGetOverload(SubstringCall operands, out LengthCall overload)
    {
        // The out value is set to default on the rejection path so it is assigned before returning
        // false.
        overload = default;
        if (operands.Length is not { } length)
        {
            return false;
        }

        overload = new LengthCall(operands.Value, operands.Start, length);
        return true;
    }

    protected override List<SqlArgumentBase> BuildArguments(LengthCall overload, RSToSnowContext ctx)
    {
        // Registration happens before the two builders consume Start and Length.
        RegisterRepeatedCursorBindings(overload.Start, overload.Length, RepeatedStartCount, ctx);
        return
        [
            overload.Value,
            Sql.Argument(BuildClampedStart(overload.Start)),
            Sql.Argument(BuildRemainingLength(overload.Start, overload.Length)),
        ];
    }

    /// <summary>
    /// Carries the value argument unchanged, plus the raw start and length expressions taken from
    /// the parsed call.
    /// </summary>
    public readonly record struct LengthCall(
        SqlArgumentBase Value,
        SqlExpr Start,
        SqlExpr Length);
}
