/*
 * Rewrites a PL/SQL anonymous block that drives a single DBMS_SQL cursor through open, parse,
 * bind, define, execute, fetch and close into Snowflake Scripting. The new code runs the SQL with
 * EXECUTE IMMEDIATE and, when rows are fetched, reads them from a RESULTSET through a cursor.
 * TryRewriteAnonymous first has TryAnalyze walk the original Oracle block and fill a ProtocolPlan
 * with the statement index of each protocol step, the binds, defines and fetch destinations, and
 * the kind of SQL; any shape it does not recognise makes the whole rewrite decline. Every later
 * helper reads that shared plan and pairs the original and converted statement lists by index.
 * Protocol steps are replaced or dropped, other statements are kept with bare locals turned into
 * host parameters, and the declare section and exception handlers are rebuilt.
 */
using System.Text;
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.DynamicSql.Tree;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow;

public static class OraDbmsSqlCursorProtocolRewriter
{
    /// <summary>
    /// Fully qualified DBMS_SQL names compared with NamesEqual: OPEN_CURSOR, NATIVE and V7 are
    /// matched as bare names, EXECUTE and FETCH_ROWS as function calls, and PARSE, BIND_VARIABLE,
    /// DEFINE_COLUMN, COLUMN_VALUE and CLOSE_CURSOR as procedure call names.
    /// </summary>
    private const string OpenCursor = "DBMS_SQL.OPEN_CURSOR";
    private const string Parse = "DBMS_SQL.PARSE";
    private const string BindVariable = "DBMS_SQL.BIND_VARIABLE";
    private const string DefineColumn = "DBMS_SQL.DEFINE_COLUMN";
    private const string Execute = "DBMS_SQL.EXECUTE";
    private const string FetchRows = "DBMS_SQL.FETCH_ROWS";
    private const string ColumnValue = "DBMS_SQL.COLUMN_VALUE";
    private const string CloseCursor = "DBMS_SQL.CLOSE_CURSOR";
    private const string IsOpen = "DBMS_SQL.IS_OPEN";
    private const string Native = "DBMS_SQL.NATIVE";
    private const string V7 = "DBMS_SQL.V7";
    /// <summary>
    /// Variable that BuildDeclarations declares to hold static SQL text; when the parse reads a
    /// local variable, SqlVariableName is that variable instead and no such declaration is added.
    /// </summary>
    private const string SqlTextName = "sql_text";
    /// <summary>
    /// RESULTSET variable that receives the EXECUTE IMMEDIATE result whenever the plan fetches
    /// rows; the cursor declared at the fetch site is opened over it.
    /// </summary>
    private const string ResultName = "dbms_sql_result";
    /// <summary>
    /// Loop variable of the generated FOR over the cursor; fetched values are read as its fields,
    /// named by ProjectionName.
    /// </summary>
    private const string RecordName = "dbms_sql_record";
    /// <summary>
    /// Declarations with this name, the cursor's name or error_results are dropped from the rebuilt
    /// declare section by ShouldRemoveDeclaration.
    /// </summary>
    private const string CallResultsName = "call_results";
    /// <summary>
    /// Alias that AddStableScalarAlias gives the single projection of an empty scalar query, so the
    /// record field read in the loop has a known name whatever the projected expression is.
    /// </summary>
    private const string EmptyScalarFetchColumnAlias = "dbms_sql_col_1";
    /// <summary>
    /// Marker texts for AddProtocolMarker; the define/fetch text is chosen whenever the plan has a
    /// fetch.
    /// </summary>
    private const string CursorProtocolDescription = "THE DBMS_SQL CURSOR PROTOCOL WAS REPLACED WITH EXECUTE IMMEDIATE. THE ORACLE CURSOR ID AND PARSER MODE (NATIVE/V7) HAVE NO EQUIVALENT.";
    private const string DefineFetchProtocolDescription = "THE DBMS_SQL DEFINE/FETCH PROTOCOL WAS REPLACED WITH A RESULTSET CURSOR. COLUMN BUFFER SIZES ARE NOT USED IN SNOWFLAKE.";

    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;
    /// <summary>
    /// Matches WHERE 1 = 0 anywhere in the static text, in any case and spacing, such as "where
    /// 1=0"; together with a scalar fetch it sets EmptyScalarFetch.
    /// </summary>
    private static readonly Regex EmptyScalarQuery = new(@"\bWHERE\s+1\s*=\s*0\b", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);
    /// <summary>
    /// Matches only queries made of literal numbers with aliases, optionally FROM DUAL, joined by
    /// UNION ALL: "SELECT 1 AS a FROM DUAL UNION ALL SELECT -2.5 AS b" matches, "SELECT col AS a
    /// FROM t" does not. A SELECT with no define is accepted only when its static text matches.
    /// </summary>
    private static readonly Regex SafeUnfetchedQuery = new(@"^\s*SELECT\s+[+-]?\d+(?:\.\d+)?\s+AS\s+[A-Za-z_][A-Za-z0-9_]*(?:\s+FROM\s+DUAL)?(?:\s+UNION\s+ALL\s+SELECT\s+[+-]?\d+(?:\.\d+)?\s+AS\s+[A-Za-z_][A-Za-z0-9_]*(?:\s+FROM\s+DUAL)?)*\s*$", RegexOptions.IgnoreCase | RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <summary>
    /// Kind taken from the leading letters of the SQL text by GetSqlStatementKind; Unknown makes
    /// TryAnalyze decline, and the other kinds steer the no-op, parse-time execution and row-count
    /// choices.
    /// </summary>
    private enum SqlStatementKind
    {
        Unknown,
        Select,
        Insert,
        Update,
        Delete,
        Merge,
        Create,
        Drop,
        Truncate,
        Analyze
    }

    /// <summary>
    /// Scalar is an IF whose body holds only COLUMN_VALUE calls; Loop is a LOOP that starts with
    /// EXIT WHEN FETCH_ROWS(cursor) = 0; None means the block never fetches.
    /// </summary>
    private enum FetchKind
    {
        None,
        Scalar,
        Loop
    }

    /// <summary>
    /// Mutable result of TryAnalyze that every rewrite helper reads; its statement indices are
    /// positions in the block body, which RewriteStatements treats as the same positions in the
    /// original and converted lists.
    /// </summary>
    private sealed class ProtocolPlan
    {
        /// <summary>
        /// An index of -1 means the step was not seen; TryAnalyze requires open, parse, execute and
        /// close, while the fetch and the SQL-variable assignment stay optional.
        /// </summary>
        public int OpenIndex { get; set; } = -1;
        public int ParseIndex { get; set; } = -1;
        public int ExecuteIndex { get; set; } = -1;
        public int FetchIndex { get; set; } = -1;
        public int CloseIndex { get; set; } = -1;
        public int SqlAssignmentIndex { get; set; } = -1;
        /// <summary>
        /// Simple name of the variable assigned from OPEN_CURSOR; every later protocol call must
        /// pass this name as its cursor argument.
        /// </summary>
        public string CursorName { get; set; } = string.Empty;
        /// <summary>
        /// Variable assigned from EXECUTE; the rewrite gives it SQLROWCOUNT for DML and 0
        /// otherwise.
        /// </summary>
        public string ExecuteResultName { get; set; } = string.Empty;
        public string SqlVariableName { get; set; } = SqlTextName;
        public SqlStatementKind SqlKind { get; set; }
        /// <summary>
        /// Unescaped text of a literal parse argument, in its Oracle form; null when the SQL comes
        /// from a variable. ValidateBindings, ProjectionName and the empty-scalar test read only
        /// this text.
        /// </summary>
        public string? StaticSql { get; set; }
        /// <summary>
        /// Rebuilt right side of the last assignment to the SQL variable before the parse, emitted
        /// in place of that assignment when UsesSourceSqlVariable is set.
        /// </summary>
        public SqlExpr? SqlAssignmentExpression { get; set; }
        public bool UsesSourceSqlVariable { get; set; }
        /// <summary>
        /// Set for CREATE, DROP and TRUNCATE that are not no-ops, so EXECUTE IMMEDIATE is emitted
        /// where the parse stood rather than at the execute call.
        /// </summary>
        public bool ExecuteAtParse { get; set; }
        /// <summary>
        /// Set for ANALYZE and a static CREATE INDEX: no EXECUTE IMMEDIATE and no sql_text
        /// declaration are emitted, and the first statement is marked unsupported.
        /// </summary>
        public bool IsAnalyzeNoOp { get; set; }
        public bool IsDml { get; set; }
        /// <summary>
        /// True for a scalar fetch over static SQL containing WHERE 1 = 0; such a plan may have
        /// only one destination and is fetched through a FOR loop.
        /// </summary>
        public bool EmptyScalarFetch { get; set; }
        public FetchKind FetchKind { get; set; }
        public List<BindSite> Binds { get; } = [];
        public List<DefineSite> Defines { get; } = [];
        public List<FetchDestination> FetchDestinations { get; } = [];
        /// <summary>
        /// Placeholder names in the order the static SQL holds them; this order sets the USING list
        /// of EXECUTE IMMEDIATE.
        /// </summary>
        public List<string> PlaceholderNames { get; } = [];
        /// <summary>
        /// All locals declared in the original block, compared without case; only these names are
        /// turned into host parameters.
        /// </summary>
        public HashSet<string> LocalNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Locals whose declaration initializer is the empty string literal.
        /// </summary>
        public HashSet<string> EmptyStringLocalNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Targets of concatenating assignments inside the fetch loop; a local in both this set and
        /// EmptyStringLocalNames gets its declaration re-initialized to an empty string.
        /// </summary>
        public HashSet<string> LoopAccumulatorNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        public List<ISqlStatement> SourceStatements { get; set; } = [];

        /// <summary>
        /// The statements before the given index, in order, so positions in the prefix match
        /// positions in the full list.
        /// </summary>
        public IEnumerable<ISqlStatement> SourceStatementsBefore(int index) => SourceStatements.Take(index);
    }

    /// <summary>
    /// Index is the statement position of the BIND_VARIABLE call, NormalizedName the placeholder
    /// without colon in upper case, TempName the dbms_sql_bind_N local declared for it, and Value
    /// the bound name or literal.
    /// </summary>
    private sealed record BindSite(int Index, string NormalizedName, string TempName, SqlExpr Value);
    /// <summary>
    /// Ordinal is the 1-based column position passed to DEFINE_COLUMN.
    /// </summary>
    private sealed record DefineSite(int Index, int Ordinal, string BufferName);
    /// <summary>
    /// Destination is the simple name of the variable that COLUMN_VALUE writes the column with this
    /// ordinal into.
    /// </summary>
    private sealed record FetchDestination(int Ordinal, string Destination);

    /// <summary>
    /// Returns true with the rewritten block, or false with result left as converted when the
    /// protocol is not recognised or a converted piece cannot be recovered. The plan is built from
    /// original, while kept statements, declarations and handlers come from converted, and the two
    /// are matched by statement index.
    /// </summary>
    public static bool TryRewriteAnonymous(
        OraPlSqlBlock original,
        OraPlSqlBlock converted,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        out OraPlSqlBlock result)
    {
        result = converted;
        if (!TryAnalyze(original, ctx, out var plan))
        {
            return false;
        }

        // Static SQL is rebuilt from the analyzed text through OraDbmsSqlTextRewriter; SQL held in
        // a variable is taken from the parse call at the same index in converted.
        SqlExpr? parseExpression;
        if (plan.StaticSql is not null)
        {
            parseExpression = CreateStaticSqlExpression(plan.StaticSql);
        }
        else if (!TryGetConvertedParseExpression(converted, plan.ParseIndex, ctx, out parseExpression))
        {
            return false;
        }

        // EmptyScalarFetch needs static SQL, so the expression here is the string literal built
        // just above and the alias can be spliced into its text.
        if (plan.EmptyScalarFetch)
        {
            parseExpression = AddStableScalarAlias(parseExpression!);
        }

        if (parseExpression is null)
        {
            return false;
        }

        // The parse expression only becomes the sql_text initializer; with a source SQL variable
        // the rewritten assignment in the body supplies the text instead.
        var declarations = BuildDeclarations(converted, plan, parseExpression);
        var body = RewriteStatements(original, converted, plan, ewiProcessor, ctx);
        if (body is null)
        {
            return false;
        }

        // The DECLARE keyword is emitted only when at least one declaration remains.
        var declareSection = Sql.DeclareStatement(
            declare: declarations.Count > 0,
            value: Sql.DeclarationItemList(Sequence.Create(declarations)));
        var exception = RewriteException(converted.Body.ExceptionHandlerClause, ctx);
        // The converted block keeps its own shape; only its declare section, statements and
        // exception handlers are replaced.
        result = converted.Copy(declareSection, converted.Body.Copy(Sequence.Create(body), exception, null, ctx), ctx);

        // Marking comes only after every step has succeeded, so a declined block is not marked
        // here.
        original.MarkTransformation(ctx, AssessmentStatus.Migrated);
        return true;
    }

    /// <summary>
    /// Builds the plan in one pass over the top-level statements, then checks order, binds and
    /// fetches as a whole. A repeated step, any DBMS_SQL use outside the recognised steps, or a
    /// reference to the cursor or a bound variable outside the protocol returns false. The plan is
    /// filled even on false, but the caller reads it only on true.
    /// </summary>
    private static bool TryAnalyze(OraPlSqlBlock block, OraToSnowContext ctx, out ProtocolPlan plan)
    {
        plan = new ProtocolPlan();
        var statements = block.Body.Stats.ToList();
        plan.SourceStatements = statements;
        // Every declared local is recorded, and those whose initializer is the empty string
        // literal are also kept apart for BuildDeclarations.
        if (block.DeclareSection.Value?.Value.Value is SqlDeclarationItemList declarations)
        {
            foreach (var declaration in declarations.List.Select(item => item.Item).OfType<SqlLocalVariableDeclare>())
            {
                var names = declaration.VariablesNames.Names
                    .Select(name => name.GetName(NameFormat.Simple))
                    .ToList();
                plan.LocalNames.UnionWith(names);
                if (declaration.AssignExpression.Value?.Value is SqlExpr initializer
                    && TryGetLiteralText(initializer, out var initialValue)
                    && initialValue.Length == 0)
                {
                    plan.EmptyStringLocalNames.UnionWith(names);
                }
            }
        }

        // The facts are flags precomputed in the block's decorations; a block without any DBMS_SQL
        // use, or with a use flagged unsupported, is declined before the walk.
        var facts = OraDecorations.GetDbmsSqlProtocolFacts(block, ctx.ItemInstance);
        if (facts == OraDbmsSqlProtocolFacts.None || facts.HasFlag(OraDbmsSqlProtocolFacts.Unsupported))
        {
            return false;
        }

        for (var index = 0; index < statements.Count; index++)
        {
            var statement = OraDbmsSqlProtocolHelpers.Unwrap(statements[index]);
            if (statement is OraPlAssignmentStatement assignment)
            {
                // OPEN_CURSOR appears as a bare name on the right of the assignment; a second
                // open, or a target that yields no name, declines.
                if (IsNamedExpression(assignment.Expression, OpenCursor))
                {
                    if (plan.OpenIndex >= 0 || !TryGetAssignmentTarget(assignment, out var cursorName))
                    {
                        return false;
                    }

                    plan.CursorName = cursorName;
                    plan.OpenIndex = index;
                    continue;
                }

                // The execute must assign its result to a variable and pass, as its only argument,
                // the cursor name recorded by the open.
                if (IsNamedFunction(assignment.Expression, Execute))
                {
                    if (plan.ExecuteIndex >= 0
                        || !TryGetAssignmentTarget(assignment, out var target)
                        || !TryGetFunctionCursor(assignment.Expression, out var executeCursor)
                        || !OraDbmsSqlProtocolHelpers.NamesEqual(executeCursor, plan.CursorName))
                    {
                        return false;
                    }

                    plan.ExecuteResultName = target;
                    plan.ExecuteIndex = index;
                    continue;
                }
            }

            // Each recognised call is handled and skipped with continue, so the fetch and
            // stray-DBMS_SQL checks below see only statements that were not a protocol step.
            if (statement is OraPlProcedureCall call && OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var callName))
            {
                if (OraDbmsSqlProtocolHelpers.NamesEqual(callName, Parse))
                {
                    if (!AnalyzeParse(call, index, plan, ctx))
                    {
                        return false;
                    }

                    continue;
                }

                if (OraDbmsSqlProtocolHelpers.NamesEqual(callName, BindVariable))
                {
                    if (!AnalyzeBind(call, index, plan))
                    {
                        return false;
                    }

                    continue;
                }

                if (OraDbmsSqlProtocolHelpers.NamesEqual(callName, DefineColumn))
                {
                    if (!AnalyzeDefine(call, index, plan))
                    {
                        return false;
                    }

                    continue;
                }

                if (OraDbmsSqlProtocolHelpers.NamesEqual(callName, CloseCursor))
                {
                    if (!HasCursorArgument(call, plan.CursorName) || plan.CloseIndex >= 0)
                    {
                        return false;
                    }

                    plan.CloseIndex = index;
                    continue;
                }
            }

            // A statement containing FETCH_ROWS anywhere is the single fetch site; any other
            // statement that still contains DBMS_SQL, such as an IS_OPEN check, declines the whole
            // block.
            if (ContainsNamedCall(statement, OraDbmsSqlProtocolFacts.FetchRows, ctx.ItemInstance))
            {
                if (plan.FetchIndex >= 0 || !AnalyzeFetch(statement, index, plan, ctx.ItemInstance))
                {
                    return false;
                }
            }
            else if (ContainsDbmsSql(statement, ctx.ItemInstance))
            {
                return false;
            }
        }

        // A copy of the out parameter, because C# lambdas cannot capture out parameters and the
        // All checks below use lambdas.
        var analyzedPlan = plan;
        // Enforces open < parse < execute < close, binds and defines strictly between parse and
        // execute, and any fetch strictly between execute and close; open 0, parse 1, bind 2,
        // execute 3, fetch 4, close 5 passes.
        if (plan.OpenIndex < 0
            || plan.ParseIndex < 0
            || plan.ExecuteIndex < 0
            || plan.CloseIndex < 0
            || string.IsNullOrEmpty(plan.CursorName)
            || plan.SqlKind == SqlStatementKind.Unknown
            || plan.OpenIndex >= plan.ParseIndex
            || plan.ParseIndex >= plan.ExecuteIndex
            || plan.ExecuteIndex >= plan.CloseIndex
            || !plan.Binds.All(bind => analyzedPlan.ParseIndex < bind.Index && bind.Index < analyzedPlan.ExecuteIndex)
            || !plan.Defines.All(define => analyzedPlan.ParseIndex < define.Index && define.Index < analyzedPlan.ExecuteIndex)
            || (plan.FetchIndex >= 0 && (plan.FetchIndex <= plan.ExecuteIndex || plan.FetchIndex >= plan.CloseIndex)))
        {
            return false;
        }

        if (!ValidateBindings(plan) || !ValidateFetch(plan))
        {
            return false;
        }

        // A CREATE whose SQL comes from a variable is never a no-op, because StartsWithSqlWords
        // returns false on null text.
        plan.IsAnalyzeNoOp = plan.SqlKind == SqlStatementKind.Analyze
            || (plan.SqlKind == SqlStatementKind.Create && StartsWithSqlWords(plan.StaticSql, "CREATE", "INDEX"));
        // The is-pattern binds tighter than &&, so this reads as not a no-op and kind in CREATE,
        // DROP or TRUNCATE.
        plan.ExecuteAtParse = !plan.IsAnalyzeNoOp
            && plan.SqlKind is SqlStatementKind.Create or SqlStatementKind.Drop or SqlStatementKind.Truncate;
        plan.IsDml = plan.SqlKind is SqlStatementKind.Insert or SqlStatementKind.Update or SqlStatementKind.Delete or SqlStatementKind.Merge;
        // A SELECT whose columns are never defined has no fetch to rewrite, so it is kept only
        // when its static text matches SafeUnfetchedQuery.
        if (plan.SqlKind == SqlStatementKind.Select && plan.Defines.Count == 0 &&
            (plan.StaticSql is null || !SafeUnfetchedQuery.IsMatch(plan.StaticSql)))
        {
            return false;
        }

        // Last check: neither the cursor nor a bound variable may appear in any statement the
        // rewrite keeps as it is.
        return !HasReferenceOutsideProtocol(statements, plan);
    }

    /// <summary>
    /// Returns true when a statement outside the handled protocol positions names the cursor or a
    /// variable passed as a bind value. The rewrite removes the cursor's declaration, so any other
    /// use of it would be left dangling; bound variables are checked the same way.
    /// </summary>
    private static bool HasReferenceOutsideProtocol(List<ISqlStatement> statements, ProtocolPlan plan)
    {
        // Absent steps add -1, which no loop index matches.
        var handledIndices = new HashSet<int>
        {
            plan.OpenIndex,
            plan.ParseIndex,
            plan.ExecuteIndex,
            plan.CloseIndex,
            plan.FetchIndex,
            plan.SqlAssignmentIndex
        };
        foreach (var bind in plan.Binds)
        {
            handledIndices.Add(bind.Index);
        }

        foreach (var define in plan.Defines)
        {
            handledIndices.Add(define.Index);
        }

        // Only binds whose value is a name contribute; literal bind values have nothing to
        // reference elsewhere.
        var protocolNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var bind in plan.Binds)
        {
            if (bind.Value is ISqlName name)
            {
                var simpleName = name.GetName(NameFormat.Simple);
                if (!string.IsNullOrEmpty(simpleName))
                {
                    protocolNames.Add(simpleName);
                }
            }
        }

        for (var index = 0; index < statements.Count; index++)
        {
            if (handledIndices.Contains(index))
            {
                continue;
            }

            var statement = OraDbmsSqlProtocolHelpers.Unwrap(statements[index]);
            if (ReferencesSimpleName(statement, plan.CursorName))
            {
                return true;
            }

            foreach (var protocolName in protocolNames)
            {
                if (ReferencesSimpleName(statement, protocolName))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// True when the node itself, or any descendant of a compound node, is an unqualified name
    /// equal to name; an empty name never matches.
    /// </summary>
    private static bool ReferencesSimpleName(IAst node, string name)
    {
        if (string.IsNullOrEmpty(name))
        {
            return false;
        }

        if (IsSimpleName(node, name))
        {
            return true;
        }

        if (node is not ICompound compound)
        {
            return false;
        }

        foreach (var descendant in compound.Descendants(false))
        {
            if (IsSimpleName(descendant, name))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// A name whose full form contains a dot, such as rec.c, counts as qualified and is not matched
    /// even when its last part equals name.
    /// </summary>
    private static bool IsSimpleName(IAst node, string name)
    {
        return node is ISqlName sqlName
            && !sqlName.GetName(NameFormat.Full).Contains('.', StringComparison.Ordinal)
            && OraDbmsSqlProtocolHelpers.NamesEqual(sqlName.GetName(NameFormat.Simple), name);
    }

    /// <summary>
    /// Accepts one PARSE on the opened cursor whose language argument is DBMS_SQL.NATIVE or
    /// DBMS_SQL.V7 and records where its SQL comes from. A literal gives StaticSql and the kind; a
    /// local variable needs its last earlier assignment to be rebuildable by
    /// TryBuildSqlAssignmentExpression, and the kind is read from that assignment's first literal.
    /// </summary>
    private static bool AnalyzeParse(OraPlProcedureCall call, int index, ProtocolPlan plan, OraToSnowContext ctx)
    {
        if (plan.ParseIndex >= 0
            || !HasCursorArgument(call, plan.CursorName)
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1) is not SqlExpr sqlArgument
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 2) is not { } languageMode
            || (!IsNamedExpression(languageMode, Native) && !IsNamedExpression(languageMode, V7)))
        {
            return false;
        }

        // A SQL argument converted into a dynamic SQL block is turned back into its source
        // expression first; a null recovery declines.
        var sqlExpression = RecoverDynamicSqlExpression(sqlArgument, ctx);
        if (sqlExpression is null)
        {
            return false;
        }

        plan.ParseIndex = index;
        if (TryGetLiteralText(sqlExpression, out var staticSql))
        {
            plan.StaticSql = staticSql;
            plan.SqlKind = GetSqlStatementKind(staticSql);
            plan.SqlVariableName = SqlTextName;
            return true;
        }

        if (sqlExpression is not ISqlName sqlVariable)
        {
            return false;
        }

        plan.SqlVariableName = sqlVariable.GetName(NameFormat.Simple);
        // The indexes from Select count within the prefix, which starts at zero, so they equal
        // positions in the full list; LastOrDefault keeps the nearest assignment, and with none
        // the default tuple has a null statement and fails the check below.
        var prior = plan.SourceStatementsBefore(index)
            .Select((statement, statementIndex) => (Statement: OraDbmsSqlProtocolHelpers.Unwrap(statement), Index: statementIndex))
            .Where(candidate => candidate.Statement is OraPlAssignmentStatement previous
                && TryGetAssignmentTarget(previous, out var previousTarget)
                && OraDbmsSqlProtocolHelpers.NamesEqual(previousTarget, plan.SqlVariableName))
            .LastOrDefault();
        // For v_sql := 'SELECT a FROM t WHERE id = ' || v_id, the first literal gives SELECT and
        // the assignment is rebuilt with v_id as a host parameter; an expression with no literal
        // at all declines.
        if (prior.Statement is not OraPlAssignmentStatement priorAssignment
            || !TryGetLeadingLiteral(priorAssignment.Expression, out var leadingSql)
            || !TryBuildSqlAssignmentExpression(priorAssignment.Expression, plan, out var assignedSql))
        {
            return false;
        }

        plan.SqlAssignmentIndex = prior.Index;
        plan.SqlAssignmentExpression = assignedSql;
        plan.SqlKind = GetSqlStatementKind(leadingSql);
        plan.UsesSourceSqlVariable = true;
        return true;
    }

    /// <summary>
    /// Accepts a bind whose placeholder name is a literal and whose value is a name, a plain
    /// literal or a q-quoted literal; each call adds a new site even when the placeholder repeats,
    /// and CreateExecuteExpression uses the last one per name.
    /// </summary>
    private static bool AnalyzeBind(OraPlProcedureCall call, int index, ProtocolPlan plan)
    {
        if (!HasCursorArgument(call, plan.CursorName)
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1) is not SqlExpr nameExpression
            || !TryGetLiteralText(nameExpression, out var name)
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 2) is not SqlExpr value
            || (value is not ISqlName && value is not SqlLiteralExpr && value is not OraQStringLiteralExpr))
        {
            return false;
        }

        // For example ' :Id ' becomes ID; a name that is empty or only colons declines.
        var normalizedName = NormalizeBindName(name);
        if (string.IsNullOrEmpty(normalizedName))
        {
            return false;
        }

        // Temp names number the binds from 1 in call order, so the third bind gets
        // dbms_sql_bind_3.
        plan.Binds.Add(new BindSite(index, normalizedName, $"dbms_sql_bind_{plan.Binds.Count + 1}", value));
        return true;
    }

    /// <summary>
    /// Records a DEFINE_COLUMN with a positive literal ordinal and a variable buffer; any further
    /// arguments are not read.
    /// </summary>
    private static bool AnalyzeDefine(OraPlProcedureCall call, int index, ProtocolPlan plan)
    {
        if (!HasCursorArgument(call, plan.CursorName)
            || !TryGetPositiveInteger(OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1), out var ordinal)
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 2) is not ISqlName output)
        {
            return false;
        }

        plan.Defines.Add(new DefineSite(index, ordinal, output.GetName(NameFormat.Simple)));
        return true;
    }

    /// <summary>
    /// Classifies the single statement that contains FETCH_ROWS: an IF without ELSIF or ELSE whose
    /// body is only COLUMN_VALUE calls is a scalar fetch, and a LOOP that begins with the
    /// conventional exit and reads at least one column is a loop fetch. Anything else declines, as
    /// does a decorated fetch cursor that is not the plan's cursor.
    /// </summary>
    private static bool AnalyzeFetch(ISqlStatement statement, int index, ProtocolPlan plan, IDecorable instance)
    {
        if (!AllFunctionCursorsMatch(statement, plan.CursorName, instance))
        {
            return false;
        }

        if (statement is SqlIfStatement scalarIf)
        {
            if (scalarIf.ElseIf.Count > 0 || scalarIf.Else.HasValue)
            {
                return false;
            }

            var extracted = ExtractColumnValues(scalarIf.Statements, plan.CursorName, instance);
            // The count comparison rejects any IF body statement that is not a COLUMN_VALUE call,
            // since only those produce destinations.
            if (extracted is null || extracted.Count != scalarIf.Statements.Count())
            {
                return false;
            }

            plan.FetchKind = FetchKind.Scalar;
            plan.FetchDestinations.AddRange(extracted);
        }
        else if (statement is SqlLoop loop)
        {
            var fetchedStatements = loop.Body.Statements.ToList();
            // BuildLoopStatements drops this leading exit, because the generated cursor FOR loop
            // ends by itself when rows run out; a second FETCH_ROWS later in the body declines.
            if (fetchedStatements.Count == 0
                || !IsConventionalFetchExit(fetchedStatements[0], plan.CursorName)
                || fetchedStatements.Skip(1).Any(inner => ContainsNamedCall(inner, OraDbmsSqlProtocolFacts.FetchRows, instance)))
            {
                return false;
            }

            var extracted = ExtractColumnValues(fetchedStatements, plan.CursorName, instance);
            if (extracted is null || extracted.Count == 0)
            {
                return false;
            }

            plan.FetchKind = FetchKind.Loop;
            plan.FetchDestinations.AddRange(extracted);
            // Loop-body assignments whose right side is a concatenation, such as v_list := v_list
            // || v_name, mark their target as an accumulator.
            foreach (var assignment in loop.Body.Statements.Select(OraDbmsSqlProtocolHelpers.Unwrap).OfType<OraPlAssignmentStatement>()
                         .Where(assignment => assignment.Expression is SqlConcatenation))
            {
                if (TryGetAssignmentTarget(assignment, out var targetName))
                {
                    plan.LoopAccumulatorNames.Add(targetName);
                }
            }
        }
        else
        {
            return false;
        }

        plan.FetchIndex = index;
        // WHERE 1 = 0 is tested on the Oracle text; only scalar fetches over static SQL qualify.
        plan.EmptyScalarFetch = plan.FetchKind == FetchKind.Scalar
            && plan.StaticSql is not null
            && EmptyScalarQuery.IsMatch(plan.StaticSql);
        // An empty scalar fetch reads one aliased column, so more than one destination declines.
        return !plan.EmptyScalarFetch || plan.FetchDestinations.Count == 1;
    }

    /// <summary>
    /// Matches exactly EXIT WHEN DBMS_SQL.FETCH_ROWS(cursor) = 0 with no label, no alias on the
    /// comparison and the literal 0 on the right; 0 = FETCH_ROWS(c) or FETCH_ROWS(c) &lt; 1 do not
    /// match.
    /// </summary>
    private static bool IsConventionalFetchExit(ISqlStatement statement, string cursorName)
    {
        return OraDbmsSqlProtocolHelpers.Unwrap(statement) is SqlFlowInterruptionStatement { Action.Kind: Miberia.AnsiSql.AST.Keyword.Exit,
                   LabelName.HasValue: false,
                   When.HasValue: true,
                   Condition: { HasValue: true } condition } &&
               condition.Value is SqlEql
               {
                   Alias.HasValue: false
               } comparison &&
               IsNamedFunction(comparison.Left, FetchRows) &&
               TryGetFunctionCursor(comparison.Left, out var conditionCursor) &&
               OraDbmsSqlProtocolHelpers.NamesEqual(conditionCursor, cursorName) &&
               comparison.Right is SqlLiteralExpr { } zeroLiteral &&
               zeroLiteral
                   .GetLiteral(LiteralFormat.Unquoted)
                   .Equals("0", StringComparison.Ordinal);
    }

    /// <summary>
    /// Collects one destination per COLUMN_VALUE call, in statement order, and returns null when a
    /// COLUMN_VALUE is malformed or another statement uses DBMS_SQL without also containing
    /// FETCH_ROWS. Statements without DBMS_SQL give nothing, and statements holding FETCH_ROWS,
    /// such as a loop's exit, pass through.
    /// </summary>
    private static List<FetchDestination>? ExtractColumnValues(IEnumerable<ISqlStatement> statements, string cursorName, IDecorable instance)
    {
        var destinations = new List<FetchDestination>();
        foreach (var statement in statements)
        {
            var unwrapped = OraDbmsSqlProtocolHelpers.Unwrap(statement);
            if (unwrapped is OraPlProcedureCall call
                && OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var name)
                && OraDbmsSqlProtocolHelpers.NamesEqual(name, ColumnValue))
            {
                // Only the three-argument form with the plan's cursor, a positive literal ordinal
                // and a variable destination is accepted; forms with more arguments decline.
                if (!HasCursorArgument(call, cursorName)
                    || call.ParameterList.Value?.Arguments.Count != 3
                    || !TryGetPositiveInteger(OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1), out var ordinal)
                    || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 2) is not ISqlName destination)
                {
                    return null;
                }

                destinations.Add(new FetchDestination(ordinal, destination.GetName(NameFormat.Simple)));
            }
            else if (ContainsDbmsSql(unwrapped, instance)
                     && !ContainsNamedCall(unwrapped, OraDbmsSqlProtocolFacts.FetchRows, instance))
            {
                return null;
            }
        }

        return destinations;
    }

    /// <summary>
    /// Only static SQL is scanned for placeholders, so SQL from a variable must have no binds at
    /// all. Otherwise placeholder names and bound names must be the same set, ignoring case: for
    /// SQL with :a and :b, binding only A declines, as does an extra bind C.
    /// </summary>
    private static bool ValidateBindings(ProtocolPlan plan)
    {
        var placeholders = new List<string>();
        if (plan.StaticSql is not null)
        {
            placeholders = OraDbmsSqlTextRewriter.FindBindPlaceholders(plan.StaticSql);
        }

        if (placeholders.Count == 0)
        {
            return plan.Binds.Count == 0;
        }

        var boundNames = plan.Binds.Select(bind => bind.NormalizedName).ToHashSet(StringComparer.OrdinalIgnoreCase);
        if (placeholders.Any(name => !boundNames.Contains(name))
            || boundNames.Any(name => !placeholders.Contains(name, StringComparer.OrdinalIgnoreCase)))
        {
            return false;
        }

        // These names, in order, drive the USING list of the generated EXECUTE IMMEDIATE.
        plan.PlaceholderNames.AddRange(placeholders);
        return true;
    }

    /// <summary>
    /// Defines without a fetch, or a fetch without defines, decline; the comment below gives the
    /// rules for the rest.
    /// </summary>
    private static bool ValidateFetch(ProtocolPlan plan)
    {
        if (plan.Defines.Count == 0)
        {
            return plan.FetchKind == FetchKind.None;
        }

        // Ordinals must be unique on each side, and the defined ordinals must equal the fetched
        // ordinals. For example, defines {1,2} with fetches {2,1} pass, while defines {1,2} with
        // fetches {1} fail. A fetch loop reads the row's fields by column name, so its SQL must be
        // static.
        if (plan.FetchKind == FetchKind.None || plan.FetchDestinations.Count == 0
            || plan.FetchKind == FetchKind.Loop && plan.StaticSql is null
            || plan.Defines.Select(item => item.Ordinal).Distinct().Count() != plan.Defines.Count
            || plan.FetchDestinations.Select(item => item.Ordinal).Distinct().Count() != plan.FetchDestinations.Count)
        {
            return false;
        }

        // Sorted arrays compare as sets here, since both sides were just shown to be free of
        // duplicates.
        var defineOrdinals = plan.Defines.Select(item => item.Ordinal).Order().ToArray();
        var fetchOrdinals = plan.FetchDestinations.Select(item => item.Ordinal).Order().ToArray();
        return defineOrdinals.SequenceEqual(fetchOrdinals);
    }

    /// <summary>
    /// Builds the new declare section in order: a sql_text declaration initialised with the parse
    /// expression, unless the block's own SQL variable is used or the statement is a no-op; the
    /// converted declarations without the cursor and call-result variables; one typed temp per
    /// bind; and a RESULTSET when rows are fetched.
    /// </summary>
    private static List<SqlDeclarationItemWithSemiColon> BuildDeclarations(
        OraPlSqlBlock converted,
        ProtocolPlan plan,
        SqlExpr parseExpression)
    {
        var declarations = new List<SqlDeclarationItemWithSemiColon>();
        if (!plan.UsesSourceSqlVariable && !plan.IsAnalyzeNoOp)
        {
            declarations.Add(Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(plan.SqlVariableName))),
                Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NVarchar))),
                Sql.LocalVariableAssignExpression(Sql.AssignDefault(), parseExpression))));
        }

        if (converted.DeclareSection.Value?.Value.Value is SqlDeclarationItemList declarationList)
        {
            foreach (var item in declarationList.List)
            {
                if (item.Item is SqlLocalVariableDeclare variable
                    && variable.VariablesNames.Names.Any(name => ShouldRemoveDeclaration(name, plan)))
                {
                    continue;
                }

                // A declaration holding a local that started as '' and accumulates in the fetch
                // loop is rebuilt with its converted type and an empty-string default, replacing
                // whatever initializer the converted declaration carries; every name in that item
                // gets the new default.
                if (item.Item is SqlLocalVariableDeclare numericInitialized
                    && numericInitialized.DataType.HasValue
                    && numericInitialized.VariablesNames.Names.Any(name =>
                        plan.EmptyStringLocalNames.Contains(name.GetName(NameFormat.Simple))
                        && plan.LoopAccumulatorNames.Contains(name.GetName(NameFormat.Simple))))
                {
                    var clearedInitializer = Sql.LocalVariableAssignExpression(Sql.AssignDefault(), CreateSqlStringLiteral(string.Empty));
                    var clearedDeclaration = Sql.LocalVariableDeclare(numericInitialized.VariablesNames, numericInitialized.DataType.Value, clearedInitializer);
                    declarations.Add(Sql.DeclarationItemWithSemiColon(clearedDeclaration));
                    continue;
                }

                declarations.Add(item);
            }
        }

        // Temps are declared without initializer; the assignment emitted at each bind site gives
        // them their value before EXECUTE IMMEDIATE runs.
        foreach (var bind in plan.Binds)
        {
            declarations.Add(Sql.DeclarationItemWithSemiColon(Sql.LocalVariableDeclare(
                Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(bind.TempName))),
                GetBindDataType(bind, converted),
                null)));
        }

        if (plan.FetchKind != FetchKind.None)
        {
            declarations.Add(Sql.DeclarationItemWithSemiColon(Sf.ResultsetDeclaration(Sql.SimpleName(ResultName))));
        }

        return declarations;
    }

    /// <summary>
    /// Picks a bind temp's type: NUMBER for a signed numeric literal, tested before the general
    /// literal case, NVARCHAR for other literals, the declared type of a bound local when the
    /// converted declare section has one, and VARIANT otherwise, such as for an undeclared name.
    /// </summary>
    private static SqlTypeAttribute GetBindDataType(BindSite bind, OraPlSqlBlock converted)
    {
        if (bind.Value is SqlSignedNumericLiteral)
        {
            return Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Number)));
        }

        if (bind.Value is SqlLiteralExpr or OraQStringLiteralExpr)
        {
            return Sql.DataTypeAttribute(Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.NVarchar)));
        }

        if (bind.Value is ISqlName name
            && converted.DeclareSection.Value?.Value.Value is SqlDeclarationItemList declarationList
            && declarationList.List.Select(item => item.Item).OfType<SqlLocalVariableDeclare>().FirstOrDefault(item =>
                item.VariablesNames.Names.Any(candidate => OraDbmsSqlProtocolHelpers.NamesEqual(candidate.GetName(NameFormat.Simple), name.GetName(NameFormat.Simple)))) is { DataType.HasValue: true } declaration)
        {
            return declaration.DataType.Value;
        }

        return Sql.DataTypeAttribute(Sql.VariantType());
    }

    /// <summary>
    /// Walks the original statements and, for each index, emits a replacement built from the plan
    /// or from the converted statement at the same index, returning null when a converted
    /// counterpart has the wrong shape. Open, define and close calls emit nothing, and at most one
    /// protocol marker is attached.
    /// </summary>
    private static List<ISqlStatement>? RewriteStatements(
        OraPlSqlBlock original,
        OraPlSqlBlock converted,
        ProtocolPlan plan,
        IEwiProcessor ewiProcessor,
        OraToSnowContext ctx)
    {
        var originalStatements = original.Body.Stats.ToList();
        var convertedStatements = converted.Body.Stats.ToList();
        // Statements are paired by index, so a shorter converted list cannot be aligned.
        if (convertedStatements.Count < originalStatements.Count)
        {
            return null;
        }

        plan.SourceStatements = originalStatements;
        var result = new List<ISqlStatement>();
        var markerEmitted = false;
        for (var index = 0; index < originalStatements.Count; index++)
        {
            if (index == plan.OpenIndex || plan.Defines.Any(site => site.Index == index) || index == plan.CloseIndex)
            {
                continue;
            }

            // The bind's value is read from the converted call, so the temp receives the converted
            // expression rather than the Oracle one.
            if (plan.Binds.FirstOrDefault(site => site.Index == index) is { } bind)
            {
                if (!TryGetConvertedCall(convertedStatements[index], BindVariable, out var originalBind)
                    || OraDbmsSqlProtocolHelpers.ArgumentAt(originalBind, 2) is not { } value)
                {
                    return null;
                }

                result.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(bind.TempName), value)));
                continue;
            }

            // The parse itself produces nothing unless the statement executes at parse; then
            // EXECUTE IMMEDIATE goes here and the execute step below only sets its result
            // variable.
            if (index == plan.ParseIndex)
            {
                if (plan.ExecuteAtParse)
                {
                    var execute = CreateExecute(plan);
                    AddProtocolMarker(execute, plan, ewiProcessor, ctx);
                    result.Add(execute);
                    markerEmitted = true;
                }

                continue;
            }

            // The original SQL assignment is replaced by its rebuilt form, with locals as host
            // parameters.
            if (index == plan.SqlAssignmentIndex)
            {
                if (plan.SqlAssignmentExpression is null)
                {
                    return null;
                }

                result.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(plan.SqlVariableName), plan.SqlAssignmentExpression)));
                continue;
            }

            // With a fetch the execution becomes ResultName := (EXECUTE IMMEDIATE ...), so the
            // cursor at the fetch site can read the rows.
            if (index == plan.ExecuteIndex)
            {
                if (!plan.ExecuteAtParse && !plan.IsAnalyzeNoOp)
                {
                    var execute = CreateExecute(plan);
                    if (plan.FetchKind != FetchKind.None)
                    {
                        execute = CreateResultsetAssignment(plan);
                    }

                    AddProtocolMarker(execute, plan, ewiProcessor, ctx);
                    result.Add(execute);
                    markerEmitted = true;
                }

                // The variable that received the EXECUTE result gets SQLROWCOUNT after DML and 0
                // for every other kind, including SELECT.
                SqlExpr rowCount = plan.IsDml
                    ? Sql.SingleNameExpr("SQLROWCOUNT")
                    : Sql.SignedNumericLiteral(0);
                result.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(plan.ExecuteResultName), rowCount)));
                continue;
            }

            if (index == plan.FetchIndex)
            {
                result.AddRange(CreateFetchStatements(originalStatements[index], convertedStatements[index], plan, ctx.ItemInstance));
                continue;
            }

            // Every remaining statement is the converted one, with direct local references in
            // INSERT VALUES, SELECT INTO and UPDATE bound as host parameters.
            result.Add(BindRetainedStatement(convertedStatements[index], plan, ctx));
        }

        // A no-op block emits no EXECUTE IMMEDIATE, so the marker goes on the first emitted
        // statement instead; an empty result gets none.
        if (!markerEmitted && result.Count > 0)
        {
            AddProtocolMarker(result[0], plan, ewiProcessor, ctx);
        }

        if (plan.IsAnalyzeNoOp && result.Count > 0)
        {
            ewiProcessor.AddEwiDecoration(result[0], ctx, IssueName.UnsupportedForThisScenario);
        }

        return result;
    }

    /// <summary>
    /// Declares a cursor over the RESULTSET at the fetch site. A scalar fetch with rows becomes
    /// OPEN, FETCH INTO the destinations, and CLOSE; a loop fetch or an empty scalar fetch becomes
    /// a FOR loop over the cursor whose record is dbms_sql_record.
    /// </summary>
    private static IEnumerable<ISqlStatement> CreateFetchStatements(
        ISqlStatement originalFetch,
        ISqlStatement convertedFetch,
        ProtocolPlan plan,
        IDecorable instance)
    {
        yield return Sf.Stat(Sf.InlineDeclaration(Sf.CursorDeclaration(
            Sql.SimpleName(plan.CursorName),
            Sql.CursorSetQueryOrName(Sql.SimpleName(ResultName)))));

        if (plan.FetchKind == FetchKind.Scalar && !plan.EmptyScalarFetch)
        {
            yield return Sf.Stat(Sql.OpenStatement(Sql.SimpleName(plan.CursorName)));
            // Ordering by ordinal makes FETCH INTO assign column 1 to the variable that
            // COLUMN_VALUE read column 1 into, whatever order the calls had in the IF body.
            var targets = plan.FetchDestinations
                .OrderBy(item => item.Ordinal)
                .Select(item => Sql.Argument(Sql.SingleNameExpr(item.Destination)))
                .Cast<SqlArgumentBase>()
                .ToList();
            var into = Sql.FetchStatementInto(Sql.Into(Sequence.Create<SqlArgumentBase, SqlComma>(targets)));
            yield return Sf.Stat(Sql.FetchStatement(Sql.FetchName(Sql.SimpleName(plan.CursorName)), action: into));
            yield return Sf.Stat(Sql.CloseStatement(Sql.CloseStatementName(Sql.SimpleName(plan.CursorName))));
            yield break;
        }

        // For an empty scalar fetch the loop body runs once per row, so zero times for WHERE 1 =
        // 0, leaving the destination as it was, like an IF body skipped when FETCH_ROWS returns 0.
        var body = BuildLoopStatements(originalFetch, convertedFetch, plan, instance);
        yield return Sf.Stat(Sql.ForStatement(
            AsInKeyword.In,
            Sf.ForCursorBody(Sql.SimpleName(plan.CursorName)),
            Sql.ForDoLoopBody(Sequence.Create(body)),
            Sql.NameList(Sequence.Create<SqlName, SqlComma>(Sql.SimpleName(RecordName)))));
    }

    /// <summary>
    /// Builds the FOR loop body. For a loop fetch it walks the original and converted body
    /// statements together: the exit is dropped, each COLUMN_VALUE becomes an assignment from the
    /// record field, assignments that TryBuildSqlAssignmentExpression can rebuild are rebuilt, and
    /// everything else is copied from converted.
    /// </summary>
    private static List<ISqlStatement> BuildLoopStatements(
        ISqlStatement originalFetch,
        ISqlStatement convertedFetch,
        ProtocolPlan plan,
        IDecorable instance)
    {
        // Reached only for an empty scalar fetch, because CreateFetchStatements handles other
        // scalar fetches without a loop.
        if (plan.FetchKind == FetchKind.Scalar)
        {
            // An empty scalar fetch supports exactly one destination; AnalyzeFetch declines one
            // with more.
            var destination = plan.FetchDestinations.Single();
            return
            [
                CreateRecordAssignment(destination, plan)
            ];
        }

        // An unexpected shape gives an empty loop body rather than a failure.
        if (OraDbmsSqlProtocolHelpers.Unwrap(originalFetch) is not SqlLoop originalLoop
            || OraDbmsSqlProtocolHelpers.Unwrap(convertedFetch) is not SqlLoop convertedLoop)
        {
            return [];
        }

        var originalStatements = originalLoop.Body.Statements.ToList();
        var convertedStatements = convertedLoop.Body.Statements.ToList();
        var result = new List<ISqlStatement>();
        // Ordinals read so far in this body; a destination is replaced by its record field only
        // after its COLUMN_VALUE, so statements before it still see the variable itself.
        var fetchedOrdinals = new HashSet<int>();
        for (var index = 0; index < originalStatements.Count && index < convertedStatements.Count; index++)
        {
            if (ContainsNamedCall(originalStatements[index], OraDbmsSqlProtocolFacts.FetchRows, instance))
            {
                continue;
            }

            // For the body EXIT ...; COLUMN_VALUE(c, 1, v_name); v_list := v_list || v_name with
            // both names declared locals, the second statement becomes v_name :=
            // dbms_sql_record.<column 1 field> and the third v_list := v_list as a host parameter
            // || the same record field.
            if (OraDbmsSqlProtocolHelpers.Unwrap(originalStatements[index]) is OraPlProcedureCall call
                && OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var name)
                && OraDbmsSqlProtocolHelpers.NamesEqual(name, ColumnValue)
                && TryGetPositiveInteger(OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1), out var ordinal))
            {
                // Single cannot miss or see two matches here, since ValidateFetch made destination
                // ordinals unique and ExtractColumnValues recorded every COLUMN_VALUE of this
                // body.
                var destination = plan.FetchDestinations.Single(item => item.Ordinal == ordinal);
                result.Add(CreateRecordAssignment(destination, plan));
                fetchedOrdinals.Add(ordinal);
            }
            else if (OraDbmsSqlProtocolHelpers.Unwrap(originalStatements[index]) is OraPlAssignmentStatement assignment
                     && assignment.Expression is not SqlSignedNumericLiteral
                     && TryGetAssignmentTarget(assignment, out var target)
                     && TryBuildSqlAssignmentExpression(assignment.Expression, plan, out var expression, fetchedOrdinals))
            {
                result.Add(Sf.Stat(Sf.AssignStat(Sql.SimpleName(target), expression)));
            }
            else
            {
                // Numeric-literal assignments, such as a counter reset, and expressions outside
                // the forms TryBuildSqlAssignmentExpression handles are copied as converted.
                result.Add(convertedStatements[index]);
            }
        }

        return result;
    }

    /// <summary>
    /// Assigns the destination from the record field that ProjectionName gives for its ordinal.
    /// </summary>
    private static ISqlStatement CreateRecordAssignment(FetchDestination destination, ProtocolPlan plan)
    {
        var projection = ProjectionName(plan, destination.Ordinal);
        var access = Sql.MemberAccessExpr(Sql.SingleNameExpr(RecordName), Sql.SimpleName(projection));
        return Sf.Stat(Sf.AssignStat(Sql.SimpleName(destination.Destination), access));
    }

    private static SfStat CreateExecute(ProtocolPlan plan)
    {
        return Sf.Stat(CreateExecuteExpression(plan));
    }

    private static SfStat CreateResultsetAssignment(ProtocolPlan plan)
    {
        var executeExpression = CreateExecuteExpression(plan);
        var assignment = Sf.AssignStat(Sql.SimpleName(ResultName), Sql.SubQuery(executeExpression));
        return Sf.Stat(assignment);
    }

    /// <summary>
    /// Builds EXECUTE IMMEDIATE on the SQL variable as a host parameter, with a USING list of bind
    /// temps in placeholder order: for placeholders B then A bound in order A, B, the list is
    /// dbms_sql_bind_2, dbms_sql_bind_1. When a name is bound twice, the temp of the last bind is
    /// used.
    /// </summary>
    private static SqlExecute CreateExecuteExpression(ProtocolPlan plan)
    {
        var options = new List<SqlExecuteBodyOption>();
        if (plan.PlaceholderNames.Count > 0)
        {
            var lastByName = plan.Binds
                .GroupBy(bind => bind.NormalizedName, StringComparer.OrdinalIgnoreCase)
                .ToDictionary(group => group.Key, group => group.Last(), StringComparer.OrdinalIgnoreCase);
            // The lookup cannot miss, since ValidateBindings made every placeholder a bound name.
            var values = plan.PlaceholderNames
                .Select(name => Sql.UsingItem(Sql.SingleNameExpr(lastByName[name].TempName)))
                .ToList();
            options.Add(Sql.ExecuteBodyUsing(Sql.Using(true, Sequence.Create<ISqlUsingItem, SqlComma>(values), true)));
        }

        var body = Sql.ExecuteBodyExpr(Sql.HostParameterName(Sql.SingleNameExpr(plan.SqlVariableName)), Sequence.Create(options));
        return Sql.Execute(Sql.ExecuteImmediate(), body);
    }

    /// <summary>
    /// Puts the DBMS_SQL transformation issue before the given statement, with the text for a fetch
    /// protocol or for a plain execute.
    /// </summary>
    private static void AddProtocolMarker(ICompound statement, ProtocolPlan plan, IEwiProcessor ewiProcessor, OraToSnowContext ctx)
    {
        var description = CursorProtocolDescription;
        if (plan.FetchKind != FetchKind.None)
        {
            description = DefineFetchProtocolDescription;
        }

        ewiProcessor.AddEwiDecoration(statement, ctx, IssueName.DbmsSqlCursorProtocolTransformed, CommentPos.Before, description);
    }

    /// <summary>
    /// Returns null when the block has no exception section; otherwise copies it with each handler
    /// filtered by the rule below.
    /// </summary>
    private static SqlExceptionHandlerSection? RewriteException(Option<SqlExceptionHandlerSection?> exception, OraToSnowContext ctx)
    {
        if (!exception.HasValue)
        {
            return null;
        }

        var handlers = new List<SqlExceptionHandler>();
        foreach (var handler in exception.Value.ExceptionHandlers)
        {
            // Handlers lose their direct or IF-guarded DBMS_SQL calls, such as closing the cursor,
            // and their generated error returns. Other statements stay.
            var statements = handler.Statements
                .Where(statement => !IsDirectDbmsSqlCall(statement) && !IsGuardedDbmsSqlCall(statement) && !OraDbmsSqlProtocolHelpers.IsGeneratedErrorReturn(statement))
                .ToList();
            handlers.Add(handler.Copy(default, null, default, Sequence.Create(statements), ctx));
        }

        return exception.Value.Copy(default, default, default, Sequence.Create(handlers), ctx);
    }

    /// <summary>
    /// Returns false when the index is out of range, the converted statement there is not a PARSE
    /// call, or it has no second argument; otherwise it returns the recovered argument, failing
    /// only if recovery gives null.
    /// </summary>
    private static bool TryGetConvertedParseExpression(OraPlSqlBlock converted, int parseIndex, OraToSnowContext ctx, out SqlExpr? expression)
    {
        expression = null;
        var statements = converted.Body.Stats.ToList();
        if (parseIndex < 0
            || parseIndex >= statements.Count
            || !TryGetConvertedCall(statements[parseIndex], Parse, out var call)
            || OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1) is not { } argument)
        {
            return false;
        }

        expression = RecoverDynamicSqlExpression(argument, ctx);
        return expression is not null;
    }

    /// <summary>
    /// Expressions other than a dynamic SQL block with branches are returned as they are; a block
    /// is printed back to text and reassembled into the argument it came from, and callers decline
    /// a null result.
    /// </summary>
    private static SqlExpr? RecoverDynamicSqlExpression(SqlExpr expression, OraToSnowContext ctx)
    {
        if (expression is not SqlDynamicSqlBlockExpr dynamicExpression || dynamicExpression.Branches.Count == 0)
        {
            return expression;
        }

        var dynamicSqlBlock = CommonUtils.PrettyPrint(dynamicExpression, ctx.CurrentFileLocator, true, false, ctx.ItemInstance);
        return DynamicSqlBlockAssembler.From(dynamicSqlBlock).ComputeOriginalArg();
    }

    /// <summary>
    /// Splices the alias after everything between the first "SELECT " and the first " WHERE ", so
    /// 'SELECT 1 WHERE 1 = 0' becomes 'SELECT 1 AS dbms_sql_col_1 WHERE 1 = 0'. Non-literal
    /// expressions, or text lacking either word, are returned unchanged.
    /// </summary>
    private static SqlExpr AddStableScalarAlias(SqlExpr expression)
    {
        if (expression is not SqlLiteralExpr literal)
        {
            return expression;
        }

        // Quotes are unescaped here and escaped again by CreateSqlStringLiteral, so they end up
        // doubled once, not twice.
        var sql = literal.GetLiteral(LiteralFormat.Unquoted).Replace("''", "'", StringComparison.Ordinal);
        var whereIndex = sql.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase);
        if (whereIndex < 0)
        {
            return expression;
        }

        var selectIndex = sql.IndexOf("SELECT ", StringComparison.OrdinalIgnoreCase);
        if (selectIndex < 0)
        {
            return expression;
        }

        var projectionStart = selectIndex + "SELECT ".Length;
        var projection = sql[projectionStart..whereIndex].Trim();
        return CreateSqlStringLiteral(sql[..projectionStart] + projection + " AS " + EmptyScalarFetchColumnAlias + sql[whereIndex..]);
    }

    /// <summary>
    /// Unwraps an SfStat or OraStat, binds direct local references in three statement shapes, and
    /// rewraps the result in the same kind of wrapper; every other statement is rewrapped with its
    /// core unchanged.
    /// </summary>
    private static ISqlStatement BindRetainedStatement(ISqlStatement statement, ProtocolPlan plan, OraToSnowContext ctx)
    {
        var assignment = statement as SfStat;
        var oraStatement = statement as OraStat;
        // The statement inside whichever wrapper is present; a bare statement is its own core.
        var core = assignment?.Stat ?? oraStatement?.Stat ?? statement;
        var boundCore = core;
        switch (core)
        {
            // Only INSERT ... VALUES is handled; in VALUES (v_id, 'x') with v_id a declared local,
            // v_id becomes a host parameter and the literal is kept.
            case SqlInsertStatement insert when insert.Body is SqlInsertIntoBody
            {
                InsertBody.HasValue: true,
                InsertBody.Value: SqlInsertValuesConstructor values
            } insertBody:
                var boundValues = values.TableValueConstructor.Select(value => BindDirectLocal(value, plan)).ToList();
                var convertedValues = values.Copy(default, default, default, Sequence.Create<SqlExpr, SqlComma>(boundValues), default, default, ctx);
                var convertedInsert = insertBody.Copy(insertBody: convertedValues, trackerTokenSource: ctx);
                boundCore = insert.Copy(null, convertedInsert, ctx);
                break;
            // In SELECT ... INTO, each INTO target that is a bare local becomes a host parameter;
            // among the body clauses only the INTO clause, found by reference, is replaced.
            case SqlSelect select when select.SelectBody.IntoClause is { } into:
            {
                var boundIntoArguments = new List<SqlArgumentBase>();
                foreach (var argument in into.Arguments)
                {
                    if (argument is SqlArgument convertedArgument && convertedArgument.Expr is { } sqlExpression)
                    {
                        boundIntoArguments.Add(Sql.Argument(BindDirectLocal(sqlExpression, plan)));
                    }
                    else
                    {
                        boundIntoArguments.Add(argument);
                    }
                }

                var boundInto = into.Copy(Sequence.Create<SqlArgumentBase, SqlComma>(boundIntoArguments), ctx);
                var boundBody = select.SelectBody.Copy(selectBodyClauses: Sequence.Create<SqlSelectBodyClause>(select.SelectBody.SelectBodyClauses.Select(clause => ReferenceEquals(clause, into) ? boundInto : clause).ToList()), trackerTokenSource: ctx);
                boundCore = select.Copy(boundBody, default, default, default, ctx);
                break;
            }
            // UPDATE binds the right side of each SET element and both sides of a WHERE equality.
            case SqlUpdateStatement update:
                var boundUpdateSets = update.SetClause.SetClauseList.Select(element => BindUpdateSetElement(element, plan, ctx)).ToList();
                var convertedSetClause = update.SetClause.Copy(Sequence.Create<SqlUpdateSetElement, SqlComma>(boundUpdateSets), ctx);
                var boundOptions = update.UpdateOptions.Select(option => BindUpdateOption(option, plan, ctx)).ToList();
                boundCore = update.Copy(null, null, convertedSetClause, Sequence.Create(boundOptions), ctx);
                break;
        }

        // The result keeps the wrapper type of the input statement.
        if (assignment is not null)
        {
            return assignment.Copy(boundCore, trackerTokenSource: ctx);
        }

        if (oraStatement is not null)
        {
            return oraStatement.Copy(boundCore, trackerTokenSource: ctx);
        }

        return boundCore;
    }

    /// <summary>
    /// Only a bare name declared as a local in the original block is wrapped; an existing host
    /// parameter stays as it is, and names nested inside larger expressions are not visited.
    /// </summary>
    private static SqlExpr BindDirectLocal(SqlExpr expression, ProtocolPlan plan)
    {
        if (expression is SqlHostParameterName)
        {
            return expression;
        }

        if (expression is ISqlName name && plan.LocalNames.Contains(name.GetName(NameFormat.Simple)))
        {
            return Sql.HostParameterName(expression);
        }

        return expression;
    }

    /// <summary>
    /// Only a WHERE clause that is a single equality is bound, on both sides; compound conditions
    /// are returned unchanged.
    /// </summary>
    private static SqlUpdateOption BindUpdateOption(SqlUpdateOption option, ProtocolPlan plan, OraToSnowContext ctx)
    {
        if (option is not SqlUpdateWhereOption
            {
                WhereClause.Condition: SqlEql original
            } whereOption)
        {
            return option;
        }

        var converted = original.Copy(BindDirectLocal(original.Left, plan), default, BindDirectLocal(original.Right, plan), ctx);
        return whereOption.Copy(converted, ctx);
    }

    private static SqlUpdateSetElement BindUpdateSetElement(SqlUpdateSetElement element, ProtocolPlan plan, OraToSnowContext ctx)
    {
        if (element is not SqlUpdateSetExprElement assignment)
        {
            return element;
        }

        return assignment.Copy(BindUpdateSetExpression(assignment.Expr, plan, ctx), ctx);
    }

    /// <summary>
    /// In SET col = v_val the column on the left is kept and only the right side is bound; a
    /// non-equality element is bound as a whole.
    /// </summary>
    private static SqlExpr BindUpdateSetExpression(SqlExpr expression, ProtocolPlan plan, OraToSnowContext ctx)
    {
        if (expression is not SqlEql comparison)
        {
            return BindDirectLocal(expression, plan);
        }

        return comparison.Copy(null, default, BindDirectLocal(comparison.Right, plan), ctx);
    }

    /// <summary>
    /// Rebuilds a SQL text expression: literals become string literals, concatenations are rebuilt
    /// on both sides, and a declared local, bare or as the single argument of TO_CHAR, becomes a
    /// host parameter, with TO_CHAR dropped. When fetchedOrdinals is given, an already fetched
    /// destination becomes a record field instead. Any other form returns false and leaves result
    /// as the input.
    /// </summary>
    private static bool TryBuildSqlAssignmentExpression(SqlExpr expression, ProtocolPlan plan, out SqlExpr result, ISet<int>? fetchedOrdinals = null)
    {
        if (TryGetLiteralText(expression, out var text))
        {
            result = CreateSqlStringLiteral(text);
            return true;
        }

        if (expression is SqlConcatenation { Left: var left, Right: var right }
            && TryBuildSqlAssignmentExpression(left, plan, out var convertedLeft, fetchedOrdinals)
            && TryBuildSqlAssignmentExpression(right, plan, out var convertedRight, fetchedOrdinals))
        {
            result = Sql.Concatenation(convertedLeft, convertedRight);
            return true;
        }

        // TO_CHAR with a format argument, or around anything but a declared local, does not match
        // and makes the rebuild fail.
        if (expression is SqlFunctionExpr function
            && IsNamedFunction(function, "TO_CHAR")
            && function.ArgumentList.Arguments.Count == 1
            && FunctionArgumentUtils.GetExpression(function.ArgumentList.Arguments[0]) is ISqlName nameArgument
            && plan.LocalNames.Contains(nameArgument.GetName(NameFormat.Simple)))
        {
            if (fetchedOrdinals is not null
                && TryBuildFetchedRecordReference(nameArgument, plan, fetchedOrdinals, out result))
            {
                return true;
            }

            result = Sql.HostParameterName(Sql.SingleNameExpr(nameArgument.GetName(NameFormat.Full)));
            return true;
        }

        if (expression is ISqlName { } localName && plan.LocalNames.Contains(localName.GetName(NameFormat.Simple)))
        {
            if (fetchedOrdinals is not null
                && TryBuildFetchedRecordReference(localName, plan, fetchedOrdinals, out result))
            {
                return true;
            }
            result = Sql.HostParameterName(Sql.SingleNameExpr(localName.GetName(NameFormat.Full)));
            return true;
        }

        result = expression;
        return false;
    }

    /// <summary>
    /// Returns the record field for a destination whose ordinal has already been fetched; otherwise
    /// false, with result a plain name that the caller replaces.
    /// </summary>
    private static bool TryBuildFetchedRecordReference(
        ISqlName name,
        ProtocolPlan plan,
        ISet<int> fetchedOrdinals,
        out SqlExpr result)
    {
        var destinationName = name.GetName(NameFormat.Simple);
        var destination = plan.FetchDestinations.FirstOrDefault(item =>
            OraDbmsSqlProtocolHelpers.NamesEqual(item.Destination, destinationName));
        if (destination is null || !fetchedOrdinals.Contains(destination.Ordinal))
        {
            result = Sql.SingleNameExpr(destinationName);
            return false;
        }

        result = Sql.MemberAccessExpr(
            Sql.SingleNameExpr(RecordName),
            Sql.SimpleName(ProjectionName(plan, destination.Ordinal)));
        return true;
    }

    /// <summary>
    /// A declaration listing several names is removed whole if any of them is the cursor,
    /// call_results or error_results.
    /// </summary>
    private static bool ShouldRemoveDeclaration(SqlName name, ProtocolPlan plan)
    {
        var simpleName = name.GetName(NameFormat.Simple);
        return OraDbmsSqlProtocolHelpers.NamesEqual(simpleName, plan.CursorName)
               || OraDbmsSqlProtocolHelpers.NamesEqual(simpleName, CallResultsName)
               || OraDbmsSqlProtocolHelpers.NamesEqual(simpleName, "error_results");
    }

    /// <summary>
    /// The final clause only stores candidate in the out parameter and is true whenever it is
    /// reached.
    /// </summary>
    private static bool TryGetConvertedCall(ISqlStatement statement, string expectedName, out OraPlProcedureCall call)
    {
        call = null!;
        return OraDbmsSqlProtocolHelpers.Unwrap(statement) is OraPlProcedureCall candidate
            && OraDbmsSqlProtocolHelpers.TryGetCallName(candidate, out var name)
            && OraDbmsSqlProtocolHelpers.NamesEqual(name, expectedName)
            && (call = candidate) is not null;
    }

    /// <summary>
    /// The first argument must be a name equal to the cursor; a literal or other expression
    /// declines.
    /// </summary>
    private static bool HasCursorArgument(OraPlProcedureCall call, string cursorName)
    {
        return OraDbmsSqlProtocolHelpers.ArgumentAt(call, 0) is ISqlName name
               && OraDbmsSqlProtocolHelpers.NamesEqual(name.GetName(NameFormat.Simple), cursorName);
    }

    /// <summary>
    /// The call must have exactly one argument and it must be a name, as in DBMS_SQL.EXECUTE(c).
    /// </summary>
    private static bool TryGetFunctionCursor(SqlExpr expression, out string cursorName)
    {
        cursorName = string.Empty;
        if (expression is not SqlFunctionExpr { ArgumentList.Arguments: [{ } argument] }
            || FunctionArgumentUtils.GetExpression(argument) is not ISqlName name)
        {
            return false;
        }

        cursorName = name.GetName(NameFormat.Simple)!;
        return !string.IsNullOrEmpty(cursorName);
    }

    /// <summary>
    /// Only the first assigned variable counts; none yields an empty name and false.
    /// </summary>
    private static bool TryGetAssignmentTarget(OraPlAssignmentStatement assignment, out string targetName)
    {
        targetName = assignment.GetAssignedVariableNames()
            .Select(name => name.GetName(NameFormat.Simple))
            .FirstOrDefault() ?? string.Empty;
        return !string.IsNullOrEmpty(targetName);
    }

    private static bool IsNamedExpression(SqlExpr expression, string expectedName)
    {
        return expression is ISqlName name && OraDbmsSqlProtocolHelpers.NamesEqual(name.GetName(NameFormat.Full), expectedName);
    }

    private static bool IsNamedFunction(SqlExpr expression, string expectedName)
    {
        return expression is SqlFunctionExpr { Name: ISqlName name }
               && OraDbmsSqlProtocolHelpers.NamesEqual(name.GetName(NameFormat.Full), expectedName);
    }

    /// <summary>
    /// These helpers read flags precomputed in the node's decorations for this item instance rather
    /// than walking the tree here.
    /// </summary>
    private static bool ContainsNamedCall(ICompound node, OraDbmsSqlProtocolFacts expectedFact, IDecorable instance)
    {
        return OraDecorations.GetDbmsSqlProtocolFacts(node, instance).HasFlag(expectedFact);
    }

    private static bool ContainsDbmsSql(ICompound node, IDecorable instance)
    {
        return OraDecorations.GetDbmsSqlProtocolFacts(node, instance) != OraDbmsSqlProtocolFacts.None;
    }

    /// <summary>
    /// The fetch cursor decorated on the node must be present and equal the plan's cursor.
    /// </summary>
    private static bool AllFunctionCursorsMatch(ICompound node, string cursorName, IDecorable instance)
    {
        var fetchCursor = OraDecorations.GetDbmsSqlFetchCursor(node, instance);
        return !string.IsNullOrEmpty(fetchCursor) && OraDbmsSqlProtocolHelpers.NamesEqual(fetchCursor, cursorName);
    }

    /// <summary>The statement inside an Oracle or a Snowflake statement wrapper.</summary>
    private static ISqlStatement UnwrapStatement(ISqlStatement statement)
        => statement is SfStat sfStatement ? sfStatement.Stat : OraDbmsSqlProtocolHelpers.Unwrap(statement);

    /// <summary>
    /// Any procedure call whose name OraDbmsSqlProtocolNames classifies as a DBMS_SQL step.
    /// </summary>
    private static bool IsDirectDbmsSqlCall(ISqlStatement statement)
    {
        return UnwrapStatement(statement) is OraPlProcedureCall call
               && OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var name)
               && OraDbmsSqlProtocolNames.Classify(name) != OraDbmsSqlProtocolFacts.None;
    }

    /// <summary>
    /// An IF without ELSIF or ELSE whose non-empty body is only DBMS_SQL calls, such as IF
    /// DBMS_SQL.IS_OPEN(c) THEN DBMS_SQL.CLOSE_CURSOR(c); END IF.
    /// </summary>
    private static bool IsGuardedDbmsSqlCall(ISqlStatement statement)
    {
        return UnwrapStatement(statement) is SqlIfStatement guard
               && guard.ElseIf.Count == 0
               && !guard.Else.HasValue
               && guard.Statements.Any()
               && guard.Statements.All(IsDirectDbmsSqlCall);
    }

    /// <summary>
    /// Plain literals are returned unquoted with doubled quotes collapsed, so 'it''s' gives it's. A
    /// q-quoted literal drops everything up to its quote, the opening delimiter and the last two
    /// characters, so q'[a'b]' gives a'b; text shorter than the quote position plus four fails.
    /// </summary>
    private static bool TryGetLiteralText(SqlExpr expression, out string text)
    {
        if (expression is SqlLiteralExpr literal)
        {
            text = literal.GetLiteral(LiteralFormat.Unquoted).Replace("''", "'", StringComparison.Ordinal);
            return true;
        }

        if (expression is OraQStringLiteralExpr quoted)
        {
            var rawText = quoted.LiteralValue.Text;
            var quoteIndex = rawText.IndexOf('\'');
            if (quoteIndex < 0 || rawText.Length < quoteIndex + 4)
            {
                text = string.Empty;
                return false;
            }

            text = rawText.Substring(quoteIndex + 2, rawText.Length - quoteIndex - 4);
            return true;
        }

        text = string.Empty;
        return false;
    }

    /// <summary>
    /// Searches a concatenation depth-first, left side before right, for the first literal, so
    /// 'SELECT ' || v_cols || ' FROM t' yields 'SELECT '.
    /// </summary>
    private static bool TryGetLeadingLiteral(SqlExpr expression, out string text)
    {
        if (TryGetLiteralText(expression, out text))
        {
            return true;
        }

        return expression is SqlConcatenation { Left: var left, Right: var right }
               && (TryGetLeadingLiteral(left, out text) || TryGetLeadingLiteral(right, out text));
    }

    /// <summary>
    /// Only a literal that parses as an int above zero passes; 0, -1 and 1.5 fail.
    /// </summary>
    private static bool TryGetPositiveInteger(SqlExpr expression, out int value)
    {
        value = 0;
        return expression is SqlLiteralExpr literal
               && int.TryParse(literal.GetLiteral(LiteralFormat.Unquoted), out value)
               && value > 0;
    }

    /// <summary>
    /// The Oracle text is adapted by OraDbmsSqlTextRewriter before it is quoted.
    /// </summary>
    private static SqlLiteralExpr CreateStaticSqlExpression(string sql)
    {
        return CreateSqlStringLiteral(OraDbmsSqlTextRewriter.Rewrite(sql));
    }

    /// <summary>
    /// Doubles single quotes so the value survives inside the string literal.
    /// </summary>
    private static SqlLiteralExpr CreateSqlStringLiteral(string value)
    {
        return Sql.LiteralExpr(Sql.NlString(value.Replace("'", "''", StringComparison.Ordinal)));
    }

    /// <summary>
    /// Each expected word must be a whole identifier run after optional whitespace: 'create  index
    /// ix' matches CREATE, INDEX, while 'CREATE UNIQUE INDEX' and 'CREATE INDEXES' do not. Null
    /// never matches.
    /// </summary>
    private static bool StartsWithSqlWords(string? sql, params string[] expectedWords)
    {
        if (sql is null)
        {
            return false;
        }

        var position = 0;
        foreach (var expectedWord in expectedWords)
        {
            while (position < sql.Length && char.IsWhiteSpace(sql[position]))
            {
                position++;
            }

            var start = position;
            while (position < sql.Length && IsIdentifierPart(sql[position]))
            {
                position++;
            }

            if (start == position || !sql[start..position].Equals(expectedWord, StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Reads the letters after leading whitespace up to the first non-letter, upper-cased:
    /// 'select*from t' gives SELECT, while 'WITH q AS ...' or '(SELECT ...' give Unknown.
    /// </summary>
    private static SqlStatementKind GetSqlStatementKind(string sql)
    {
        var builder = new StringBuilder();
        var trimmed = sql.TrimStart();
        for (var index = 0; index < trimmed.Length; index++)
        {
            var character = trimmed[index];
            if (!char.IsLetter(character))
            {
                break;
            }

            builder.Append(char.ToUpperInvariant(character));
        }

        return builder.ToString() switch
        {
            "SELECT" => SqlStatementKind.Select,
            "INSERT" => SqlStatementKind.Insert,
            "UPDATE" => SqlStatementKind.Update,
            "DELETE" => SqlStatementKind.Delete,
            "MERGE" => SqlStatementKind.Merge,
            "CREATE" => SqlStatementKind.Create,
            "DROP" => SqlStatementKind.Drop,
            "TRUNCATE" => SqlStatementKind.Truncate,
            "ANALYZE" => SqlStatementKind.Analyze,
            _ => SqlStatementKind.Unknown
        };
    }

    /// <summary>
    /// Trims, strips leading colons and upper-cases: ' :id ' becomes ID.
    /// </summary>
    private static string NormalizeBindName(string name)
    {
        return name.Trim().TrimStart(':').ToUpperInvariant();
    }

    /// <summary>
    /// Letters, digits, underscore, dollar and hash count as identifier characters.
    /// </summary>
    private static bool IsIdentifierPart(char character)
    {
        return char.IsLetterOrDigit(character) || character == '_' || character == '$' || character == '#';
    }

    /// <summary>
    /// Names the record field for a column. The empty scalar fetch uses the fixed alias; otherwise
    /// the text between the first SELECT and the first " FROM " of the static SQL is split into
    /// top-level items and the item at the ordinal is read. "SELECT e.ename, sal * 2 AS dbl FROM
    /// emp" gives ename for 1 and dbl for 2, while COUNT(*) or an out-of-range ordinal falls back
    /// to dbms_sql_col_N.
    /// </summary>
    private static string ProjectionName(ProtocolPlan plan, int ordinal)
    {
        if (plan.EmptyScalarFetch)
        {
            return EmptyScalarFetchColumnAlias;
        }

        if (plan.StaticSql is null)
        {
            return $"dbms_sql_col_{ordinal}";
        }

        var selectIndex = plan.StaticSql.IndexOf("SELECT", StringComparison.OrdinalIgnoreCase);
        var fromIndex = plan.StaticSql.IndexOf(" FROM ", StringComparison.OrdinalIgnoreCase);
        if (selectIndex < 0 || fromIndex <= selectIndex)
        {
            return $"dbms_sql_col_{ordinal}";
        }

        var projection = plan.StaticSql[(selectIndex + "SELECT".Length)..fromIndex];
        var entries = SplitProjection(projection);
        if (ordinal < 1 || ordinal > entries.Count)
        {
            return $"dbms_sql_col_{ordinal}";
        }

        var entry = entries[ordinal - 1].Trim();
        var alias = entry.LastIndexOf(" AS ", StringComparison.OrdinalIgnoreCase);
        if (alias >= 0)
        {
            // A quoted alias keeps its text without the double quotes.
            return entry[(alias + " AS ".Length)..].Trim().Trim('"');
        }

        // A qualified column keeps only the part after the last dot.
        var dot = entry.LastIndexOf('.');
        if (dot >= 0)
        {
            entry = entry[(dot + 1)..];
        }

        return entry.All(IsIdentifierPart) ? entry : $"dbms_sql_col_{ordinal}";
    }

    /// <summary>
    /// Splits at commas outside parentheses and single-quoted strings: "a, NVL(b, 'x,y'), c" gives
    /// "a", " NVL(b, 'x,y')" and " c", untrimmed.
    /// </summary>
    private static List<string> SplitProjection(string projection)
    {
        var entries = new List<string>();
        var start = 0;
        var depth = 0;
        var inString = false;
        for (var index = 0; index < projection.Length; index++)
        {
            var character = projection[index];
            if (character == '\'')
            {
                // A doubled quote inside a string is skipped as one character and the string stays
                // open.
                if (inString && index + 1 < projection.Length && projection[index + 1] == '\'')
                {
                    index++;
                    continue;
                }

                inString = !inString;
                continue;
            }

            if (inString)
            {
                continue;
            }

            if (character == '(')
            {
                depth++;
            }
            else if (character == ')')
            {
                depth--;
            }
            else if (character == ',' && depth == 0)
            {
                entries.Add(projection[start..index]);
                start = index + 1;
            }
        }

        // The item after the last comma, or the whole text when there is no top-level comma.
        entries.Add(projection[start..]);
        return entries;
    }
}
