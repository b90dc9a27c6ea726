/*
 * Immutable records for a pattern built from an ordered token list, whose case-insensitivity flag
 * defaults to false, and for a diagnostic pairing a reason with an expression.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

public sealed record ArtifactLikePattern(
    IReadOnlyList<ArtifactLikePatternToken> Tokens,
    bool CaseInsensitive = false);

/// <summary>
/// Only Kind is required; Text, Set and Negated default to null when not given.
/// </summary>
public sealed record ArtifactLikePatternToken(
    string Kind,
    string? Text = null,
    string? Set = null,
    bool? Negated = null);

public sealed record ArtifactPredicateDiagnostic(
    string Reason,
    string Expression);
