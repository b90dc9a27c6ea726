/*
 * Reads shell script text and collects the variable bindings it defines, together with the
 * positional arguments the script references. Each non-comment line is checked for sed
 * substitutions built from the wrapper templates, then for a `.` or `source` include, then for a
 * `NAME=value` assignment. All three write into one ParseState. A value that resolves fully
 * through earlier literals is stored as a literal. A value that needs command substitutions or
 * earlier dynamic assignments is stored as a shell recipe that replays its dependency assignments
 * in recording order. ParseFile follows includes recursively, resolving them against the including
 * file's directory.
 */
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testing.Seed.Models;

namespace Snowflake.SnowConvert.Testing.Seed.Services;

internal static partial class BashParser
{
    /// <summary>
    /// Group 1 is the variable name and group 2 is everything after the first `=`. An optional
    /// `export ` prefix is accepted, so `export A=b` and `A=b` bind the same way.
    /// </summary>
    [GeneratedRegex(@"^(?:export\s+)?([A-Za-z_][A-Za-z0-9_]*)=(.*)$")]
    private static partial Regex AssignmentRegex();

    /// <summary>
    /// The keyword must be followed by whitespace, so `./run.sh` is not an include. Only the first
    /// non-whitespace token after the keyword is taken as the path.
    /// </summary>
    [GeneratedRegex(@"^(?:\.|source)\s+(\S+)")]
    private static partial Regex IncludeRegex();

    /// <summary>
    /// Whole-word `sed` check that gates the more expensive wrapper-derived regexes.
    /// </summary>
    [GeneratedRegex(@"\bsed\b")]
    private static partial Regex SedCommandRegex();

    /// <summary>
    /// Include lines are still recognised here, and their positional references are recorded. The
    /// include callback does nothing, so no other file is read. Null or empty content yields an
    /// empty result.
    /// </summary>
    public static ShellBindingsParse Parse(
        string content,
        IReadOnlyList<string>? args = null,
        IReadOnlyList<string>? wrappers = null)
    {
        var state = new ParseState(args ?? [], BuildSedRegexes(wrappers));
        if (!string.IsNullOrEmpty(content))
        {
            WalkLines(content, state, _ => { });
        }
        return state.ToResult();
    }

    /// <summary>
    /// One visited set is shared by every nested include, so a file reached twice, or an include
    /// cycle, is parsed only once. All files write into the same state, so later files see literals
    /// defined by earlier ones.
    /// </summary>
    public static ShellBindingsParse ParseFile(
        string path,
        IFileSystem fileSystem,
        IReadOnlyList<string>? args = null,
        IReadOnlyList<string>? wrappers = null)
    {
        var state = new ParseState(args ?? [], BuildSedRegexes(wrappers));
        ParseFileInto(path, fileSystem, state, new HashSet<string>(StringComparer.Ordinal));
        return state.ToResult();
    }

    /// <summary>
    /// Wraps each wrapper's name pattern as `s/&lt;name&gt;/&lt;replacement&gt;/`. The replacement
    /// group accepts escaped `\/` and stops at the first unescaped `/`. Wrappers for which the
    /// template yields no pattern are dropped. A null or empty list yields no regexes, which turns
    /// sed extraction off.
    /// </summary>
    private static IReadOnlyList<Regex> BuildSedRegexes(IReadOnlyList<string>? wrappers)
    {
        if (wrappers == null || wrappers.Count == 0)
        {
            return Array.Empty<Regex>();
        }
        var template = new WrapperTemplate();
        var regexes = new List<Regex>();
        foreach (var wrapper in wrappers)
        {
            var pattern = template.ToNameCapturePattern(wrapper);
            if (pattern != null)
            {
                regexes.Add(new Regex("s/" + pattern + @"/((?:\\/|[^/])*)/"));
            }
        }
        return regexes;
    }

    private static void ParseFileInto(
        string path,
        IFileSystem fileSystem,
        ParseState state,
        ISet<string> visited)
    {
        var fullPath = fileSystem.Path.GetFullPath(path);
        // The full path is added to the visited set before the existence check, so a missing file
        // is also tried only once.
        if (!visited.Add(fullPath) || !fileSystem.File.Exists(fullPath))
        {
            return;
        }
        // Relative include targets resolve against the including file's directory, not the
        // process's current directory.
        var directory = fileSystem.Path.GetDirectoryName(fullPath) ?? string.Empty;
        WalkLines(fileSystem.File.ReadAllText(fullPath), state, target =>
        {
            var resolved = fileSystem.Path.IsPathRooted(target)
                ? target
                : fileSystem.Path.Combine(directory, target);
            ParseFileInto(resolved, fileSystem, state, visited);
        });
    }

    private static void WalkLines(string content, ParseState state, Action<string> onInclude)
    {
        // Splitting on '\n' alone leaves a trailing '\r' on CRLF lines. ExtractValue stops at '\r'
        // for unquoted values.
        foreach (var raw in content.Split('\n'))
        {
            var line = raw.TrimStart();
            // Only a `#` at the start of the trimmed line marks a comment. A `#` later on the line
            // is not treated specially.
            if (line.Length == 0 || line[0] == '#')
            {
                continue;
            }
            // Sed extraction runs before the include and assignment checks. A line such as
            // `X=$(sed ...)` can therefore record both the sed binding and X.
            ExtractSedBindings(line, state);

            var include = IncludeRegex().Match(line);
            if (include.Success)
            {
                // Positional references in the raw path are recorded even if the path cannot be
                // resolved. The path is interpolated only from literals known at this point. An
                // unresolvable path is skipped silently, and the line is never also treated as an
                // assignment.
                state.RecordReferencedPositions(include.Groups[1].Value);
                var target = Interpolate(include.Groups[1].Value, state.Literals);
                if (target != null)
                {
                    onInclude(target);
                }
                continue;
            }

            var assignment = AssignmentRegex().Match(line);
            if (assignment.Success)
            {
                ClassifyAssignment(assignment.Groups[1].Value, assignment.Groups[2].Value, state);
            }
        }
    }

    /// <summary>
    /// Each match becomes an ordinary assignment of group 1 to the decoded replacement text. It
    /// therefore goes through the same literal or recipe classification as `NAME=value` lines, and
    /// it can overwrite an earlier value of that name.
    /// </summary>
    private static void ExtractSedBindings(string line, ParseState state)
    {
        if (state.SedRegexes.Count == 0 || !SedCommandRegex().IsMatch(line))
        {
            return;
        }
        // Normalize shell quoting so `sed 's/__VAR__/'"${SCHEMA_NAME}"'/g'` surfaces the replacement
        // value as one contiguous `__VAR__/value/` span rather than three pieces split by the quote
        // characters that the command used to glue a double-quoted shell variable between the single
        // quotes.
        var normalized = line.Replace("'", string.Empty).Replace("\"", string.Empty);
        // Every regex scans the whole line and every match counts, so one line holding several
        // substitutions yields several bindings.
        foreach (var sedRegex in state.SedRegexes)
        {
            foreach (Match match in sedRegex.Matches(normalized))
            {
                // `\/` is decoded back to `/`.
                var value = match.Groups[2].Value.Replace(@"\/", "/");
                ClassifyAssignment(match.Groups[1].Value, value, state);
            }
        }
    }

    /// <summary>
    /// Stores a value in this order of checks. A leading single-quoted string is kept verbatim up
    /// to its closing quote, with no interpolation. Otherwise the first word or quoted string is
    /// interpolated from known literals and stored as a literal if it is non-empty. Otherwise the
    /// whole right-hand side becomes a recipe, but only if it involves a command substitution or an
    /// earlier dynamic name. In every other case the name keeps whatever value it already had.
    /// </summary>
    private static void ClassifyAssignment(string name, string rawRhs, ParseState state)
    {
        state.RecordReferencedPositions(rawRhs);
        // Positional references are recorded from the raw text before PositionalArgs.Inline
        // rewrites it with the supplied arguments.
        var rhs = PositionalArgs.Inline(rawRhs, state.Args);

        var trimmed = rhs.TrimStart();
        if (trimmed.Length > 0 && trimmed[0] == '\'')
        {
            var end = trimmed.IndexOf('\'', 1);
            // Example: `A='x $B'` stores the literal `x $B`, and an unterminated `'abc` stores
            // `abc`.
            state.Record(name, new ParsedValue.Literal(end < 0 ? trimmed[1..] : trimmed[1..end]));
            return;
        }
        var extracted = ExtractValue(rhs);
        var resolved = Interpolate(extracted, state.Literals);
        if (resolved != null)
        {
            // An empty resolved value, as from `A=` or `A=""`, records nothing, so any earlier
            // value of the name is kept.
            if (resolved.Length > 0)
            {
                state.Record(name, new ParsedValue.Literal(resolved));
            }
            return;
        }

        // Values that depend on command substitutions or on earlier dynamic assignments are kept
        // as a shell recipe that reproduces them at runtime.
        var deps = new HashSet<string>(StringComparer.Ordinal);
        // The recipe is built from the full right-hand side, not from the extracted token.
        // `A=$UNKNOWN` with no such variable makes PartialResolve return null, so nothing is
        // recorded.
        var self = PartialResolve(rhs, state.Literals, state.Dynamics, out var sawCommandSubstitution, deps);
        if (self != null && (sawCommandSubstitution || deps.Count > 0))
        {
            state.RecordExpression(name, self, deps);
        }
    }

    // Substitutes literal references in place, keeps command substitutions verbatim and rewrites
    // references to dynamic assignments as `${NAME}` (collecting them as dependencies). Returns null
    // when a reference can be resolved neither way.
    private static string? PartialResolve(
        string rhs,
        IReadOnlyDictionary<string, string> literals,
        IReadOnlyDictionary<string, DynamicAssignment> dynamics,
        out bool sawCommandSubstitution,
        ISet<string> dynamicDeps)
    {
        sawCommandSubstitution = false;
        var output = new StringBuilder(rhs.Length);
        var i = 0;
        while (i < rhs.Length)
        {
            var c = rhs[i];
            // A backtick substitution is copied up to and including its closing backtick, or to
            // the end if it is unclosed. References inside it are not resolved.
            if (c == '`')
            {
                var closing = rhs.IndexOf('`', i + 1);
                var end = closing < 0 ? rhs.Length : closing + 1;
                output.Append(rhs, i, end - i);
                i = end;
                sawCommandSubstitution = true;
                continue;
            }
            if (c == '$' && i + 1 < rhs.Length && rhs[i + 1] == '(')
            {
                // The `$(` substitution is copied through its matching `)`, including any nested
                // parentheses.
                var end = CommandSubstitutionEnd(rhs, i);
                output.Append(rhs, i, end - i);
                i = end;
                sawCommandSubstitution = true;
                continue;
            }
            if (c != '$')
            {
                output.Append(c);
                i++;
                continue;
            }

            i++;
            var braced = i < rhs.Length && rhs[i] == '{';
            if (braced)
            {
                i++;
            }
            var start = i;
            while (i < rhs.Length && (char.IsLetterOrDigit(rhs[i]) || rhs[i] == '_'))
            {
                i++;
            }
            // A `$` not followed by a name character, as in `$?` or a trailing `$`, gives an empty
            // name and makes the whole value unresolvable.
            var name = rhs[start..i];
            if (braced)
            {
                if (i >= rhs.Length || rhs[i] != '}')
                {
                    return null;
                }
                i++;
            }
            if (name.Length == 0)
            {
                return null;
            }
            // Literals are checked first. ParseState keeps a name in at most one of the two maps
            // anyway.
            if (literals.TryGetValue(name, out var value))
            {
                output.Append(value);
                continue;
            }
            if (dynamics.ContainsKey(name))
            {
                dynamicDeps.Add(name);
                output.Append("${").Append(name).Append('}');
                continue;
            }
            return null;
        }
        return output.ToString();
    }

    /// <summary>
    /// Returns the index just past the `)` that matches the `$(` at i, counting nested parentheses
    /// but not quotes. An unbalanced substitution runs to the end of the string. Example: in `$(a
    /// (b))x`, starting at 0, depth goes 1, 2, 1, 0 and the result is 8, the index of `x`.
    /// </summary>
    private static int CommandSubstitutionEnd(string value, int i)
    {
        var depth = 1;
        i += 2;
        while (i < value.Length && depth > 0)
        {
            if (value[i] == '(')
            {
                depth++;
            }
            else if (value[i] == ')')
            {
                depth--;
            }
            i++;
        }
        return i;
    }

    /// <summary>
    /// Line holds the assignment text, possibly several lines for a self-referencing chain. Deps
    /// holds the dynamic names it references. Order is its recording sequence, used to replay
    /// dependencies in their original order.
    /// </summary>
    private sealed record DynamicAssignment(string Line, IReadOnlySet<string> Deps, int Order);

    /// <summary>
    /// Collects every dynamic assignment reachable from the direct dependencies. It then emits them
    /// by recording order, followed by the assignment itself and a printf of the value. Example:
    /// with B=$(cmd) recorded at order 0 and C=${B}x at order 1, recording A=${C}y yields
    /// `B=$(cmd)`, `C=${B}x`, `A=${C}y`, `printf '%s' "$A"`.
    /// </summary>
    private static string BuildExpressionRecipe(
        string name,
        string self,
        IReadOnlySet<string> directDeps,
        IReadOnlyDictionary<string, DynamicAssignment> dynamics)
    {
        var ordered = new SortedDictionary<int, string>();
        var visited = new HashSet<string>(StringComparer.Ordinal);
        var stack = new Stack<string>(directDeps);
        while (stack.Count > 0)
        {
            var dep = stack.Pop();
            if (!visited.Add(dep) || !dynamics.TryGetValue(dep, out var assignment))
            {
                continue;
            }
            // Keying by Order both sorts the lines and keeps each dependency line only once.
            ordered[assignment.Order] = assignment.Line;
            foreach (var transitive in assignment.Deps)
            {
                stack.Push(transitive);
            }
        }
        var lines = ordered.Values.Append($"{name}={self}");
        return string.Join('\n', lines) + $"\nprintf '%s' \"${name}\"";
    }

    /// <summary>
    /// Takes the first shell word. For a leading double or single quote, that is the text up to the
    /// closing quote, or to the end if unclosed. Otherwise it is the text up to the first space,
    /// tab or carriage return, minus one trailing `;`. Example: `"a b" # c` gives `a b`, and `abc;
    /// echo` gives `abc`.
    /// </summary>
    private static string ExtractValue(string raw)
    {
        var value = raw.TrimStart();
        if (value.Length == 0)
        {
            return string.Empty;
        }
        var first = value[0];
        if (first == '"' || first == '\'')
        {
            var end = value.IndexOf(first, 1);
            return end >= 0 ? value[1..end] : value[1..];
        }
        var stop = value.IndexOfAny([' ', '\t', '\r']);
        var token = stop < 0 ? value : value[..stop];
        return token.EndsWith(';') ? token[..^1] : token;
    }

    // Replaces `$VAR` / `${VAR}` references whose value is already a literal; returns null when a
    // reference is unknown or the value holds a command substitution.
    private static string? Interpolate(string value, IReadOnlyDictionary<string, string> symbols)
    {
        // This check runs before any substitution, so a command substitution anywhere makes the
        // result null even when every reference is known.
        if (value.Contains('`') || value.Contains("$(", StringComparison.Ordinal))
        {
            return null;
        }
        if (!value.Contains('$'))
        {
            return value;
        }
        var output = new StringBuilder(value.Length);
        var i = 0;
        while (i < value.Length)
        {
            if (value[i] != '$')
            {
                output.Append(value[i++]);
                continue;
            }
            i++;
            var braced = i < value.Length && value[i] == '{';
            if (braced)
            {
                i++;
            }
            var start = i;
            while (i < value.Length && (char.IsLetterOrDigit(value[i]) || value[i] == '_'))
            {
                i++;
            }
            var whole = value[start..i];
            if (braced)
            {
                if (i >= value.Length || value[i] != '}')
                {
                    return null;
                }
                i++;
            }
            // Only literals are accepted. A reference to a dynamic name gives null, which sends
            // ClassifyAssignment on to the recipe path.
            if (whole.Length == 0 || !symbols.TryGetValue(whole, out var replacement))
            {
                return null;
            }
            output.Append(replacement);
        }
        return output.ToString();
    }

    /// <summary>
    /// Mutable state shared by a whole parse, including every included file. Literals and dynamics
    /// never hold the same name at once, so later lines interpolate a name only while its latest
    /// value is literal. values holds the final binding per name, and the last write wins.
    /// </summary>
    private sealed class ParseState
    {
        private readonly Dictionary<string, DynamicAssignment> dynamics;
        private readonly Dictionary<string, ParsedValue> values;
        private readonly HashSet<int> referencedPositions;
        /// <summary>
        /// Increases once per recorded expression, giving each dynamic line its replay position.
        /// </summary>
        private int dynamicOrder;

        public ParseState(IReadOnlyList<string> args, IReadOnlyList<Regex> sedRegexes)
        {
            Args = args;
            SedRegexes = sedRegexes;
            Literals = new Dictionary<string, string>(StringComparer.Ordinal);
            dynamics = new Dictionary<string, DynamicAssignment>(StringComparer.Ordinal);
            values = new Dictionary<string, ParsedValue>(StringComparer.Ordinal);
            referencedPositions = new HashSet<int>();
        }

        public IReadOnlyList<string> Args { get; }

        public IReadOnlyList<Regex> SedRegexes { get; }

        // Working map of plain string literals, consumed by the include-path and
        // assignment-value interpolators.
        public Dictionary<string, string> Literals { get; }

        public IReadOnlyDictionary<string, DynamicAssignment> Dynamics => dynamics;

        public void Record(string name, ParsedValue value)
        {
            values[name] = value;
            if (value is ParsedValue.Literal literal)
            {
                Literals[name] = literal.Value;
                dynamics.Remove(name);
            }
            else
            {
                // A non-literal value drops the name from Literals but leaves any dynamic entry in
                // place.
                Literals.Remove(name);
            }
        }

        public void RecordExpression(string name, string self, IReadOnlySet<string> deps)
        {
            // The recipe is built from dynamics as they stood before this assignment is added, so
            // a self-reference still finds the previous definition.
            values[name] = new ParsedValue.Expression(BuildExpressionRecipe(name, self, deps, dynamics));
            Literals.Remove(name);
            var line = $"{name}={self}";
            IReadOnlySet<string> lineDeps = deps;
            // A self-referencing reassignment such as `P=${P}:$(cmd)` chains onto the previous
            // dynamic line, so the earlier value is replayed first. The name itself is removed
            // from the merged deps so the dependency walk cannot loop back to it.
            if (deps.Contains(name) && dynamics.TryGetValue(name, out var previous))
            {
                line = previous.Line + "\n" + line;
                lineDeps = new HashSet<string>(
                    previous.Deps.Concat(deps).Where(d => d != name), StringComparer.Ordinal);
            }
            dynamics[name] = new DynamicAssignment(line, lineDeps, dynamicOrder++);
        }

        public void RecordReferencedPositions(string text)
        {
            foreach (var referenced in PositionalArgs.ReferencedPositions(text))
            {
                referencedPositions.Add(referenced);
            }
        }

        public ShellBindingsParse ToResult() => new(values, referencedPositions);
    }
}
