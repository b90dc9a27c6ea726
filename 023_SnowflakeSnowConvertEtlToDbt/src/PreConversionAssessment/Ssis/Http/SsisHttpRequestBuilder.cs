using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment.Testbed.Models;
using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

/// <summary>
/// Reconstructs the web service calls a Script Task makes, as the requests a test run replays.
/// </summary>
/// <remarks>
/// The script names its URLs by assigning variables, so a request is rebuilt from the terms of each
/// assignment, with the counter of every enclosing <c>For Loop</c> left as a placeholder. The file the
/// response is saved under is found in the writes the script makes.
/// Attached to the Script Task that carries the calls, and only when its
/// <see cref="SsisScriptSource.MakesHttpCalls">call-site analysis</see> finds any.
/// </remarks>
[Export(typeof(ISsisHttpRequestBuilder))]
public sealed class SsisHttpRequestBuilder : ISsisHttpRequestBuilder
{
    /// <summary>
    /// The method every rebuilt request is given.
    /// </summary>
    public const string DefaultMethod = "GET";
    
    private const string TokenMethod = "POST";
    private const string TokenNameFragment = "token";
    private const char PathSeparator = '\\';

    private static readonly string[] UrlSchemes = ["http://", "https://"];

    private static readonly Regex LoopInit = new(
        @"^\s*@\[?(?:\w+::)?(?<variable>\w+)\]?\s*=\s*(?<bound>.+?)\s*$",
        RegexOptions.CultureInvariant);
    private static readonly Regex LoopEval = new(
        @"^\s*@\[?(?:\w+::)?(?<variable>\w+)\]?\s*(?<operator><=|<)\s*(?<bound>.+?)\s*$",
        RegexOptions.CultureInvariant);
    private static readonly Regex LoopAssign = new(
        @"^\s*@\[?(?:\w+::)?(?<variable>\w+)\]?\s*=\s*@\[?(?:\w+::)?\k<variable>\]?\s*\+\s*(?<step>\d+)\s*$",
        RegexOptions.CultureInvariant);
    private static readonly Regex BoundVariable = new(
        @"^@\[?(?:\w+::)?(?<variable>\w+)\]?$",
        RegexOptions.CultureInvariant);
    private static readonly Regex Placeholders = new(@"\{[^}]+\}", RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The result of reading a URL expression into the text it produces and the loop variables it mentions.
    /// </summary>
    /// <remarks>
    /// The text is <c>null</c> when the expression cannot be rebuilt honestly: a term outside the known
    /// grammar, or a variable that neither a loop nor a resolved package variable accounts for.
    /// </remarks>
    private sealed record Evaluated(string? Text, IReadOnlyList<string> LoopVariables);

    /// <summary>
    /// One enclosing <c>For Loop</c>'s counter: where it starts, where it stops, and how far it climbs.
    /// </summary>
    private sealed record Loop(string Variable, string Low, string? High, bool ExclusiveHigh, int? Step);

    private readonly ISsisPathExpressionEvaluator expressions;
    private readonly ISsisLoopBoundStatement boundStatements;
    private readonly ISsisScriptTreeSource scripts;
    private readonly ISsisScriptReader reader;
    private readonly ConditionalWeakTable<DtsxControlFlowExecutable, SsisScriptSource> readScripts = new();

    [ImportingConstructor]
    public SsisHttpRequestBuilder(
        ISsisPathExpressionEvaluator expressions,
        ISsisLoopBoundStatement boundStatements,
        ISsisScriptTreeSource scripts,
        ISsisScriptReader reader)
    {
        this.expressions = expressions;
        this.boundStatements = boundStatements;
        this.scripts = scripts;
        this.reader = reader;
    }

    /// <summary>Rebuilds every request the task's script makes.</summary>
    /// <remarks>
    /// One request per distinct URL the script assigns, because the package can offer a service under
    /// several addresses (a sandbox endpoint and a production one) and collapsing them would change which
    /// system a test run reaches. Token URLs are left out and read into the authentication instead. A
    /// package that assigns no URL at all still describes its call, so the method and the authentication
    /// stay recoverable.
    /// </remarks>
    /// <param name="task">The Script Task the script rides on, whose loops and reads the bounds are measured against.</param>
    /// <param name="script">The analysed script tree.</param>
    /// <param name="ctx">The context carrying the parsed package.</param>
    public IReadOnlyList<TestbedHttpRequest> Build(
        DtsxControlFlowExecutable task,
        SsisScriptSource script,
        SsisPreConversionAssessmentContext ctx)
    {
        if (!script.MakesHttpCalls)
        {
            return [];
        }

        var loops = EnclosingLoops(task, ctx);
        var enumerated = EnumeratedVariables(task, ctx);
        var candidates = script.Assignments
            .Select(assignment => (Name: assignment.Key, Value: assignment.Value,
                Url: Template(assignment.Value.Terms, loops, enumerated, ctx)))
            .Where(candidate => candidate.Url.Text is { } text
                && UrlSchemes.Any(scheme => text.StartsWith(scheme, StringComparison.OrdinalIgnoreCase)))
            .ToList();

        var tokenCandidates = new List<(string Name, SsisScriptValue Value, Evaluated Url)>();
        // Without a grant type no assignment is treated as a token URL, even one whose name
        // contains the token fragment.
        if (script.GrantType is not null)
        {
            tokenCandidates = candidates.Where(candidate => IsTokenUrl(candidate.Name, candidate.Value)).ToList();
        }

        var auth = Auth(script, tokenCandidates.Select(candidate => candidate.Value).FirstOrDefault(), ctx);
        // Token URLs are removed before grouping, so a token address never becomes a request even
        // when its text matches another URL.
        var distinct = candidates
            .Except(tokenCandidates)
            .GroupBy(candidate => candidate.Url.Text!, StringComparer.Ordinal)
            .Select(group => group.OrderBy(candidate => candidate.Name, StringComparer.Ordinal).First())
            .ToList();
        // A URL that another kept URL extends is dropped, so only the longest reading of a prefix
        // built with + survives; with equal texts already grouped, Extends needs the strictly
        // longer one and never drops both.
        var kept = distinct
            .Where(candidate => !distinct.Any(other => Extends(other.Url.Text, candidate.Url.Text)))
            .ToList();

        var packagePath = SsisFlatFileIdentity.PackageScopePath(ctx.PackageKey);
        var taskRefId = task.RefId.Value.AsString() ?? string.Empty;
        var response = ResponseFile(script, loops, enumerated, ctx);
        var combine = response.File is null ? null : CombinedInto(response.File, task, ctx);
        // When no URL survives, a single request is still returned, flagged as not found, so the
        // authentication and response file are not lost.
        if (kept.Count == 0)
        {
            return
            [
                new TestbedHttpRequest(packagePath, taskRefId, DefaultMethod, null, null, null, null, null, null,
                    auth, response.File, response.Encoding, combine?.Path, combine?.Encoding,
                    [TestbedHttpIssue.UrlUnresolved])
            ];
        }

        return kept.Select(request => Request(packagePath, taskRefId, request.Value, request.Url, loops, auth,
                response, combine, ctx))
            .ToList();
    }

    /// <summary>
    /// The request one assignment rebuilds to, with whatever could not be followed recorded against it.
    /// </summary>
    private TestbedHttpRequest Request(
        string packagePath,
        string taskRefId,
        SsisScriptValue value,
        Evaluated url,
        IReadOnlyList<Loop> loops,
        TestbedHttpAuth? auth,
        (string? File, TestbedHttpEncoding? Encoding) response,
        (string Path, TestbedHttpEncoding Encoding)? combine,
        SsisPreConversionAssessmentContext ctx)
    {
        var issues = new List<TestbedHttpIssue>();
        string? urlVariable = null;
        var first = value.Terms.FirstOrDefault();
        if (first?.Kind == SsisScriptTermKind.Variable)
        {
            urlVariable = first.Text;
        }

        string? staticValue = null;
        string? runTimeValue = null;
        if (urlVariable is null)
        {
            issues.Add(TestbedHttpIssue.UrlUnresolved);
        }
        else
        {
            staticValue = expressions.OverriddenParameter(urlVariable, ctx);
            runTimeValue = expressions.RunTimeValue(urlVariable, ctx);
        }

        var responseLoops = Enumerable.Empty<string>();
        if (response.File is null)
        {
            issues.Add(TestbedHttpIssue.ResponseFileUnresolved);
        }
        else
        {
            // Loop placeholders that appear only in the file name still become parameters, so each
            // iteration's file can be named.
            responseLoops = LoopVariablesIn(response.File, loops);
        }

        var parameters = url.LoopVariables
            .Concat(responseLoops)
            .Distinct(StringComparer.OrdinalIgnoreCase)
            .Select(variable => Parameter(variable, loops, ctx))
            .ToList();

        return new TestbedHttpRequest(packagePath, taskRefId, DefaultMethod, value.Expression, url.Text, urlVariable,
            staticValue, runTimeValue, NullWhenEmpty(parameters), auth, response.File, response.Encoding,
            combine?.Path, combine?.Encoding, NullWhenEmpty(issues));
    }

    /// <summary>The list, or <c>null</c> when it is empty: an absent collection says nothing, an empty one reads as one.</summary>
    private static List<T>? NullWhenEmpty<T>(List<T> items)
    {
        return items.Count == 0 ? null : items;
    }

    /// <summary>
    /// True when the assignment reads as the token URL, and so names the credential the script is signed in
    /// with rather than a resource it reads. By the variable's name, or by a reference to one in an expression
    /// that never says it out loud.
    /// </summary>
    private static bool IsTokenUrl(string name, SsisScriptValue value)
    {
        // The match ignores case, so names such as AccessToken or TOKEN_URL qualify.
        return name.Contains(TokenNameFragment, StringComparison.OrdinalIgnoreCase)
            || value.Terms.Any(term => term.Kind == SsisScriptTermKind.Variable
                && term.Text.Contains(TokenNameFragment, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>The names of the loops whose placeholder the template carries, in loop order.</summary>
    private static IEnumerable<string> LoopVariablesIn(string template, IReadOnlyList<Loop> loops)
    {
        return loops.Select(loop => loop.Variable).Where(variable => template.Contains(Placeholder(variable), StringComparison.OrdinalIgnoreCase));
    }

    private static string Placeholder(string variable)
    {
        return "{" + variable + "}";
    }

    /// <summary>Reads the token URL into the authentication the request is signed with.</summary>
    /// <remarks>
    /// A token URL held in a variable gives a bearer token together with its address. A script with a grant
    /// type but no such URL still gives a bearer token, a script using basic authentication gives that, and
    /// any other script gives none.
    /// </remarks>
    private TestbedHttpAuth? Auth(
        SsisScriptSource script,
        SsisScriptValue? token,
        SsisPreConversionAssessmentContext ctx)
    {
        var first = token?.Terms.FirstOrDefault();
        if (first?.Kind == SsisScriptTermKind.Variable)
        {
            return new TestbedHttpAuth(
                TestbedHttpAuthKind.Token,
                TokenMethod,
                UrlVariable: first.Text,
                UrlParameter: expressions.OverriddenParameter(first.Text, ctx),
                Url: Template(token!.Terms, [], NoVariables, ctx).Text,
                GrantType: script.GrantType);
        }

        if (script.GrantType is not null)
        {
            return new TestbedHttpAuth(TestbedHttpAuthKind.Token, TokenMethod, null, null, null, script.GrantType);
        }

        if (script.UsesBasicAuth)
        {
            return new TestbedHttpAuth(TestbedHttpAuthKind.Basic, null, null, null, null, null);
        }

        return null;
    }

    /// <summary>
    /// The file the response is saved under, together with the encoding it is saved in.
    /// </summary>
    /// <remarks>
    /// The first save that resolves names the file; the last save to that same file gives the encoding.
    /// </remarks>
    private (string? File, TestbedHttpEncoding? Encoding) ResponseFile(
        SsisScriptSource script,
        IReadOnlyList<Loop> loops,
        IReadOnlySet<string> enumerated,
        SsisPreConversionAssessmentContext ctx)
    {
        var saves = script.Writes
            .Select(write => (Path: Template(write.Terms, loops, enumerated, ctx).Text, write.Encoding))
            .Where(write => write.Path is not null)
            .ToList();
        if (saves.Count == 0)
        {
            return (null, null);
        }

        var path = saves[0].Path!;
        // The encoding comes from the last save to the first resolved path, compared ignoring
        // case, which may be a different write from the one that named it.
        return (path, saves.Last(write => string.Equals(write.Path, path, StringComparison.OrdinalIgnoreCase)).Encoding);
    }

    /// <summary>The file the saved response is combined into, when another script task combines it.</summary>
    /// <remarks>
    /// The save names a per-query file, which another script lists by folder and file pattern and joins into a
    /// single file. The file is found by matching folder and file name rather than the full path, because the
    /// save's name carries loop placeholders, so only the folder and the shape of the name are common to the
    /// two. The first write of the combining script that falls outside the pattern is taken.
    /// </remarks>
    private (string Path, TestbedHttpEncoding Encoding)? CombinedInto(
        string responseFile,
        DtsxControlFlowExecutable task,
        SsisPreConversionAssessmentContext ctx)
    {
        var folder = Folder(responseFile);
        // Placeholders become 0 so the name can be tested against a wildcard pattern; for example,
        // data_{User::Page}.json becomes data_0.json, which a pattern such as data_*.json matches.
        var name = Placeholders.Replace(FileName(responseFile), "0");
        foreach (var other in AllExecutables(ctx).Where(other => !ReferenceEquals(other, task)))
        {
            var source = scripts.Of(other);
            if (source is null)
            {
                continue;
            }

            // The read script is cached per executable, and the weak table lets an entry go when
            // its executable is no longer referenced.
            var read = readScripts.GetValue(other, _ => reader.Read(source));
            foreach (var listing in read.Listings)
            {
                var folderText = Template(listing.Folder, [], NoVariables, ctx).Text;
                // A separator is appended so Folder keeps the whole listed folder rather than
                // cutting off its last segment.
                if (folderText is null || !string.Equals(Folder(folderText + PathSeparator), folder, StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }

                var spec = FileSpec(listing.Pattern);
                if (!spec.IsMatch(name))
                {
                    continue;
                }

                foreach (var write in read.Writes)
                {
                    var template = Template(write.Terms, [], NoVariables, ctx).Text;
                    // A write whose name matches the listing pattern is one of the per-query
                    // files, not the combined file, so it is skipped.
                    if (template is not null && (!spec.IsMatch(FileName(template))))
                    {
                        return (template, write.Encoding);
                    }
                }
            }
        }

        return null;
    }

    /// <summary>Everything before the last separator, with trailing separators trimmed. The basis of the comparison between the two paths.</summary>
    private static string Folder(string path)
    {
        // Forward slashes are folded into backslashes so the two paths compare alike whichever
        // separator each uses.
        var normalized = path.Replace('/', PathSeparator);
        var folder = normalized.LastIndexOf(PathSeparator);
        return (folder < 0 ? string.Empty : normalized[..folder]).TrimEnd(PathSeparator);
    }

    /// <summary>The last path segment, separator-insensitive.</summary>
    private static string FileName(string path)
    {
        return path[(path.LastIndexOfAny(new[] { PathSeparator, '/' }) + 1)..];
    }

    private static readonly ConcurrentDictionary<string, Regex> FileSpecs = new(StringComparer.Ordinal);

    private static Regex FileSpec(string pattern)
    {
        // Patterns are compiled once and shared across calls; only * and ? are treated as
        // wildcards, with every other character escaped and matched literally, ignoring case.
        return FileSpecs.GetOrAdd(pattern, static key => new Regex(
            "^" + Regex.Escape(key).Replace(@"\*", ".*").Replace(@"\?", ".") + "$",
            RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant));
    }

    /// <summary>
    /// Joins a mixed expression's terms, replacing each enclosing loop's variable with a placeholder for the
    /// value the loop supplies.
    /// </summary>
    /// <remarks>
    /// Any other variable is replaced with its run-time value. A variable a Foreach Loop enumerates, one
    /// without a run-time value, a term of another kind, or an empty expression leaves the text <c>null</c>.
    /// </remarks>
    private Evaluated Template(
        IReadOnlyList<SsisScriptTerm> terms,
        IReadOnlyList<Loop> loops,
        IReadOnlySet<string> enumerated,
        SsisPreConversionAssessmentContext ctx)
    {
        var builder = new StringBuilder();
        var placeholders = new List<string>();
        foreach (var term in terms)
        {
            switch (term.Kind)
            {
                case SsisScriptTermKind.Literal:
                    builder.Append(term.Text);
                    break;

                case SsisScriptTermKind.Variable:
                    // The first enclosing loop with the name wins; a name shared by nested loops
                    // still yields the same placeholder text.
                    var loop = loops.FirstOrDefault(loop => SameVariable(loop.Variable, term.Text));
                    if (loop is not null)
                    {
                        builder.Append(Placeholder(loop.Variable));
                        placeholders.Add(loop.Variable);
                    }
                    else if (!enumerated.Contains(Bare(term.Text))
                        && expressions.RunTimeValue(term.Text, ctx) is { } value)
                    {
                        builder.Append(value);
                    }
                    else
                    {
                        return new Evaluated(null, []);
                    }

                    break;

                default:
                    return new Evaluated(null, []);
            }
        }

        // An empty expression gives null rather than an empty string, so it never passes the URL
        // scheme test or names a file.
        return terms.Count == 0 ? new Evaluated(null, []) : new Evaluated(builder.ToString(), placeholders);
    }

    /// <summary>
    /// The variables an enclosing Foreach Loop enumerates, under their bare names: a Script Task names one
    /// with the user-variables prefix its code writes, the loop with none as it is mapped.
    /// </summary>
    private static IReadOnlySet<string> EnumeratedVariables(
        DtsxControlFlowExecutable task,
        SsisPreConversionAssessmentContext ctx)
    {
        return EnclosingContainers(task, ctx)
            .SelectMany(container => container.ForEachVariableMappings)
            .Select(mapping => mapping.VariableName.Value.AsString())
            .OfType<string>()
            .Select(Bare)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>True when the two names are the same variable, whether or not either carries its scope prefix.</summary>
    private static bool SameVariable(string loopVariable, string token)
    {
        return string.Equals(Bare(loopVariable), Bare(token), StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>The variable's name with any scope prefix stripped, and its SSIS markers too.</summary>
    private static string Bare(string token)
    {
        var name = SsisVariableReferenceUtils.StripVariableMarkers(token);
        var separator = name.LastIndexOf("::", StringComparison.Ordinal);
        return separator < 0 ? name : name[(separator + 2)..];
    }

    /// <summary>The enclosing <c>For Loop</c>s in the task's tree, outermost first.</summary>
    private IReadOnlyList<Loop> EnclosingLoops(
        DtsxControlFlowExecutable task,
        SsisPreConversionAssessmentContext ctx)
    {
        // A container whose init expression does not match is not treated as a counting loop, so a
        // Foreach Loop or a plain sequence is left out here.
        return EnclosingContainers(task, ctx)
            .Select(container => (
                Init: LoopInit.Match(Text(container.InitExpression) ?? string.Empty),
                Eval: LoopEval.Match(Text(container.EvalExpression) ?? string.Empty),
                Assign: LoopAssign.Match(Text(container.AssignExpression) ?? string.Empty)))
            .Where(loop => loop.Init.Success)
            .Select(loop => LoopOf(loop.Init, loop.Eval, loop.Assign))
            .ToList();
    }

    /// <summary>Every executable in the package, the nested ones included.</summary>
    private static IEnumerable<DtsxControlFlowExecutable> AllExecutables(SsisPreConversionAssessmentContext ctx)
    {
        return ctx.Package?.Executables is { HasValue: true } executables
            ? DtsxExecutableWalker.WalkAll(executables.Value.Executables)
            : [];
    }

    /// <summary>The executables whose tree the task's reference id lives under.</summary>
    private static IEnumerable<DtsxControlFlowExecutable> EnclosingContainers(
        DtsxControlFlowExecutable task,
        SsisPreConversionAssessmentContext ctx)
    {
        var refId = task.RefId.Value.AsString() ?? string.Empty;
        return AllExecutables(ctx)
            .Where(container => refId.StartsWith((container.RefId.Value.AsString() ?? string.Empty) + PathSeparator,
                StringComparison.Ordinal));
    }

    /// <summary>One loop's counter, read off its three expressions: where it starts, where it stops, and the step.</summary>
    /// <remarks>The comparison's side says which end is open: <c>&lt;</c> stops short of the bound, <c>&lt;=</c> at it.</remarks>
    private static Loop LoopOf(Match init, Match eval, Match assign)
    {
        string? high = null;
        // The high bound is only taken when the comparison tests the same counter the init sets;
        // otherwise the range stays unresolved.
        if (eval.Success && SameVariable(eval.Groups["variable"].Value, init.Groups["variable"].Value))
        {
            high = eval.Groups["bound"].Value;
        }

        int? step = null;
        if (assign.Success)
        {
            // The step group holds only digits, so parsing succeeds unless the number exceeds the
            // int range.
            step = int.Parse(assign.Groups["step"].Value, CultureInfo.InvariantCulture);
        }

        // A missing or unmatched eval leaves the high end inclusive.
        var exclusive = eval.Success && eval.Groups["operator"].Value == "<";
        // The prefix makes the placeholder read as the user variable the script references, for
        // example {User::Page}.
        return new Loop("User::" + init.Groups["variable"].Value, init.Groups["bound"].Value, high, exclusive, step);
    }

    /// <summary>
    /// One loop variable's range, from the innermost loop that enumerates it: its low to its high (one before
    /// the high where the comparison is strict), and the step the counter climbs by.
    /// </summary>
    private TestbedHttpParameter Parameter(
        string variable,
        IReadOnlyList<Loop> loops,
        SsisPreConversionAssessmentContext ctx)
    {
        // Last picks the innermost loop, since loops are listed outermost first.
        var loop = loops.Last(candidate => SameVariable(candidate.Variable, variable));
        var low = Bound(loop.Low, 0, ctx);
        // A strict comparison lowers the high bound by one; for example, i < 10 gives a high of 9.
        var high = loop.High is null ? null : Bound(loop.High, loop.ExclusiveHigh ? -1 : 0, ctx);
        // A range is only reported when low, high and step are all known; any gap records the
        // range as unresolved instead.
        if (low is null || high is null || loop.Step is not { } step)
        {
            return new TestbedHttpParameter(variable, null, [TestbedHttpIssue.ParameterValuesUnresolved]);
        }

        return new TestbedHttpParameter(variable, new TestbedHttpParameterRange(low, high, step), null);
    }

    /// <summary>
    /// One side of a loop's range: an integer the package states, or the variable an Execute SQL Task's
    /// result sets, read from that task's statement.
    /// </summary>
    /// <remarks>
    /// The adjustment is added to the bound's value, or to its offset when the statement gives no value.
    /// A side that can be read neither way is <c>null</c>.
    /// </remarks>
    private TestbedHttpParameterBound? Bound(
        string expression,
        int adjustment,
        SsisPreConversionAssessmentContext ctx)
    {
        if (long.TryParse(expression, NumberStyles.Integer, CultureInfo.InvariantCulture, out var literal))
        {
            // A literal bound carries its value with zero offset; for example, a high of 10 under
            // < becomes 9.
            return new TestbedHttpParameterBound(null, null, null, null, null, null, 0, literal + adjustment);
        }

        if (BoundVariable.Match(expression) is not { Success: true } variable)
        {
            return null;
        }

        var name = variable.Groups["variable"].Value;
        // Disabled tasks are skipped because they never set the variable at run time.
        foreach (var query in AllExecutables(ctx).Where(executable => !executable.IsDisabled()).SelectMany(executable => executable.ObjectData.OfType<DtsxSqlTaskData>()))
        {
            var result = query.ResultBinding.FirstOrDefault(result =>
                SameVariable(name, Text(result.DtsVariableName) ?? string.Empty));
            if (result is null)
            {
                continue;
            }

            if (Text(query.SqlStatementSource) is not { } statement || Text(result.DtsVariableName) is not { } target)
            {
                continue;
            }

            var read = boundStatements.Read(statement, result.ResultName.Value.AsString() ?? string.Empty, target);
            // The first task that sets the variable decides the bound; if its statement cannot be
            // read, the search stops rather than trying another task.
            if (read is null)
            {
                return null;
            }

            // When the statement yields no fixed value, the adjustment goes on the offset so it is
            // applied to whatever value the query returns.
            return read.Value is null
                ? read with { Offset = read.Offset + adjustment }
                : read with { Value = read.Value + adjustment };
        }

        return null;
    }

    /// <summary>A literal's text, or <c>null</c> for an absent option or a non-literal value.</summary>
    private static string? Text(Zenletia.Common.AST.Option<DtsxLiteral> literal)
    {
        return literal.Value?.Value.AsString();
    }

    /// <summary>True when the URL starts with the prefix and goes on past it: the reading a <c>+</c> builds.</summary>
    private static bool Extends(string? url, string? prefix)
    {
        // An equal URL does not extend itself, so identical texts are never both removed.
        return url is not null && prefix is not null && url.Length > prefix.Length
            && url.StartsWith(prefix, StringComparison.Ordinal);
    }

    /// <summary>No enumerated variables, for templates read outside the task's loops.</summary>
    private static readonly IReadOnlySet<string> NoVariables = new HashSet<string>();
}
