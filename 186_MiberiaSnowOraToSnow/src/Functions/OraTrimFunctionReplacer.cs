/*
 * Translates a TRIM that has a specification into TRIM, LTRIM or RTRIM, chosen by its BOTH,
 * LEADING or TRAILING kind. A literal trim character is passed along when one is given. RAW
 * sources are detected through the symbol resolver and converted with TO_VARCHAR before trimming,
 * and the issue decoration goes on the outermost node. Trims without a specification are handled
 * by OraTrimFunctionWithoutSpecReplacer.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using ExceptionHandler = Zenletia.Common.Tools.ExceptionHandler;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replaces OracleTrim function calls.
    /// When the source is a RAW type, TRIM returns a VARCHAR, so the result is wrapped in TO_BINARY.
    /// NULLIF is always applied to preserve Oracle semantics when the trimmed result is an empty string
    /// (Oracle treats '' as NULL).
    /// </summary>
    [Export("Ora->Snow", typeof (IExtensibleAstDelegate))]
    public class OraTrimFunctionReplacer : OraSingleReplaceAstDelegate<SqlTrimFunction, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlTrimFunction node, OraToSnowContext context)
        {
            // This condition is the exact complement of the one in
            // OraTrimFunctionWithoutSpecReplacer, so each TRIM node matches exactly one of the two
            // replacers.
            return node.Operands.Specification.HasValue;
        }

        protected override SqlExpr NewNode(SqlTrimFunction node, OraToSnowContext ctx)
        {
            var sourceExpr = node.Operands.Source;

            bool isRaw = OraTrimNullIfHelper.IsRawType(sourceExpr, ctx.SymbolResolver);

            // RAW sources are fed through TO_VARCHAR before trimming.
            SqlExpr trimSource = isRaw
                ? OraTrimNullIfHelper.WrapWithToVarchar(sourceExpr)
                : sourceExpr;

            // When the trim character is absent or is not a literal (e.g. a column or bind value),
            // these stay false and null and the emitters get those values.
            bool literalCharacter = false;
            SqlLiteralExpr characters = null;
            var spec = node.Operands.Specification.Value;
            if (spec.Character.Value is SqlLiteralExpr spanSpec)
            {
                characters = spanSpec;
                literalCharacter = true;
            }

            SqlExpr result;
            // Example: TRIM(LEADING 'x' FROM col) maps to LTRIM over col with 'x'; BOTH and any
            // unrecognised kind fall back to TRIM.
            switch (spec.Specification.Value)
            {
                case SqlBothTrimSpecification:
                    // TRIM takes its source wrapped in trim operands, while LTRIM and RTRIM take
                    // the expression directly.
                    result = SfEmit.Instance.Trim(
                        SqlEmit.Instance.TrimOperands(trimSource),
                        literalCharacter,
                        characters);
                    break;
                case SqlLeadingTrimSpecification:
                    result = SfEmit.Instance.Ltrim(
                        trimSource,
                        literalCharacter,
                        characters);
                    break;
                case SqlTrailingTrimSpecification:
                    result = SfEmit.Instance.Rtrim(
                        trimSource,
                        literalCharacter,
                        characters);
                    break;
                default:
                    result = SfEmit.Instance.Trim(
                        SqlEmit.Instance.TrimOperands(trimSource),
                        literalCharacter,
                        characters);
                    break;
            }

            // Always apply NULLIF to preserve Oracle semantics.
            var resultWithNullIf = OraTrimNullIfHelper.WrapWithNullIf(result);

            // NULLIF is applied before TO_BINARY, so an empty trimmed string becomes NULL before
            // the conversion back.
            if (isRaw)
            {
                var wrapped = OraTrimNullIfHelper.WrapWithToBinary(resultWithNullIf);
                // The decoration is attached to the outer TO_BINARY node, which is the node
                // returned to the caller.
                base.EwiProcessor.AddEwiDecoration(wrapped, ctx, IssueName.VarcharTypesLengthsDifferentBehavior);
                return wrapped;
            }

            return resultWithNullIf;
        }
    }
}
