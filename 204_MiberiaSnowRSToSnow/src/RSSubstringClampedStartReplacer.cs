/*
 * Handles the SUBSTRING shape with no length operand. TryGetOverload accepts only operands whose
 * Length is null. BuildArguments keeps the value argument and replaces the start with the base
 * class's clamped start.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

/// <summary>
/// Rewrites two-argument RS <c>SUBSTRING(value, start)</c> with a clamped start.
/// Three-argument overloads are handled by
/// <see cref="RSSubstringClampedStartLengthReplacer"/>.
/// </summary>
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class RSSubstringClampedStartReplacer : RSSubstringClampedStartReplacerBase<
    RSSubstringClampedStartReplacer.LengthLessCall>
{
    protected override bool TryGetOverload(SubstringCall operands, out LengthLessCall overload)
    {
        // The record is built in every case, but the return value decides whether this overload
        // applies: a present Length gives false.
        overload = new LengthLessCall(operands.Value, operands.Start);
        return operands.Length is null;
    }

    protected override List<SqlArgumentBase> BuildArguments(LengthLessCall overload, RSToSnowContext ctx) =>
    [
        overload.Value,
        Sql.Argument(BuildClampedStart(overload.Start)),
    ];

    /// <summary>
    /// Carries no length, so no remaining-length argument is emitted.
    /// </summary>
    public readonly record struct LengthLessCall(SqlArgumentBase Value, SqlExpr Start);
}
