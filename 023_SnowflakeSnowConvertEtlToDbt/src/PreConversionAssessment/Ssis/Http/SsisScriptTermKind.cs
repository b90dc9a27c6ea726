/*
 * Literal is the zero value, so an unset term kind reads Literal.
 */
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

public enum SsisScriptTermKind { Literal, Variable, Timestamp, Unresolved }
