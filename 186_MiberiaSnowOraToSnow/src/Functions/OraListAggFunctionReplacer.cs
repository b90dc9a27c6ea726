using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.OraToSnow.Functions;

/// <summary>
/// Function that replaces imperfect matches for: <para/>
/// LISTAGG([DISTNCT | ALL] expr [, delim]
/// [ON OVERFLOW {  ERROR
///               | TRUNCATE [ char ] [ {WITH | WITHOUT} COUNT ]}])
/// <para/>
/// with<para/>
/// LISTAGG([DISTINCT] expr, delim)
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraListAggFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlCompositeFunction, OraToSnowContext>
{
	/// <inheritdoc/>
	protected override object SelectionKey => "LISTAGG";

	/// <inheritdoc/>
	protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
	{
		// The overflow clause is looked for on the second argument (the delimiter position) or,
		// when there is no delimiter, on the first, and ALL only on the first; LISTAGG calls
		// with neither are left to other replacers.
		var secondArg = node.GetArgumentAt<SqlCompositeArgument>(1);
		var overflowClause = secondArg?.GetFirstPostArgumentOfType<SqlListaggOverflowClause>();

		var firstArg = node.GetArgumentAt<SqlCompositeArgument>(0);
		var setQuantifier = firstArg?.GetFirstPreArgumentOfType<SqlSetQuantifier>();
		var hasSetQuantifierAll = IsSetQuantifierAll(setQuantifier);

		return overflowClause != null
			|| firstArg?.GetFirstPostArgumentOfType<SqlListaggOverflowClause>() != null
			|| hasSetQuantifierAll;
	}

	/// <inheritdoc/>
	protected override SqlCompositeFunction NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
	{
		var transformedArguments = new List<SqlArgumentBase>();
		// Argument order is preserved; only composite arguments carrying an overflow clause or ALL
		// are rebuilt.
		foreach (var argument in node.ArgumentList.Arguments)
		{
			AddTransformedArgument(transformedArguments, argument);
		}

		return Sql.CompositeFunction(
			node.Name,
			Sql.ArgumentList((Sequence<SqlArgumentBase, SqlComma>)transformedArguments),
			(node as SqlCompositeFunction)?.PostFunctions);
	}

	/// <summary>
	/// Adds the composite argument to the arguments list, removing  <see cref="SqlListaggOverflowClause"/> and/or <see cref="SqlSetQuantifierAll"/> if present
	/// </summary>
	private static void AddTransformedArgument(List<SqlArgumentBase> arguments, SqlArgumentBase argument)
	{
		if (argument is not SqlCompositeArgument compositeArgument)
		{
			arguments.Add(argument);
			return;
		}

		var hasOverflow = compositeArgument.GetFirstPostArgumentOfType<SqlListaggOverflowClause>() != null;
		var hasSetQuantifierAll = IsSetQuantifierAll(compositeArgument.GetFirstPreArgumentOfType<SqlSetQuantifier>());

		// Arguments with nothing to strip are reused unchanged instead of being rebuilt.
		if (!hasOverflow && !hasSetQuantifierAll)
		{
			arguments.Add(argument);
			return;
		}

		RemoveSetQuantifierAndOverflow(arguments, compositeArgument, hasOverflow, hasSetQuantifierAll);
	}

	/// <summary>
	/// Removes <see cref="SqlListaggOverflowClause"/> and/or <see cref="SqlSetQuantifierAll"/> if they are present in the <paramref name="compositeArgument"/>
	/// </summary>
	private static void RemoveSetQuantifierAndOverflow(
		List<SqlArgumentBase> arguments,
		SqlCompositeArgument compositeArgument,
		bool hasOverflow,
		bool hasSetQuantifierAll)
	{
		var postArguments = compositeArgument.PostArguments;
		var preArguments = compositeArgument.PreArguments;

		if (hasOverflow)
		{
			// Every overflow clause in the post arguments is removed, not only the first one
			// found.
			postArguments = postArguments
				.RemoveElementsFromSequence<ISqlPostArgument, SqlListaggOverflowClause>();
		}

		if (hasSetQuantifierAll)
		{
			// Only ALL quantifiers are removed; DISTINCT stays, since Snowflake's LISTAGG accepts
			// it.
			preArguments = preArguments
				.RemoveElementsFromSequence<ISqlPreArgument, SqlSetQuantifier>(IsSetQuantifierAll);
		}

		arguments.Add(Sql.CompositeArgument(preArguments, compositeArgument.Argument.HasValue ? compositeArgument.Argument.Value : null, postArguments));
	}

	/// <summary>
	/// Evaluates whether a pre-argument should be removed.
	/// </summary>
	private static bool IsSetQuantifierAll(SqlSetQuantifier? setQuantifier) =>
		setQuantifier is SqlSetQuantifierAll;
}
