/*
 * Decides whether an Oracle pipelined table function can be rewritten as a set-based query and,
 * when it can, builds a PipelinedPattern of output columns plus one row source per PIPE ROW site.
 * TryMatch is the entry point. It takes the function being rewritten and a second node, and the
 * second node supplies the return element type, parameters, local variable names and source
 * cursors. A body that is a single bare loop goes to the loop-state lowerer. Any other body must
 * be made up only of PIPE ROW statements, guarded IFs, cursor FOR loops and plain numeric FOR
 * loops, each of which lowers to row sources. Columns come from the declared collection element
 * type when it resolves, and are otherwise inferred from the piped expressions; any unrecognized
 * shape makes the match return false.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow;

internal static class OraPipelinedTableFunctionAnalyzer
{
	/// <summary>
	/// Column name for a scalar collection element, for a width-one inferred row, and for the
	/// bare-loop route when no element type resolves.
	/// </summary>
	internal const string ScalarColumnName = "COLUMN_VALUE";
	/// <summary>
	/// Prefix for inferred columns of rows wider than one, numbered from one, giving COLUMN1,
	/// COLUMN2 and so on.
	/// </summary>
	private const string PositionalColumnPrefix = "COLUMN";

	/// <summary>
	/// True only for a CREATE FUNCTION whose specs, or a function definition whose properties,
	/// contain a PIPELINED clause; every other node kind gives false.
	/// </summary>
	internal static bool HasPipelinedClause(Zenletia.Common.AST.ICompound node)
	{
		return node switch
		{
			SqlCreateFunction function => function.Specs.Any(static spec => spec is OraPlPipelinedClause),
			OraPlFunctionDefinition function => function.Properties.Any(static property => property is OraPlPipelinedClause),
			_ => false
		};
	}

	/// <summary>
	/// The body and its own cursor definitions come from node, while the element type, parameters,
	/// local names and source cursors come from elementTypeSourceNode. mapDataType defaults to the
	/// identity mapping.
	/// </summary>
	internal static bool TryMatch(Zenletia.Common.AST.ICompound node, Zenletia.Common.AST.ICompound elementTypeSourceNode, IAnsiSymbolResolver symbolResolver, [NotNullWhen(true)] out PipelinedPattern? result, Func<SqlDataType, SqlDataType>? mapDataType = null)
	{
		result = null;
		// Both routes require a pipelined clause, a body, and no EXCEPTION section; failing any of
		// these returns false before any columns are resolved.
		if (!HasPipelinedClause(node))
		{
			return false;
		}
		OraPlBody? body = OraUdfTransformationService.GetFunctionBody(node);
		if (body is null || body.ExceptionHandlerClause.HasValue)
		{
			return false;
		}
		// The success flag is ignored on purpose: when the element type does not resolve,
		// declaredColumns stays null and the columns are inferred later instead.
		TryResolveColumns(elementTypeSourceNode, symbolResolver, out List<PipelinedColumn>? declaredColumns);
		OraPlBody? sourceBody = OraUdfTransformationService.GetFunctionBody(elementTypeSourceNode);
		var declarations = CollectDeclarations(
			node, elementTypeSourceNode, symbolResolver,
			mapDataType ?? (static dataType => dataType), declaredColumns);
		// Once the body is a single bare loop this route is final; if the source body is not a
		// bare loop or the lowering fails, the statement-by-statement route is not tried.
		if (TryGetBareLoop(body.Stats, out SqlLoop? loop))
		{
			return sourceBody is not null
				&& TryGetBareLoop(sourceBody.Stats, out SqlLoop? sourceLoop)
				&& TryMatchBareLoop(loop, sourceLoop, elementTypeSourceNode, declarations, declaredColumns, out result);
		}
		if (!TryCollectRowSources(body.Stats, sourceBody?.Stats, declarations, out List<PipelinedRowSource>? rows, out int rowWidth))
		{
			return false;
		}
		// A resolved element type fixes the row width, so an object type with attributes ID and
		// NAME needs two-value rows, and named arguments are reordered to attribute order. Without
		// one, a named argument has nothing to bind to and fails the match, and column types are
		// inferred from the piped values.
		if (declaredColumns is not null)
		{
			if (declaredColumns.Count != rowWidth || !TryOrderNamedArguments(rows, declaredColumns, out rows))
			{
				return false;
			}
		}
		else if (rows.Any(static row => row.ArgumentNames is not null)
			|| !TryInferColumns(rows, rowWidth, symbolResolver, out declaredColumns))
		{
			return false;
		}
		// A null loop state marks a result from the statement-by-statement route.
		result = new PipelinedPattern(declaredColumns, rows, null);
		return true;
	}

	/// <summary>Exactly one executable statement, and it is a bare loop.</summary>
	private static bool TryGetBareLoop(
		Zenletia.Common.AST.Sequence<ISqlStatement> stats,
		[NotNullWhen(true)] out SqlLoop? loop)
	{
		loop = null;
		// A trailing RETURN is not counted, so a body of LOOP ... END LOOP followed by RETURN
		// still qualifies.
		List<ISqlStatement> statements = GetExecutableStatements(stats);
		if (statements.Count == 1 && Unwrap(statements[0]) is SqlLoop candidate)
		{
			loop = candidate;
		}
		return loop is not null;
	}

	private static bool TryMatchBareLoop(
		SqlLoop loop, SqlLoop sourceLoop, Zenletia.Common.AST.ICompound sourceNode,
		FunctionDeclarations declarations, List<PipelinedColumn>? columns,
		[NotNullWhen(true)] out PipelinedPattern? result)
	{
		result = null;
		// Lowering reads the source node's declaration items and parameters and returns the loop
		// state, including every pipe site it found.
		if (!OraPipelinedLoopStateLowerer.TryLower(
			loop, sourceLoop, GetDeclarationItems(sourceNode),
			declarations.Parameters, declarations.MapDataType, out PipelinedLoopState? loopState))
		{
			return false;
		}
		// Reading the first site relies on a successful lowering yielding at least one site. Every
		// other site must have the same base type; sizes are not compared.
		SqlSymbolType valueType = loopState.PipeSites[0].ValueType;
		if (loopState.PipeSites.Any(site => site.ValueType.Value != valueType.Value))
		{
			return false;
		}
		// With no declared type, the value type becomes a single COLUMN_VALUE whose scalar-element
		// flag is false. A declared type must be exactly one scalar-element column that passes
		// HasTypeClass against the value type.
		if (columns is null)
		{
			columns = [new PipelinedColumn(ScalarColumnName, valueType, false)];
		}
		else if (columns is not [{ IsScalarElement: true } onlyColumn] || !HasTypeClass(onlyColumn.SymbolType, valueType.Value))
		{
			return false;
		}
		// Each pipe site becomes a one-value row filtered by its guard, and all rows share the
		// same loop state.
		var rows = loopState.PipeSites.Select(site => new PipelinedRowSource(
			[site.Value], null, null, site.Guard, null, null, loopState)).ToList();
		result = new PipelinedPattern(columns, rows, loopState);
		return true;
	}

	/// <summary>§2.9: type-class occurrence rule against the declared element column.</summary>
	private static bool HasTypeClass(SqlSymbolType columnType, SqlType valueType)
	{
		if (valueType is SqlType.Decimal)
		{
			// A decimal value matches only a decimal column with neither precision nor scale, so a
			// decimal column declared with precision 10 is rejected. Every other value type is
			// accepted only by a varying character column.
			return columnType.Value is SqlType.Decimal
				&& columnType.Size is not { HasPrecision: true } and not { HasScale: true };
		}
		return OraPipelinedProjectionTypeGuard.IsVaryingCharacterType(columnType.Value);
	}

	/// <summary>Arguments are bound by name when present, by position otherwise (§2.7).</summary>
	private static bool TryOrderNamedArguments(
		List<PipelinedRowSource> rows, IReadOnlyList<PipelinedColumn> columns,
		out List<PipelinedRowSource> ordered)
	{
		// Rows without names pass through unchanged. A row with any name is rebuilt in column
		// order: with columns (ID, NAME), arguments (NAME => x, ID => y) give [y, x]. A positional
		// argument keeps its own position, so (y, NAME => x) also gives [y, x].
		ordered = [];
		foreach (PipelinedRowSource row in rows)
		{
			if (row.ArgumentNames is null)
			{
				ordered.Add(row);
				continue;
			}
			SqlExpr?[] slots = new SqlExpr?[columns.Count];
			for (int position = 0; position < row.Projection.Count; position++)
			{
				int index = position;
				string? argumentName = row.ArgumentNames[position];
				if (argumentName is not null)
				{
					index = FindColumn(columns, argumentName);
				}
				// Fails on an unknown or quoted name, on a row longer than the column list, or
				// when two arguments land on the same column, as in (y, ID => z).
				if (index < 0 || index >= slots.Length || slots[index] is not null)
				{
					return false;
				}
				slots[index] = row.Projection[position];
			}
			// An unfilled column, as with a one-value row against two columns, fails the whole
			// match instead of defaulting.
			var projection = slots.OfType<SqlExpr>().ToList();
			if (projection.Count != columns.Count)
			{
				return false;
			}
			// The rebuilt row drops its argument names and loop state but keeps its source, alias,
			// guard and generator.
			ordered.Add(new PipelinedRowSource(
				projection, row.Source, row.SourceAlias, row.Predicate, row.Generator,
				null, null));
		}
		return true;
	}

	private static int FindColumn(IReadOnlyList<PipelinedColumn> columns, string argumentName)
	{
		// An argument name beginning with a double quote never matches, so a quoted name fails the
		// ordering. Other names compare case-insensitively.
		if (argumentName.StartsWith('"'))
		{
			return -1;
		}
		for (int index = 0; index < columns.Count; index++)
		{
			if (string.Equals(columns[index].Name, argumentName, StringComparison.OrdinalIgnoreCase))
			{
				return index;
			}
		}
		return -1;
	}

	private static FunctionDeclarations CollectDeclarations(
		Zenletia.Common.AST.ICompound node,
		Zenletia.Common.AST.ICompound sourceNode,
		IAnsiSymbolResolver symbolResolver,
		Func<SqlDataType, SqlDataType> mapDataType,
		IReadOnlyList<PipelinedColumn>? declaredColumns)
	{
		// Local variable names come only from the source node; the function node's variables go
		// into a throwaway set. Parameters also come from the source node, and on a
		// case-insensitive duplicate the first declaration wins.
		var localNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		Dictionary<string, OraPlCursorDefinition> sourceCursors = CollectCursors(sourceNode, localNames);
		Dictionary<string, OraPlCursorDefinition> cursors = CollectCursors(node, new HashSet<string>(StringComparer.OrdinalIgnoreCase));
		var parameters = new Dictionary<string, SqlParameterDeclaration>(StringComparer.OrdinalIgnoreCase);
		SqlParameterList? parameterList = GetParameterList(sourceNode);
		if (parameterList is not null)
		{
			foreach (SqlParameterDeclaration parameter in parameterList.ParametersDeclarionList)
			{
				parameters.TryAdd(parameter.GetParameterName(), parameter);
			}
		}
		return new FunctionDeclarations(
			cursors,
			sourceCursors,
			parameters,
			localNames,
			symbolResolver,
			mapDataType,
			declaredColumns);
	}

	private static Dictionary<string, OraPlCursorDefinition> CollectCursors(
		Zenletia.Common.AST.ICompound node,
		HashSet<string> localNames)
	{
		// Returns the cursor definitions keyed case-insensitively and adds declared variable names
		// to localNames. Without a declare section the map is empty.
		var cursors = new Dictionary<string, OraPlCursorDefinition>(StringComparer.OrdinalIgnoreCase);
		var duplicateNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		bool supportedLifetime = true;
		Zenletia.Common.AST.Sequence<SqlDeclarationItemWithSemiColon>? declarations = GetDeclarationItems(node);
		if (declarations is not null)
		{
			foreach (SqlDeclarationItemWithSemiColon declaration in declarations)
			{
				switch (declaration.Item)
				{
					case OraPlCursorDefinition cursor:
					{
						string name = cursor.CursorNameParameters.CursorName.GetName();
						if (!cursors.TryAdd(name, cursor))
						{
							duplicateNames.Add(name);
						}

						break;
					}
					case OraPlVariableDeclaration variable:
						localNames.UnionWith(variable.VariablesNames.Names.Select(static name => name.GetName()));
						break;
					// Any other kind of declaration makes the cursor map empty, while variable
					// names already added stay in localNames.
					default:
						supportedLifetime = false;
						break;
				}
			}
		}
		// A cursor name declared twice is dropped entirely instead of resolving to either
		// definition.
		foreach (string name in duplicateNames)
		{
			cursors.Remove(name);
		}
		if (!supportedLifetime)
		{
			cursors.Clear();
		}
		return cursors;
	}

	private static Zenletia.Common.AST.Sequence<SqlDeclarationItemWithSemiColon>? GetDeclarationItems(
		Zenletia.Common.AST.ICompound node)
	{
		// Walks the routine-body wrappers of either node kind down to the declaration list. Any
		// wrapper of a different shape yields null, which callers treat as having no declarations.
		OraPlProcedureDeclareSectionBody? body = node is SqlCreateFunction create
			&& create.Body is { Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody createBody } }
				? createBody
			: node is OraPlFunctionDefinition definition
				&& definition.RoutineBody is { Value: OraPlRoutineBody { SourceBody: OraPlProcedureDeclareSectionBody definitionBody } }
					? definitionBody
				: null;
		return body?.DeclareSection is { Value: SqlDeclareStatement { Value: { Value: SqlDeclarationItemList declarations } } }
			? declarations.List
			: null;
	}

	private static SqlParameterList? GetParameterList(Zenletia.Common.AST.ICompound node)
	{
		// Returns the parameter list only when one is present, and null for a function without
		// parameters or for any other node kind.
		return node switch
		{
			SqlCreateFunction function when function.ParameterList is { HasValue: true }
				=> function.ParameterList.Value,
			OraPlFunctionDefinition function when function.Heading?.ParametersList is { HasValue: true }
				=> function.Heading.ParametersList.Value,
			_ => null
		};
	}

	/// <summary>Every executable statement must lower to a distinct PIPE ROW site (§2.4).</summary>
	private static bool TryCollectRowSources(
		Zenletia.Common.AST.Sequence<ISqlStatement> stats,
		Zenletia.Common.AST.Sequence<ISqlStatement>? sourceStats,
		FunctionDeclarations declarations,
		[NotNullWhen(true)] out List<PipelinedRowSource>? rows,
		out int rowWidth)
	{
		rows = null;
		rowWidth = 0;
		// A body made up only of RETURN has no executable statements and fails.
		List<ISqlStatement> statements = GetExecutableStatements(stats);
		if (statements.Count == 0)
		{
			return false;
		}
		List<ISqlStatement> sourceStatements = [];
		if (sourceStats is not null)
		{
			sourceStatements = GetExecutableStatements(sourceStats);
		}
		var collected = new List<PipelinedRowSource>();
		for (int index = 0; index < statements.Count; index++)
		{
			// Source statements are paired by index only when both bodies have the same count
			// after dropping RETURN. Otherwise every statement maps without a counterpart, which
			// makes any named-cursor loop fail.
			ISqlStatement? sourceStatement = sourceStatements.Count == statements.Count
				? Unwrap(sourceStatements[index])
				: null;
			if (!TryMapStatement(Unwrap(statements[index]), sourceStatement, declarations, collected))
			{
				return false;
			}
		}
		// All rows must have one width; a site piping t(a, b) beside one piping t(c) fails. The
		// first row's width then stands for all rows.
		if (collected.Count == 0 || collected.Any(row => row.Projection.Count != collected[0].Projection.Count))
		{
			return false;
		}
		rows = collected;
		rowWidth = collected[0].Projection.Count;
		return true;
	}

	private static List<ISqlStatement> GetExecutableStatements(Zenletia.Common.AST.Sequence<ISqlStatement> stats)
	{
		// Copies the statements and drops only one trailing RETURN; a RETURN anywhere else stays
		// and later fails mapping.
		var statements = stats.ToList();
		if (statements.Count > 0 && Unwrap(statements[^1]) is SqlReturnStatement)
		{
			statements.RemoveAt(statements.Count - 1);
		}
		return statements;
	}

	private static bool TryMapStatement(
		ISqlStatement statement, ISqlStatement? sourceStatement,
		FunctionDeclarations declarations, List<PipelinedRowSource> collected)
	{
		// Each accepted case appends its rows to collected. Any other statement kind, and any loop
		// whose extra conditions fail, returns false.
		switch (statement)
		{
			case OraPlPipeRowStatement pipeRow:
				return TryMapPipeRowSite(statement, null, null, null, collected);
			// A top-level IF is accepted only as a guard around a single PIPE ROW, which
			// TryMapPipeRowSite checks.
			case SqlIfStatement:
				return TryMapPipeRowSite(statement, null, null, null, collected);
			// A cursor loop over an inline SELECT uses that query directly as the row source, with
			// the loop record name as its alias.
			case OraPlCursorForLoop { CursorOrSelect.HasValue2: true } setLoop:
			{
				OraPlCursorForLoop loop = setLoop;
				return TryMapLoopBody(loop.Loop.Statements, loop.CursorOrSelect.Value2, loop.CursorName, null, collected);
			}
			case OraPlCursorForLoop { CursorOrSelect.HasValue1: true } namedLoop:
			{
				OraPlCursorForLoop loop = namedLoop;
				// A named cursor loop needs a named cursor loop at the same position in the source
				// body, a source loop body that lowers, and a cursor call that binds to a query.
				// The bound query then replaces the cursor.
				if (sourceStatement is OraPlCursorForLoop sourceLoop
					&& sourceLoop.CursorOrSelect.HasValue1
					&& IsLowerableLoopBody(sourceLoop, declarations)
					&& TryBindNamedCursor(loop.CursorOrSelect.Value1, sourceLoop.CursorOrSelect.Value1, declarations, out SqlSubQuery? boundQuery))
				{
					return TryMapLoopBody(
						loop.Loop.Statements, boundQuery, loop.CursorName, null, collected);
				}
				break;
			}
			case OraPlForLoopStatement loop:
			{
				// A numeric FOR loop lowers only when it qualifies as a range generator; its body
				// rows then carry the generator.
				if (TryGetGenerator(loop, out PipelinedGenerator? generator))
				{
					return TryMapLoopBody(loop.BasicLoop.Statements, null, null, generator, collected);
				}
				break;
			}
		}
		return false;
	}

	private static bool IsLowerableLoopBody(
		OraPlCursorForLoop sourceLoop,
		FunctionDeclarations declarations)
	{
		// Maps the source loop body on its own. Each projected value may read only the loop record
		// and parameters and must keep its Oracle value, and each guard may read only the record
		// and parameters. The declared column types must also match.
		var sourceRows = new List<PipelinedRowSource>();
		if (!TryMapLoopBody(sourceLoop.Loop.Statements, null, null, null, sourceRows))
		{
			return false;
		}
		string recordName = sourceLoop.CursorName.GetName();
		return sourceRows.All(row => row.Projection.All(expression =>
			OraPipelinedCursorBinder.ReadsOnlyRecordOrParameters(expression, recordName, declarations.Parameters)
			&& OraPipelinedCursorBinder.KeepsOracleValue(expression))
			&& (row.Predicate is null || OraPipelinedCursorBinder.ReadsOnlyRecordOrParameters(
				row.Predicate, recordName, declarations.Parameters)))
			&& HasDeclaredColumnTypes(
				sourceRows,
				sourceLoop,
				recordName,
				declarations);
	}

	private static bool HasDeclaredColumnTypes(
		List<PipelinedRowSource> sourceRows,
		OraPlCursorForLoop sourceLoop,
		string recordName,
		FunctionDeclarations declarations)
	{
		// With no declared element type there is nothing to check the projections against.
		if (declarations.DeclaredColumns is not { } columns)
		{
			return true;
		}
		// Types are checked against the source cursor's definition, looked up by the source call's
		// name. A name missing from the source cursors, such as one dropped as a duplicate, fails.
		string sourceCursorName = sourceLoop.CursorOrSelect.Value1.CursorName.GetName();
		if (!declarations.SourceCursors.TryGetValue(sourceCursorName, out OraPlCursorDefinition? sourceCursor)
			|| !TryOrderNamedArguments(sourceRows, columns, out List<PipelinedRowSource>? rows))
		{
			return false;
		}
		// Each reordered row must be as wide as the columns, and value i must match column i's
		// type.
		return rows.All(row => row.Projection.Count == columns.Count
			&& row.Projection.Select((expression, index) =>
				OraPipelinedProjectionTypeGuard.MatchesColumnType(
					expression,
					columns[index].SymbolType,
					columns[index].IsScalarElement,
					recordName,
					sourceCursor,
					declarations.Parameters,
					declarations.LocalNames,
					declarations.SymbolResolver))
				.All(static matches => matches));
	}

	private static bool TryBindNamedCursor(
		OraPlNameParameters cursorCall,
		OraPlNameParameters sourceCursorCall,
		FunctionDeclarations declarations,
		[NotNullWhen(true)] out SqlSubQuery? boundQuery)
	{
		boundQuery = null;
		string sourceCursorName = sourceCursorCall.CursorName.GetName();
		// The source call must name a single-part cursor, and that same name must exist in both
		// the source cursors and the function's own cursors; an emptied map on either side fails
		// the bind.
		if (sourceCursorCall.CursorName.Names.Count() != 1
			|| !declarations.SourceCursors.TryGetValue(sourceCursorName, out OraPlCursorDefinition? sourceDefinition)
			|| !declarations.Cursors.TryGetValue(sourceCursorName, out OraPlCursorDefinition? definition))
		{
			return false;
		}
		return OraPipelinedCursorBinder.TryBind(
			definition, sourceDefinition, cursorCall.ArgumentList, sourceCursorCall.ArgumentList,
			declarations.Parameters, declarations.LocalNames, declarations.SymbolResolver, declarations.MapDataType,
			out boundQuery);
	}

	/// <summary>A loop body is set-based only when every statement lowers to a site.</summary>
	private static bool TryMapLoopBody(
		Zenletia.Common.AST.Sequence<ISqlStatement> loopStatements, ISqlQuery? source, SqlName? sourceAlias,
		PipelinedGenerator? generator, List<PipelinedRowSource> collected)
	{
		// An empty loop body fails. Otherwise each statement becomes one row sharing the loop's
		// source, alias and generator, so a body that pipes twice yields two rows.
		if (loopStatements.Count == 0)
		{
			return false;
		}
		foreach (ISqlStatement loopStatement in loopStatements)
		{
			if (!TryMapPipeRowSite(Unwrap(loopStatement), source, sourceAlias, generator, collected))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Maps one PIPE ROW site, optionally guarded by a predicate-only
	/// <c>IF (cond) THEN PIPE ROW (t(...)) END IF;</c> wrapper (Gap C).
	/// </summary>
	private static bool TryMapPipeRowSite(
		ISqlStatement statement, ISqlQuery? source, SqlName? sourceAlias,
		PipelinedGenerator? generator, List<PipelinedRowSource> collected)
	{
		SqlExpr? guard = null;
		ISqlStatement site = statement;
		// An IF wrapper is unwrapped so that its condition becomes the row guard.
		if (site is SqlIfStatement branch)
		{
			// A single statement, with no ELSIF and no ELSE (no coalescing).
			if (branch.ElseIf.Any() || branch.Else.HasValue || branch.Statements.Count != 1)
			{
				return false;
			}
			// For example, IF x > 0 THEN PIPE ROW (t(x)) END IF keeps only rows where x > 0.
			guard = branch.ConditionalExpression;
			site = Unwrap(branch.Statements.First);
		}
		if (site is not OraPlPipeRowStatement pipeRow)
		{
			return false;
		}
		if (!TryGetProjection(pipeRow.RowExpr, generator, out List<SqlExpr>? projection, out List<string>? argumentNames))
		{
			return false;
		}
		// Argument names stay on the row so that a declared element type can reorder them later.
		collected.Add(new PipelinedRowSource(projection, source, sourceAlias, guard, generator, argumentNames, null));
		return true;
	}

	private static bool TryGetProjection(
		SqlExpr rowExpr, PipelinedGenerator? generator,
		[NotNullWhen(true)] out List<SqlExpr>? projection,
		out List<string>? argumentNames)
	{
		projection = null;
		argumentNames = null;
		var arguments = new List<SqlExpr>();
		var names = new List<string>();
		// A call with an argument list, such as a constructor t(a, b), contributes one column per
		// argument. Any other expression, including a call without an argument list, is a
		// one-column projection.
		if (rowExpr is SqlFunctionExpr { ArgumentList: not null } invocation)
		{
			foreach (SqlArgumentBase argument in invocation.ArgumentList.Arguments)
			{
				SqlExpr? argumentExpression = argument.GetExpr();
				if (argumentExpression is null)
				{
					return false;
				}
				arguments.Add(argumentExpression);
				if (argument is SqlNamedArgument named)
				{
					names.Add(named.GetParameterName());
				}
				else
				{
					// A null entry marks a positional argument, so names stay aligned with
					// positions.
					names.Add(null!);
				}
			}
		}
		else
		{
			arguments.Add(rowExpr);
		}
		// A constructor called with no arguments gives an empty row and fails.
		if (arguments.Count == 0)
		{
			return false;
		}
		foreach (SqlExpr argument in arguments)
		{
			if (!IsReusableProjection(argument, generator))
			{
				return false;
			}
		}
		projection = arguments;
		// Names are reported only when at least one argument is named; an all-positional row gives
		// null names.
		if (names.Any(static name => name is not null))
		{
			argumentNames = names;
		}
		return true;
	}

	private static bool IsReusableProjection(SqlExpr expression, PipelinedGenerator? generator)
	{
		// Inside a numeric FOR loop, only literals and the loop variable are allowed. Elsewhere
		// the expression must be built from names, member access and literals.
		if (generator is not null)
		{
			return expression is SqlLiteralExpr || IsGeneratorVariable(expression, generator);
		}
		return IsVerbatimValueExpression(expression);
	}

	/// <summary>
	/// Names, member access and literals are accepted, along with unary and binary operations and
	/// single-item parentheses built only from them. Function calls and every other kind give
	/// false.
	/// </summary>
	private static bool IsVerbatimValueExpression(SqlExpr expression)
		=> expression switch
		{
			SqlSingleNameExpr => true,
			SqlMemberAccessExpr => true,
			SqlLiteralExpr => true,
			SqlBinaryOperation binary => IsVerbatimValueExpression(binary.Left) && IsVerbatimValueExpression(binary.Right),
			SqlUnaryExpr unary => IsVerbatimValueExpression(unary.Expr),
			SqlParenthesizedExpr parenthesized when parenthesized.Expr.Count == 1 => IsVerbatimValueExpression(parenthesized.Expr.First),
			_ => false
		};

	/// <summary>
	/// The variable is compared by name, case-insensitively, with the loop's iterand.
	/// </summary>
	internal static bool IsGeneratorVariable(SqlExpr expression, PipelinedGenerator generator)
		=> expression is SqlSingleNameExpr name
		&& name.GetName().Equals(generator.VariableName.GetName(), StringComparison.OrdinalIgnoreCase);

	/// <summary>
	/// Derived-table generator per §2.2: a single non-reversed, unstepped,
	/// unfiltered range over literal/reference bounds; anything else bails out.
	/// </summary>
	private static bool TryGetGenerator(OraPlForLoopStatement node, [NotNullWhen(true)] out PipelinedGenerator? generator)
	{
		// Accepts only a plain FOR i IN lo .. hi loop: one iteration control, one iterand, no
		// REVERSE, no WHEN or WHILE clause, and no step.
		generator = null;
		var controls = node.Iterator.IterationCtlSeq;
		if (controls.Count != 1 || node.Iterator.IterandDecl2.HasValue)
		{
			return false;
		}
		OraPlQualIterationCtl control = controls.First;
		if (control.Reverse.HasValue || control.PredClauseWhen.HasValue || control.PredClauseWhile.HasValue)
		{
			return false;
		}
		if (control.IterationControl is not OraPlSteppedControl stepped
			|| stepped.By.HasValue || stepped.Step.HasValue)
		{
			return false;
		}
		// Each bound must be a name, a member access or a literal, so FOR i IN 1 .. n qualifies
		// while FOR i IN 1 .. n + 1 does not.
		if (!IsReusableBound(stepped.LowerBound) || !IsReusableBound(stepped.UpperBound))
		{
			return false;
		}
		// The generator keeps the loop variable and both bound expressions as written.
		generator = new PipelinedGenerator(node.Iterator.IterandDecl.PlsIdentifier, stepped.LowerBound, stepped.UpperBound);
		return true;
	}

	private static bool IsReusableBound(SqlExpr expression)
		=> expression is SqlSingleNameExpr or SqlMemberAccessExpr or SqlLiteralExpr;

	/// <summary>
	/// Statements may arrive wrapped in OraStat; the inner statement is what every type test looks
	/// at.
	/// </summary>
	private static ISqlStatement Unwrap(ISqlStatement statement)
		=> statement is OraStat oraStat ? oraStat.Stat : statement;

	/// <summary>
	/// Shared element shape (§2.8): a <c>table of &lt;scalar&gt;</c> element
	/// type is the bare column; an object type named by a type-position
	/// reference is its attribute columns in order (fail-closed).
	/// </summary>
	private static bool TryResolveColumns(
		Zenletia.Common.AST.ICompound node, IAnsiSymbolResolver symbolResolver,
		[NotNullWhen(true)] out List<PipelinedColumn>? columns)
	{
		// The return type must be a named user-defined type that resolves to a collection with a
		// known element type. An object element yields its attribute columns; any other known
		// element yields a single scalar-element COLUMN_VALUE.
		columns = null;
		if (GetReturnDataType(node) is not SqlUserDefinedType userDefinedType)
		{
			return false;
		}
		string collectionName = userDefinedType.TypeName.GetName();
		if (!OraSymbolExtensions.IsTypeOf<ISqlCollectionCustomSymbolType>(symbolResolver, collectionName, out ISqlSymbolType? typeSymbol)
			|| typeSymbol is not ISqlCollectionCustomSymbolType collection
			|| collection.ContentType is not { } contentType)
		{
			return false;
		}
		if (contentType is SqlUserDefinedSymbolType objectElement)
		{
			return TryResolveObjectColumns(objectElement.CustomType, symbolResolver, out columns);
		}
		// An element type that resolves only to an unknown type fails instead of producing an
		// untyped column.
		if (contentType.Value is SqlType.UnknownType)
		{
			return false;
		}
		columns = [new PipelinedColumn(ScalarColumnName, contentType, isScalarElement: true)];
		return true;
	}

	/// <summary>
	/// Declared attribute count is authoritative (§2.8): every declared
	/// attribute must be a column of the object type, in declaration order.
	/// </summary>
	private static bool TryResolveObjectColumns(
		string typeName, IAnsiSymbolResolver symbolResolver,
		[NotNullWhen(true)] out List<PipelinedColumn>? columns)
	{
		// Columns follow the attribute-name order. The type must resolve to a top-level custom
		// type symbol.
		columns = null;
		if (!OraCollectionHelper.TryGetObjectTypeAttributeNames(symbolResolver, typeName, out IReadOnlyList<string>? attributeNames))
		{
			return false;
		}
		if (symbolResolver.GetSymbol<ISqlCustomTypeSymbol>(typeName) is not SqlTopLevelCustomTypeSymbol customType)
		{
			return false;
		}
		var resolved = new List<PipelinedColumn>();
		foreach (string attributeName in attributeNames)
		{
			// Every attribute must resolve to a typed column of the type; a single missing or
			// untyped attribute fails the whole list.
			if (customType.GetSymbol(symbolResolver.KeyFactory.CreateKey(attributeName)) is not ColumnSymbol { Type: not null } attribute)
			{
				return false;
			}
			resolved.Add(new PipelinedColumn(attributeName, attribute.Type, false));
		}
		columns = resolved;
		return true;
	}

	/// <summary>
	/// Implicit record (§2.8): the shared column set is the row width across
	/// all sites with identical inferred types per position; mismatch bails out.
	/// </summary>
	private static bool TryInferColumns(
		IReadOnlyList<PipelinedRowSource> rows, int rowWidth, IAnsiSymbolResolver symbolResolver,
		[NotNullWhen(true)] out List<PipelinedColumn>? columns)
	{
		// Base types are compared per position and the first row's type is kept. For example, rows
		// (1, 'a') and (n, 'b'), where n is a decimal variable, give COLUMN1 as decimal and
		// COLUMN2 as NVarchar.
		columns = null;
		var inferred = new List<PipelinedColumn>();
		for (int position = 0; position < rowWidth; position++)
		{
			SqlSymbolType? columnType = null;
			foreach (PipelinedRowSource row in rows)
			{
				if (!TryInferType(row.Projection[position], row.Generator, symbolResolver, out SqlSymbolType? expressionType))
				{
					return false;
				}
				if (columnType is null)
				{
					columnType = expressionType;
				}
				else if (columnType.Value != expressionType.Value)
				{
					return false;
				}
			}
			// Stays null only when there are no rows to look at.
			if (columnType is null)
			{
				return false;
			}
			inferred.Add(new PipelinedColumn(InferredColumnName(position, rowWidth), columnType, false));
		}
		columns = inferred;
		return true;
	}

	/// <summary>Infers a PIPE ROW expression type, fail-closed per §2.8.</summary>
	private static bool TryInferType(
		SqlExpr expression, PipelinedGenerator? generator, IAnsiSymbolResolver symbolResolver,
		[NotNullWhen(true)] out SqlSymbolType? type)
	{
		// Only the loop variable, literals and resolvable plain names get a type. Member access
		// and operator expressions that passed the projection check fail here, so inference
		// accepts less than a declared element type.
		type = null;
		if (generator is not null && IsGeneratorVariable(expression, generator))
		{
			// The generator PLS_INTEGER integer range forces a numeric column.
			type = new SqlSymbolType(SqlType.Decimal, SqlType.Decimal.ToString());
			return true;
		}
		switch (expression)
		{
			case SqlSignedNumericLiteral:
				type = new SqlSymbolType(SqlType.Decimal, SqlType.Decimal.ToString());
				return true;
			case SqlLiteralExpr literal:
				switch (literal.Literal?.Kind)
				{
					// Every string literal kind maps to NVarchar and every numeric kind maps to
					// Decimal; any other literal kind fails.
					case LiteralKind.String or LiteralKind.NLiteral or LiteralKind.NlString:
						type = new SqlSymbolType(SqlType.NVarchar, SqlType.NVarchar.ToString());
						return true;
					case LiteralKind.Integer or LiteralKind.Number or LiteralKind.Decimal or LiteralKind.Real:
						type = new SqlSymbolType(SqlType.Decimal, SqlType.Decimal.ToString());
						return true;
				}
				return false;
			case SqlSingleNameExpr name:
				// Names resolve through the symbol resolver, and a user-defined or unknown type
				// fails.
				if (symbolResolver.GetSymbol<ISqlTypeSymbol>(name.GetName()) is { Type: { } inferredType }
					&& inferredType is not SqlUserDefinedSymbolType)
				{
					if (inferredType.Value is SqlType.UnknownType)
					{
						return false;
					}
					type = inferredType;
					return true;
				}
				return false;
			default:
				return false;
		}
	}

	private static string InferredColumnName(int index, int rowWidth)
	{
		// Width 1 gives COLUMN_VALUE; width 3 gives COLUMN1, COLUMN2 and COLUMN3.
		return rowWidth == 1 ? ScalarColumnName : $"{PositionalColumnPrefix}{index + 1}";
	}

	/// <summary>The function's RETURN collection type, when named (§2.10).</summary>
	internal static bool TryGetReturnCollectionName(
		Zenletia.Common.AST.ICompound node, [NotNullWhen(true)] out string? collectionName)
	{
		// Only checks that the return type is user-defined. Unlike TryResolveColumns, it does not
		// confirm that the name resolves to a collection.
		collectionName = null;
		if (GetReturnDataType(node) is SqlUserDefinedType userDefinedType)
		{
			collectionName = userDefinedType.TypeName.GetName();
		}
		return collectionName is not null;
	}

	private static SqlDataType? GetReturnDataType(Zenletia.Common.AST.ICompound node)
	{
		// For a definition the return clause is read through GetHeading. A return type that is not
		// a plain data type gives null.
		return node switch
		{
			SqlCreateFunction { ReturnsClause.Value.ReturnsType: SqlReturnsDataType returnsDataType }
				=> returnsDataType.DataType,
			OraPlFunctionDefinition definition when definition.GetHeading().ReturnClause.ReturnsType is SqlReturnsDataType returnsDataType
				=> returnsDataType.DataType,
			_ => null
		};
	}

	/// <summary>
	/// Cursors come from the function node. SourceCursors, Parameters and LocalNames come from the
	/// element-type source node, and DeclaredColumns is null when its element type did not resolve.
	/// </summary>
	private sealed record FunctionDeclarations(
		IReadOnlyDictionary<string, OraPlCursorDefinition> Cursors,
		IReadOnlyDictionary<string, OraPlCursorDefinition> SourceCursors,
		IReadOnlyDictionary<string, SqlParameterDeclaration> Parameters,
		IReadOnlySet<string> LocalNames,
		IAnsiSymbolResolver SymbolResolver,
		Func<SqlDataType, SqlDataType> MapDataType,
		IReadOnlyList<PipelinedColumn>? DeclaredColumns
	);
}
