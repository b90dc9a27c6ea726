namespace Snowflake.SnowConvert.Testbed.Contracts;

/// <summary>
/// One arm of a <c>CASE</c> expression: the <see cref="When"/> test and the
/// <see cref="Then"/> result when that test holds.
/// <para>
/// Lets the simple and searched <c>CASE</c> shapes share one visitor entry
/// (<see cref="IValueExpressionVisitor.Case"/>): a simple <c>CASE</c>'s
/// <see cref="When"/> is the value compared against the subject, a searched
/// <c>CASE</c>'s is the raw condition.
/// </para>
/// </summary>
public sealed record CaseBranch(IValueExpressionShape When, IValueExpressionShape Then);
