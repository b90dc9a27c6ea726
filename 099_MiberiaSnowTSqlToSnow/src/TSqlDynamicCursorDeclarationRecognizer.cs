using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Constants;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using SnowFlake.Common.Script.Ast;

namespace Miberia.Snow.TSqlToSnow;

/// <summary>
/// <para>Recognizes, within one Transact-SQL procedure, the fixed shape of dynamic SQL that declares a named,
/// regular cursor, so that the execution, the cursor's open, its declarations and the assignments that build
/// its text can be converted instead of being commented out.</para>
/// <para>Recognition is deliberately strict. Any variation — another shape, a name built at run time, dynamic
/// SQL that is not this one, a procedure with a GOTO — leaves the fragment unrecognized.</para>
/// </summary>
public sealed class TSqlDynamicCursorDeclarationRecognizer
{
    /// <summary>The suffix that makes a cursor's name into the name of the string variable only its fragment assigns.</summary>
    public const string TextVariableSuffix = "_sql";

    /// <summary>The suffix that makes a cursor's name into the name of the variable that receives the rowset.</summary>
    public const string ResultSetVariableSuffix = "_rs";

    /// <summary>The prefix that introduces a T-SQL string literal.</summary>
    private const string QuotePrefix = "'";

    /// <summary>The prefix that introduces a national-string literal.</summary>
    private const string NationalQuotePrefix = "N'";

    /// <summary>The prefix that introduces an unqualified T-SQL variable name.</summary>
    public const string VariablePrefix = "@";

    /// <summary>The space Transact-SQL keeps identifiers in: compared without regard to case.</summary>
    public static readonly IdentifierNameComparer TransactNames = IdentifierNameComparerFactory.Create("Transact", null);

    private readonly Miberia.AnsiSql.AST.SqlCreateProcedure procedure;
    private readonly TSqlRoutineBody body;
    private readonly TSqlPreProcessContext ctx;

    /// <summary>Whether the procedure has been traversed yet.</summary>
    private bool isRecognized;

    /// <summary>
    /// Initializes a recognizer for the procedure to be recognized.
    /// </summary>
    /// <param name="procedure">The procedure declaration that supplied the body being translated.</param>
    /// <param name="body">The body of that procedure.</param>
    /// <param name="ctx">The context of the statement currently being translated.</param>
    private TSqlDynamicCursorDeclarationRecognizer(Miberia.AnsiSql.AST.SqlCreateProcedure procedure, TSqlRoutineBody body, TSqlPreProcessContext ctx)
    {
        this.procedure = procedure;
        this.body = body;
        this.ctx = ctx;
    }

    /// <summary>
    /// The string variable a cursor's name belongs to.
    /// </summary>
    /// <param name="cursorName">The cursor's name.</param>
    public static string GetTextVariableName(string cursorName)
    {
        return cursorName + TextVariableSuffix;
    }

    /// <summary>
    /// The rowset variable a cursor's name belongs to.
    /// </summary>
    /// <param name="cursorName">The cursor's name.</param>
    public static string GetResultSetVariableName(string cursorName)
    {
        return cursorName + ResultSetVariableSuffix;
    }

    /// <summary>
    /// The recognizer for the body of the procedure that encloses the statement being translated, created on
    /// the first request against that procedure and memoized in the context thereafter. Sources other than
    /// Transact-SQL, and statements outside a procedure with a Transact-SQL body, get no recognizer.
    /// </summary>
    /// <param name="ctx">The context of the statement currently being translated.</param>
    /// <param name="migrationDataService">The service that knows the language of the data being migrated.</param>
    public static TSqlDynamicCursorDeclarationRecognizer? ForEnclosingRoutine(TSqlPreProcessContext ctx, IMigrationDataService migrationDataService)
    {
        if (!string.Equals(migrationDataService.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase))
        {
            return null;
        }

        var procedure = ctx.GetParents().FirstOfType<Miberia.AnsiSql.AST.SqlCreateProcedure>(ctx);

        if (procedure is null || procedure.RoutineBody is not TSqlRoutineBody body)
        {
            return null;
        }

        if (!ctx.DynamicCursorDeclarationRecognizers.TryGetValue(procedure, out var recognizer))
        {
            recognizer = new TSqlDynamicCursorDeclarationRecognizer(procedure, body, ctx);

            ctx.DynamicCursorDeclarationRecognizers[procedure] = recognizer;
        }

        return recognizer;
    }

    /// <summary>
    /// The first declaration an execution's string creates, when the recognition of the procedure admitted
    /// that execution. The procedure is recognized on the first request.
    /// </summary>
    /// <param name="execute">The execution to ask about.</param>
    /// <param name="declaration">The first declaration the execution's string creates, when it is admitted.</param>
    public bool TryGetAdmittedDeclaration(SqlExecute execute, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out SqlCursorDeclare? declaration)
    {
        declaration = null;

        // The cheap shape check runs before any traversal. An execution whose string is not a
        // plain cursor declaration is rejected without ever triggering recognition of the
        // procedure.
        if (!TryReadDeclaredCursors(execute, out _, out var cursors))
        {
            return false;
        }

        if (!isRecognized)
        {
            // The flag is set before Recognize runs, so the procedure is traversed at most once
            // per recognizer. A request made while Recognize is still running does not start a
            // second traversal.
            isRecognized = true;

            Recognize();
        }

        // Recognize leaves its decision only as a decoration on the execution. A missing
        // decoration means the execution failed one of the procedure-wide conditions, even though
        // its string has the right shape.
        if (TSqlDecorations.GetDynamicCursorDeclaration(execute, ctx.ItemInstance) is null)
        {
            return false;
        }

        // All declarations in the string name the same cursor over the same column names, so the
        // first one stands for the rest.
        declaration = cursors[0];

        return true;
    }

    /// <summary>
    /// Recognizes, in one traversal, what the procedure's body makes of each of its cursors, and records the
    /// cursor's name on every admitted execution, on the cursor's sole open, on the declarations the
    /// execution's string creates and on the assignments whose text declares that cursor.
    /// </summary>
    private void Recognize()
    {
        var profile = new RoutineProfile();

        // This first traversal is enough to rule out the whole procedure. A GOTO, a read of the
        // cursor rows variable, a CURRENT OF or an irregular cursor name anywhere means no
        // execution in it is admitted.
        profile.Visit(body, isInsideLoop: false, isInsideDynamicSql: false);

        if (profile.HasGoto || profile.ReadsCursorRows || profile.HasPositionedStatement || profile.NamesIrregularCursor)
        {
            return;
        }

        if (procedure.ParameterList is { HasValue: true } parameters)
        {
            // Parameters are visited only once the procedure has passed the checks above. Their
            // names and declared types then count against the text and rowset variable names, and
            // their types feed DeclaredTypes.
            profile.Visit(parameters.Value, isInsideLoop: false, isInsideDynamicSql: false);
        }

        var executions = new List<(SqlExecute Execute, string CursorName, List<SqlCursorDeclare> Cursors)>();
        var executionCounts = new Dictionary<string, int>(TransactNames);

        foreach (var (execute, isInsideLoop) in profile.Executions)
        {
            if (TryReadDeclaredCursors(execute, out var name, out var cursors))
            {
                // Executions inside loops are counted too. A cursor that is also declared by an
                // execution inside a loop therefore blocks the one outside, even though only
                // executions outside loops are candidates.
                executionCounts[name] = executionCounts.GetValueOrDefault(name) + 1;

                if (!isInsideLoop)
                {
                    executions.Add((execute, name, cursors));
                }
            }
        }

        foreach (var (execute, name, cursors) in executions)
        {
            // Each condition is one rule of the admitted shape. The cursor must be declared by
            // exactly one execution, and never statically. No other dynamic text may declare it:
            // the dynamic declaration count must equal this string's own count. No dynamic text
            // may name it. The names built from its suffixes, for example "c1_sql" and "c1_rs",
            // must not already be variables. It must be opened exactly once. Its text variable
            // must be written only by assignments that build it from converted text.
            if (executionCounts[name] == 1
                && !profile.StaticallyDeclared.Contains(name)
                && profile.DynamicallyDeclared.GetValueOrDefault(name) == cursors.Count
                && !profile.NamedInDynamicSql.Contains(name)
                && !profile.VariableNames.Contains(GetTextVariableName(name))
                && !profile.VariableNames.Contains(GetResultSetVariableName(name))
                && TryGetSoleOpen(profile, name, out var open)
                && execute is ISqlDynamicSqlExecution { } dynamicSql
                && dynamicSql.GetDynamicSqlExpression() is SqlDynamicSqlBlockExpr { } script
                && TSqlCursorRecordFieldNames.Resolve(cursors[0]) is { } definitionFields
                && TSqlDynamicCursorStringChecker.GetExecutedVariable(script, ctx.CurrentFileLocator) is { } textVariable
                && profile.TryGetSoleWrites(textVariable, out var textWrites)
                && TSqlDynamicCursorStringChecker.IsBuiltFromConvertedText(textVariable, textWrites, profile.DeclaredTypes, name, definitionFields.Names, ctx.CurrentFileLocator))
            {
                // The same cursor name is recorded on the execution, the open and every
                // declaration. Later conversion steps can then link these nodes through the
                // decoration alone.
                TSqlDecorations.SetDynamicCursorDeclaration(execute, ctx.ItemInstance, name);
                TSqlDecorations.SetDynamicCursorDeclaration(open, ctx.ItemInstance, name);

                foreach (var cursor in cursors)
                {
                    TSqlDecorations.SetDynamicCursorDeclaration(cursor, ctx.ItemInstance, name);
                }

                // Assignments are matched by the cursor name in their first literal, not by the
                // variable they assign. Any assignment outside dynamic SQL whose literal declares
                // this cursor is therefore marked.
                foreach (var assignment in profile.Assignments)
                {
                    if (IsSameCursor(GetDeclaredCursorText(assignment), name))
                    {
                        TSqlDecorations.SetDynamicCursorDeclaration(assignment, ctx.ItemInstance, name);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records on a cursor declaration that is the only statement of a converted script the name of the
    /// cursor its wrapping assignment was admitted for, when the declaration names that cursor and has the
    /// admitted shape.
    /// </summary>
    /// <param name="root">The converted script the declaration is part of.</param>
    /// <param name="assignment">The wrapping Compound, as offered to the assignment policy.</param>
    /// <param name="instance">The declaration's converted node, onto which the decision is recorded.</param>
    public static void RecordEmbeddedDeclaration(IAst root, ICompound? assignment, IDecorable instance)
    {
        // Only an assignment that Recognize marked carries a name. Every other compound leaves the
        // declaration untouched.
        if (assignment is null || TSqlDecorations.GetDynamicCursorDeclaration(assignment, instance) is not { } name)
        {
            return;
        }

        if (root is not TSqlsUnit unit)
        {
            return;
        }

        // The converted script must consist of exactly one cursor declaration. It must name the
        // admitted cursor and have the same plain shape that TryReadDeclaredCursors accepted.
        if (GetStatements(unit) is { Count: 1 } and [TSqlsStat { Statement: SqlCursorDeclare declaration }]
            && IsSameCursor(declaration.CursorName.GetName(NameFormat.Value), name)
            && IsPlainGlobalQueryDeclaration(declaration))
        {
            TSqlDecorations.SetDynamicCursorDeclaration(declaration, instance, name);
        }
    }

    /// <summary>
    /// The cursor name declared by the first string literal in an assignment's expression, when that literal
    /// begins a cursor declaration.
    /// </summary>
    /// <param name="assignment">The assignment whose expression is being asked of.</param>
    public static string? GetDeclaredCursorText(TSqlSetLocalVariableStatement assignment)
    {
        if (!assignment.Expr.HasValue)
        {
            return null;
        }

        // Only the first atom that starts with a quote or N-quote is read; later literals in the
        // expression are ignored. An atom's text keeps its quotes, which is why the pattern is
        // anchored at the quote.
        var literal = assignment.Expr.Value.Descendants()
            .OfType<Atom>()
            .Select(atom => atom.Text)
            .FirstOrDefault(text => text is { } && (text.StartsWith(QuotePrefix, StringComparison.Ordinal) || text.StartsWith(NationalQuotePrefix, StringComparison.OrdinalIgnoreCase)));

        if (literal is null)
        {
            return null;
        }

        var declaration = CursorDeclarationText.Match(literal);

        // Group 1 is the bare name. For N'DECLARE c1 CURSOR FOR SELECT ...' it is "c1". A
        // bracketed name does not match the pattern, so it yields null.
        return declaration.Success ? declaration.Groups[1].Value : null;
    }

    /// <summary>
    /// Reads the cursor declarations an execution's one string creates, accepted only when every batch of
    /// the string is a single plain declaration of the same regular cursor over the same column names.
    /// </summary>
    /// <param name="execute">The execution to inspect.</param>
    /// <param name="cursorName">The cursor name the declarations introduce.</param>
    /// <param name="cursors">The declarations the string creates.</param>
    private static bool TryReadDeclaredCursors(SqlExecute execute, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? cursorName, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<SqlCursorDeclare>? cursors)
    {
        cursorName = null;
        cursors = null;

        // The string must have at least one batch branch. Zero branches, arguments, OUTPUT
        // parameters or options all reject.
        if (!RunsOneStringWithoutParameters(execute) || execute is not ISqlDynamicSqlExecution { } dynamicSql || dynamicSql.GetDynamicSqlExpression() is not SqlDynamicSqlBlockExpr { } script || script.Branches is not { Count: > 0 })
        {
            return false;
        }

        var declared = new List<SqlCursorDeclare>();
        List<string>? firstRecordFieldNames = null;

        foreach (var branch in script.Branches)
        {
            // A branch that failed to parse, or is not a Transact-SQL script, rejects the whole
            // string rather than being skipped.
            if (branch is not TSqlsUnit { IsError: false } unit)
            {
                return false;
            }

            // Each branch must hold exactly one non-error statement, once empty statements are
            // removed, and that statement must be a plain declaration.
            if (GetStatements(unit) is not [TSqlsStat { IsError: false, Statement: SqlCursorDeclare { IsError: false } declaration }] || !IsPlainGlobalQueryDeclaration(declaration))
            {
                return false;
            }

            var name = declaration.CursorName.GetName(NameFormat.Value);

            if (cursorName is null)
            {
                // The first name fixes the cursor and must already be regular. Later names go
                // through IsSameCursor, which also accepts the bracketed form of the same name.
                if (!TSqlCursorRecordFieldNames.IsRegularIdentifier(name))
                {
                    return false;
                }

                cursorName = name;
            }
            else if (!IsSameCursor(cursorName, name))
            {
                return false;
            }

            // Columns must take their names from the query itself. An explicit projection alias
            // list, or any non-empty synthesized alias, rejects the string.
            if (TSqlCursorRecordFieldNames.Resolve(declaration) is not { ProjectionAliases: null } fields || fields.SynthesizedAliases.Any(alias => alias.Length > 0))
            {
                return false;
            }

            if (firstRecordFieldNames is null)
            {
                firstRecordFieldNames = fields.Names;
            }
            else if (!firstRecordFieldNames.SequenceEqual(fields.Names, TransactNames))
            {
                return false;
            }

            declared.Add(declaration);
        }

        if (cursorName is null)
        {
            return false;
        }

        cursors = declared;

        return true;
    }

    /// <summary>
    /// Whether a name, written as it is in the source, names the cursor: its bracketed form is unwrapped,
    /// it must be a regular identifier, and it is compared the way Transact compares identifiers.
    /// </summary>
    /// <param name="candidate">The source text of a name.</param>
    /// <param name="cursorName">The cursor's name.</param>
    public static bool IsSameCursor(string? candidate, string cursorName)
    {
        return TryGetRegularName(candidate, out var same) && TransactNames.Equals(same, cursorName);
    }

    /// <summary>
    /// The regular name a source text names, with its brackets removed, when it is a regular identifier.
    /// </summary>
    /// <param name="text">The source text of a name.</param>
    /// <param name="name">The regular name it names, when it names one.</param>
    private static bool TryGetRegularName(string? text, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? name)
    {
        // A name wrapped in brackets is unwrapped, so "[c1]" becomes "c1". A lone "[" or "[]" is
        // too short or empty and is tested as it stands.
        var candidate = text is { Length: >= 2 } single
            && single[0] == '[' && single[^1] == ']'
                ? single[1..^1]
                : text;

        name = candidate;

        // A null text is never regular. Brackets are removed only once, so "[[c1]]" leaves "[c1]",
        // which then fails the regular-identifier test.
        return name is not null && TSqlCursorRecordFieldNames.IsRegularIdentifier(name);
    }

    /// <summary>
    /// The statements of a script's batches, without its empty statements.
    /// </summary>
    /// <param name="unit">The script to read.</param>
    private static List<IScriptStat> GetStatements(TSqlsUnit unit)
    {
        // Every statement is kept except an empty one. A TSqlsStat is always kept.
        return unit.Batches
            .SelectMany(batch => batch.Statements)
            .Where(statement => statement is TSqlsStat || statement is not TSqlsEmptyStat)
            .ToList();
    }

    /// <summary>
    /// Whether an execution runs one string argument, with no return status, no options, no login or user,
    /// and, for sp_executesql, no output parameter.
    /// </summary>
    /// <param name="execute">The execution to inspect.</param>
    private static bool RunsOneStringWithoutParameters(SqlExecute execute)
    {
        // EXEC('...') must have one argument, with no AS clause and no LOGIN or USER.
        // sp_executesql must have one non-OUTPUT parameter, no return status variable and no WITH
        // clause. Any other execute body is rejected.
        return execute.ExecuteBody switch
        {
            TSqlExecuteStringBody { Argument: [TSqlExecuteArg], Aas.HasValue: false, LoginOrUser.HasValue: false } => true,
            TSqlExecuteSpExecSqlBody { Parameters: [TSqlExecuteProcedureArg { Output.HasValue: false }], ReturnStatusName.HasValue: false, WithClause.HasValue: false } => true,
            _ => false,
        };
    }

    /// <summary>
    /// Whether a declaration has the plain query definition shape: a query rather than an existing cursor,
    /// no FOR UPDATE clause, only the default cursor properties or GLOBAL, and a query that names no variable.
    /// </summary>
    /// <param name="declaration">The declaration to accept or reject.</param>
    private static bool IsPlainGlobalQueryDeclaration(SqlCursorDeclare declaration)
    {
        // The declaration must define its own query; naming an existing cursor is rejected. A FOR
        // UPDATE clause is also rejected.
        if (declaration.SetQueryOrName is not { HasValue: true } setSource || setSource.Value.Expr is not { HasValue1: true } || declaration.UpdatabilityClause.HasValue)
        {
            return false;
        }

        if (declaration.CursorProperties is { HasValue: true } properties)
        {
            // Sensitivity, scrollability and type-warning options reject. The only option allowed
            // is GLOBAL. An empty option list passes.
            if (properties.Value is not TSqlCursorProperties
                {
                    Sensitivity.HasValue: false,
                    Scrollability.HasValue: false,
                    Type_Warning.HasValue: false,
                }
                || !properties.Value.CursorOptions.All(option => option is TSqlCursorGlobal))
            {
                return false;
            }
        }

        // A variable in the query would be resolved when the text runs, not when it is converted,
        // so such a query is not admitted.
        return !NamesOwnVariable(setSource.Value);
    }

    /// <summary>
    /// Whether a query names a variable outside the graft wrappers its comments open.
    /// </summary>
    /// <param name="query">The declaration's source compound.</param>
    private static bool NamesOwnVariable(ICompound query)
    {
        var depth = 0;
        Sequence<IComment>? preceding = null, inner = null, trailing1 = null, trailing2 = null;

        foreach (var atom in query.Descendants().OfType<Atom>())
        {
            // The comments of each atom are read into reused buffers, so each atom's comments
            // replace the previous atom's.
            atom.GetComments(out preceding, out inner, out trailing1, out trailing2);

            // Preceding and inner comments are counted before the atom is tested, and trailing
            // comments after it. An atom is therefore judged by the wrappers that surround it.
            depth = TrackGraftedValues(depth, preceding);
            depth = TrackGraftedValues(depth, inner);

            // A variable inside an open graft wrapper (depth above zero) is not counted as named
            // by the query.
            if (depth == 0 && atom.Text?.StartsWith(VariablePrefix, StringComparison.Ordinal) == true)
            {
                return true;
            }

            depth = TrackGraftedValues(depth, trailing1);
            depth = TrackGraftedValues(depth, trailing2);
        }

        return false;
    }

    /// <summary>
    /// Counts the graft wrappers block comments open with '&lt;&lt;' and close with '&gt;&gt;', leaving out
    /// whole-branch wraps.
    /// </summary>
    /// <param name="depth">The nesting depth so far.</param>
    /// <param name="comments">The comments to count, when there are any.</param>
    private static int TrackGraftedValues(int depth, Sequence<IComment>? comments)
    {
        if (comments is null)
        {
            return depth;
        }

        foreach (var lines in comments.OfType<BlockComment>().SelectMany(comment => comment.Lines))
        {
            var line = lines.TrimStart();

            // A line such as "<<x" opens one level. A line such as "<<BRANCH:..." or "<<BARE:..."
            // changes nothing.
            if (line.StartsWith("<<", StringComparison.Ordinal))
            {
                if (!IsWholeBranchWrap(line["<<".Length..]))
                {
                    depth++;
                }
            }
            else if (line.StartsWith(">>", StringComparison.Ordinal)
                     && depth > 0
                     && !IsWholeBranchWrap(line[">>".Length..]))
            {
                depth--;
            }
        }

        return depth;
    }

    /// <summary>
    /// Whether a wrapper's text, after its arrows, marks a whole-branch wrap.
    /// </summary>
    /// <param name="body">The wrapper's text after its arrows.</param>
    private static bool IsWholeBranchWrap(string body)
    {
        // The markers are compared with case, and only at the start of the text after the arrows.
        return body.StartsWith("BRANCH:", StringComparison.Ordinal)
            || body.StartsWith("BARE:", StringComparison.Ordinal);
    }

    /// <summary>
    /// Finds the one open of a cursor, accepted only when no statement names the cursor GLOBAL, some
    /// statement deallocates it, the open is the only one and does not run inside a loop, and every other
    /// statement naming the cursor follows the open in the statement list that holds it.
    /// </summary>
    /// <param name="profile">What the procedure's body makes of its cursors.</param>
    /// <param name="name">The cursor's name.</param>
    /// <param name="open">The sole statement that opens the cursor, when the one there is can be it.</param>
    private static bool TryGetSoleOpen(RoutineProfile profile, string name, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out TSqlOpen? open)
    {
        open = null;

        // The cursor must have at least one statement outside dynamic SQL. None of them may say
        // GLOBAL, and one of them must be a DEALLOCATE.
        if (!profile.CursorStatements.TryGetValue(name, out var statements)
            || statements.Any(statement => statement.NamesGlobal) || !statements.Any(statement => statement.Node is TSqlDeallocate))
        {
            return false;
        }

        var opens = statements.Where(statement => statement.Node is TSqlOpen).ToList();

        // Exactly one OPEN is allowed, and it must not be in a loop. Its location is known only
        // when it sits directly in a statement list that RecordOpenLocations scans.
        if (opens is not [{ IsInsideLoop: false } sole]
            || sole.Node is not TSqlOpen soleOpen
            || profile.FindStatementList(soleOpen) is not { } location)
        {
            return false;
        }

        // Reference equality is used, so a structurally equal statement elsewhere cannot count as
        // following the open.
        var following = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);

        for (var index = location.Index + 1; index < location.Statements.Count; index++)
        {
            if (location.Statements[index] is { } next)
            {
                following.Add(next);
                // Descendants are included, so a FETCH or CLOSE nested in a later IF or WHILE
                // still counts as following the open.
                following.UnionWith(next.Descendants().OfType<ICompound>());
            }
        }

        // A statement naming the cursor that comes before the open, or that sits in another
        // statement list, rejects it.
        if (!statements.All(statement => statement.Node is TSqlOpen || following.Contains(statement.Node)))
        {
            return false;
        }

        open = soleOpen;

        return true;
    }

    /// <summary>
    /// A statement that names a cursor by its name.
    /// </summary>
    /// <param name="Node">The statement itself.</param>
    /// <param name="IsInsideLoop">Whether the statement is part of a loop body.</param>
    /// <param name="NamesGlobal">Whether the statement names GLOBAL, rather than going by the default.</param>
    private sealed record CursorStatement(ICompound Node, bool IsInsideLoop, bool NamesGlobal);

    /// <summary>
    /// Where a statement is in a statement list, so what follows it is the same list after the index.
    /// </summary>
    /// <param name="Statements">The list holding the statement.</param>
    /// <param name="Index">The statement's index in the list.</param>
    private sealed record StatementLocation(Sequence<ISqlStatement> Statements, int Index);

    /// <summary>
    /// What one traversal of a procedure's body determines, together with the node each cursor statement
    /// resolves to.
    /// </summary>
    private sealed class RoutineProfile
    {
        /// <summary>
        /// The open of each cursor, recorded with where it stands. References, not equality, locate it: two
        /// cursors' statements may hold structurally equal arguments.
        /// </summary>
        private readonly Dictionary<TSqlOpen, StatementLocation> openLocations = new(ReferenceEqualityComparer.Instance);

        /// <summary>Whether the body has a GOTO.</summary>
        public bool HasGoto { get; private set; }

        /// <summary>Whether the body names the cursor rows variable.</summary>
        public bool ReadsCursorRows { get; private set; }

        /// <summary>Whether the body has a positioned statement (CURRENT OF a cursor).</summary>
        public bool HasPositionedStatement { get; private set; }

        /// <summary>Whether a cursor statement names a cursor by a name that is not a regular identifier.</summary>
        public bool NamesIrregularCursor { get; private set; }

        /// <summary>
        /// Where an open stands in the statement list that holds it directly.
        /// </summary>
        /// <param name="open">The open to find.</param>
        public StatementLocation? FindStatementList(TSqlOpen open)
        {
            // Null is returned for an open that no scanned statement list holds directly.
            return openLocations.GetValueOrDefault(open);
        }

        /// <summary>
        /// The assignments of a variable, in source order, when it has some, is declared exactly once without
        /// a value and is read nowhere but inside its own assignments.
        /// </summary>
        /// <param name="variable">The variable a dynamic text executes, normalized as it is stored.</param>
        /// <param name="assignments">The variable's assignments, in source order.</param>
        public bool TryGetSoleWrites(string variable, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out List<TSqlSetLocalVariableStatement>? assignments)
        {
            assignments = assignmentsByVariable.GetValueOrDefault(variable);

            // The variable must have at least one assignment and exactly one declaration. That
            // declaration must give no value and must declare no other variables. The variable
            // must not be read outside its own assignments.
            return assignments is { Count: > 0 }
                && localDeclarations.GetValueOrDefault(variable) == 1
                && !localDeclarationHasValue.GetValueOrDefault(variable)
                && !namedElsewhere.Contains(variable);
        }

        /// <summary>
        /// Records everything in a node and its children that bears on the body's cursors, variables,
        /// executions and assignments, in the order the traversal meets them.
        /// </summary>
        /// <param name="node">The node to visit.</param>
        /// <param name="isInsideLoop">Whether the node is part of a loop body.</param>
        /// <param name="isInsideDynamicSql">Whether the node is part of a dynamic SQL text.</param>
        /// <param name="assignedVariable">
        /// The variable the enclosing SET or DECLARE assigns: its own occurrence on the right-hand side is the
        /// previous value, and naming the variable is not changing anything else.
        /// </param>
        public void Visit(ICompound node, bool isInsideLoop, bool isInsideDynamicSql, string? assignedVariable = null)
        {
            switch (node)
            {
                case SqlGoto:
                    HasGoto = true;
                    break;
                case SqlCurrentOf:
                    HasPositionedStatement = true;
                    break;
                // This case must stay ahead of the ISqlName case. The expression is also a name,
                // and it is still recorded as a variable reference here.
                case TSqlAtNameExpr { } expr when TSqlCursorRowsAnalyzer.IsCursorRows(expr):
                    ReadsCursorRows = true;

                    RecordVariableReference(expr, isInsideDynamicSql, assignedVariable);
                    break;
                case ISqlName name:
                    RecordVariableReference(name, isInsideDynamicSql, assignedVariable);
                    break;
                case SqlDynamicSqlBlockExpr:
                    // Setting the flag changes only the argument passed to this node's children.
                    // Siblings and parents keep their own values.
                    isInsideDynamicSql = true;
                    break;
                case ISqlLoopStatement:
                    isInsideLoop = true;
                    break;
                case SqlExecute execute:
                    // An EXECUTE inside a dynamic text is not run by the procedure itself.
                    if (!isInsideDynamicSql)
                    {
                        // The loop flag records whether any loop encloses the execution, however
                        // deeply.
                        Executions.Add((execute, isInsideLoop));
                    }

                    break;
                case TSqlSetLocalVariableStatement assignment:
                    if (!isInsideDynamicSql)
                    {
                        Assignments.Add(assignment);
                        // When the assigned variable cannot be read, the enclosing assigned
                        // variable is kept for the children.
                        assignedVariable = RecordAssignment(assignment) ?? assignedVariable;
                    }

                    break;
                case TSqlLocalVariableDeclare declaration:
                    if (!isInsideDynamicSql)
                    {
                        assignedVariable = RecordLocalDeclaration(declaration) ?? assignedVariable;
                    }

                    break;
                case TSqlProcedureParameter declaration:
                    if (!isInsideDynamicSql)
                    {
                        // A parameter's type is recorded, but it adds no declaration count. A
                        // parameter can therefore never pass TryGetSoleWrites.
                        RecordType(declaration.GetParameterName(), declaration.DataType);
                    }

                    break;
                case SqlCursorDeclare declaration:
                    // Declarations are recorded inside and outside dynamic SQL alike.
                    // RecordDeclaration separates the two counts.
                    RecordDeclaration(declaration, isInsideDynamicSql);

                    break;
                case TSqlOpen open:
                    RecordStatement(open, open.CursorName, open.Global.HasValue, isInsideLoop, isInsideDynamicSql);

                    break;
                case TSqlFetchStatement fetch:
                    // A FETCH from a variable, or from no plain name, yields no name and is not
                    // recorded.
                    RecordStatement(fetch, fetch.FetchTarget is SqlFetchName fetchName ? fetchName.Name : null, fetch.Global.HasValue, isInsideLoop, isInsideDynamicSql);

                    break;
                case TSqlClose close:
                    RecordStatement(close, close.Value is SqlCloseStatementName closeName ? closeName.Name : null, close.Global.HasValue, isInsideLoop, isInsideDynamicSql);

                    break;
                case TSqlDeallocate deallocate:
                    RecordStatement(deallocate, deallocate.CursorName, deallocate.Global.HasValue, isInsideLoop, isInsideDynamicSql);

                    break;
            }

            // The opens a node's statement lists hold are located before its children are visited.
            RecordOpenLocations(node);

            foreach (var child in node.Children())
            {
                if (child is not null)
                {
                    Visit(child, isInsideLoop, isInsideDynamicSql, assignedVariable);
                }
            }
        }

        /// <summary>
        /// Remembers, for every open a statement list holds directly, which list and at which index, so the
        /// open can be asked about by the identity of its node rather than by comparing statements.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        private void RecordOpenLocations(ICompound node)
        {
            foreach (var statements in GetStatementLists(node))
            {
                for (var index = 0; index < statements.Count; index++)
                {
                    // Only an OPEN that is itself a whole statement of the list is located. An
                    // OPEN nested deeper is found only when its own enclosing list is scanned.
                    if (statements[index] is TSqlStat { Stat: TSqlOpen open })
                    {
                        openLocations[open] = new StatementLocation(statements, index);
                    }
                }
            }
        }

        /// <summary>
        /// Yields the statement lists a node holds directly: a routine body's or compound's statements, a
        /// try-catch's two lists, an IF's branches and a WHILE's body.
        /// </summary>
        /// <param name="node">The node being visited.</param>
        private static IEnumerable<Sequence<ISqlStatement>> GetStatementLists(ICompound node)
        {
            switch (node)
            {
                case TSqlRoutineBody body:
                    yield return body.Statements;
                    break;
                case SqlCompoundStat compound:
                    yield return compound.Statements;
                    break;
                case TSqlTryCatchStatement tryCatch:
                    yield return tryCatch.TryStatement;
                    yield return tryCatch.CatchStatement;
                    break;
                case SqlBaseIf ifStatement:
                    yield return ifStatement.Statements;
                    // Every ELSE IF branch is a separate list. An open in one branch is followed
                    // only by statements in that same branch.
                    foreach (var elseIf in ifStatement.ElseIf)
                    {
                        yield return elseIf.Statements;
                    }
                    if (ifStatement.Else is { HasValue: true } elseBranch)
                    {
                        yield return elseBranch.Value.Statements;
                    }
                    break;
                case SqlWhile { Body: not null } whileStatement:
                    yield return whileStatement.Body.Statements;
                    break;
            }
        }

        /// <summary>
        /// Records a cursor declaration. A declaration inside a dynamic SQL text is counted as a dynamic
        /// declaration and does nothing else here.
        /// </summary>
        /// <param name="declaration">The declaration to record.</param>
        /// <param name="isInsideDynamicSql">Whether the declaration is part of a dynamic SQL text.</param>
        private void RecordDeclaration(SqlCursorDeclare declaration, bool isInsideDynamicSql)
        {
            if (ReadCursorName(declaration.CursorName) is not { } name)
            {
                return;
            }

            if (isInsideDynamicSql)
            {
                // Each dynamic declaration adds one. Recognize compares the total with the
                // execution's own declaration count to rule out any other text that declares the
                // cursor.
                DynamicallyDeclared[name] = DynamicallyDeclared.GetValueOrDefault(name) + 1;

                return;
            }

            StaticallyDeclared.Add(name);
        }

        /// <summary>
        /// Records a statement that names a cursor. Inside a dynamic SQL text only the name is remembered;
        /// elsewhere the statement is kept with whether it is inside a loop and whether it names GLOBAL.
        /// </summary>
        /// <param name="node">The statement.</param>
        /// <param name="cursorName">The name the statement names the cursor by.</param>
        /// <param name="namesGlobal">Whether the statement names GLOBAL, rather than going by the default.</param>
        /// <param name="isInsideLoop">Whether the statement is part of a loop body.</param>
        /// <param name="isInsideDynamicSql">Whether the statement is part of a dynamic SQL text.</param>
        private void RecordStatement(ICompound node, SqlName? cursorName, bool namesGlobal, bool isInsideLoop, bool isInsideDynamicSql)
        {
            if (ReadCursorName(cursorName) is not { } name)
            {
                return;
            }

            if (isInsideDynamicSql)
            {
                NamedInDynamicSql.Add(name);

                return;
            }

            if (!CursorStatements.TryGetValue(name, out var statements))
            {
                statements = [];

                CursorStatements[name] = statements;
            }

            statements.Add(new CursorStatement(node, isInsideLoop, namesGlobal));
        }

        /// <summary>
        /// The regular name a statement or declaration names a cursor by. A variable yields none; any other
        /// name that is not a regular identifier yields none and is recorded as irregular.
        /// </summary>
        /// <param name="cursorName">The name the statement names the cursor by, when it names one.</param>
        private string? ReadCursorName(SqlName? cursorName)
        {
            var text = cursorName?.GetName(NameFormat.Value);

            // A cursor variable, or an empty name, is neither recorded nor treated as irregular.
            if (string.IsNullOrEmpty(text) || text.StartsWith(VariablePrefix, StringComparison.Ordinal))
            {
                return null;
            }

            if (!TryGetRegularName(text, out var name))
            {
                // Any irregular name anywhere disqualifies the whole procedure in Recognize.
                NamesIrregularCursor = true;

                return null;
            }

            return name;
        }

        /// <summary>
        /// Records a name a node refers to, and, outside dynamic SQL, a variable read anywhere but in its own
        /// assignment.
        /// </summary>
        /// <param name="name">The name the node is recorded for.</param>
        /// <param name="isInsideDynamicSql">Whether the reference is part of a dynamic SQL text.</param>
        /// <param name="assignedVariable">
        /// The variable the enclosing SET or DECLARE assigns: an occurrence there is the previous value's own
        /// read and is not counted.
        /// </param>
        private void RecordVariableReference(ISqlName name, bool isInsideDynamicSql, string? assignedVariable)
        {
            AddVariableName(name);

            // The right-hand-side occurrence of the variable being assigned is not counted. For
            // example, "SET @s = @s + '...'" does not count as a read of @s elsewhere.
            if (!isInsideDynamicSql && name is TSqlAtName or TSqlAtNameExpr && TryNormalizeVariable(name.GetName(NameFormat.Value), out var variable) && !TransactNames.Equals(variable, assignedVariable))
            {
                namedElsewhere.Add(variable);
            }
        }

        /// <summary>
        /// Records a variable name occurring in the body, without its prefix.
        /// </summary>
        /// <param name="name">The name the node names something by.</param>
        private void AddVariableName(ISqlName name)
        {
            var text = name.GetName(NameFormat.Value);

            if (text.StartsWith(VariablePrefix, StringComparison.Ordinal))
            {
                // Names are stored without "@", so "@c1_sql" is stored as "c1_sql". This lets them
                // be compared with the names built from the cursor's name.
                VariableNames.Add(text[VariablePrefix.Length..]);
            }
        }

        /// <summary>
        /// Records an assignment of a variable and reports which variable that is, so a reference inside the
        /// expression can be told apart from one elsewhere.
        /// </summary>
        /// <param name="assignment">The assignment to record.</param>
        private string? RecordAssignment(TSqlSetLocalVariableStatement assignment)
        {
            if (!TryNormalizeVariable(assignment.VariableName.GetName(NameFormat.Value), out var variable))
            {
                return null;
            }

            if (!assignmentsByVariable.TryGetValue(variable, out var assignments))
            {
                assignments = [];

                assignmentsByVariable[variable] = assignments;
            }

            assignments.Add(assignment);

            return variable;
        }

        /// <summary>
        /// Records a DECLARE statement's variables: their types, how many times the body declares each, and
        /// whether a declaration gives it a value or declares more than one variable. Reports the variable
        /// when the statement declares exactly one, or null otherwise.
        /// </summary>
        /// <param name="declaration">The declaration to record.</param>
        private string? RecordLocalDeclaration(TSqlLocalVariableDeclare declaration)
        {
            string? only = null;

            var names = new HashSet<string>(TransactNames);

            foreach (var name in declaration.VariablesNames.Names)
            {
                AddVariableName(name);

                RecordType(name.GetName(NameFormat.Value), declaration.DataType.Value is SqlDataTypeAttribute { DataType: { } type } ? type : null);

                if (TryNormalizeVariable(name.GetName(NameFormat.Value), out var variable))
                {
                    // Every declaration adds one, even in separate scopes. A variable declared
                    // twice can therefore never pass TryGetSoleWrites.
                    localDeclarations[variable] = localDeclarations.GetValueOrDefault(variable) + 1;

                    // A DECLARE with more than one variable counts as giving a value. Once any
                    // declaration gives a value, later ones cannot clear it.
                    localDeclarationHasValue[variable] = localDeclarationHasValue.GetValueOrDefault(variable)
                        || declaration.AssignExpression.HasValue || declaration.VariablesNames.Names.Count != 1;

                    names.Add(variable);

                    only = variable;
                }
            }

            // The variable is reported only when the DECLARE names exactly one. DECLARE @a, @b
            // gives no assigned variable, so reads of either inside it count as reads elsewhere.
            return names.Count == 1 ? only : null;
        }

        /// <summary>
        /// Records a variable's declared type, or null once its declarations disagree.
        /// </summary>
        /// <param name="name">The variable's name as it is written.</param>
        /// <param name="type">The declared type, or null when it cannot be described.</param>
        private void RecordType(string name, SqlDataType? type)
        {
            var key = TSqlRuntimeAssembledSqlPlanner.NormalizeName(name);

            // The type stays only while the name has a single declaration. A second declaration
            // sets it to null for good, even when both declare the same type.
            if (!DeclaredTypes.TryAdd(key, type))
            {
                // A name declared more than once — distinct scopes can reuse one — must not vouch for either type.
                DeclaredTypes[key] = null;
            }
        }

        private static bool TryNormalizeVariable(string? text, [System.Diagnostics.CodeAnalysis.NotNullWhen(true)] out string? name)
        {
            name = null;

            if (text?.StartsWith(VariablePrefix, StringComparison.Ordinal) != true)
            {
                return false;
            }

            // A name that does not start with "@" yields false and is never normalized.
            name = TSqlRuntimeAssembledSqlPlanner.NormalizeName(text);

            return true;
        }

        /// <summary>The EXECUTE statements outside dynamic SQL, with whether each of them is inside a loop.</summary>
        public List<(SqlExecute Execute, bool IsInsideLoop)> Executions { get; } = [];

        /// <summary>The variable assignments outside dynamic SQL, in the order a traversal meets them.</summary>
        public List<TSqlSetLocalVariableStatement> Assignments { get; } = [];

        /// <summary>The cursors declared outside dynamic SQL.</summary>
        public HashSet<string> StaticallyDeclared { get; } = new(TransactNames);

        /// <summary>How many times dynamic SQL texts declare each cursor.</summary>
        public Dictionary<string, int> DynamicallyDeclared { get; } = new(TransactNames);

        /// <summary>The cursors that statements inside dynamic SQL texts name.</summary>
        public HashSet<string> NamedInDynamicSql { get; } = new(TransactNames);

        /// <summary>
        /// Every statement outside dynamic SQL that names a cursor by that cursor's name, in the order the
        /// traversal meets them.
        /// </summary>
        public Dictionary<string, List<CursorStatement>> CursorStatements { get; } = new(TransactNames);

        /// <summary>
        /// Every name a textual occurrence refers to a variable by, without its prefix.
        /// </summary>
        public HashSet<string> VariableNames { get; } = new(TransactNames);

        /// <summary>
        /// Each declared name's type: the single one its declarations give it, or null once it is declared
        /// more than once or one of them declares no describable type.
        /// </summary>
        public Dictionary<string, SqlDataType?> DeclaredTypes { get; } = new(TransactNames);

        /// <summary>
        /// The counts are keyed by the normalized variable name. TryGetSoleWrites reads them only
        /// for the variable that an executed text names.
        /// </summary>
        private readonly Dictionary<string, int> localDeclarations = new(TransactNames);
        private readonly Dictionary<string, bool> localDeclarationHasValue = new(TransactNames);
        private readonly Dictionary<string, List<TSqlSetLocalVariableStatement>> assignmentsByVariable = new(TransactNames);
        private readonly HashSet<string> namedElsewhere = new(TransactNames);
    }

    /// <summary>
    /// Matches a string literal that begins a cursor declaration.
    /// </summary>
    private static readonly Regex CursorDeclarationText = new(@"^N?'\s*DECLARE\s+([A-Za-z_][A-Za-z0-9_$#@]*)\s+CURSOR\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Compiled);

}
