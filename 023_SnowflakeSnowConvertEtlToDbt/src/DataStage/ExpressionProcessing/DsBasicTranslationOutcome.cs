/*
 * Represents the result of translating an expression as either a success holding the translated
 * SQL expression or an unsupported case holding a reason. Callers build both through the static
 * factories and tell them apart by type.
 */
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

public abstract record DsBasicTranslationOutcome
{
    public static DsBasicTranslationOutcome Success(SqlExpr expression) =>
        new DsBasicTranslationSuccess(expression);

    public static DsBasicTranslationOutcome Unsupported(string reason) =>
        new DsBasicTranslationUnsupported(reason);
}

public sealed record DsBasicTranslationSuccess(SqlExpr Expression) : DsBasicTranslationOutcome;

public sealed record DsBasicTranslationUnsupported(string Reason) : DsBasicTranslationOutcome;
