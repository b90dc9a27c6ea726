/*
 * Converts an Oracle procedure that publishes cursors with DBMS_SQL.RETURN_RESULT into a Snowflake
 * procedure with a tabular RETURNS clause. The work runs in two phases. The first analyses the
 * original Oracle body into a ReturnResultPlan: the returned cursor names, the local variable
 * names, and a column list derived from each cursor's OPEN ... FOR query. The second edits the
 * already converted Snowflake body using that plan. It finds each cursor's converted query, drops
 * the cursor declarations and OPEN statements, and turns each RETURN_RESULT call into an
 * assignment to one RESULTSET. It then strips generated error returns from exception handlers and
 * appends a RETURN TABLE(...). Any failed check returns false and leaves the converted procedure
 * untouched.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using MiberiaAST = Zenletia.Common.AST;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rewrites an Oracle procedure that publishes a cursor through DBMS_SQL.RETURN_RESULT
/// into a Snowflake procedure that returns a table. The OPEN ... FOR query of each
/// returned cursor is assigned to a RESULTSET, and the procedure returns TABLE(result).
///
/// Either a single returned cursor or an IF/ELSE whose two branches each return one
/// cursor is supported; all returned queries must have the same column names and types.
/// </summary>
public static class OraDbmsSqlReturnResultRewriter
{
    /// <summary>
    /// Shared node builders: Sql for ANSI nodes and Sf for Snowflake-specific nodes.
    /// </summary>
    private static readonly SqlEmit Sql = SqlEmit.Instance;
    private static readonly SfEmit Sf = SfEmit.Instance;

    private const string ReturnResult = "DBMS_SQL.RETURN_RESULT";
    /// <summary>
    /// One RESULTSET name is used in three places: the new declaration, every rewritten assignment
    /// and the final RETURN TABLE(...). All three must agree.
    /// </summary>
    private const string ResultName = "dbms_sql_result";
    /// <summary>
    /// Attached once, as an EWI comment, before the first rewritten assignment.
    /// </summary>
    private const string ReturnResultProtocolDescription = "DBMS_SQL.RETURN_RESULT WAS REPLACED WITH A TABULAR RETURN. THE PROCEDURE NOW RETURNS THE RESULT SET DIRECTLY INSTEAD OF PUBLISHING IT.";

    /// <summary>
    /// Result of analysing the Oracle body. The name sets ignore case, so cursor "C1" and "c1"
    /// count as one.
    /// </summary>
    private sealed class ReturnResultPlan
    {
        /// <summary>
        /// Stays null until TryBuildReturnsClause succeeds. TryRewriteReturnResult treats null as a
        /// failed analysis.
        /// </summary>
        public SqlReturnsClause? ReturnsClause { get; set; }
        public HashSet<string> CursorNames { get; } = new(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Locals declared in the Oracle declare section. BindReturnResultColumn uses them to turn
        /// selected references to these variables into host parameters.
        /// </summary>
        public HashSet<string> LocalNames { get; } = new(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// One returned cursor: its name, the query of its single OPEN ... FOR, and the RETURN_RESULT
    /// call whose arguments are checked by IsClientPublication.
    /// </summary>
    private sealed record ReturnPath(string CursorName, SqlQuery Query, OraPlProcedureCall Call);

    private sealed record ReturnColumn(string Name, SqlDataType DataType);

    /// <summary>
    /// All-or-nothing entry point. It returns true with a new procedure only when analysis, query
    /// lookup and rewriting all succeed; on every false return, result still holds the converted
    /// procedure as passed in.
    /// </summary>
    public static bool TryRewriteReturnResult(
        SqlCreateProcedure original,
        SfCreateProcedure converted,
        ISqlDataTypeMapper dataTypeMapper,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        out SfCreateProcedure result)
    {
        result = converted;

        // Only Oracle procedures whose body has a declare section in this form are handled.
        if (original.RoutineBody is not OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody body })
        {
            return false;
        }

        if (!TryAnalyzeReturnResult(body, ctx, dataTypeMapper, out var returnPlan) || returnPlan.ReturnsClause is null)
        {
            return false;
        }

        if (!TryGetConvertedCompound(converted, out var compound) || compound is null)
        {
            return false;
        }

        // The keys are added only for names already in CursorNames, so equal counts mean every
        // planned cursor has a converted query. That is what lets RewriteReturnResultStatements
        // index queries[cursorName] without a missing key.
        var queries = FindConvertedCursorQueries(compound, returnPlan, ctx);
        if (queries.Count != returnPlan.CursorNames.Count)
        {
            return false;
        }

        // Set only when a RETURN_RESULT call in the converted statements is replaced. If no call
        // was found there, nothing was rewritten and the whole rewrite is dropped.
        var markerAdded = false;
        var statements = RewriteReturnResultStatements(compound.Statements, queries, returnPlan.CursorNames, ctx, ewiProcessor, ref markerAdded);
        if (!markerAdded)
        {
            return false;
        }

        // Only handler statements flagged by IsGeneratedErrorReturn are removed; the top-level
        // statement list itself is not filtered.
        statements = RemoveGeneratedErrorReturns(statements, ctx);
        // RETURN TABLE(dbms_sql_result) is appended after every other statement, so it runs once
        // the RESULTSET has been assigned on the path taken.
        statements.Add(BuildReturnTableStatement());

        // Removes declarations of the returned cursors, including variables whose name matches
        // once "_res" is removed (see IsReturnCursorDeclaration).
        var declarations = GetDeclarationItems(compound.DeclareSection)
            .Where(item => !IsReturnCursorDeclaration(item, returnPlan.CursorNames))
            .ToList();

        // The RESULTSET declaration goes after all kept declarations.
        declarations.Add(Sql.DeclarationItemWithSemiColon(Sf.ResultsetDeclaration(Sql.SimpleName(ResultName))));

        var newDeclare = Sql.DeclareStatement(
            true,
            Sql.DeclarationItemList(MiberiaAST.Sequence.Create(declarations)));

        var newBody = compound.Copy(
            declareSection: newDeclare,
            statements: MiberiaAST.Sequence.Create(statements),
            trackerTokenSource: ctx);

        // Rebuilds the $$ body with the new compound as its single statement, the same shape
        // TryGetConvertedCompound requires.
        var routineBody = Sf.RoutineBody(Sf.DoubleDollarSignBody(
            new[] { Sf.Stat(newBody) }));

        result = converted.Copy(
            returnsClause: returnPlan.ReturnsClause,
            routineBody: routineBody,
            trackerTokenSource: ctx);

        // The Oracle node is marked Migrated only after the replacement procedure has been built.
        original.MarkTransformation(ctx, Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Migrated);
        return true;
    }

    /// <summary>
    /// Accepts exactly two shapes. The first is one top-level RETURN_RESULT call. The second has no
    /// top-level call and a single IF/ELSE in which each branch holds one call. Both branches may
    /// name the same cursor.
    /// </summary>
    private static bool TryAnalyzeReturnResult(
        OraPlProcedureDeclareSectionBody body,
        OraToSnowContext ctx,
        ISqlDataTypeMapper dataTypeMapper,
        out ReturnResultPlan plan)
    {
        plan = new ReturnResultPlan();
        // An earlier pass must have decorated the body as using the ReturnResult protocol; any
        // other classification rejects it.
        if (OraDecorations.GetDbmsSqlProtocolFacts(body, ctx.ItemInstance) is not OraDbmsSqlProtocolFacts.ReturnResult)
        {
            return false;
        }

        // Only SqlLocalVariableDeclare items contribute names, so declarations of other kinds are
        // not treated as bindable locals.
        if (body.DeclareSection.Value is SqlDeclareStatement { Value.Value: SqlDeclarationItemList declarationItems })
        {
            foreach (var local in declarationItems.List.Select(item => item.Item).OfType<SqlLocalVariableDeclare>())
            {
                plan.LocalNames.UnionWith(local.VariablesNames.Names.Select(name => name.GetName(NameFormat.FormatOnly)));
            }
        }

        var statements = body.Body.Stats.ToList();
        // Only calls that sit directly in the top-level list (after Unwrap) are counted; calls
        // inside an IF are found in the branch below.
        var returnCalls = GetReturnResultCalls(statements);
        var paths = new List<ReturnPath>();

        if (returnCalls.Count == 1)
        {
            if (!TryBuildReturnPath(statements, returnCalls[0], out var path) || path is null)
            {
                return false;
            }

            paths.Add(path);
        }
        else if (returnCalls.Count == 0 && statements.Count(statement => OraDbmsSqlProtocolHelpers.Unwrap(statement) is SqlIfStatement) == 1)
        {
            // Second shape, for example IF x THEN OPEN c FOR q1; RETURN_RESULT(c); ELSE OPEN c FOR
            // q2; RETURN_RESULT(c); END IF.
            var ifStatement = statements.Select(OraDbmsSqlProtocolHelpers.Unwrap).OfType<SqlIfStatement>().Single();
            // An ELSIF or a missing ELSE is rejected, so exactly two paths exist and each of them
            // assigns a result.
            if (ifStatement.ElseIf.Count > 0 || !ifStatement.Else.HasValue)
            {
                return false;
            }

            var whenTrueCalls = GetReturnResultCalls(ifStatement.Statements);
            var whenFalseCalls = GetReturnResultCalls(ifStatement.Else.Value.Statements);
            // Each branch needs exactly one call and a path built from that branch's own
            // statements.
            if (whenTrueCalls.Count != 1 ||
                whenFalseCalls.Count != 1 ||
                !TryBuildReturnPath(ifStatement.Statements.ToList(), whenTrueCalls[0], out var whenTrue) ||
                whenTrue is null ||
                !TryBuildReturnPath(ifStatement.Else.Value.Statements.ToList(), whenFalseCalls[0], out var whenFalse) ||
                whenFalse is null)
            {
                return false;
            }

            paths.Add(whenTrue);
            paths.Add(whenFalse);
        }
        else
        {
            return false;
        }

        // Every call must publish to the client, as tested by IsClientPublication; a single
        // failure rejects the whole procedure.
        if (paths.Any(path => !IsClientPublication(path.Call)))
        {
            return false;
        }

        foreach (var path in paths)
        {
            // Duplicate names collapse. Two branches returning cursor c give one entry, while c1
            // and c2 give two.
            plan.CursorNames.Add(path.CursorName);
        }

        // Columns come from the Oracle queries, so every returned query must yield the same
        // positional schema.
        if (!TryBuildReturnsClause(paths.Select(path => path.Query).ToList(), ctx, dataTypeMapper, out var returnsClause) || returnsClause is null)
        {
            return false;
        }

        plan.ReturnsClause = returnsClause;
        return true;
    }

    /// <summary>
    /// Unwraps each statement and keeps procedure calls whose name matches DBMS_SQL.RETURN_RESULT
    /// under NamesEqual.
    /// </summary>
    private static List<OraPlProcedureCall> GetReturnResultCalls(IEnumerable<ISqlStatement> statements)
    {
        return statements
            .Select(OraDbmsSqlProtocolHelpers.Unwrap)
            .OfType<OraPlProcedureCall>()
            .Where(call => OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var name) && OraDbmsSqlProtocolHelpers.NamesEqual(name, ReturnResult))
            .ToList();
    }

    /// <summary>
    /// The call's first argument must be a plain cursor name. The same statement list must hold
    /// exactly one OPEN ... FOR on that name; zero or two matches fail.
    /// </summary>
    private static bool TryBuildReturnPath(
        IReadOnlyList<ISqlStatement> statements,
        OraPlProcedureCall call,
        out ReturnPath? path)
    {
        path = null;
        if (OraDbmsSqlProtocolHelpers.ArgumentAt(call, 0) is not ISqlName cursorName)
        {
            return false;
        }

        var cursorText = cursorName.GetName(NameFormat.FormatOnly);
        var openForCandidates = statements
            .Select(OraDbmsSqlProtocolHelpers.Unwrap)
            .OfType<OraPlOpenForStatement>()
            .Where(candidate =>
                candidate.CursorVariable.Value is ISqlName name &&
                OraDbmsSqlProtocolHelpers.NamesEqual(name.GetName(NameFormat.FormatOnly), cursorText))
            .ToList();
        var openFor = openForCandidates.Count == 1 ? openForCandidates[0] : null;

        // HasValue1 means the FOR target is a query node. An OPEN with a USING clause of bind
        // values is rejected.
        if (openFor is null || !openFor.ForValue.HasValue1 || openFor.UsingClause.HasValue)
        {
            return false;
        }

        path = new ReturnPath(cursorText, openFor.ForValue.Value1, call);
        return true;
    }

    /// <summary>
    /// Accepts a call with no parameter list, with one argument, or with two arguments whose second
    /// is the literal TRUE, ignoring case. For example, RETURN_RESULT(c) passes, RETURN_RESULT(c,
    /// FALSE) fails, and RETURN_RESULT(c, flag) fails at the literal check.
    /// </summary>
    private static bool IsClientPublication(OraPlProcedureCall call)
    {
        if (call.ParameterList.HasValue && call.ParameterList.Value.Arguments.Count is not (1 or 2))
        {
            return false;
        }

        if (call.ParameterList.HasValue && call.ParameterList.Value.Arguments.Count == 2 &&
            OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1) is not SqlLiteralExpr)
        {
            return false;
        }

        // Because && binds tighter than ||, the TRUE test applies only when there are two
        // arguments.
        return call.ParameterList.HasValue == false ||
            call.ParameterList.Value.Arguments.Count == 1 ||
            OraDbmsSqlProtocolHelpers.ArgumentAt(call, 1) is SqlLiteralExpr logical &&
            logical.GetLiteral(LiteralFormat.Unquoted).Equals("TRUE", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Each query must be a plain SELECT. Each column must be aliased or a bare name, and its type
    /// must resolve, or the whole clause fails.
    /// </summary>
    private static bool TryBuildReturnsClause(
        IReadOnlyList<SqlQuery> queries,
        OraToSnowContext ctx,
        ISqlDataTypeMapper dataTypeMapper,
        out SqlReturnsClause? returnsClause)
    {
        returnsClause = null;
        if (queries.Count == 0)
        {
            return false;
        }

        var schemas = new List<List<ReturnColumn>>();
        foreach (var query in queries)
        {
            if (query is not SqlSelect select)
            {
                return false;
            }

            var columns = new List<ReturnColumn>();
            foreach (var selectedExpression in select.SelectBody.Columns)
            {
                var source = selectedExpression;
                string name;
                // For an aliased column the alias is the name and the type comes from the inner
                // expression. For example, SELECT e.sal AS pay gives the name pay and the type of
                // e.sal.
                if (selectedExpression is SqlExprAliasBase alias)
                {
                    name = alias.GetAliasName();
                    source = alias.Expr;
                }
                else if (selectedExpression is ISqlName columnName)
                {
                    name = columnName.GetName(NameFormat.FormatOnly);
                }
                else
                {
                    // An unaliased expression such as COUNT(*) has no usable column name and is
                    // rejected.
                    return false;
                }

                var sourceType = OraTypeSolver.Instance.GetType(
                    source,
                    key => ctx.SymbolResolver.GetSymbol(key));

                // The fallbacks apply only to bare names: first the column symbol by
                // arity-formatted name, then the tables in the FROM clause.
                if (sourceType is null && source is ISqlName sourceColumn)
                {
                    sourceType = (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(sourceColumn.GetName(NameFormat.FormatWithArity)) as ISqlTypeSymbol)?.Type
                        ?? ResolveColumnTypeFromQuery(select, sourceColumn, ctx);
                }

                if (string.IsNullOrEmpty(name) || sourceType is null)
                {
                    return false;
                }

                // The mapper turns the resolved Oracle type into the Snowflake data type used in
                // the RETURNS clause.
                columns.Add(new ReturnColumn(
                    name,
                    dataTypeMapper.Transform(AsType(sourceType), ctx)));
            }

            schemas.Add(columns);
        }

        // Every schema is compared against the first. A first query with zero columns is rejected,
        // since a table with no columns can't be declared.
        var first = schemas[0];
        if (first.Count == 0 || schemas.Skip(1).Any(schema => !SchemasMatch(first, schema)))
        {
            return false;
        }

        // Column definitions follow the first query's names and order, for example RETURNS
        // TABLE(pay NUMBER, name VARCHAR).
        var tableElements = first.Select(column => Sql.ColumnDefinition(
            Sql.SimpleName(column.Name),
            column.DataType)).ToArray<ISqlTableElement>();

        var tableOptions = Sql.TableElementList(
            MiberiaAST.Sequence.Create<ISqlTableElement, SqlComma>(tableElements));

        returnsClause = Sql.ReturnsClause(
            Sql.ReturnsDataType(Sql.TableType(
                Sql.TableTypeColumnDefinition(tableOptions))));

        return true;
    }

    /// <summary>
    /// The solver and the symbol table type a column as a SqlSymbolType; the mapper maps a data type node of that kind.
    /// </summary>
    private static IType AsType(SqlSymbolType type) => Sql.SimpleDataType(Sql.TypeAliasKeyword((SqlTypeAlias)(int)type.Value));

    /// <summary>
    /// Tries each table the decoration lists for the FROM clause, opening its scope and looking up
    /// the column there. The first table that yields a type wins.
    /// </summary>
    private static SqlSymbolType? ResolveColumnTypeFromQuery(SqlSelect select, ISqlName columnName, OraToSnowContext ctx)
    {
        if (select.SelectBody.FromClause is not { } fromClause)
        {
            return null;
        }

        var requestedColumn = columnName.GetName(NameFormat.FormatOnly);
        foreach (var tableName in OraDecorations.GetDbmsSqlTableNames(fromClause, ctx.ItemInstance))
        {
            var key = SqlSymbolKeyFactory.Instance.CreateKey(tableName);
            if (!ctx.SymbolResolver.OpenScope(key))
            {
                continue;
            }

            var columnType = (ctx.SymbolResolver.GetSymbol<IColumnSymbol>(requestedColumn) as ISqlTypeSymbol)?.Type;
            // Each scope that was opened is closed before its result is checked, which restores
            // resolver state; tables whose scope fails to open are skipped without a close.
            ctx.SymbolResolver.CloseScope(null);
            if (columnType is not null)
            {
                return columnType;
            }
        }

        return null;
    }

    /// <summary>
    /// Compares by position. (id, name) against (name, id) fails even with equal types, while names
    /// differing only in a way NamesEqual accepts still match.
    /// </summary>
    private static bool SchemasMatch(IReadOnlyList<ReturnColumn> left, IReadOnlyList<ReturnColumn> right)
    {
        if (left.Count != right.Count)
        {
            return false;
        }

        for (var index = 0; index < left.Count; index++)
        {
            if (!OraDbmsSqlProtocolHelpers.NamesEqual(left[index].Name, right[index].Name) ||
                !left[index].DataType.SEquals(right[index].DataType))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The converted body must be a $$ body holding exactly one statement, and that statement must
    /// be a compound block.
    /// </summary>
    private static bool TryGetConvertedCompound(SfCreateProcedure procedure, out SfCompoundStat? compound)
    {
        compound = null;
        if (procedure.RoutineBody is not SfRoutineBody
            {
                RoutineBody: { HasValue2: true } rewriteRoutineBody
            } sfRoutineBody
            || rewriteRoutineBody.Value2.Stats.Count != 1
            || rewriteRoutineBody.Value2.Stats.First is not SfStat { Stat: SfCompoundStat convertedCompound })
        {
            return false;
        }

        compound = convertedCompound;
        return true;
    }

    /// <summary>
    /// Collects query-valued cursor declarations from the declare section and from inline
    /// declarations in the top-level statements; statements inside IF branches are not scanned. A
    /// later inline declaration of the same name overwrites an earlier entry.
    /// </summary>
    private static Dictionary<string, ISqlQuery> FindConvertedCursorQueries(
        SfCompoundStat compound,
        ReturnResultPlan plan,
        OraToSnowContext ctx)
    {
        var queries = new Dictionary<string, ISqlQuery>(StringComparer.OrdinalIgnoreCase);
        foreach (var declaration in GetDeclarationItems(compound.DeclareSection).Select(item => item.Item).OfType<SfCursorDeclaration>())
        {
            var name = declaration.Name.GetName(NameFormat.FormatOnly);
            if (plan.CursorNames.Contains(name) && declaration.QueryOrResultsetName.Expr.HasValue1)
            {
                queries[name] = BindReturnResultQuery(declaration.QueryOrResultsetName.Expr.Value1, plan, ctx);
            }
        }

        foreach (var statement in compound.Statements)
        {
            if (statement is SfStat { Stat: SfInlineDeclaration { Declaration: SfCursorDeclaration declaration } })
            {
                var name = declaration.Name.GetName(NameFormat.FormatOnly);
                if (plan.CursorNames.Contains(name) && declaration.QueryOrResultsetName.Expr.HasValue1)
                {
                    queries[name] = BindReturnResultQuery(
                        declaration.QueryOrResultsetName.Expr.Value1,
                        plan,
                        ctx);
                }
            }
        }

        return queries;
    }

    /// <summary>
    /// For each top-level block, either a PL/SQL block or a compound (bare or wrapped in SfStat or
    /// OraStat), only its exception handlers are cleaned. It is then rewrapped in its original
    /// wrapper. Statements in the block body are not visited.
    /// </summary>
    private static List<ISqlStatement> RemoveGeneratedErrorReturns(IEnumerable<ISqlStatement> statements, OraToSnowContext ctx)
    {
        var result = new List<ISqlStatement>();
        foreach (var statement in statements)
        {
            var inner = statement switch
            {
                SfStat { Stat: OraPlSqlBlock nested } => nested,
                OraStat { Stat: OraPlSqlBlock nested } => nested,
                OraPlSqlBlock nested => nested,
                _ => null
            };

            // A PL/SQL block without handlers falls through to the compound check and is then kept
            // unchanged.
            if (inner is not null && inner.Body.ExceptionHandlerClause.HasValue)
            {
                var sanitized = RemoveGeneratedErrorReturns(inner.Body.ExceptionHandlerClause.Value, ctx);
                var block = inner.Copy(
                    body: inner.Body.Copy(exceptionHandlerClause: sanitized, trackerTokenSource: ctx),
                    trackerTokenSource: ctx);
                if (statement is SfStat sfBlock)
                {
                    result.Add(sfBlock.Copy(block, trackerTokenSource: ctx));
                }
                else if (statement is OraStat oraBlock)
                {
                    result.Add(oraBlock.Copy(block, trackerTokenSource: ctx));
                }
                else
                {
                    result.Add(block);
                }

                continue;
            }

            var compound = (statement as SfStat)?.Stat as SfCompoundStat
                ?? (statement as OraStat)?.Stat as SfCompoundStat
                ?? statement as SfCompoundStat;

            if (compound is not null && compound.Exception.HasValue)
            {
                var sanitized = RemoveGeneratedErrorReturns(compound.Exception.Value, ctx);
                var block = compound.Copy(exception: sanitized, trackerTokenSource: ctx);
                if (statement is SfStat sfBlock)
                {
                    result.Add(sfBlock.Copy(block, trackerTokenSource: ctx));
                }
                else if (statement is OraStat oraBlock)
                {
                    result.Add(oraBlock.Copy(block, trackerTokenSource: ctx));
                }
                else
                {
                    result.Add(block);
                }
                continue;
            }

            result.Add(statement);
        }

        return result;
    }

    /// <summary>
    /// Each handler keeps its statements minus those IsGeneratedErrorReturn flags, so a handler may
    /// be left empty.
    /// </summary>
    private static SqlExceptionHandlerSection RemoveGeneratedErrorReturns(SqlExceptionHandlerSection section, OraToSnowContext ctx)
    {
        var handlers = section.ExceptionHandlers.Select(handler =>
            handler.Copy(
                statements: MiberiaAST.Sequence.Create(handler.Statements.Where(item => !OraDbmsSqlProtocolHelpers.IsGeneratedErrorReturn(item)).ToList()),
                trackerTokenSource: ctx))
            .ToList();

        return section.Copy(
            exceptionHandlers: MiberiaAST.Sequence.Create(handlers),
            trackerTokenSource: ctx);
    }

    /// <summary>
    /// Queries that are not SELECT are returned unchanged. For a SELECT, only the select list is
    /// rebound.
    /// </summary>
    private static ISqlQuery BindReturnResultQuery(
        ISqlQuery query,
        ReturnResultPlan plan,
        OraToSnowContext ctx)
    {
        if (query is not SqlSelect select)
        {
            return query;
        }

        var selectedColumns = select.SelectBody.Columns
            .Select(column => BindReturnResultColumn(column, plan))
            .ToList();

        return select.Copy(select.SelectBody.Copy(columns: MiberiaAST.Sequence.Create<SqlExpr, SqlComma>(selectedColumns), trackerTokenSource: ctx), trackerTokenSource: ctx);
    }

    /// <summary>
    /// Example with local v_pay: v_pay AS pay keeps alias pay and wraps v_pay as a host parameter,
    /// and a bare v_pay becomes a host parameter aliased v_pay. The explicit alias keeps the output
    /// column name equal to the name the RETURNS clause took from the bare column.
    /// </summary>
    private static SqlExpr BindReturnResultColumn(SqlExpr column, ReturnResultPlan plan)
    {
        if (column is SqlExprAlias alias &&
            alias.Expr is ISqlName aliasedName &&
            plan.LocalNames.Contains(aliasedName.GetName(NameFormat.FormatOnly)))
        {
            return alias.Copy(Sql.HostParameterName(alias.Expr));
        }

        if (column is ISqlName name && plan.LocalNames.Contains(name.GetName(NameFormat.FormatOnly)))
        {
            return Sql.ExprAlias(Sql.HostParameterName(column), Sql.AsClause(Sql.SimpleName(name.GetName(NameFormat.FormatOnly)), aas: true));
        }

        return column;
    }

    /// <summary>
    /// Recursive walk that removes declarations and OPEN statements of returned cursors, rebuilds
    /// IF statements with rewritten branches, and replaces RETURN_RESULT calls. markerAdded is
    /// passed by ref through every level, so only one EWI marker is added across all branches.
    /// </summary>
    private static List<ISqlStatement> RewriteReturnResultStatements(
        IEnumerable<ISqlStatement> statements,
        IReadOnlyDictionary<string, ISqlQuery> queries,
        IReadOnlySet<string> cursorNames,
        OraToSnowContext ctx,
        IEwiProcessor ewiProcessor,
        ref bool markerAdded)
    {
        var result = new List<ISqlStatement>();
        foreach (var statement in statements)
        {
            if (TryGetReturnCursorDeclaration(statement, cursorNames, out _))
            {
                continue;
            }

            if (IsOpenForReturnCursor(statement, cursorNames))
            {
                continue;
            }

            // The original wrapper is kept so that the rebuilt IF can be rewrapped the same way.
            var outerStatement = statement as SfStat;
            var outerOraStatement = statement as OraStat;
            var nested = (statement as SfStat)?.Stat as SqlIfStatement
                ?? (statement as OraStat)?.Stat as SqlIfStatement
                ?? statement as SqlIfStatement;

            if (nested is not null)
            {
                var whenTrue = RewriteReturnResultStatements(nested.Statements, queries, cursorNames, ctx, ewiProcessor, ref markerAdded);
                var elseIfs = new List<SqlElseIf>();
                foreach (var elseIf in nested.ElseIf)
                {
                    var statementsForElseIf = RewriteReturnResultStatements(elseIf.Statements, queries, cursorNames, ctx, ewiProcessor, ref markerAdded);
                    elseIfs.Add(elseIf.Copy(
                        statements: MiberiaAST.Sequence.Create(statementsForElseIf),
                        trackerTokenSource: ctx));
                }

                SqlElse? rewrittenElse = null;
                if (nested.Else.HasValue)
                {
                    var elseStatements = RewriteReturnResultStatements(nested.Else.Value.Statements, queries, cursorNames, ctx, ewiProcessor, ref markerAdded);
                    rewrittenElse = nested.Else.Value.Copy(MiberiaAST.Sequence.Create(elseStatements), ctx);
                }

                var ifStatement = nested.Copy(
                    statements: MiberiaAST.Sequence.Create(whenTrue),
                    elseIf: MiberiaAST.Sequence.Create(elseIfs),
                    @else: rewrittenElse,
                    trackerTokenSource: ctx);

                if (outerStatement is not null)
                {
                    result.Add(outerStatement.Copy(ifStatement, trackerTokenSource: ctx));
                }
                else if (outerOraStatement is not null)
                {
                    result.Add(outerOraStatement.Copy(ifStatement, trackerTokenSource: ctx));
                }
                else
                {
                    result.Add(ifStatement);
                }
                continue;
            }

            if (TryGetReturnResultCursor(statement, cursorNames, out var cursorName))
            {
                // Builds dbms_sql_result := (query), using the converted and rebound query of the
                // named cursor.
                var staged = Sf.Stat(Sf.AssignStat(
                    Sql.SimpleName(ResultName),
                    Sql.SubQuery(queries[cursorName])));

                if (!markerAdded)
                {
                    ewiProcessor.AddEwiDecoration(staged, ctx, IssueName.ReturnResult, MiberiaAST.CommentPos.Before, new[]
                    {
                        ReturnResultProtocolDescription
                    });
                    markerAdded = true;
                }

                result.Add(staged);
            }
            else
            {
                // Statements that are none of the handled kinds pass through unchanged.
                result.Add(statement);
            }
        }

        return result;
    }

    /// <summary>
    /// Matches only inline cursor declarations wrapped in SfStat. The name is still output when it
    /// is not a returned cursor.
    /// </summary>
    private static bool TryGetReturnCursorDeclaration(ISqlStatement statement, IReadOnlySet<string> cursorNames, out string cursorName)
    {
        cursorName = string.Empty;
        if (statement is not SfStat { Stat: SfInlineDeclaration { Declaration: SfCursorDeclaration declaration } })
        {
            return false;
        }

        cursorName = declaration.Name.GetName(NameFormat.FormatOnly);
        return cursorNames.Contains(cursorName);
    }

    /// <summary>
    /// Matches only OPEN statements wrapped in SfStat whose cursor is a returned one.
    /// </summary>
    private static bool IsOpenForReturnCursor(ISqlStatement statement, IReadOnlySet<string> cursorNames)
    {
        if (statement is not SfStat { Stat: SqlOpenStatement open })
        {
            return false;
        }

        return cursorNames.Contains(open.CursorName.GetName(NameFormat.FormatOnly));
    }

    /// <summary>
    /// Recognises the call in either form: an Oracle procedure call left in place, or a converted
    /// SqlCall compared by its arity-formatted routine name. An SfStat is unwrapped directly,
    /// replacing the Unwrap result.
    /// </summary>
    private static bool TryGetReturnResultCursor(ISqlStatement statement, IReadOnlySet<string> cursorNames, out string cursorName)
    {
        cursorName = string.Empty;
        var innerStatement = OraDbmsSqlProtocolHelpers.Unwrap(statement);
        if (statement is SfStat { Stat: var statementInner })
        {
            innerStatement = statementInner;
        }

        ISqlName? cursorNameExpression = null;
        if (innerStatement is OraPlProcedureCall call &&
            OraDbmsSqlProtocolHelpers.TryGetCallName(call, out var name) &&
            OraDbmsSqlProtocolHelpers.NamesEqual(name, ReturnResult))
        {
            cursorNameExpression = OraDbmsSqlProtocolHelpers.ArgumentAt(call, 0) as ISqlName;
        }
        else if (innerStatement is SqlCall sqlCall &&
            OraDbmsSqlProtocolHelpers.NamesEqual(sqlCall.RoutineInvocation.RoutineName.GetName(NameFormat.FormatWithArity), ReturnResult))
        {
            // A SqlCall with no arguments yields no cursor name, so the statement is kept as is.
            if (sqlCall.RoutineInvocation.ArgumentList.Value?.Arguments.Count > 0)
            {
                cursorNameExpression = FunctionArgumentUtils.GetExpression(sqlCall.RoutineInvocation.ArgumentList.Value.Arguments[0]) as ISqlName;
            }
        }

        if (cursorNameExpression is null)
        {
            return false;
        }

        cursorName = cursorNameExpression.GetName(NameFormat.FormatOnly);
        return cursorNames.Contains(cursorName);
    }

    /// <summary>
    /// Returns an empty sequence when there is no declare section or it is not a declaration list.
    /// </summary>
    private static IEnumerable<SqlDeclarationItemWithSemiColon> GetDeclarationItems(MiberiaAST.Option<SqlDeclareStatement> declaration)
    {
        if (declaration.Value?.Value.Value is SqlDeclarationItemList items)
        {
            return items.List;
        }

        return Array.Empty<SqlDeclarationItemWithSemiColon>();
    }

    /// <summary>
    /// Cursor c_emp matches a variable named c_emp, and also c_emp_res, because Replace deletes
    /// every "_res", ignoring case, before the second lookup.
    /// </summary>
    private static bool IsReturnCursorDeclaration(
        SqlDeclarationItemWithSemiColon declaration,
        IReadOnlySet<string> cursorNames)
    {
        return declaration.Item is SqlLocalVariableDeclare local &&
            local.VariablesNames.Names.Any(name =>
            {
                var variableName = name.GetName(NameFormat.FormatOnly);
                return cursorNames.Contains(variableName) ||
                    cursorNames.Contains(variableName.Replace("_res", string.Empty, StringComparison.OrdinalIgnoreCase));
            });
    }

    /// <summary>
    /// Builds RETURN TABLE(dbms_sql_result), which reads the RESULTSET declared in the rewritten
    /// declare section.
    /// </summary>
    private static ISqlStatement BuildReturnTableStatement()
    {
        return Sf.Stat(Sql.ReturnStatement(Sql.FunctionExpr(Sql.SingleNameExpr("TABLE"), Sql.ArgumentList(new[] { Sql.Argument(Sql.SingleNameExpr(ResultName)) }))));
    }
}
