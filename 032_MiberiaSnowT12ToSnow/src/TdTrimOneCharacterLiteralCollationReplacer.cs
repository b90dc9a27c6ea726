/*
 * Rewrites a TRIM on a collated column whose trimming character is a single non-blank literal into
 * an LTRIM, RTRIM or TRIM built by the injected helper, with the name picked from the trim
 * specification. When the session conversion service asks for COLLATE to express case handling,
 * the result is wrapped in COLLATE(..., 'en-ci'). The replacer runs at low priority and declines
 * nodes for which the collation warning is kept.
 */
namespace Miberia.Snow.T12ToSnow;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdTrimOneCharacterLiteralCollationReplacer : TdSingleReplaceAstDelegate<SqlTrimFunction, SqlFunctionExpr, T12ToSnowReplacerContext>
{
    private const string EnglishAndCaseInsensitiveCollation = "en-ci";

    private readonly ITrimWithCollationGenerationHelper trimWithCollationGenerationHelper;
    /// <summary>
    /// Its UseCollateForCaseSpecification flag decides whether NewNode wraps the result in COLLATE.
    /// </summary>
    private readonly TdSessionModeConversionService sessionModeConversionService;

    /// <summary>
    /// Low priority funciton replacer.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    [ImportingConstructor]
    public TdTrimOneCharacterLiteralCollationReplacer(ITrimWithCollationGenerationHelper trimWithCollationGenerationHelper,
        TdSessionModeConversionService sessionModeConversionService)
    {
        this.trimWithCollationGenerationHelper = trimWithCollationGenerationHelper;
        this.sessionModeConversionService = sessionModeConversionService;
    }

    protected override bool IsApplicable(SqlTrimFunction node, T12ToSnowReplacerContext context)
    {
        if (node.Operands.Specification.HasValue
            && node.Operands.Specification.Value.Character.HasValue
            && node.Operands.Specification.Value.Specification.HasValue)
        {
            SqlExpr trimmingCharacter = node.Operands.Specification.Value.Character.Value;
            if (trimmingCharacter is not SqlLiteralExpr)
            {
                return false;
            }

            // Each check below rejects the node in turn: a blank or whitespace character, a
            // literal longer than one character, and a node that keeps the collation warning. Only
            // after these is the source tested for a collate column.
            if (trimWithCollationGenerationHelper.CharactersArgumentIsEmptyOrWhiteSpace(trimmingCharacter))
            {
                return false;
            }

            if (!TdTrimWithCollationReplacer.IsOneCharacterLiteral(trimmingCharacter))
            {
                return false;
            }

            if (TdTrimWithCollationReplacer.KeepsCollationWarning(node, context))
            {
                return false;
            }

            return CollationUtils.IsCollateColumn(node.Operands.Source, context);

        }

        return false;
    }

    protected override SqlFunctionExpr NewNode(SqlTrimFunction node, T12ToSnowReplacerContext ctx)
    {
        SqlExpr trimmingCharacter = node.Operands.Specification.Value.Character.Value;
        string trimFunctionName = GetTrimFunctionName(node.Operands.Specification.Value.Specification.Value);
        SqlFunctionExpr trimmed = trimWithCollationGenerationHelper.CreateTrimWithCollate(node.Operands.Source, trimmingCharacter, trimFunctionName);

        // Without the session setting, the helper's output is returned unwrapped.
        if (!sessionModeConversionService.UseCollateForCaseSpecification)
        {
            return trimmed;
        }

        return RestoreColumnCollation(trimmed);
    }

    private static SqlFunctionExpr RestoreColumnCollation(SqlFunctionExpr trimmed)
    {

        // The helper's call stays intact as the first argument, and the 'en-ci' literal is the
        // second.
        List<SqlArgumentBase> args = [
            Sql.Argument(trimmed), 
            Sql.Argument(Sql.LiteralExpr(EnglishAndCaseInsensitiveCollation))
        ];

        return Sql.FunctionExpr(Sql.SingleNameExpr("COLLATE"), Sql.ArgumentList(args));
    }

    /// <summary>
    /// Leading maps to LTRIM and trailing maps to RTRIM; any other specification falls back to
    /// TRIM.
    /// </summary>
    private static string GetTrimFunctionName(SqlTrimSpecification trimSpecification) => trimSpecification switch
    {
        SqlLeadingTrimSpecification _ => "LTRIM", SqlTrailingTrimSpecification _ => "RTRIM", _ => "TRIM"
    };
}
