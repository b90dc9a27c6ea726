/*
 * Bundles a folder given as a list of terms, a pattern string, an expression string, a Roslyn
 * foreach statement node and a list of excluded subfolder names into one immutable record.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Testbed.Contracts;

#pragma warning disable CA1416

namespace
Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Each property is init-only and set by the positional constructor, so a changed copy is made with
/// a with expression rather than by assignment.
/// </summary>
public sealed record SsisScriptListing(
    IReadOnlyList<SsisScriptTerm> Folder,
    string Pattern,
    string Expression,
    ForEachStatementSyntax Loop,
    IReadOnlyList<string> ExcludedSubfolders);
