/*
 * Turns a script task's file listings into testbed input-file rows that describe the JSON files
 * the script reads. Build keeps only listings whose pattern ends in .json and resolves their
 * candidate folders. It builds one sink and one header shared by every row, then asks Files for
 * each candidate's rows. Files emits a general entry for the listing, plus one entry per set-apart
 * loop branch that yields a document or a command. SetApart, Continues and NamePattern find those
 * branches and their regex patterns in Roslyn syntax, and Entry assembles each row's issues and
 * JSON details.
 */
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;

using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

/// <summary>
/// Builds <see cref="TestbedScriptInputFile"/> rows for the JSON files a script task's listings read.
/// </summary>
[Export(typeof(ISsisScriptInputFileBuilder))]
public sealed class SsisScriptInputFileBuilder : ISsisScriptInputFileBuilder
{
    /// <summary>
    /// Compared case-insensitively, so a pattern such as "*.JSON" also qualifies.
    /// </summary>
    private const string JsonExtension = ".json";
    private readonly ISsisScriptInputFolderResolver folders;
    private readonly ISsisBulkCopySinkBuilder sinks;
    private readonly ISsisJsonDocumentReader documents;
    private readonly ISsisScriptCommandReader commands;

    [ImportingConstructor]
    public SsisScriptInputFileBuilder(
            ISsisScriptInputFolderResolver folders,
            ISsisBulkCopySinkBuilder sinks,
            ISsisJsonDocumentReader documents,
            ISsisScriptCommandReader commands)
    {
        this.folders = folders;
        this.sinks = sinks;
        this.documents = documents;
        this.commands = commands;
    }

    public IReadOnlyList<TestbedScriptInputFile> Build(
            DtsxControlFlowExecutable task,
            SsisScriptSource script,
            SsisScriptTrees trees,
            SsisPreConversionAssessmentContext ctx)
    {
        // A script that makes HTTP calls, or never deserializes JSON, yields an empty list and no
        // rows.
        if (script.MakesHttpCalls || !script.DeserializesJson)
        {
            return [];
        }

        // Only listings whose pattern names JSON files become candidates.
        var candidates = folders.Candidates(
            script.Listings.Where(listing =>
                    listing.Pattern.EndsWith(JsonExtension, StringComparison.OrdinalIgnoreCase)),
            task,
            ctx);
        if (candidates.Count == 0)
        {
            return [];
        }

        // Built once with the candidate count; it is passed only to general entries, while
        // set-apart entries get a null sink.
        var sink = sinks.Build(script, candidates.Count, trees);
        // A task whose RefId gives no string gets an empty string here rather than null.
        var file = new SsisScriptInputFileHeader(
            SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey),
            task.RefId.Value.AsString() ?? string.Empty,
            TestbedScriptFileFormat.Json);
        var rows = new List<TestbedScriptInputFile>();
        foreach (var (listing, folder) in candidates)
        {
            rows.AddRange(Files(file, listing, folder, sink, script, trees, ctx));
        }

        return [.. rows];
    }

    /// <summary>
    /// Collects the branches of the loop body that test the loop variable's name for equality and
    /// continue this loop, each with the file name it tests for.
    /// </summary>
    private static List<(string Pattern, StatementSyntax Branch)> SetApart(ForEachStatementSyntax loop)
    {
        // Also covers a null loop through the null-conditional, which is how Files can pass
        // listing.Loop! without a check.
        if (loop?.Statement is not BlockSyntax body)
        {
            return [];
        }

        var variable = loop.Identifier.ValueText;
        var apart = new List<(string, StatementSyntax)>();
        // Only if statements directly in the loop body are scanned, and only those with no else
        // whose branch continues this loop; nested ifs are not seen.
        foreach (var test in body.Statements.OfType<IfStatementSyntax>().Where(
                 test => test.Else == null && Continues(test.Statement, loop)))
        {
            // Example: a condition the reader reports as file name equal to "a.json" adds
            // ("a.json", branch); any other subject or operator is ignored.
            var cleaned = SsisScriptNameConditionReader.Read(test.Condition, variable, null);
            if (cleaned != null && cleaned.Subject == TestbedScriptNameSubject.FileName && cleaned.Operator == TestbedScriptNameOperator.EqualTo)
            {
                apart.Add((cleaned.Value, test.Statement));
            }
        }

        return apart;
    }

    /// <summary>
    /// Whether a continue inside the branch targets this loop; a continue with no recorded loop
    /// targets the nearest loop around the branch.
    /// </summary>
    private static bool Continues(StatementSyntax branch, ForEachStatementSyntax loop)
    {
        // Ancestors starts at the branch's parent, so this finds the nearest enclosing loop of any
        // kind.
        var around = branch.Ancestors().FirstOrDefault(node =>
            node is CommonForEachStatementSyntax or ForStatementSyntax or WhileStatementSyntax or DoStatementSyntax);
        // Loops are compared as syntax node references, so a continue bound to an inner loop does
        // not count.
        return SsisSyntaxIndex.Of(branch).Continues.Any(next => (next.Loop ?? around) == loop);
    }

    /// <summary>
    /// The single regex pattern the branch matches names against, and the local that holds
    /// the result of a Match call.
    /// </summary>
    private static (string? Suffix, string? Regex) NamePattern(StatementSyntax branch)
    {
        var index = SsisSyntaxIndex.Of(branch);
        // Collects the second argument of Regex.Match or Regex.Matches calls (the pattern after
        // the input) and the first argument of new Regex(...) expressions, as distinct string
        // values.
        var names = index.Invocations
            .Where(call => call.Expression is MemberAccessExpressionSyntax { Name: { Identifier.Text: "Match" or "Matches" } } access
                && SsisCSharpSyntax.RightmostName(access.Expression) == "Regex")
            .Select(call => call.ArgumentList.Arguments.Skip(1).FirstOrDefault())
            .Concat(index.Creations
                .Where(each => SsisCSharpSyntax.RightmostName(each.Item1.Type) == "Regex")
                .Select(each => each.Item1.ArgumentList is { } list ? list.Arguments.FirstOrDefault() : null))
            .OfType<ArgumentSyntax>()
            .Select(argument => SsisCSharpSyntax.StringValue(argument))
            .Distinct(StringComparer.Ordinal)
            .ToList();
        // Requires exactly one distinct non-null value: Regex.Match(name, "x") plus new Regex("x")
        // passes, but two different patterns, none at all, or one unreadable value gives (null,
        // null).
        if (names is not [{ } suffix])
        {
            return (null, null);
        }

        // Takes the name of the first local initialized from a .Match(...) call; this goes into
        // the Regex slot, while the pattern goes into Suffix.
        var file = index.Locals
            .Where(local => local.Node is VariableDeclaratorSyntax && local.Value is InvocationExpressionSyntax { Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Match" } })
            .Select(local => local.Name)
            .FirstOrDefault();
        return (suffix, file);
    }

    private IEnumerable<TestbedScriptInputFile> Files(
            SsisScriptInputFileHeader file,
            SsisScriptListing listing,
            string folder,
            TestbedHttpSink sink,
            SsisScriptSource script,
            SsisScriptTrees trees,
            SsisPreConversionAssessmentContext ctx)
    {
        var apart = SetApart(listing.Loop!);
        var roots = new List<SyntaxNode>();
        // With a loop, documents are searched only in the loop body.
        if (listing.Loop is { } walking)
        {
            roots.Add(walking.Statement);
        }
        else
        {
            // With no loop, documents are read from the whole script.
            roots.AddRange(trees.Roots);
        }

        var document = documents.Read(trees, roots, [.. apart.Select(branch => branch.Branch)]);
        if (document != null)
        {
            // The general entry excludes the file names that the set-apart branches handle.
            var others = apart.Count == 0
                ? null
                : apart.Select(branch => branch.Pattern).ToList();
            // The general entry carries the shared sink and no command; ExcludedFileNameSuffixes
            // stays null when no branch was set apart.
            yield return Entry(file, listing, folder, sink, document, null, ctx) with { ExcludedFileNameSuffixes = others };
        }

        foreach (var (pattern, branch) in apart)
        {
            // Each branch is read on its own, with an empty exclusion list.
            var cleaned = documents.Read(trees, [branch], []);
            // Destructured so that suffix holds the regex pattern and regex holds the Match
            // local's name.
            var (suffix, regex) = NamePattern(branch);
            var scope = new SsisScriptValueScope(
                listing.Loop?.Identifier.ValueText,
                null,
                null,
                // No row variable: the header-row flag is not read (the scope has no file-info member).
                HeaderRow: false,
                null,
                regex,
                cleaned?.Variable,
                cleaned?.Members);
            var command = commands.Read(branch, script, scope);
            // A branch yields an entry if either part was found; a null document is allowed, and
            // Entry then records JsonRootUnresolved.
            if (cleaned == null && command == null)
            {
                continue;
            }

            // Set-apart entries have no sink. FileNameSuffix is the equality name, and
            // FileNameRegex is the single pattern or null.
            yield return Entry(file, listing, folder, null, cleaned!, command, ctx) with
            {
                FileNameSuffix = pattern,
                FileNameRegex = suffix
            };
        }
    }

    private TestbedScriptInputFile Entry(
            SsisScriptInputFileHeader file,
            SsisScriptListing listing,
            string folder,
            TestbedHttpSink? sink,
            SsisJsonDocument? document,
            SsisScriptCommandReadResult? command,
            SsisPreConversionAssessmentContext ctx)
    {
        // The returned issue list is extended below, so the root issue comes before the command's
        // issues.
        var (issues, name, package) = folders.LocationIssues(listing, folder, sink, command, ctx);
        if (document?.Root == null)
        {
            issues.Add(TestbedScriptInputFileIssue.JsonRootUnresolved);
        }

        issues.AddRange(command?.Issues ?? []);

        // The header's base row is overridden with the document's root and members and with the
        // command, each null when absent.
        return file.Entry(listing, folder, name, package, sink, issues) with
        {
            JsonRoot = document?.Root,
            JsonMembers = document?.Members,
            Command = command?.Command
        };
    }
}
