using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Context;
using Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;
using Miberia.Snow.Assessment.Testbed.Models;
using static Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.SsisCSharpSyntax;
using static Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http.SsisSyntaxIndex;
using static Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http.SsisScriptReader;
namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.ScriptFiles;
/// <summary>The workbook a script reads, from its own code.</summary>
/// <remarks>
/// <para>
/// A Script task reads an Excel workbook through <c>OleDbConnection</c> /
/// <c>OleDbDataAdapter</c>, as ADO.NET does anywhere. It can be read where
/// the workbook is spelled, so this does.
/// </para>
/// <para>
/// What comes back is kept whole: the provider and its extended properties,
/// the rows removed from the table, the worksheets each query reads from and
/// the checks made on the rows it reads.
/// </para>
/// </remarks>
[Export(typeof(ISsisWorkbookReader))]
public sealed class SsisWorkbookReader : ISsisWorkbookReader
{
    private const string AdapterType = "OleDbDataAdapter";
    private const string CommandType = "OleDbCommand";
    private const string ConnectionType = "OleDbConnection";
    private const string DefaultFirstColumn = "A";
    private const int DefaultStartRow = 1;
    /// <summary>
    /// Stands in for every non-literal part of a connection string, so a property whose value
    /// touches a computed part is dropped rather than read from half its text.
    /// </summary>
    private const char NotLiteral = '\u0001';
    private readonly ISsisPathExpressionEvaluator expressions;

    [ImportingConstructor]
    public SsisWorkbookReader(ISsisPathExpressionEvaluator expressions)
    {
        this.expressions = expressions;
    }

    public SsisWorkbookReadResult? Read(
        ForEachStatementSyntax files,
        string? subfolderVariable,
        SsisScriptSource script,
        SsisPreConversionAssessmentContext ctx)
    {
        var body = files.Statement;
        var syntax = (files.Ancestors().OfType<BaseMethodDeclarationSyntax>().FirstOrDefault() as SyntaxNode) ?? files;
        var index = SsisSyntaxIndex.Of(syntax);
        var connections = index.Locals.ToLookup(local => local.Name, StringComparer.Ordinal);
        var commands = index.Locals.Where(local =>
                local.Value is ObjectCreationExpressionSyntax creation && Named(creation, CommandType))
            .Select(local => local.Name).ToHashSet(StringComparer.Ordinal);
        var readers = index.Creations.Where(each =>
        {
            if (!Within(body, each.Node)) return false;
            if (!Named(each.Node, AdapterType) && !Named(each.Node, CommandType)) return false;
            if (each.Node.ArgumentList is not { } arguments) return false;
            if (arguments.Arguments.Count < 1) return false;
            // An adapter built from a local OleDbCommand is left out, since the command itself is
            // counted as the reader; counting both would turn one query into two readers.
            return arguments.Arguments[0].Expression is not IdentifierNameSyntax { Identifier.ValueText: var name }
                   || !commands.Contains(name);
        }).ToList();
        if (readers.Count == 0) return null;

        var unknowns = new List<TestbedScriptInputFileIssue>();
        var sheets = new List<TestbedScriptWorkbookSheet>();
        string? connection = null;
        // Only a single adapter or command gives a query and connection to read; two or more
        // readers make the workbook ambiguous, and the whole read is reported as unresolved.
        if (readers is [var (creation, scope)] && creation is { ArgumentList.Arguments: var arguments })
        {
            sheets = Sheets(arguments[0].Expression, scope, files, connections, subfolderVariable, ctx, unknowns);
            if (arguments.Count > 1) connection = Connection(arguments[1].Expression, connections, script);
        }
        else unknowns.Add(TestbedScriptInputFileIssue.QueryUnresolved);
        // Every reader that survived may still yield no worksheet, so an empty list is reported as
        // an unresolved source workbook, but only once even if Sheets already added the issue.
        if (sheets.Count == 0 && !unknowns.Contains(TestbedScriptInputFileIssue.QueryUnresolved)) unknowns.Add(TestbedScriptInputFileIssue.QueryUnresolved);

        var properties = Value(ExtendedProperties, connection);
        // The header row is assumed unless HDR=NO is spelled; a missing or unreadable Extended
        // Properties keeps the driver's default of a header row.
        var headerRow = properties == null || !NoHeader.IsMatch(properties);
        var table = Filled(body, index);
        var rows = Rows(body, table, index);
        // Every sheet is looked at: where they disagree on their first
        // column, there is no first column at all.
        string? blank = null;
        var checks = sheets.Select(sheet => sheet.FirstColumn).Distinct(StringComparer.Ordinal).ToList();
        if (checks is [var check]) blank = check;
        // Zero removals become null, so a workbook that drops nothing at the bottom carries no
        // SkipLastRows rather than a zero.
        var skipLastRows = Removed(body, table, index, IsLastRow) is not 0 and var last ? last : (int?)null;

        return new SsisWorkbookReadResult(
            new TestbedScriptWorkbook(
                Value(Provider, connection),
                properties,
                headerRow,
                Removed(body, table, index, IsFirstRow),
                sheets)
            {
                SkipLastRows = skipLastRows,
                LabelRows = LabelRows(rows, headerRow, blank),
            },
            rows?.Identifier.ValueText,
            unknowns);
    }

    /// <summary>The text a connection is opened with, where it is spelled once.</summary>
    /// <remarks>
    /// The connection string is a constant, one concatenated with other
    /// parts, or the value a local was initialized with. Every part that is
    /// not a literal is kept as a marker.
    /// </remarks>
    private static string? Connection(
        ExpressionSyntax expression,
        ILookup<string, (string Name, ExpressionSyntax? Initializer, SyntaxNode Node, SsisSyntaxIndex.Scope Scope)> locals,
        SsisScriptSource script)
    {
        if (expression is not IdentifierNameSyntax { Identifier.ValueText: var name }) return null;
        var creations = locals[name].Select(local => local.Initializer).OfType<ObjectCreationExpressionSyntax>()
            .Where(creation => Named(creation, ConnectionType))
            .Select(creation => creation.ArgumentList?.Arguments.FirstOrDefault()?.Expression)
            .ToList();
        // Exactly one OleDbConnection creation with an argument is needed; none, several, or one
        // without arguments leaves the connection unknown.
        if (creations is not [{ } argument]) return null;

        // A connection string held in a local is followed one step, and only when that name has
        // exactly one declaration.
        if (argument is IdentifierNameSyntax { Identifier.ValueText: var variable }
            && locals[variable].ToList() is [var declaration])
            argument = declaration.Initializer!;

        var text = new StringBuilder();
        foreach (var part in Concatenated(argument))
            text.Append(StringValue(part) ?? NotLiteral.ToString());
        return text.ToString();
    }

    /// <summary>The parts a concatenation is made of, each read on its own.</summary>
    private static IEnumerable<ExpressionSyntax> Concatenated(ExpressionSyntax expression) =>
        expression is BinaryExpressionSyntax { RawKind: (int)SyntaxKind.AddExpression } binary
            ? Concatenated(binary.Left).Concat(Concatenated(binary.Right))
            : [expression];

    private static string? Value(Regex pattern, string? connection)
    {
        if (connection == null || pattern.Match(connection) is not { Success: true } match) return null;
        var value = match.Groups["value"].Value.Trim();
        // A value that holds the marker came in part from code, not from a literal, so it is not
        // reported; an empty value is not reported either.
        return value.Length == 0 || value.Contains(NotLiteral) ? null : value;
    }

    /// <summary>The table <c>Fill</c> fills, where the script fills only one.</summary>
    private static string? Filled(StatementSyntax body, SsisSyntaxIndex index)
    {
        var fills = index.Invocations.Where(call =>
                Within(body, call) && call.Expression is MemberAccessExpressionSyntax { Name.Identifier.Text: "Fill" })
            .Select(call => call.ArgumentList.Arguments.LastOrDefault()?.Expression)
            .OfType<IdentifierNameSyntax>().Select(table => table.Identifier.ValueText)
            .Distinct(StringComparer.Ordinal).ToList();
        // Rows and row removals are only traced when every Fill in the loop targets the same
        // table; with none or several, nothing is read for them.
        return fills is [var table] ? table : null;
    }

    /// <summary>Every call of <c>Rows.RemoveAt</c> on the table that <c>removes</c> accepts.</summary>
    private static int Removed(
        StatementSyntax body,
        string? table,
        SsisSyntaxIndex index,
        Func<ExpressionSyntax, string, bool> removes) =>
        index.Invocations.Count(call =>
            table != null && Within(body, call)
            && call.Expression is MemberAccessExpressionSyntax
                { Name.Identifier.Text: "RemoveAt", Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Rows", Expression: IdentifierNameSyntax { Identifier.ValueText: var wanted } } }
            && wanted == table
            && call.ArgumentList.Arguments is { Count: 1 } arguments
            && removes(arguments[0].Expression, wanted));

    private static bool IsFirstRow(ExpressionSyntax position, string table) =>
        position is LiteralExpressionSyntax { Token.Value: int zero } && zero == 0;

    private static bool IsLastRow(ExpressionSyntax position, string table) =>
        position is BinaryExpressionSyntax
        {
            Left: MemberAccessExpressionSyntax { Name.Identifier.Text: "Count", Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Rows", Expression: IdentifierNameSyntax { Identifier.ValueText: var wanted } } },
            Right: LiteralExpressionSyntax { Token.Value: int one },
        } binary && one == 1
        && binary.IsKind(SyntaxKind.SubtractExpression)
        && wanted == table;

    /// <summary>The loop a script reads the table's rows in, where there is only one.</summary>
    private static ForEachStatementSyntax? Rows(StatementSyntax body, string? table, SsisSyntaxIndex index)
    {
        var loops = index.ForEaches.Where(loop =>
                table != null && Within(body, loop)
                && loop.Expression is MemberAccessExpressionSyntax
                    { Name.Identifier.Text: "Rows", Expression: IdentifierNameSyntax { Identifier.ValueText: var wanted } }
                && wanted == table)
            .ToList();
        return loops is [var loop] ? loop : null;
    }

    /// <summary>
    /// The checks a row loop makes on one cell, where an <c>if</c> without
    /// <c>else</c> skips the row or stops reading when the cell holds a
    /// chosen text.
    /// </summary>
    private static List<TestbedScriptWorkbookLabelRow>? LabelRows(
        ForEachStatementSyntax? rows,
        bool headerRow,
        string? firstColumn)
    {
        if (rows?.Statement is not BlockSyntax block) return null;
        var checks = new List<TestbedScriptWorkbookLabelRow>();
        // Only the loop's top-level if statements without an else are checked, since an else would
        // make the row's fate depend on more than the one cell.
        foreach (var test in block.Statements.OfType<IfStatementSyntax>().Where(test => test.Else == null))
        {
            // A continue skips the row and so maps to Skip, a break ends reading and maps to
            // Stop; any other body is not a label check.
            var action = Only(test.Statement) switch
            {
                ContinueStatementSyntax => TestbedScriptRowAction.Skip,
                BreakStatementSyntax => TestbedScriptRowAction.Stop,
                _ => (TestbedScriptRowAction?)null,
            };
            if (action is not { } decided) continue;
            // The compared text has to be a string constant on one side of == or the argument of
            // Equals; a cell compared with a computed value is skipped.
            if (Compared(test.Condition) is not ({ } value, var wanted)) continue;
            if (SsisScriptCommandReader.Cell(
                    Untrimmed(SsisScriptCommandReader.Converted(value)), rows.Identifier.ValueText, headerRow) is not { } cell)
                continue;
            string? column = null;
            // The column letter is worked out only when every worksheet shares one first column;
            // otherwise the cell index is kept without a column.
            if (firstColumn != null) column = SsisScriptCommandReader.ColumnAfter(firstColumn, cell);
            checks.Add(new TestbedScriptWorkbookLabelRow(wanted, cell, column, decided));
        }
        return checks.Count == 0 ? null : checks;
    }

    private static StatementSyntax Only(StatementSyntax statement) =>
        statement is BlockSyntax { Statements: [var only] } ? only : statement;

    /// <summary>What an <c>if</c> compares, and the text it compares with.</summary>
    /// <remarks>
    /// Either way round, and through <c>Equals</c> as well as <c>==</c>: what
    /// the condition keeps is the same.
    /// </remarks>
    private static (ExpressionSyntax Value, string Wanted)? Compared(ExpressionSyntax condition)
    {
        ExpressionSyntax value;
        string wanted;
        switch (condition)
        {
            // The literal may stand on either side; the right side is tried first, so where both
            // are literals the left becomes the value.
            case BinaryExpressionSyntax { RawKind: (int)SyntaxKind.EqualsExpression } binary when StringValue(binary.Right) is { } right:
                (value, wanted) = (binary.Left, right);
                break;
            case BinaryExpressionSyntax { RawKind: (int)SyntaxKind.EqualsExpression } binary when StringValue(binary.Left) is { } left:
                (value, wanted) = (binary.Right, left);
                break;
            case InvocationExpressionSyntax
            {
                Expression: MemberAccessExpressionSyntax { Name.Identifier.Text: "Equals", Expression: { } target },
                ArgumentList.Arguments: [{ } argument, ..],
            } when StringValue(argument) is { } text:
                value = target;
                wanted = text;
                break;
            default:
                return null;
        }
        return (value, wanted);
    }

    /// <summary>The cell itself, through the <c>Trim</c> a check may add.</summary>
    private static ExpressionSyntax Untrimmed(ExpressionSyntax value) =>
        value is InvocationExpressionSyntax
        {
            // Only an argument-free Trim is looked through; Trim with characters to strip stays as
            // it is and may match no cell.
            ArgumentList.Arguments.Count: 0,
            Expression: MemberAccessExpressionSyntax
            {
                Name.Identifier.Text: "Trim",
                Expression: var target,
            },
        } ? SsisScriptCommandReader.Converted(target) : value;

    private static readonly Regex Provider = new(
        @"(?:^|;)\s*Provider\s*=\s*(?<value>[^;]*?)\s*(?:;|$)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex ExtendedProperties = new(
        @"Extended\s+Properties\s*=\s*(?:""(?<value>[^""]*)""|'(?<value>[^']*)'|(?<value>[^;]*))",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    private static readonly Regex NoHeader = new(
        @"(?:^|;)\s*HDR\s*=\s*NO\s*(?:;|$)",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// The worksheet name ends at the first $, and anything after it up to ] is the cell range, for
    /// example [Data$B3:F] gives sheet Data and range B3:F.
    /// </summary>
    private static readonly Regex Sheet = new(
        @"\bFROM\s*\[(?<sheet>[^\]$]+)\$(?<range>[^\]]*)\]",
        RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// The range needs a first column, with an optional start row and last column; the last row is
    /// matched but not kept. For example B3:F gives B, 3 and F.
    /// </summary>
    private static readonly Regex Range = new(
        @"^(?<first>[A-Za-z]+)(?<start>\d+)?(?::(?<last>[A-Za-z]+)\d*)?$",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// The worksheets a query reads.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The query is either written in place or is a local, in which case every
    /// value the local is given counts, bar <c>null</c>.
    /// </para>
    /// <para>
    /// A query read from a package variable is resolved through the
    /// expression evaluator at its run-time value. What cannot be read is no
    /// worksheet; a query in one branch of an <c>if</c> is read under that
    /// branch's condition.
    /// </para>
    /// </remarks>
    private List<TestbedScriptWorkbookSheet> Sheets(
        ExpressionSyntax query,
        SsisSyntaxIndex.Scope queryScope,
        ForEachStatementSyntax files,
        ILookup<string, (string Name, ExpressionSyntax? Initializer, SyntaxNode Node, SsisSyntaxIndex.Scope Scope)> locals,
        string? subfolderVariable,
        SsisPreConversionAssessmentContext ctx,
        List<TestbedScriptInputFileIssue> issues)
    {
        var commands = new List<(ExpressionSyntax Value, SyntaxNode At, SsisSyntaxIndex.Scope Scope)>();
        // A query held in a local counts every value it is given, except a plain null, so a query
        // set in several branches yields one worksheet for each.
        if (query is IdentifierNameSyntax { Identifier.ValueText: var name })
            commands.AddRange(locals[name].Where(each => !each.Initializer.IsKind(SyntaxKind.NullLiteralExpression))
                .Select(each => (each.Initializer!, each.Node, each.Scope)));
        else commands.Add((query, query, queryScope));

        // The search for the enclosing if stops at the loop over subfolders when one is named, and
        // otherwise at the files loop itself.
        var loop = files.Ancestors().OfType<ForEachStatementSyntax>().FirstOrDefault(each => each.Identifier.ValueText == subfolderVariable) ?? files;
        var sheets = new List<TestbedScriptWorkbookSheet>();
        foreach (var (command, at, scope) in commands)
        {
            var text = StringValue(command);
            var variable = VariableRead(command);
            // A value read from a package variable replaces any literal text, and where the
            // evaluator gives no value the worksheet is counted as unresolved.
            if (variable != null) text = expressions.RunTimeValue(variable, ctx);
            if (text == null || Sheet.Match(text) is not { Success: true } match)
            {
                issues.Add(TestbedScriptInputFileIssue.QueryUnresolved);
                continue;
            }

            var condition = When(at, scope, loop, files, subfolderVariable, issues);
            var range = match.Groups["range"].Value;
            if (range.Length == 0)
            {
                // A query that names no range reads from column A and row 1.
                sheets.Add(new TestbedScriptWorkbookSheet(match.Groups["sheet"].Value, null, DefaultFirstColumn, null, DefaultStartRow, text, variable, condition));
                continue;
            }
            if (Range.Match(range) is not { Success: true } cells)
            {
                issues.Add(TestbedScriptInputFileIssue.QueryUnresolved);
                continue;
            }

            var start = DefaultStartRow;
            if (cells.Groups["start"].Success)
                start = int.Parse(cells.Groups["start"].Value, NumberStyles.None, CultureInfo.InvariantCulture);
            string? last = null;
            if (cells.Groups["last"].Success) last = cells.Groups["last"].Value.ToUpperInvariant();
            sheets.Add(new TestbedScriptWorkbookSheet(
                match.Groups["sheet"].Value, range, cells.Groups["first"].Value.ToUpperInvariant(), last, start, text, variable, condition));
        }
        return sheets;
    }

    /// <summary>The condition a worksheet's name is read under, from the <c>if</c> around it.</summary>
    private static TestbedScriptNameCondition? When(
        SyntaxNode at,
        SsisSyntaxIndex.Scope scope,
        ForEachStatementSyntax outer,
        ForEachStatementSyntax files,
        string? subfolderVariable,
        List<TestbedScriptInputFileIssue> issues)
    {
        IfStatementSyntax? containing = null;
        for (var link = scope; link != null && link.Node != outer && containing == null; link = link.Parent)
            containing = link.Node as IfStatementSyntax;
        // A value set inside the else branch gets no condition, because the negated form of the
        // if's condition is not read.
        if (containing == null || containing.Else is { } alternative && alternative.Span.Contains(at.Span)) return null;
        var condition = SsisScriptNameConditionReader.Read(
            containing.Condition, files.Identifier.ValueText, subfolderVariable);
        // An if whose condition cannot be read is reported, but the worksheet is still kept
        // without a condition.
        if (condition == null) issues.Add(TestbedScriptInputFileIssue.QueryUnresolved);
        return condition;
    }
}
