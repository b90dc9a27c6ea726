using Snowflake.SnowConvert.Dtsx.AST;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;
using Snowflake.SnowConvert.SsisExpr.AST;
using Snowflake.SnowConvert.SsisExpr.Parser;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis;

/// <summary>
/// Determines which file each flat-file reader under a Foreach File loop
/// handles. A reader's data flow is dispatched to by a precedence constraint
/// that compares a variable with a literal; that variable's expression is a
/// conditional ladder of FINDSTRING tests over the loop's file-name variable,
/// and the test whose arm yields the compared literal names the file.
///
/// Anything that cannot be folded statically yields no dispatch.
/// </summary>
public sealed class SsisForeachFileDispatch
{
    private const string FindStringFunction = "FINDSTRING";
    private const string UpperFunction = "UPPER";

    /// <summary>
    /// The occurrence argument asking FINDSTRING for the first occurrence.
    /// </summary>
    private const string FirstOccurrence = "1";

    /// <summary>
    /// What FINDSTRING answers when the filename does not contain the literal.
    /// </summary>
    private const string NoMatchPosition = "0";

    /// <summary>
    /// The value index of the loop's variable mapping that receives the file name.
    /// </summary>
    private const string FirstValueIndex = "0";

    /// <summary>
    /// The precedence constraint evaluation operations under which the
    /// constraint's expression has to hold.
    /// </summary>
    private static readonly HashSet<string> ExpressionEvalOps = ["1", "3"];

    private static readonly char[] PathSeparators = ['\\', '/'];

    /// <param name="loop">The ForEachLoop container.</param>
    /// <param name="readers">The flat-file readers under it, in document order.</param>
    /// <param name="directoryExpression">The enumerator's Directory property expression, when it is one.</param>
    /// <param name="folder">The enumerator's literal Folder, when it has no expression.</param>
    /// <param name="ctx">The assessment context, for the variables' declaring executables.</param>
    /// <returns>The files dispatched to the loop's readers; empty when none is statically known.</returns>
    public IReadOnlyList<DispatchedFile> FilesOf(
        DtsxControlFlowExecutable loop,
        IReadOnlyList<SsisForeachLoopTracker.FileReader> readers,
        string? directoryExpression,
        string? folder,
        SsisPreConversionAssessmentContext ctx)
    {
        // Only the mapping at value index 0 is used, since that index receives the file name.
        // Without such a mapping the loop yields nothing.
        var fileNameVariable = loop.ForEachVariableMappings
            .FirstOrDefault(mapping => mapping.ValueIndex.Value.AsString() == FirstValueIndex)?
            .VariableName.Value.AsString();
        var loopFolder = LoopFolderKey(directoryExpression, folder);
        var package = ctx.Package;
        // Missing package, file-name variable or folder key means no file can be tied to a reader,
        // so the result is empty.
        if (package is null || string.IsNullOrWhiteSpace(fileNameVariable) || loopFolder is null)
        {
            return [];
        }

        var dispatched = new List<DispatchedFile>();
        foreach (var (dataFlow, connection) in LoopFileReaders(readers, loopFolder, fileNameVariable))
        {
            var dispatch = Dispatch(dataFlow, loop, ctx);
            if (dispatch is null)
            {
                continue;
            }

            var (dispatchVariable, value) = dispatch.Value;
            var fileName = ArmLiteral(dispatchVariable, value, fileNameVariable, loop, package, ctx);
            if (fileName is not null)
            {
                dispatched.Add(new DispatchedFile(connection, fileName));
            }
        }

        // Sorting by connection name before DistinctBy makes the kept entry deterministic: when
        // two readers are dispatched the same file name (compared case-insensitively), the reader
        // whose connection name sorts first ordinally keeps it.
        return dispatched
            .OrderBy(file => file.Connection.Name, StringComparer.Ordinal)
            .DistinctBy(file => file.FileName, StringComparer.OrdinalIgnoreCase)
            .ToList();
    }

    private static string? LoopFolderKey(string? directoryExpression, string? folder)
    {
        if (directoryExpression is not null)
        {
            // An expression-based directory is keyed in the same marked form as connection
            // strings, so both sides compare alike. An unparseable expression gives no key and
            // therefore no dispatch.
            return SsisPathExpressionUtils.TryParse(directoryExpression, out var parts)
                ? FolderKey(parts)
                : null;
        }

        // A literal folder has its trailing separators trimmed so "C:\In\" and "C:\In" give the
        // same key.
        return string.IsNullOrWhiteSpace(folder) ? null : folder.TrimEnd(PathSeparators);
    }

    /// <summary>
    /// A folder's identity: its constant parts and its variable parts in their
    /// marked form, with trailing separators trimmed.
    /// </summary>
    private static string FolderKey(IEnumerable<SsisPathExpressionPart> parts)
    {
        return string.Concat(parts.Select(PartKey)).TrimEnd(PathSeparators);
    }

    private static string PartKey(SsisPathExpressionPart part)
    {
        return part.IsVariable
            ? SsisVariableReferenceUtils.AddVariableMarkers(part.Value)
            : part.Value;
    }

    private static IEnumerable<(DtsxControlFlowExecutable DataFlow, SsisFlatFileConnection Connection)>
        LoopFileReaders(
            IReadOnlyList<SsisForeachLoopTracker.FileReader> readers,
            string loopFolder,
            string fileNameVariable)
    {
        foreach (var reader in readers)
        {
            var manager = reader.Connection.ConnectionManager;
            if (manager is not null && ReadsLoopFile(manager, loopFolder, fileNameVariable))
            {
                yield return (reader.DataFlow, reader.Connection);
            }
        }
    }

    /// <summary>
    /// Determines whether the connection's ConnectionString is the loop folder
    /// followed by the loop's file-name variable.
    /// </summary>
    private static bool ReadsLoopFile(
        DtsxExecutableConnectionManager manager,
        string loopFolder,
        string fileNameVariable)
    {
        var properties = manager.PropertyExpressions.ToPropertyExpressionDictionary();
        if (!SsisPathExpressionUtils.TryParse(
                SsisPathExpressionUtils.GetConnectionStringExpression(properties),
                out var parts)
            || parts.Count < 2)
        {
            return false;
        }

        // The directory separator before the variable is trimmed from the
        // folder part, as it is from the loop folder.
        var fileNamePart = parts[^1];
        return fileNamePart.IsVariable
            && SameVariable(fileNamePart.Value, fileNameVariable)
            && string.Equals(FolderKey(parts.Take(parts.Count - 1)), loopFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Walks parent containers up to the loop from the container hosting the
    /// reading data flow.
    /// </summary>
    /// <returns>
    /// The pair that directs the data flow, or <c>null</c> when there is none
    /// or it is uncertain.
    /// </returns>
    private static (string DispatchVariable, string Value)? Dispatch(
        DtsxControlFlowExecutable dataFlow,
        DtsxControlFlowExecutable loop,
        SsisPreConversionAssessmentContext context)
    {
        var current = dataFlow;
        // The walk stops at the loop itself. It also stops when an executable has no recorded
        // parent, and then no dispatch is found.
        while (!ReferenceEquals(current, loop)
               && context.ExecutableParents.TryGetValue(current, out var parent))
        {
            // Each level is checked against its own parent's constraints. The first level with any
            // dispatch decides, and inner containers win over outer ones.
            var constraints = DispatchesBefore(current, parent);
            if (constraints is null)
            {
                return null;
            }

            // Exactly one distinct variable/value pair is required. Duplicates collapse in the
            // set, so several constraints carrying the same pair still count as one.
            if (constraints.Count == 1)
            {
                return constraints.Single();
            }

            if (constraints.Count > 1)
            {
                // Several dispatches direct the container; which one applies
                // is not known statically.
                return null;
            }

            current = parent;
        }

        return null;
    }

    /// <summary>
    /// Gathers the dispatches an executable waits on within its container,
    /// since precedence constraints do not cross container boundaries.
    /// </summary>
    /// <returns>
    /// The dispatches, or null whenever the walk finds a constraint with no
    /// source executable.
    /// </returns>
    private static HashSet<(string DispatchVariable, string Value)>? DispatchesBefore(
        DtsxControlFlowExecutable executable,
        DtsxControlFlowExecutable container)
    {
        var executableId = executable.RefId.Value.AsString();
        if (string.IsNullOrEmpty(executableId))
        {
            return null;
        }

        // The walk reaches a target through any number of links: a dispatch can
        // guard the target by way of another task's completion, and by then the
        // variable holds the value it was dispatched with.
        var dispatches = new HashSet<(string DispatchVariable, string Value)>();
        var visited = new HashSet<string>(StringComparer.Ordinal);
        var toVisit = new Queue<string>([executableId]);
        while (toVisit.Count > 0)
        {
            var target = toVisit.Dequeue();
            // The visited set stops cycles of constraints from looping forever and stops shared
            // predecessors being counted twice.
            if (!visited.Add(target))
            {
                continue;
            }

            // Constraints are matched to the target by ordinal RefId equality, and only the given
            // container's constraints are searched.
            foreach (var constraint in container.PrecedenceConstraints
                         .Where(constraint => string.Equals(
                             constraint.To.Value.AsString(), target, StringComparison.Ordinal)))
            {
                // A dispatching constraint ends this path. Its source is not followed further
                // back, so a dispatch earlier in a chain is not collected.
                var dispatch = DispatchOf(constraint);
                if (dispatch is not null)
                {
                    dispatches.Add(dispatch.Value);
                    continue;
                }

                var from = constraint.From.Value.AsString();
                if (string.IsNullOrEmpty(from))
                {
                    // A non-dispatching constraint without a source cannot be traced. The whole
                    // result becomes unknown rather than partial.
                    return null;
                }

                toVisit.Enqueue(from);
            }
        }

        return dispatches;
    }

    /// <returns>
    /// The variable and the literal a constraint's expression compares for
    /// equality; null when the constraint carries no statically known dispatch.
    /// </returns>
    private static (string DispatchVariable, string Value)? DispatchOf(DtsxPrecedenceConstraint constraint)
    {
        // Only evaluation operations under which the constraint's expression
        // has to hold.
        if (!ExpressionEvalOps.Contains(constraint.EvalOp.Value?.Value.AsString() ?? string.Empty)
            || Parse(constraint.Expression.Value?.Value.AsString())
                is not SsisExprEqualsThan equalsThan)
        {
            return null;
        }

        var left = Unwrap(equalsThan.Left);
        var right = Unwrap(equalsThan.Right);
        // The literal may sit on either side of the equality. Both orders give the same
        // variable/value pair.
        return left switch
        {
            SsisExprVariableAccess access when right is SsisExprLiteralExpr literal =>
                (access.Id.Text, literal.GetRawLiteral()),
            SsisExprLiteralExpr literal when right is SsisExprVariableAccess access =>
                (access.Id.Text, literal.GetRawLiteral()),
            // Those are the two `Var == literal` shapes; anything else carries
            // no dispatch.
            _ => null,
        };
    }

    /// <param name="dispatchVariable">
    /// The variable a dispatch tests; its expression is read from its
    /// declaration.
    /// </param>
    private static string? ArmLiteral(
        string dispatchVariable,
        string value,
        string fileNameVariable,
        DtsxControlFlowExecutable loop,
        DtsxExecutable package,
        SsisPreConversionAssessmentContext context)
    {
        var declaration = DeclaredExpression(dispatchVariable, loop, package, context);
        var denied = new List<(string Literal, bool UpperCased)>();
        var node = Unwrap(Parse(declaration));
        // Only a chain of conditionals nested in the else branches is followed. Any other node
        // ends the walk with no file.
        while (node is SsisExprConditionalExpr conditional)
        {
            // Every arm must test the filename and yield a constant.
            if (FileNameTest(conditional.Condition, fileNameVariable) is not { } test
                || Unwrap(conditional.ThenExpr) is not SsisExprLiteralExpr thenLiteral)
            {
                return null;
            }

            // Arms are compared to the dispatched value by raw literal text, so "1" and 1 differ.
            // The first arm whose literal equals the value decides; later arms are never read.
            if (thenLiteral.GetRawLiteral() == value)
            {
                // No earlier test may also match this filename, and the literal
                // must be a plain file name.
                return test.Literal.IndexOfAny(PathSeparators) >= 0
                    || denied.Any(other => Matches(test.Literal, other.Literal, other.UpperCased))
                        ? null
                        : test.Literal;
            }

            // Each test that does not yield the value is recorded in order, so a later matching
            // arm can be checked against it.
            denied.Add(test);
            node = Unwrap(conditional.ElseExpr);
        }

        // The ladder's tail assigns the value no literal test selects.
        return null;
    }

    /// <summary>
    /// Reads a condition of the form <c>FINDSTRING([UPPER](file), literal, 1) &gt; 0</c>
    /// over the file-name variable: the literal searched for and whether the
    /// filename is upper-cased first. <c>null</c> for any other shape.
    /// </summary>
    private static (string Literal, bool UpperCased)? FileNameTest(
        SsisExprExpression condition,
        string fileNameVariable)
    {
        if (Unwrap(condition) is not SsisExprGreaterThan
            {
                Left: var left,
                Right: var right,
            }
            || Unwrap(right) is not SsisExprLiteralExpr { } positionLiteral
            || positionLiteral.GetRawLiteral() != NoMatchPosition
            || Unwrap(left) is not SsisExprCall
            {
                Args: { Count: 3 } args,
                FunctionName.Text: var functionName,
            }
            || !string.Equals(functionName, FindStringFunction, StringComparison.OrdinalIgnoreCase)
            || Unwrap(args[1]) is not SsisExprLiteralExpr { } haystack
            || Unwrap(args[2]) is not SsisExprLiteralExpr { } needle
            || needle.GetRawLiteral() != FirstOccurrence)
        {
            return null;
        }

        var haystackExpression = Unwrap(args[0]);
        var upperCased = false;
        // One optional UPPER wrapper around the file-name variable is recognised. Any other
        // function around it makes the test unreadable.
        if (haystackExpression is SsisExprCall
            {
                Args: { Count: 1 } upperArgs,
                FunctionName.Text: var upperFunctionName,
            } && string.Equals(upperFunctionName, UpperFunction, StringComparison.OrdinalIgnoreCase))
        {
            upperCased = true;
            haystackExpression = Unwrap(upperArgs[0]);
        }

        return haystackExpression is SsisExprVariableAccess { Id.Text: var variableName }
               && SameVariable(variableName, fileNameVariable)
            ? (haystack.GetUnquotedLiteral(), upperCased)
            : null;
    }

    /// <returns>
    /// Whether a test for <paramref name="literal"/>, over the filename
    /// optionally upper-cased first, matches <paramref name="fileName"/>.
    /// </returns>
    private static bool Matches(string fileName, string literal, bool upperCased)
    {
        // Only the file name is upper-cased, never the literal, and containment is checked
        // ordinally. This mirrors what the expression's test does at run time.
        var value = upperCased ? fileName.ToUpperInvariant() : fileName;
        return value.Contains(literal, StringComparison.Ordinal);
    }

    /// <summary>
    /// Resolves a variable reference to its declaration's expression, taking
    /// the first of the loop's variable scopes that declares the name.
    /// </summary>
    /// <returns>
    /// The expression; null when the declaration keeps a value rather than one.
    /// </returns>
    private static string? DeclaredExpression(
        string reference,
        DtsxControlFlowExecutable loop,
        DtsxExecutable package,
        SsisPreConversionAssessmentContext context)
    {
        var (_, name) = SsisVariableReferenceUtils.ParseVariableReference(reference);
        // Scopes are searched in the order VariableScopes returns them. The first scope holding a
        // matching name wins, so a nearer declaration shadows the same name further out. Names are
        // compared case-insensitively after stripping surrounding quotes.
        var resolved = SsisEmbeddedSqlEnumerator.VariableScopes(loop, context.ExecutableParents, package)
            .Select(scope => scope.FirstOrDefault(variable =>
                string.Equals(
                    variable.ObjectName.Value?.Value.AsString()?.Trim('"'),
                    name,
                    StringComparison.OrdinalIgnoreCase)))
            .FirstOrDefault(variable => variable is not null);

        // A variable is read only when EvaluateAsExpression is "True" (any case). Otherwise its
        // stored value is ignored and no file is found.
        return resolved is not null
               && string.Equals(
                   resolved.EvaluateAsExpression.Value?.Value.AsString(),
                   "True",
                   StringComparison.OrdinalIgnoreCase)
            ? resolved.Expression.Value?.Value.AsString()
            : null;
    }

    /// <returns>
    /// Whether two variable references name the same variable; a reference
    /// with no folder matches on the name alone.
    /// </returns>
    private static bool SameVariable(string reference, string other)
    {
        var (referenceFolder, referenceName) = SsisVariableReferenceUtils.ParseVariableReference(reference);
        var (otherFolder, otherName) = SsisVariableReferenceUtils.ParseVariableReference(other);
        // Names compare case-insensitively. An empty folder on either side acts as a wildcard, so
        // "File" matches "User::File".
        return string.Equals(referenceName, otherName, StringComparison.OrdinalIgnoreCase)
               && (referenceFolder.Length == 0
                   || otherFolder.Length == 0
                   || string.Equals(referenceFolder, otherFolder, StringComparison.OrdinalIgnoreCase));
    }

    private static SsisExprExpression? Parse(string? text)
    {
        if (string.IsNullOrWhiteSpace(text))
        {
            return null;
        }

        try
        {
            // A fresh parser is built on each call.
            return new SsisExprParser().ParseExpr(text, System.Threading.CancellationToken.None);
        }
        catch (Exception)
        {
            // An unparseable expression yields no dispatch.
            return null;
        }
    }

    private static SsisExprExpression? Unwrap(SsisExprExpression? expression)
    {
        // Parentheses are stripped at every level, so nesting depth never changes which shape is
        // recognised.
        while (expression is SsisExprNestedExpr nested)
        {
            expression = nested.Expr;
        }

        return expression;
    }

    /// <summary>
    /// A reader's connection and the name of the file, within the loop's
    /// folder, dispatched to it.
    /// </summary>
    public sealed record DispatchedFile(SsisFlatFileConnection Connection, string FileName);
}
