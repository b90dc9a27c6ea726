/*
 * Rewrites the argument list of a converted call to a non-built-in scalar function so that
 * arguments bind to parameters by name when that function has defaulted parameters in the middle.
 * The called function is resolved through the context's symbol resolver, and each source argument
 * is paired with the converted argument at the same position to find its parameter index. If every
 * bound parameter's Snowflake name is unquoted, the result is a named-argument list. Otherwise it
 * is a positional list in Snowflake emission order, used only when the leading emission positions
 * are exactly the bound parameters. Any failed check or binding returns the converted list
 * unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.OraPackages.TypeHoisting;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rebinds the arguments of a call to a user-defined function by parameter
/// name when the function has defaulted parameters in the middle.
/// </summary>
[Export(typeof(IOraProcedureTransformedFunctionCallBinder))]
public class OraProcedureTransformedFunctionCallBinder : IOraProcedureTransformedFunctionCallBinder
{
	private static readonly SqlEmit Sql = SqlEmit.Instance;

	[ImportingConstructor]
	public OraProcedureTransformedFunctionCallBinder() { }

	public SqlArgumentList BindByParameterName(SqlFunctionExpr sourceCall, SqlArgumentList arguments, OraToSnowContext ctx)
	{
		if (arguments == null)
		{
			return arguments;
		}

		ScalarFunction calledFunction = ResolveCalledFunction(sourceCall, ctx);
		if (calledFunction == null || calledFunction.IsBuiltInElement)
		{
			return arguments;
		}

		List<IParameterSymbol> parameters = calledFunction.Parameters.ToList();
		// Null when the call has no argument list; the guard below then keeps the converted list.
		Sequence<SqlArgumentBase, SqlComma> sourceArguments = sourceCall.ArgumentList?.Arguments;

		// Only rebind when defaulted parameters sit in the middle and the source
		// and target argument lists line up.
		if (!SymbolUtils.HasDefaultParametersInMiddle(parameters) || sourceArguments == null
			|| sourceArguments.Count != arguments.Arguments.Count
			|| sourceArguments.Count > parameters.Count)
		{
			return arguments;
		}

		// Null means some argument could not be tied to a parameter.
		List<(int ParameterIndex, SqlExpr Expr)>? bindings = BindArguments(
			sourceArguments.ToList(),
			arguments.Arguments.ToList(),
			parameters);
		if (bindings == null)
		{
			return arguments;
		}

		// Named arguments are only produced here when no bound parameter's Snowflake name needs
		// double quotes.
		if (bindings.All(binding => !NeedsQuotedName(parameters[binding.ParameterIndex])))
		{
			return NamedArguments(bindings, parameters);
		}

		// Some names need quoting: use positional arguments in emission order
		// when that order covers exactly the bound parameters.
		List<int> emissionOrder = [.. SnowflakeParameterOrder
			.EmissionOrder(parameters.Select(ParameterKind).ToList()).Take(bindings.Count)];
		// Suppose the emission order is [0, 2, 1] and the bindings cover indices 0 and 2: Take(2)
		// gives [0, 2], the sets match, and positional arguments follow. If the bindings cover 0
		// and 1 instead, the sets differ and named arguments are used.
		if (emissionOrder.ToHashSet().SetEquals(bindings.Select(binding => binding.ParameterIndex)))
		{
			return Sql.ArgumentList(emissionOrder
				.Select(parameterIndex => (SqlArgumentBase)Sql.Argument(
					bindings.First(binding => binding.ParameterIndex == parameterIndex).Expr))
				.ToList());
		}

		return NamedArguments(bindings, parameters);
	}

	/// <summary>
	/// Pairs arguments by position, so it relies on the caller having checked that both lists have
	/// the same count. A named source must face a named target, and a positional source must face a
	/// positional target. Any other pairing, or a name that matches no parameter (FindIndex gives
	/// -1), makes the whole binding null.
	/// </summary>
	private static List<(int ParameterIndex, SqlExpr Expr)>? BindArguments(
		IReadOnlyList<SqlArgumentBase> sourceArguments,
		IReadOnlyList<SqlArgumentBase> arguments,
		List<IParameterSymbol> parameters)
	{
		List<(int ParameterIndex, SqlExpr Expr)> bindings = new(arguments.Count);
		for (int i = 0; i < arguments.Count; i++)
		{
			(int parameterIndex, SqlExpr expr) = (sourceArguments[i], arguments[i]) switch
			{
				(SqlNamedArgument namedSource, SqlNamedArgument namedTarget) => (
					parameters.FindIndex(parameter => OraPackageTypeIdentifier.SemanticComparer.Equals(
						parameter.Name,
						namedSource.ParameterName.GetName(NameFormat.Sql))),
					namedTarget.Expr),
				(SqlNamedArgument, _) => (-1, null),
				(SqlArgument, SqlArgument positionalTarget) => (i, positionalTarget.Expr),
				_ => (-1, null),
			};

			if (parameterIndex < 0 || expr == null)
			{
				return null;
			}

			bindings.Add((parameterIndex, expr));
		}

		return bindings;
	}

	/// <summary>
	/// A name counts as needing quotes when its Snowflake form starts and ends with double quotes.
	/// </summary>
	private static bool NeedsQuotedName(IParameterSymbol parameter) =>
		OraPlParameterDeclarationReplacer.SnowflakeParameterName(parameter.Name)
			.StartsAndEndsWithDoubleQuotes();

	/// <summary>
	/// The kind depends on whether the parameter is OUT or IN OUT and whether it has a default
	/// value.
	/// </summary>
	private static SnowflakeParameterKind ParameterKind(IParameterSymbol parameter) =>
		SnowflakeParameterOrder.Classify(
			emitsOutMode: parameter.Mode is ParameterModeKind.Out or ParameterModeKind.InOut,
			emitsDefault: parameter.DefaultValue != null);

	private static SqlArgumentList NamedArguments(
		List<(int ParameterIndex, SqlExpr Expr)> bindings,
		List<IParameterSymbol> parameters) =>
		Sql.ArgumentList(bindings.Select(binding => (SqlArgumentBase)Sql.NamedArgument(
			Sql.SimpleName(OraPlParameterDeclarationReplacer.SnowflakeParameterName(
				parameters[binding.ParameterIndex].Name)),
			binding.Expr)).ToList());

	/// <summary>
	/// Looks the called function up by its name (any overload).
	/// </summary>
	private static ScalarFunction ResolveCalledFunction(
		SqlFunctionExpr sourceCall,
		OraToSnowContext ctx) =>
		ctx.SymbolResolver.GetSymbol<ScalarFunction>(sourceCall.GetName(), true);
}
