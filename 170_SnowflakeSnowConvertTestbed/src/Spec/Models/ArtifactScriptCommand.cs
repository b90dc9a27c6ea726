/*
 * Immutable records model a script command as a tree: a command holds parameters, and each
 * parameter may point to one source describing its value.
 */
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// All members default to null, so any field left out stays null rather than empty or zero.
/// </summary>
public sealed record ArtifactScriptCommand(
    string Kind = null,
    string Text = null,
    string Target = null,
    string Table = null,
    string Database = null,
    IReadOnlyList<ArtifactCommandParameter> Parameters = null);

public sealed record ArtifactCommandParameter(
    string Parameter = null,
    int? Position = null,
    string Column = null,
    ArtifactParameterSource Source = null);

public sealed record ArtifactParameterSource(
    string Kind = null,
    string Path = null,
    string ClrType = null,
    int? Group = null,
    string Column = null,
    int? Index = null,
    string Value = null,
    string Expression = null);
