/*
 * Turns the arguments of a T-SQL EXECUTE procedure call into Snowflake call arguments, and offers
 * helpers for the statement's WITH clause and for DEFAULT keyword arguments. ObtainArgumentList
 * resolves the callee's declared parameter names and pairs each one with a passed argument through
 * EnumerateBindings: named arguments first, by name, then positional ones in order. It picks the
 * named or positional form once for the whole call. Local variables become host parameter
 * references, and output cursors become temp table name literals recorded on the
 * ExecuteProcedureContext. An output parameter the call leaves out inside a SnowScript procedure
 * gets a newly declared local variable, whose name is checked against names gathered from the
 * context and the enclosing routine body.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Miberia.Snow.Assessment.Teradata;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.Procedure;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.SymbolTable;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// Exported under its own concrete type for MEF composition; the importing constructor below
    /// receives the services it uses.
    /// </summary>
    [Export(typeof(TSqlExecuteProcedureUtilities))]
    public class TSqlExecuteProcedureUtilities
    {
        /// <summary>
        /// Maps a source parameter or variable name to its emitted name; every name transform in
        /// this class goes through EmittedName.
        /// </summary>
        private readonly ITSqlProcedureVariableTransformationProvider nameProvider;
        /// <summary>
        /// Text of a bare positional argument that IsOutParameter treats as an output marker,
        /// keeping it out of the positional queue.
        /// </summary>
        private const string OUT = "OUT";
        /// <summary>
        /// Shared emitter used to build every Snowflake AST node returned by this class.
        /// </summary>
        private readonly SqlEmit Sql = SqlEmit.Instance;

        /// <summary>
        /// Prefix added to the name of a free variable declared for an omitted output argument
        /// until the name collides with no taken name.
        /// </summary>
        private const string OutBindPrefix = "OUT_";

        /// <summary>
        /// Attaches EWI decorations, both through the table-type reference carry-over and when a
        /// parameter default cannot be reproduced on a declared variable.
        /// </summary>
        private readonly IEwiProcessor ewiProcessor;
        /// <summary>
        /// The TSql-&gt;Snow type mapper, used by ResolveDeclaredType for parameters that are not
        /// string types.
        /// </summary>
        private readonly ISqlDataTypeMapper dataTypeMapper;

        [ImportingConstructor]
        public TSqlExecuteProcedureUtilities(ITSqlProcedureVariableTransformationProvider nameProvider, IEwiProcessor ewiProcessor, [Import("TSql->Snow")] ISqlDataTypeMapper dataTypeMapper)
        {
            this.nameProvider = nameProvider;
            this.ewiProcessor = ewiProcessor;
            this.dataTypeMapper = dataTypeMapper;
        }

        /// <summary>
        /// One call argument: the source expression, the expression after conversion, and whether
        /// it carried an OUTPUT marker. A default instance with null expressions means no argument
        /// was bound to the parameter.
        /// </summary>
        private readonly record struct PassedArgument(SqlExpr SourceExpr, SqlExpr ConvertedExpr, bool IsOutput)
        {
        }

        /// <summary>
        /// Returns the converted arguments in the callee's declared parameter order.
        /// convertedArguments supplies already converted values by position; it is used only when
        /// its count equals that of arguments.
        /// </summary>
        public List<SqlArgumentBase> ObtainArgumentList(Sequence<TSqlExecuteArg> arguments, ExecuteProcedureContext localCtx, ITSqlToSnowContext ctx, Sequence<TSqlExecuteArg> convertedArguments = null)
        {
            List<SqlArgumentBase> newArgumentList = new List<SqlArgumentBase>();

            var procedureSymbol = localCtx.ProcedureSymbol;
            // Without a resolved callee symbol there is no parameter list to bind against, so the
            // call gets an empty argument list.
            if (procedureSymbol is null)
            {
                return newArgumentList;
            }

            // The symbol's own parameter names come first; a callee that lists none falls back to
            // a built-in procedure signature looked up by its source name.
            var declaredParameterNames = ResolveDeclaredParameterNames(procedureSymbol, localCtx);

            // Prefers the number of parameter symbols and falls back to the number of resolved
            // names.
            var declaredParameterCount = GetDeclaredParameterCount(procedureSymbol, declaredParameterNames, ctx);
            // DEFAULT keyword arguments are left out only when every one of them may be omitted
            var canOmitDefaults = AreDefaultKeywordArgumentsOmittable(arguments, procedureSymbol, ctx);
            // The named form is used for the whole call when DEFAULT arguments are dropped, when
            // fewer arguments are passed than declared, or when a defaulted parameter sits before
            // a required one. This way each argument after a left-out one still reaches its own
            // parameter. For example, with three declared parameters and two passed, every
            // argument is emitted as name => value.
            var useNamedArguments = canOmitDefaults
                || arguments.Count < declaredParameterCount
                || HasDefaultParametersInMiddle(procedureSymbol, ctx);

            // Declared parameter symbols by name, used to bind omitted output parameters
            var declaredParameters = ParametersByDeclaredName(procedureSymbol, ctx);

            // The loop walks declared parameters, not passed arguments, so the output follows
            // declaration order. A named argument whose name matches no declared parameter is
            // never yielded and is dropped.
            foreach ((string declaredParameterName, var passed) in EnumerateBindings(
                         arguments, declaredParameterNames, convertedArguments))
            {
                var (value, convertedValue, isOutput) = passed;

                // A parameter without a passed argument is bound only when it is an output parameter
                if (value is null || convertedValue is null)
                {
                    // Unless the unbound parameter is an output parameter inside a SnowScript
                    // procedure, nothing is emitted for it and the callee's own default applies.
                    if (!TryBuildOmittedOutArgument(declaredParameterName, declaredParameters, ctx, out var droppedOutArgument))
                        continue;

                    newArgumentList.Add(droppedOutArgument);
                    continue;
                }

                // An omittable DEFAULT keyword argument is left out
                if (canOmitDefaults && IsDefaultKeywordArgument(value))
                    continue;

                // Anything but a local variable is passed as its converted expression
                if (value is not TSqlAtNameExpr variable || TSqlSystemVariableUtils.IsSessionGlobal(variable, ctx))
                {
                    // Literals, expressions and session-global variables are passed as their
                    // converted expression, bound by the emitted name of the declared parameter
                    // when the named form is used.
                    var declaredName = EmittedName(declaredParameterName);

                    SqlArgumentBase argument = useNamedArguments
                        ? Sql.NamedArgument(Sql.SimpleName(declaredName), convertedValue)
                        : Sql.Argument(convertedValue);
                    newArgumentList.Add(argument);
                    continue;
                }

                // A local variable is referenced by its emitted name, while the argument itself is
                // bound by the emitted name of the parameter it fills.
                var variableSourceName = variable.GetName(NameFormat.WithoutBracketsAndCasings);
                var variableConvertedName = EmittedName(variableSourceName);
                var emittedName = EmittedName(declaredParameterName);

                // The variable's symbol is looked up by its source name to tell whether it was
                // declared as a cursor.
                var key = ctx.SymbolResolver.KeyFactory.CreateKey(variableSourceName);
                var isCursor = ctx.SymbolResolver.GetSymbol(key) is ISqlCursorDeclareSymbol;

                SqlExpr arg;
                // Every non-cursor variable, and a cursor passed without OUTPUT, becomes a host
                // parameter reference; CarryOverReferenceDiagnostic keeps any table-type
                // diagnostic raised on the source variable.
                if (!isCursor || !isOutput)
                {
                    arg = TSqlTableTypeReferenceReporting.CarryOverReferenceDiagnostic(
                        Sql.HostParameterName(Sql.SingleNameExpr(variableConvertedName)),
                        variable,
                        ewiProcessor,
                        ctx);
                }
                else
                {
                    // An output cursor is passed as the name of the temporary table holding its rows
                    var calleeName = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(ctx.CurrentProcedureName, true);
                    // The name parts come from the procedure currently being converted, found
                    // through ctx.CurrentProcedureName; a missing symbol or part yields null.
                    var catalog = calleeName?.DatabaseName?.ToSnowflakeIdentifier(null);
                    var schema = calleeName?.SchemaName?.ToSnowflakeIdentifier(null);
                    var name = calleeName?.ScopeName?.ToSnowflakeIdentifier(null);

                    // Empty parts are skipped before joining. If the parts come out as db, dbo and
                    // p and the cursor is c, the result is DB_DBO_P_C; with no database part it is
                    // DBO_P_C.
                    var prefix = string.Join('_', new[] { catalog, schema, name }.Where(x => !string.IsNullOrEmpty(x)));
                    var tempTableName = $"{prefix}_{variableConvertedName}".ToUpperInvariant();

                    arg = Sql.LiteralExpr(tempTableName);

                    // Columns declared for this output cursor on the callee; empty when the callee
                    // is not a TSqlProcedureSymbol or reports none.
                    var outputColumnsRaw = (procedureSymbol as TSqlProcedureSymbol)?.GetOutputCursorColumns(declaredParameterName)
                        ?? Array.Empty<string>();
                    var calleeTsql = procedureSymbol as TSqlProcedureSymbol;
                    var hasSourceOrder = calleeTsql?.OutputCursorRequiresOrderColumn(declaredParameterName) ?? false;
                    // the order column is used only when the callee requires one
                    string orderCol = string.Empty;
                    // The order column name is derived from those columns only when the callee
                    // needs one; otherwise it stays an empty string.
                    if (hasSourceOrder)
                    {
                        orderCol = TSqlOutParameterHelper.GetCursorOrderColumnName(outputColumnsRaw);
                    }
                    // The cursor, its temp table and its ordering are recorded on the execute
                    // context's OutputCursors list.
                    localCtx.OutputCursors.Add(new OutputCursorParameter
                    {
                        CursorName = variableConvertedName,
                        TempTableName = tempTableName,
                        OrderColumnName = orderCol,
                        OrderBy = BuildOutputCursorOrder(calleeTsql?.GetOutputCursorDirectOrder(declaredParameterName))
                    });
                }

                // Same named-or-positional choice as for non-variable arguments, so one call never
                // mixes the two forms.
                SqlArgumentBase convertedArgument = useNamedArguments
                    ? Sql.NamedArgument(Sql.SimpleName(emittedName), arg)
                    : Sql.Argument(arg);

                newArgumentList.Add(convertedArgument);
            }

            return newArgumentList;
        }

        // ORDER BY for an output cursor; nulls come first when ascending and last when descending
        private static SqlOrderBy BuildOutputCursorOrder(IReadOnlyList<(string Column, bool Descending)> columns)
        {
            // A null or empty column list yields no ORDER BY at all, and callers get null.
            if (columns == null || columns.Count <= 0)
                return null;

            var values = new List<SqlOrderByValue>();
            foreach (var (column, descending) in columns)
            {
                // Nulls go first ascending and last descending, which matches T-SQL, where NULL
                // sorts as the lowest value. For example, (amount, true) becomes amount DESC NULLS
                // LAST.
                var direction = descending ? Direction.Desc : Direction.Asc;
                var nulls = descending ? NullDirection.Last : NullDirection.First;
                values.Add(SqlEmit.Instance.OrderDirection(
                    SqlEmit.Instance.SingleNameExpr(column),
                    SqlEmit.Instance.AscDescDirection(SqlEmit.Instance.DirectionKeyword(direction)),
                    SqlEmit.Instance.NullsFirstLast(nulls)));
            }
            // The order items are joined into a comma-separated sequence in the given column
            // order.
            return SqlEmit.Instance.OrderBy(Sequence.Create<SqlOrderByValue, SqlComma>(values));
        }

        private string EmittedName(string sourceName)
        {
            return nameProvider.TransformName(sourceName);
        }

        /// <summary>
        /// Comments out the <c>WITH EXECUTE OPTION</c> clause of the EXECUTE statement, adding an EWI.
        /// Returns the node unchanged when there is no such clause.
        /// </summary>
        public static T CommentOutWithExecuteClause<T>(T outNode, SqlExecute execStat, ref TSqlToSnowContext ctx)
            where T : class, ICompound
        {
            // The WITH clause is optional. When present, its node is appended to the output as
            // commented text with an EWI labelled WITH EXECUTE OPTION CLAUSE.
            var tsqlBody = execStat.ExecuteBody as TSqlExecuteBody;

            return tsqlBody.WithClause.HasValue
                ? outNode.AppendCommentedCompoundWithEwiToNode(tsqlBody.WithClause.Value, "WITH EXECUTE OPTION CLAUSE", ctx)
                : outNode;
        }

        /// <summary>
        /// True when, in a SnowScript migration inside a procedure, the EXECUTE statement's only
        /// execute option is <c>WITH RESULT SETS NONE</c>.
        /// </summary>
        public static bool IsResultSetsNoneInsideProcedure(SqlExecute execStat, TSqlToSnowContext ctx)
        {
            // Any context that is not a SnowScript migration inside a procedure returns false
            // immediately.
            if (ctx is not { ShouldMigrateToSnowScript: true, IsInsideProcedure: true })
            {
                return false;
            }

            if (execStat.ExecuteBody is not TSqlExecuteBody { WithClause.HasValue: true } executeBody)
            {
                return false;
            }

            // The clause must hold exactly one execute option with exactly one result-set item.
            // WITH RESULT SETS NONE matches, but WITH RECOMPILE, RESULT SETS NONE does not,
            // because it has two options.
            return executeBody.WithClause.Value is TSqlWithExecuteClause { ExecuteOption.Count: 1 } withClause
                && withClause.ExecuteOption[0] is TSqlExecuteResultSetOption
                    { ResultSetsItems.Count: 1 } option
                && option.ResultSetsItems[0] is TSqlResultSetsNone;
        }

        /// <summary>
        /// Binds an output parameter that the call left out to a newly declared local variable,
        /// when converting to SnowScript inside a procedure. Returns false for any other parameter.
        /// </summary>
        private bool TryBuildOmittedOutArgument(
            string declaredParameterName,
            Dictionary<string, IParameterSymbol> declaredParameters,
            ITSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlArgumentBase argument)
        {
            argument = null;

            // The parameter map must exist and hold this parameter, the mode must be Out or InOut,
            // and the context must convert to SnowScript inside a procedure or a function
            // converted to a procedure.
            if (declaredParameters is null ||
                !declaredParameters.TryGetValue(ParameterKey(declaredParameterName), out var parameterSymbol) ||
                (parameterSymbol.Mode != ParameterModeKind.Out &&
                    parameterSymbol.Mode != ParameterModeKind.InOut) ||
                ctx is not TSqlToSnowContext { ShouldMigrateToSnowScript: true } tsqlCtx ||
                (!tsqlCtx.IsInsideProcedure && !tsqlCtx.IsInsideFunctionConvertedToProcedure))
            {
                return false;
            }

            // The declared parameter's emitted name is both the binding name and the starting
            // candidate for the variable name.
            var emittedName = EmittedName(declaredParameterName);
            // The free variable takes a name not used elsewhere in the enclosing routine
            var variableName = ResolveFreeVariableName(emittedName, tsqlCtx);

            // The declaration must be registered before the argument is used, so the converted
            // routine declares the variable that the call binds.
            DeclareLocalVariable(variableName, declaredParameterName, parameterSymbol, tsqlCtx);

            // Bound by the declared parameter name to the free variable
            argument = Sql.NamedArgument(
                Sql.SimpleName(emittedName),
                Sql.HostParameterName(Sql.SingleNameExpr(variableName)));
            return true;
        }

        /// <summary>
        /// Prefixes the candidate with <see cref="OutBindPrefix"/> until it is neither a taken
        /// name nor a symbol declared in scope. Comparison is case-insensitive.
        /// </summary>
        private static string ResolveFreeVariableName(string candidate, TSqlToSnowContext ctx)
        {
            // The set of taken names is built once; the loop only adds prefixes to the candidate.
            // If total is taken, the candidate becomes OUT_total, then OUT_OUT_total, and so on.
            var taken = CollectTakenNames(ctx);

            string name = candidate;
            while (taken.Contains(name) || IsDeclaredInEnclosingScope(name, ctx))
                name = OutBindPrefix + name;

            return name;
        }

        /// <summary>
        /// Every name the free variable must not share: variables already declared during the
        /// conversion, the enclosing procedure's parameter names, the reserved result names and
        /// the names used in the enclosing routine body.
        /// </summary>
        private static HashSet<string> CollectTakenNames(TSqlToSnowContext ctx)
        {
            // The comparison is case-insensitive, so Total and TOTAL count as the same name.
            var taken = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // Declarations added during this conversion are not part of the parsed body
            foreach (var declaration in ctx.SnowScriptProcedureDeclarations ?? new List<SqlDeclarationItemWithSemiColon>())
                if (declaration.Item is SqlLocalVariableDeclare variableDeclare)
                    foreach (var name in variableDeclare.VariablesNames.Names)
                        taken.Add(name.GetName(NameFormat.WithoutBracketsAndCasings));

            // Parameter names of the enclosing procedure
            var procedureSymbol = ctx.SymbolResolver.GetSymbol<IProcedureSymbol>(ctx.CurrentProcedureName, true);
            // The enclosing procedure's parameter names are stored with '@', which is trimmed so
            // they compare with bare variable names.
            var parameterNames = procedureSymbol?.ParametersNameList
                ?? System.Collections.Immutable.ImmutableList<string>.Empty;
            foreach (var parameterName in parameterNames)
                taken.Add(parameterName.TrimStart('@'));

            // ProcedureResultSet and the context's goto return-value variable are reserved as
            // well.
            taken.Add("ProcedureResultSet");
            taken.Add(ctx.GotoReturnValueVariable);

            CollectSourceBodyIdentifiers(ctx, taken);

            return taken;
        }

        /// <summary>
        /// Adds every name and function name used in the enclosing routine body. The set is
        /// cached on the context for the routine body it was collected from.
        /// </summary>
        private static void CollectSourceBodyIdentifiers(TSqlToSnowContext ctx, HashSet<string> taken)
        {
            // Uses the nearest TSqlRoutineBody among the node's parents; outside one, no body
            // names are added.
            var routineBody = ctx.GetParents().FirstOfType<TSqlRoutineBody>(ctx);
            if (routineBody is null)
                return;

            // The cache holds one body and its names. Hitting it for the same body node avoids
            // walking the tree again for each omitted output argument in that body.
            if (ctx.SourceRoutineBodyIdentifiers is { } cached &&
                cached.Item1 == routineBody)
            {
                taken.UnionWith(cached.Item2);
                return;
            }

            var identifiers = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Every name node and every function name in the body is normalized and collected.
            foreach (var node in routineBody.DescendentCompounds(false))
            {
                switch (node)
                {
                    case ISqlName name:
                        identifiers.Add(TSqlParameterNameUtils.Normalize(name));
                        break;
                    // function names are taken too
                    case SqlFunctionExpr function:
                        identifiers.Add(TSqlParameterNameUtils.Normalize(function.GetFunctionName()));
                        break;
                }
            }

            // Replaces any cache kept for a different routine body.
            ctx.SourceRoutineBodyIdentifiers = (routineBody, identifiers);
            taken.UnionWith(identifiers);
        }

        private static bool IsDeclaredInEnclosingScope(string name, TSqlToSnowContext ctx)
        {
            // Variable symbols are keyed with their '@' prefix, so the bare candidate gets the
            // prefix back before the lookup.
            var key = ctx.SymbolResolver.KeyFactory.CreateKey("@" + name);
            return ctx.SymbolResolver.GetSymbol(key) is not null;
        }

        private void DeclareLocalVariable(string variableName, string declaredParameterName, IParameterSymbol parameterSymbol, TSqlToSnowContext ctx)
        {
            var variableNameNode = Sql.SimpleName(variableName);
            var variableNameList = Sql.NameList(new List<SqlName> { variableNameNode });
            // The variable's type comes from ResolveDeclaredType: STRING for string parameters,
            // the mapped type otherwise.
            var dataTypeAttribute = Sql.DataTypeAttribute(ResolveDeclaredType(parameterSymbol, ctx));

            // a source default that can be reproduced becomes the initializer
            var sourceDefault = CarriedSourceDefault(parameterSymbol);
            SqlLocalVariableDeclare declareNode;

            // When a default can be carried, the variable is declared with it as its =
            // initializer; otherwise it is declared without one.
            if (sourceDefault is not null)
            {
                var assignExpression = Sql.LocalVariableAssignExpression(
                    Sql.AssignEqual(Sql.AssignOperator(AssignOperators.Equal)),
                    sourceDefault);
                declareNode = Sql.LocalVariableDeclare(variableNameList, dataTypeAttribute, assignExpression);
            }
            else
            {
                declareNode = Sql.LocalVariableDeclare(variableNameList, dataTypeAttribute);
            }

            var declarationItem = Sql.DeclarationItemWithSemiColon(declareNode);

            // a non-null default that could not be carried over is reported
            if (sourceDefault is null && parameterSymbol.DefaultValue is { } defaultValue && !ExpressionUtils.IsNullExpression(defaultValue))
            {
                ewiProcessor.AddEwiDecoration(declarationItem, ctx, IssueName.DefaultValueProblems, CommentPos.Above, declaredParameterName);
            }

            // Appended to the context's procedure declarations, which CollectTakenNames also reads
            // for the next free name.
            ctx.SnowScriptProcedureDeclarations ??= new List<SqlDeclarationItemWithSemiColon>();
            ctx.SnowScriptProcedureDeclarations.Add(declarationItem);
        }

        /// <summary>
        /// The parameter's source default as a DECLARE initializer: an integer literal for integer
        /// types, a string literal for VARCHAR and NVARCHAR. Null for anything else.
        /// </summary>
        private SqlLiteralExpr CarriedSourceDefault(IParameterSymbol parameterSymbol)
        {
            var defaultValue = parameterSymbol.DefaultValue;
            // A missing default, a NULL default, or one whose emitted form would not reproduce the
            // source value carries nothing.
            if (defaultValue is null ||
                ExpressionUtils.IsNullExpression(defaultValue) ||
                !TSqlEmittedParameter.EmittedDefaultReproducesSourceValue(parameterSymbol))
                return null;

            var sqlType = parameterSymbol.Type?.Value;

            // NumberStyles.None accepts only plain digits. A default of 5 on an INT parameter
            // becomes the literal 5, while -1 fails to parse and falls through to null.
            if (sqlType is SqlType.Int or SqlType.Integer &&
                defaultValue is SqlLiteralExpr numeric &&
                int.TryParse(numeric.Literal.Text, NumberStyles.None, CultureInfo.InvariantCulture, out var number))
            {
                return Sql.LiteralExpr(Sql.Literal(number));
            }

            if (sqlType is SqlType.NVarchar or SqlType.Varchar &&
                defaultValue is ISqlLiteral text)
            {
                // The text is read unquoted and re-emitted as a new string literal, so a VARCHAR
                // default 'abc' becomes the literal abc with fresh quoting.
                return Sql.LiteralExpr(Sql.Literal(text.GetLiteral(LiteralFormat.Unquoted)));
            }

            return null;
        }

        /// <summary>
        /// The declared type of the free variable: a string type without size for string
        /// parameters, otherwise the mapped type of the parameter.
        /// </summary>
        private SqlDataType ResolveDeclaredType(IParameterSymbol parameterSymbol, TSqlToSnowContext ctx)
        {
            var sqlType = parameterSymbol.Type;
            // String parameters get STRING without a size; any other type is cast to its type
            // alias keyword and run through the TSql->Snow mapper.
            if (IsStringType(sqlType?.Value))
            {
                return SfEmit.Instance.StringType();
            }
            return dataTypeMapper.Transform(SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword((SqlTypeAlias)sqlType.Value)), ctx, true);
        }

        /// <summary>
        /// Seven types count as strings here: CHAR, NCHAR, NVARCHAR, NTEXT, VARCHAR, TEXT and
        /// STRING.
        /// </summary>
        private static bool IsStringType(SqlType? sqlType) => sqlType is
            SqlType.Char or SqlType.NChar or SqlType.NVarchar or SqlType.NText or SqlType.Varchar or SqlType.Text or SqlType.String;

        public static bool IsDefaultKeywordArgument(SqlExpr value)
        {
            // Matches either the DEFAULT keyword node or a bare single name spelled DEFAULT in any
            // case.
            return value is SqlDefaultKeywordExpr || value is TSqlSingleNameExpr
            {
                Name: { Text: var text }
            } && text.Equals("DEFAULT", StringComparison.OrdinalIgnoreCase);
        }

        public static bool IsDefaultKeywordArgument(SqlArgumentBase argument)
        {
            // The argument form checks the keyword node first, then the text of the argument's
            // first token.
            if (argument.GetExpression() is SqlDefaultKeywordExpr)
            {
                return true;
            }

            var startAtom = argument.GetStart();
            return startAtom is not null &&
                   string.Equals(startAtom.Text, "DEFAULT", StringComparison.OrdinalIgnoreCase);
        }

        public static bool HasDefaultKeywordArgument(Sequence<TSqlExecuteArg> arguments)
        {
            return CountDefaultKeywordArguments(arguments) > 0;
        }

        /// <summary>
        /// Whether every DEFAULT keyword argument may be left out: each must bind to an input
        /// parameter whose emitted default reproduces the source default.
        /// </summary>
        public static bool AreDefaultKeywordArgumentsOmittable(
            Sequence<TSqlExecuteArg> arguments,
            IProcedureSymbol callee,
            ISymbolResolverContext ctx)
        {
            // This counts every DEFAULT keyword argument in the call; with none, or with no
            // callee, nothing can be omitted.
            var omittableNamedCount = CountDefaultKeywordArguments(arguments);
            if (omittableNamedCount == 0 || callee is null)
            {
                return false;
            }

            // A parameter list that cannot be keyed one-for-one by name makes omission impossible.
            var parametersByName = ParametersByDeclaredName(callee, ctx);
            if (parametersByName is null)
            {
                return false;
            }

            var omittedCount = 0;
            // Bindings use the symbol's own ParametersNameList and no converted arguments, so only
            // source values are inspected.
            foreach (var (declaredParameterName, passed) in EnumerateBindings(
                         arguments, callee.ParametersNameList, null))
            {
                var value = passed.SourceExpr;
                if (!IsDefaultKeywordArgument(value))
                    continue;

                // One DEFAULT argument that is marked OUTPUT, binds to no known parameter, is not
                // optional, or whose default is not reproduced makes the whole call keep all of
                // its DEFAULT arguments.
                if (passed.IsOutput ||
                    !parametersByName.TryGetValue(ParameterKey(declaredParameterName), out var parameterSymbol) ||
                    TSqlEmittedParameter.Classify(parameterSymbol) != SnowflakeParameterKind.Optional ||
                    !TSqlEmittedParameter.EmittedDefaultReproducesSourceValue(parameterSymbol))
                    return false;

                omittedCount++;
            }

            // The counts match only when every DEFAULT argument was bound to a declared parameter.
            // If three are counted but an extra positional one bound to no parameter, only two are
            // checked and the result is false.
            return omittedCount == omittableNamedCount;
        }

        /// <summary>
        /// True when the call has no DEFAULT keyword argument or all of them can be left out.
        /// </summary>
        public static bool AreDefaultKeywordArgumentsRenderable(
            Sequence<TSqlExecuteArg> arguments,
            IProcedureSymbol callee,
            ISymbolResolverContext ctx)
        {
            return !HasDefaultKeywordArgument(arguments) ||
                   AreDefaultKeywordArgumentsOmittable(arguments, callee, ctx);
        }

        private static int CountDefaultKeywordArguments(Sequence<TSqlExecuteArg> arguments)
        {
            int count = 0;
            // Only procedure arguments are counted; other execute argument kinds are ignored.
            foreach (var executeArgument in arguments)
            {
                if (executeArgument is TSqlExecuteProcedureArg executeProcedureArg &&
                    IsDefaultKeywordArgument(executeProcedureArg.Value))
                {
                    count++;
                }
            }

            return count;
        }

        private static IEnumerable<(string DeclaredParameterName, PassedArgument Argument)> EnumerateBindings(
            Sequence<TSqlExecuteArg> arguments,
            IReadOnlyList<string> declaredParameterNames,
            Sequence<TSqlExecuteArg> convertedArguments = null)
        {
            // Named arguments go into a case-insensitive map and positional ones into a queue kept
            // in call order.
            LoadPassedArguments(arguments, convertedArguments, out var argumentsUsedByName, out var argumentsQueue);

            // A name match wins over the queue. For parameters @a, @b and @c and the call EXEC p
            // 1, @c = 3, @a takes 1, @b gets no argument, and @c takes 3.
            foreach (var declaredParameterName in declaredParameterNames)
            {
                // Left as default, with null expressions, when neither a named nor a queued
                // argument is available.
                var argument = default(PassedArgument);

                if (argumentsUsedByName.TryGetValue(declaredParameterName, out var argumentUsedByName))
                {
                    argument = argumentUsedByName;
                }
                else if (argumentsQueue.Count > 0)
                {
                    argument = argumentsQueue.Dequeue();
                }

                yield return (declaredParameterName, argument);
            }
        }

        /// <summary>
        /// Declared parameter symbols keyed '@'-stripped OrdinalIgnoreCase; null when
        /// the callee's parameter list does not match its parameter names one-for-one.
        /// </summary>
        private static Dictionary<string, IParameterSymbol> ParametersByDeclaredName(
            IProcedureSymbol callee,
            ISymbolResolverContext ctx)
        {
            // A null list, a count different from the name list, or any null entry gives no map.
            var parameterSymbols = callee.GetParameters(ctx.SymbolResolver.KeyFactory);
            if (parameterSymbols is null ||
                parameterSymbols.Count != callee.ParametersNameList.Count ||
                parameterSymbols.Any(parameter => parameter is null))
            {
                return null;
            }

            var parametersByName = new Dictionary<string, IParameterSymbol>(StringComparer.OrdinalIgnoreCase);
            foreach (var parameter in parameterSymbols)
                parametersByName[ParameterKey(parameter.Name)] = parameter;

            // Two parameters that collapse to the same key leave fewer entries than symbols, so
            // the map is rejected.
            return parametersByName.Count == parameterSymbols.Count ? parametersByName : null;
        }

        private static string ParameterKey(string name) => name.TrimStart('@');

        private static void LoadPassedArguments(
            Sequence<TSqlExecuteArg> arguments,
            Sequence<TSqlExecuteArg> convertedArguments,
            out Dictionary<string, PassedArgument> argumentsUsedByName,
            out Queue<PassedArgument> argumentsQueue)
        {
            argumentsUsedByName = new Dictionary<string, PassedArgument>(StringComparer.OrdinalIgnoreCase);
            argumentsQueue = new Queue<PassedArgument>();

            // Converted arguments are aligned by index, so they are used only when the two
            // sequences have the same length.
            var convertedArgs = arguments;
            if (convertedArguments is not null && convertedArguments.Count == arguments.Count)
                convertedArgs = convertedArguments;

            for (int i = 0; i < arguments.Count; i++)
            {
                if (arguments[i] is TSqlExecuteProcedureArg executeProcedureArg)
                {
                    var convertedValue = executeProcedureArg.Value;
                    // The converted value replaces the source value only when the argument at the
                    // same position is a procedure argument with a SqlExpr value.
                    if (convertedArgs[i] is TSqlExecuteProcedureArg { Value: SqlExpr partialValue })
                    {
                        convertedValue = partialValue;
                    }

                    var passedArg = new PassedArgument(
                        executeProcedureArg.Value, convertedValue, executeProcedureArg.Output.HasValue);

                    // Named arguments are keyed by their name without brackets and casing, so they
                    // can be matched against declared names.
                    if (executeProcedureArg.Name.HasValue)
                    {
                        argumentsUsedByName.Add(executeProcedureArg.Name.Value.GetName(NameFormat.WithoutBracketsAndCasings), passedArg);
                    }
                    else if (!IsOutParameter(executeProcedureArg))
                    {
                        argumentsQueue.Enqueue(passedArg);
                    }
                }
            }
        }

        private static IReadOnlyList<string> ResolveDeclaredParameterNames(
            IProcedureSymbol procedureSymbol,
            ExecuteProcedureContext localCtx)
        {
            // A non-empty name list from the symbol is returned as is; otherwise the built-in
            // signature's names for the source procedure name are used.
            var declaredParameterNames = procedureSymbol.ParametersNameList;
            if (declaredParameterNames is { IsEmpty: false })
                return declaredParameterNames;

            TSqlBuiltInProcedureSignatures.TryGetParameterNames(localCtx.SourceProcedureName, out var builtInParameterNames);
            return builtInParameterNames;
        }

        private static bool IsOutParameter(TSqlExecuteProcedureArg executeProcedureArg)
        {
            // True only for a bare single name spelled OUT in any case.
            return executeProcedureArg.Value is TSqlSingleNameExpr
            {
                Name: { Text: var text }
            } && text.Equals(OUT, StringComparison.OrdinalIgnoreCase);
        }

        private static bool HasDefaultParametersInMiddle(
            IProcedureSymbol procedureSymbol,
            ITSqlToSnowContext ctx)
        {
            // Delegates the check on where defaulted parameters sit to SymbolUtils, over the
            // callee's parameter symbols.
            var parameterSymbols = procedureSymbol.GetParameters(ctx.SymbolResolver.KeyFactory);
            return SymbolUtils.HasDefaultParametersInMiddle(parameterSymbols);
        }

        private static int GetDeclaredParameterCount(
            IProcedureSymbol procedureSymbol,
            IReadOnlyList<string> declaredParameterNames,
            ITSqlToSnowContext ctx)
        {
            // The count of symbols is used when there is at least one; otherwise the count of
            // resolved names.
            var parameters = procedureSymbol.GetParameters(ctx.SymbolResolver.KeyFactory);
            if (parameters is { Count: > 0 })
                return parameters.Count;

            return declaredParameterNames.Count;
        }
    }
}
