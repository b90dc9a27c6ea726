using Snowflake.SnowConvert.Testbed.Contracts;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment;

/// <summary>
/// A column an embedded database read-step selects as data.
/// <c>ComparedLiteral</c> is the literal the column is compared with, when there is one.
/// </summary>
public sealed record EtlEmbeddedReadColumn(string Column, string OutputName, string ComparedLiteral);
