/*
 * Immutable success flag paired with an optional message, both exposed as read-only properties
 * over constructor parameters.
 */
#nullable enable
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Databases.Snowflake.Models;

public readonly struct SpcsOperationResult(bool ok, string? message)
{
    [MemberNotNullWhen(true, nameof(Message))]
    public bool Ok => ok;
    public string? Message => message;
}
