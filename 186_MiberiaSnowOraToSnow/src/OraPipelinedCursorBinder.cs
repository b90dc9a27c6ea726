/*
 * Turns a PL/SQL cursor invocation into a standalone subquery by putting bound argument values in
 * place of parameter references in a cursor's select. TryBind first pairs the call arguments with
 * the declared parameters of both cursors and checks each value against the declared type, adding
 * a cast where a literal has to change type. It then gathers every name reference in the source
 * query. It rejects the query if it reads other locals or cursor-qualified names that have no
 * bound value, and it decides whether bare names mean parameters or table columns. Matching names
 * are then rewritten, and any failed check makes TryBind return false.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow;

public static class OraPipelinedCursorBinder
{
	/// <summary>
	/// Shared emitter used to build the cast and subquery nodes.
	/// </summary>
	private readonly static SqlEmit Sql = SqlEmit.Instance;

	/// <summary>
	/// A table factor on DUAL adds no columns, so TryGetTableColumns accepts it without a symbol
	/// lookup.
	/// </summary>
	private const string DualTableName = "DUAL";
	/// <summary>
	/// Case-insensitive set of functions whose result ClassifyValue treats as character when every
	/// argument is character, so UPPER(p) classifies like p.
	/// </summary>
	private readonly static HashSet<string> CharacterPreservingFunctions = new(StringComparer.OrdinalIgnoreCase) { "UPPER", "LOWER" };
	/// <summary>
	/// Limits that IsNumberThatFits applies to the text of a string literal bound to a NUMBER
	/// parameter; for example '123.45' has 3 integer digits and scale 2.
	/// </summary>
	private const int MaximumNumberScale = 18;
	private const int MaximumNumberIntegerDigits = 20;

	/// <summary>
	/// Both cursors must lack a RETURN type and the source cursor must have a query expression.
	/// Parameter names, the type checks and the reference scan come from sourceCursor, while the
	/// substitution is applied to cursor's own select.
	/// </summary>
	public static bool TryBind(

		OraPlCursorDefinition cursor,
		OraPlCursorDefinition sourceCursor,
		Option<SqlArgumentList> arguments,
		Option<SqlArgumentList> sourceArguments,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
		IReadOnlySet<string> localNames,
		IAnsiSymbolResolver symbolResolver,
		Func<SqlDataType, SqlDataType> mapDataType,
		[NotNullWhen(true)] out SqlSubQuery? boundQuery)
	{
		// Set before any check so that every false return leaves the out value null.
		boundQuery = null;
		if (cursor.ReturnType.HasValue || sourceCursor.ReturnType.HasValue ||
		    sourceCursor.SelectQuery.QueryExpression == null)
		{
			return false;
		}

		// The unquoted name is compared case-insensitively with the first part of two-part
		// references such as c.p.
		var cursorName = sourceCursor.CursorNameParameters.CursorName.GetName(NameFormat.QuotesRemoved);
		if (!TryBindValues(
			GetCursorParameters(cursor), GetCursorParameters(sourceCursor), arguments, sourceArguments,
			functionParameters, localNames, mapDataType, out var values))
		{
			return false;
		}

		// Each reference is its list of name parts, for example ["c", "p"] for c.p or ["p"] for a
		// bare p.
		var references = CollectNameReferences(sourceCursor.SelectQuery.QueryExpression!);
		// Rejects the query when it reads a local other than the cursor, when it has a
		// cursor-qualified name with no bound value (such as c.x where x is not a parameter), or
		// when bare names are ambiguous between parameters and columns.
		if (!IsFreeOfLocalReferences(references, cursorName, localNames) ||
		    references.Any(parts => IsCursorQualified(parts, cursorName) && !values.ContainsKey(parts[1])) ||
		    !TryResolveBareReferences(sourceCursor.SelectQuery.QueryExpression!, references, values,
		        symbolResolver, out var bareReferencesAreParameters))
		{
			return false;
		}

		// Names nested inside a qualified or member-access name are left alone, so c.p is matched
		// as a whole rather than through its inner single name.
		var replacer = new ReplaceSearcher
		{
			Spec =
				RSpec<ReplaceState>.New((SqlSingleNameExpr name, ReplaceState state) =>
					IsNamePart(state.Parent) ||
					!TryGetParameterReference(name.Names.ToList(), cursorName, values, bareReferencesAreParameters,
						out var expr)
						? name
						: expr) |
				RSpec<ReplaceState>.New((SqlQualifiedNameExpr name, ReplaceState state) =>
					IsNamePart(state.Parent) ||
					!TryGetParameterReference(name.Names.ToList(), cursorName, values, bareReferencesAreParameters,
						out var expr)
						? name
						: expr) |
				RSpec<ReplaceState>.New((SqlMemberAccessExpr name, ReplaceState state) =>
					IsNamePart(state.Parent) ||
					!TryGetParameterReference(name.Names.ToList(), cursorName, values, bareReferencesAreParameters,
						out var expr)
						? name
						: expr)
		};
		// Passed by ref so that the replacer is able to swap the root node.
		var boundSelect = cursor.SelectQuery.QueryExpression!;
		replacer.Execute(ref boundSelect!);
		boundQuery = Sql.SubQuery(boundSelect);
		return true;
	}

	/// <summary>
	/// Returns true when every reference starts with recordName or is a one-part name of a function
	/// parameter. For example rec.col and p pass, t.col fails, and an expression with no references
	/// returns true.
	/// </summary>
	public static bool ReadsOnlyRecordOrParameters(
		SqlExpr expression,
		string recordName,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters)
	{
		return CollectNameReferences(expression).All(parts =>
			string.Equals(parts[0], recordName, StringComparison.OrdinalIgnoreCase) ||
			(parts.Count == 1 && functionParameters.ContainsKey(parts[0])));
	}

	/// <summary>
	/// Accepts plain names, member accesses, literals allowed by IsSameValueLiteral, and
	/// single-expression parentheses around any of these, at any depth, as in ((x)).
	/// </summary>
	public static bool KeepsOracleValue(SqlExpr expression)
	{
		return expression is SqlSingleNameExpr or SqlMemberAccessExpr ||
		       (expression is SqlLiteralExpr literal && IsSameValueLiteral(literal)) ||
		       (expression is SqlParenthesizedExpr { Expr: { Count: 1 } expressions } && KeepsOracleValue(expressions.First));
	}

	/// <summary>
	/// Returns an empty list when the cursor declares no parameters, so the count checks compare
	/// against zero.
	/// </summary>
	private static List<SqlParameterDeclaration> GetCursorParameters(OraPlCursorDefinition cursor)
	{
		var parameters = new List<SqlParameterDeclaration>();
		if (cursor.CursorNameParameters.CursorParameters.HasValue)
		{
			parameters.AddRange(cursor.CursorNameParameters.CursorParameters.Value.CursorParameters);
		}

		return parameters;
	}

	/// <summary>
	/// Walks the tree in pre-order and records the parts of each name expression that is neither
	/// nested in a larger name nor the callee of a function. In UPPER(x) only x is recorded.
	/// Duplicate references are kept.
	/// </summary>
	private static List<List<string>> CollectNameReferences(ICompound node)
	{
		var references = new List<List<string>>();
		var searcher = new Searcher<SearchState>
		{
			Spec =
				RSpec<ReplaceState>.New((SqlSingleNameExpr name, SearchState state) =>
					{
						if (!IsNamePart(state.Parent) &&
						    (state.Parent is not SqlFunctionExpr expression || expression.Name != name))
						{
							references.Add(name.Names.ToList());
						}
					}) |
				RSpec<ReplaceState>.New((SqlQualifiedNameExpr name, SearchState state) =>
					{
						if (!IsNamePart(state.Parent) &&
						    (state.Parent is not SqlFunctionExpr expression || expression.Name != name))
						{
							references.Add(name.Names.ToList());
						}
					}) |
				RSpec<ReplaceState>.New((SqlMemberAccessExpr name, SearchState state) =>
					{
						if (!IsNamePart(state.Parent) &&
						    (state.Parent is not SqlFunctionExpr expression || expression.Name != name))
						{
							references.Add(name.Names.ToList());
						}
					})
		};
		var searchState = new SearchState();
		// Enabled before Execute because the callbacks inspect state.Parent.
		searchState.EnableParentTracking();
		searcher.Execute(node, Traversal.PreOrder, searchState);
		return references;
	}

	private static bool IsNamePart(Compound parent)
	{
		return parent is SqlQualifiedNameExpr or SqlMemberAccessExpr;
	}

	/// <summary>
	/// Both cursors must declare the same number of parameters and both calls must pass the same
	/// number of arguments, with no more arguments than parameters. Each source parameter takes its
	/// value in order: first a positional argument, then a named one, then the defaults of both
	/// cursors' parameters at that index. For example, with parameters (a, b DEFAULT 1) and the
	/// call (5), a gets 5 and b gets the defaults.
	/// </summary>
	private static bool TryBindValues(
		List<SqlParameterDeclaration> parameters,
		List<SqlParameterDeclaration> sourceParameters,
		Option<SqlArgumentList> arguments,
		Option<SqlArgumentList> sourceArguments,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
		IReadOnlySet<string> localNames,
		Func<SqlDataType, SqlDataType> mapDataType,
		[NotNullWhen(true)] out Dictionary<string, SqlExpr>? values)
	{
		values = null;
		var mainArguments = new List<SqlArgumentBase>();
		if (arguments.HasValue)
		{
			mainArguments.AddRange(arguments.Value.Arguments);
		}

		var sourceArgs = new List<SqlArgumentBase>();
		if (sourceArguments.HasValue)
		{
			sourceArgs.AddRange(sourceArguments.Value.Arguments);
		}

		if (parameters.Count != sourceParameters.Count ||
		    mainArguments.Count != sourceArgs.Count ||
		    sourceArgs.Count > sourceParameters.Count)
		{
			return false;
		}

		var bindings = new Dictionary<string, SqlExpr>(StringComparer.OrdinalIgnoreCase);
		var named = new Dictionary<string, (SqlExpr Main, SqlExpr Source)>(StringComparer.OrdinalIgnoreCase);
		var positional = new List<(SqlExpr Main, SqlExpr Source)>();

		for (var i = 0; i < sourceArgs.Count; i++)
		{
			// An argument on either side that yields no expression fails the binding.
			if (mainArguments[i].GetExpr() is not { } value ||
			    sourceArgs[i].GetExpr() is not { } sourceValue)
			{
				return false;
			}

			// Only the source argument decides whether a pair is named; the main argument at the
			// same index is paired whatever its form.
			if (sourceArgs[i] is SqlNamedArgument sourceArgument)
			{
				// A name given twice fails the binding.
				if (!named.TryAdd(sourceArgument.GetParameterName(), (value, sourceValue)))
				{
					return false;
				}
			}
			else if (named.Count == 0)
			{
				// Positional arguments are accepted only before any named one; a positional
				// argument after a named one reaches the else branch and fails.
				positional.Add((value, sourceValue));
			}
			else
			{
				return false;
			}
		}

		for (var i = 0; i < sourceParameters.Count; i++)
		{
			var parameter = sourceParameters[i];
			var name = parameter.GetParameterName();
			// Parameter names must be non-empty, must not start with a double quote, and must be
			// unique without regard to case.
			if (string.IsNullOrEmpty(name) || IsQuoted(name) || bindings.ContainsKey(name))
			{
				return false;
			}

			SqlExpr? value;
			SqlExpr? sourceValue;
			if (i < positional.Count)
			{
				(value, sourceValue) = positional[i];
			}
			else if (named.Remove(name, out var binding))
			{
				(value, sourceValue) = binding;
			}
			else
			{
				// If either cursor's parameter lacks a default, the value is null and the check
				// below fails.
				value = parameters[i].GetDefaultValue()?.GetExpressionValue();
				sourceValue = parameter.GetDefaultValue()?.GetExpressionValue();
			}

			// The type check classifies sourceValue, but the converted expression is built from
			// value.
			if (value == null || sourceValue == null ||
			    !TryConvertToDeclaredType(value, sourceValue, parameter.GetParameterType(), functionParameters, localNames,
			        mapDataType, out var converted))
			{
				return false;
			}

			bindings.Add(name, converted);
		}

		// Named arguments left over match no source parameter.
		if (named.Count > 0)
		{
			return false;
		}

		values = bindings;
		return true;
	}

	/// <summary>
	/// Accepts only a plain SqlDataType. A character parameter takes character values unchanged and
	/// casts an unsigned integer literal, so 7 becomes a cast of 7 to the mapped type. A NUMBER
	/// parameter takes numeric values unchanged and casts a string literal whose content fits, such
	/// as '42'. Any other combination fails.
	/// </summary>
	private static bool TryConvertToDeclaredType(
		SqlExpr value,
		SqlExpr sourceValue,
		ISqlDataType declaredType,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
		IReadOnlySet<string> localNames,
		Func<SqlDataType, SqlDataType> mapDataType,
		[NotNullWhen(true)] out SqlExpr? converted)
	{
		converted = null;
		if (declaredType is not SqlDataType dataType)
		{
			return false;
		}

		var declared = Classify(dataType.Value);
		var actual = ClassifyValue(sourceValue, functionParameters, localNames);

		switch (declared)
		{
			case DeclaredCategory.Character:
				if (actual is ValueCategory.Character or ValueCategory.CharacterLiteral)
				{
					converted = value;
					return true;
				}

				if (actual == ValueCategory.UnsignedIntegerLiteral)
				{
					// mapDataType turns the declared type into the type written in the cast.
					converted = Cast(value, mapDataType(dataType));
					return true;
				}

				break;
			case DeclaredCategory.Number:
				if (actual == ValueCategory.CharacterLiteral && IsNumberThatFits(sourceValue))
				{
					converted = Cast(value, mapDataType(dataType));
					return true;
				}

				if (actual is ValueCategory.Numeric or ValueCategory.UnsignedIntegerLiteral)
				{
					converted = value;
					return true;
				}

				break;
		}

		return false;
	}

	private static SqlExpr Cast(SqlExpr value, SqlDataType dataType)
	{
		return Sql.CastSpecification(Sql.CastOperand(value), Sql.CastTargetType(dataType));
	}

	private static DeclaredCategory Classify(SqlType type)
	{
		if (IsCharacterType(type))
		{
			return DeclaredCategory.Character;
		}

		return type == SqlType.Number ? DeclaredCategory.Number : DeclaredCategory.Other;
	}

	/// <summary>
	/// String literal kinds are checked first. Other literals with digit-only text and no explicit
	/// sign become UnsignedIntegerLiteral, so 42 qualifies, while -42 or 1.5 fall through to
	/// Numeric when their kind is numeric. Literals of any other kind become Unknown.
	/// </summary>
	private static ValueCategory ClassifyValue(
		SqlExpr value,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
		IReadOnlySet<string> localNames)
	{
		switch (value)
		{
			case SqlLiteralExpr
			     {
				     Literal:
				     {
					     Kind: LiteralKind.String or LiteralKind.NationalString or LiteralKind.UnicodeString or
					           LiteralKind.CharacterString or LiteralKind.NlString
				     }
			     }:
				return ValueCategory.CharacterLiteral;
			case SqlLiteralExpr literal:
				if (value is not SqlSignedNumericLiteral { Sign.HasValue: true } &&
				    IsUnsignedInteger(literal.Literal.Text))
				{
					return ValueCategory.UnsignedIntegerLiteral;
				}

				if (literal.Literal is
				    {
					    Kind: LiteralKind.Integer or LiteralKind.Decimal or LiteralKind.Real or LiteralKind.Float or
					          LiteralKind.Double
					          
				    })
				{
					return ValueCategory.Numeric;
				}

				break;
			case SqlSingleNameExpr nameExpression:
				return ClassifyFunctionParameter(nameExpression, functionParameters, localNames);
			// Needs at least one argument, and every argument must be positional and classify as
			// character, checked recursively.
			case SqlFunctionExpr { Name: SqlSingleNameExpr name, ArgumentList.Arguments: { Count: > 0 } arguments } when
				CharacterPreservingFunctions.Contains(name.GetName(NameFormat.QuotesRemoved)) &&
				arguments.All(argument => argument is not SqlNamedArgument &&
				                          argument.GetExpr() is { } expression &&
				                          ClassifyValue(expression, functionParameters,
				                              localNames) is ValueCategory.Character or
					                          ValueCategory.CharacterLiteral):
				return ValueCategory.Character;
		}

		return ValueCategory.Unknown;
	}

	/// <summary>
	/// A name in localNames is Unknown even if it is also a function parameter. Only character and
	/// NUMBER parameter types give a category.
	/// </summary>
	private static ValueCategory ClassifyFunctionParameter(
		SqlSingleNameExpr nameExpression,
		IReadOnlyDictionary<string, SqlParameterDeclaration> functionParameters,
		IReadOnlySet<string> localNames)
	{
		var name = nameExpression.GetName(NameFormat.QuotesRemoved);
		if (localNames.Contains(name) || !functionParameters.TryGetValue(name, out var parameter) ||
		    parameter.GetParameterType() is not SqlDataType type)
		{
			return ValueCategory.Unknown;
		}

		return Classify(type.Value) switch
		{
			DeclaredCategory.Character => ValueCategory.Character,
			DeclaredCategory.Number => ValueCategory.Numeric,
			_ => ValueCategory.Unknown
		};
	}

	/// <summary>
	/// c.p resolves through the cursor-qualified lookup. A bare p resolves only when bare
	/// references count as parameters. Names with three or more parts never resolve.
	/// </summary>
	private static bool TryGetParameterReference(
		List<string> parts,
		string cursorName,
		IReadOnlyDictionary<string, SqlExpr> values,
		bool bareReferencesAreParameters,
		[NotNullWhen(true)] out SqlExpr? value)
	{
		value = null;
		if (IsCursorQualified(parts, cursorName))
		{
			return values.TryGetValue(parts[1], out value);
		}

		return parts.Count == 1 && bareReferencesAreParameters && values.TryGetValue(parts[0], out value);
	}

	private static bool IsCursorQualified(List<string> parts, string cursorName)
	{
		return parts.Count == 2 && string.Equals(parts[0], cursorName, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// Considers only bare names that match a bound parameter. If no such name is a column of a
	/// resolved table, they stay parameters. If all of them are columns and the query has a single
	/// select body, they are read as columns and only cursor-qualified names are replaced; for
	/// example WHERE id = 1 over a table with column ID keeps id. Mixed cases fail.
	/// </summary>
	private static bool TryResolveBareReferences(
		ICompound query,
		List<List<string>> references,
		IReadOnlyDictionary<string, SqlExpr> values,
		IAnsiSymbolResolver symbolResolver,
		out bool bareReferencesAreParameters)
	{
		bareReferencesAreParameters = true;
		var bareNames = references
			.Where(parts => parts.Count == 1 && values.ContainsKey(parts[0]))
			.Select(parts => parts[0])
			.ToHashSet(StringComparer.OrdinalIgnoreCase);
		if (bareNames.Count == 0)
		{
			return true;
		}

		// An alias that has the same name as a bound parameter fails the binding.
		if (query.DescendentCompounds().OfType<SqlAsClause>()
		    .Any(alias => bareNames.Contains(alias.Name.GetName(NameFormat.QuotesRemoved))))
		{
			return false;
		}

		var tableColumns = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		// A table factor whose columns cannot be found fails the binding.
		foreach (var table in query.DescendentCompounds().OfType<SqlTableFactor>())
		{
			if (!TryGetTableColumns(table, symbolResolver, tableColumns))
			{
				return false;
			}
		}

		var parameters = bareNames.Where(tableColumns.Contains).ToList();
		if (parameters.Count == 0)
		{
			return true;
		}

		// Fails when only some bare names are columns, or when more than one select body exists.
		if (parameters.Count != bareNames.Count ||
		    query.DescendentCompounds().OfType<SqlSelectBody>().Count() > 1)
		{
			return false;
		}

		bareReferencesAreParameters = false;
		return true;
	}

	/// <summary>
	/// Adds the table's element names to the shared set, falling back to its column symbols.
	/// Succeeds without adding anything for DUAL. Fails for non-single references, unresolved
	/// tables or tables with no members.
	/// </summary>
	private static bool TryGetTableColumns(
		SqlTableFactor table,
		IAnsiSymbolResolver symbolResolver,
		HashSet<string> columns)
	{
		if (table is not ISqlSingleTableReference reference)
		{
			return false;
		}

		var tableName = reference.GetBaseTableName().GetName(NameFormat.QuotesRemoved);
		if (string.Equals(tableName, DualTableName, StringComparison.OrdinalIgnoreCase))
		{
			return true;
		}

		if (symbolResolver.GetSymbol<ITableSymbol>(tableName) is not { } tableSymbol)
		{
			return false;
		}

		var memberNames = tableSymbol.TypeElementNameList.ToList();
		if (memberNames.Count == 0)
		{
			memberNames.AddRange(tableSymbol.Symbols.OfType<IColumnSymbol>().Select(column => column.Name));
		}

		if (memberNames.Count == 0)
		{
			return false;
		}

		columns.UnionWith(memberNames);
		return true;
	}

	/// <summary>
	/// Only the first part of each reference is checked, and the cursor name is allowed even if it
	/// is also a local.
	/// </summary>
	private static bool IsFreeOfLocalReferences(
		List<List<string>> references,
		string cursorName,
		IReadOnlySet<string> localNames)
	{
		return !references.Select(parts => parts[0]).Any(first =>
			!string.Equals(first, cursorName, StringComparison.OrdinalIgnoreCase) && localNames.Contains(first));
	}

	/// <summary>
	/// Parses with only a leading sign and a decimal point in invariant culture, so exponents and
	/// group separators fail. The sign and leading zeros are dropped before counting: '-007.250'
	/// has 1 integer digit and scale 3, because trailing zeros count toward the scale.
	/// </summary>
	private static bool IsNumberThatFits(SqlExpr value)
	{
		if (value is not SqlLiteralExpr literal ||
		    !TryGetStringLiteralContent(literal.Literal.Text, out var content))
		{
			return false;
		}

		var text = content.Trim();
		if (!decimal.TryParse(
			    text,
			    System.Globalization.NumberStyles.AllowLeadingSign |
			    System.Globalization.NumberStyles.AllowDecimalPoint,
			    System.Globalization.CultureInfo.InvariantCulture,
			    out _))
		{
			return false;
		}

		var unsigned = text.TrimStart('+', '-');
		var parts = unsigned.Split('.');
		var integerDigits = parts[0].TrimStart('0').Length;
		var scale = parts.Length > 1 ? parts[1].Length : 0;
		return integerDigits <= MaximumNumberIntegerDigits && scale <= MaximumNumberScale;
	}

	/// <summary>
	/// Requires single quotes at both ends, and rejects any quote inside, including doubled ones.
	/// The content of '' is empty, so the parse in IsNumberThatFits fails.
	/// </summary>
	private static bool TryGetStringLiteralContent(string? text, [NotNullWhen(true)] out string? content)
	{
		content = null;
		if (text == null || text.Length < 2 || text[0] != '\'' || text[^1] != '\'')
		{
			return false;
		}

		var contents = text[1..^1];
		if (contents.Contains('\''))
		{
			return false;
		}

		content = contents;
		return true;
	}

	/// <summary>
	/// A string literal needs at least one character between its quotes, so '' fails. NULL passes.
	/// Other kinds must be integer text once a sign is stripped: -5 passes and 1.5 fails.
	/// </summary>
	private static bool IsSameValueLiteral(SqlLiteralExpr literal)
	{
		var text = literal.Literal.Text?.Trim();
		return literal.Literal.Kind switch
		{
			LiteralKind.String or LiteralKind.NationalString or LiteralKind.UnicodeString or
				LiteralKind.CharacterString or LiteralKind.NlString =>
				text is ['\'', _, .., '\''],
			LiteralKind.Null => true,
			_ => IsUnsignedInteger(text?.TrimStart('+', '-'))
		};
	}

	/// <summary>
	/// Trimmed text must be non-empty and consist of ASCII digits only.
	/// </summary>
	private static bool IsUnsignedInteger(string? text)
	{
		var value = text?.Trim();
		return !string.IsNullOrEmpty(value) && value.All(char.IsAsciiDigit);
	}

	/// <summary>
	/// A leading double quote marks a quoted identifier.
	/// </summary>
	private static bool IsQuoted(string name)
	{
		return name.StartsWith('"');
	}

	private static bool IsCharacterType(SqlType type)
	{
		return type is SqlType.Char or SqlType.Character or SqlType.CharVarying or SqlType.CharacterVarying or
			SqlType.NChar or SqlType.NVarchar or SqlType.NVarChar2 or
			SqlType.String or SqlType.Text or SqlType.Varchar or SqlType.Varchar2;
	}

	/// <summary>
	/// Category of a declared parameter type; Other makes TryConvertToDeclaredType fail.
	/// </summary>
	private enum DeclaredCategory
	{
		Other,
		Character,
		Number
	}

	/// <summary>
	/// CharacterLiteral is kept apart from Character so that a NUMBER parameter can cast a string
	/// literal but not a character variable. UnsignedIntegerLiteral lets a character parameter cast
	/// a bare integer.
	/// </summary>
	private enum ValueCategory
	{
		Unknown,
		Character,
		CharacterLiteral,
		Numeric,
		UnsignedIntegerLiteral
	}
}
