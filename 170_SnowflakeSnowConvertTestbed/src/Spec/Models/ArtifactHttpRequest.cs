using System;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One per-package HTTP request artifact captured by <c>SmartCopier</c> (<c>--extract-http</c>):
/// the concrete URL and method plus optional authoring-time response capture.
/// Flattened from the per-request JSON the extractor writes once per
/// request whose URL resolved statically. <see cref="UrlTemplate"/> and
/// <see cref="BaseUrl"/> hold the URL as recovered from <see cref="UrlExpression"/>
/// (see <seealso cref="ArtifactHttpRequestQuery.FromJson"/>).
/// <see cref="Parameters"/> carries each cataloged variable's declared input range
/// (<seealso cref="ArtifactHttpParameter"/>) so validators can supply representative
/// inputs server-side. Optional response fields identify the captured
/// response body and its encoding.
/// </summary>
public sealed record ArtifactHttpRequest(
    string? PackagePath = null,
    string? Task = null,
    string? Method = null,
    string? UrlExpression = null,
    string? UrlTemplate = null,
    string? BaseUrlVariable = null,
    string? BaseUrlParameter = null,
    string? BaseUrl = null,
    IReadOnlyList<ArtifactHttpParameter>? Parameters = null,
    ArtifactHttpAuth? Auth = null,
    string? ResponseFile = null,
    string? ResponseFileEncoding = null,
    string? CombinedInto = null,
    string? CombinedEncoding = null,
    IReadOnlyList<string>? Issues = null,
    ArtifactHttpSink? Sink = null);

/// <summary>
/// A statically recognized HTTP sink recorded beside a capture-attached request: where
/// the call's response lands, so a consumer can materialize it without re-deriving the
/// sink convention. <see cref="Table"/> is the resolved table name and
/// <see cref="TableExpression"/> the raw (possibly variable-bearing) expression it was
/// resolved from; <see cref="Database"/> is the database-qualified name when the source
/// qualifies it. <see cref="Fields"/> is the ordered sink column list.
/// </summary>
public sealed record ArtifactHttpSink(
    string? Table = null,
    string? TableExpression = null,
    string? Database = null,
    IReadOnlyList<ArtifactHttpSinkField>? Fields = null,
    IReadOnlyList<string>? Issues = null,
    string? ClrClass = null,
    IReadOnlyList<string>? ClrIssues = null);

/// <summary>
/// One sink column from the artifact extractor's body-mapping evidence: the JSON
/// <see cref="Field"/> is sanitized into <see cref="Column"/>. Extraction may also carry
/// a <see cref="ClrType"/> and a <see cref="ClrIssue"/> describing how that type was derived.
/// </summary>
public sealed record ArtifactHttpSinkField(string? Field = null, string? Column = null, string? ClrType = null, string? ClrIssue = null);

/// <summary>
/// One cataloged variable an extracted URL depends on, as carried by
/// <see cref="ArtifactHttpRequest.Parameters"/>. <see cref="Variable"/> is the bare
/// variable name cited by the URL expression and resolved from the <c>--var-catalog</c>;
/// <see cref="Range"/> is its declared finite input range. Flattened from one element of
/// the <c>parameters</c> array emitted by the artifact extractor
/// (<seealso cref="ArtifactHttpRequestQuery.FromJson"/>).
/// </summary>
public sealed record ArtifactHttpParameter(string? Variable = null, ArtifactHttpParameterRange? Range = null, IReadOnlyList<string>? Issues = null);
