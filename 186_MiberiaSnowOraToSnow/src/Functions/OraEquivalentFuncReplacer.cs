using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraEquivalentFuncReplacer : FunctionExprEquivalentReplacer<OraToSnowContext>
{
    /// <summary>
    /// Matching ignores case, so "corr" and "CORR" map alike; identical pairs still pass through
    /// the shared equivalence replacer.
    /// </summary>
    protected override ImmutableDictionary<string, string> EquivalenceMapping => ImmutableDictionary.ToImmutableDictionary(
new Dictionary<string, string>() {
	{ "ANY_VALUE",          "ANY_VALUE"},
	{ "BIT_AND_AGG",        "BITAND_AGG"},
	{ "BITMAP_CONSTRUCT_AGG", "BITMAP_CONSTRUCT_AGG"},
	{ "BITMAP_COUNT",       "BITMAP_COUNT"},
	{ "BITMAP_OR_AGG",      "BITMAP_OR_AGG"},
	{ "BIT_OR_AGG",         "BITOR_AGG"},
    { "BIT_XOR_AGG",        "BITXOR_AGG"},
	{ "CORR",               "CORR"},
	{ "COVAR_POP",          "COVAR_POP"},
	{ "COVAR_SAMP",         "COVAR_SAMP"},
	{ "CUME_DIST",          "CUME_DIST"},
	{ "DATEADD",            "DATEADD" },
	{ "DATEDIFF",           "DATEDIFF" },
	{ "PERCENT_RANK",       "PERCENT_RANK"},
	{ "REGR_AVGX",          "REGR_AVGX"},
	{ "REGR_AVGY",          "REGR_AVGY"},
	{ "REGR_COUNT",         "REGR_COUNT"},
	{ "REGR_INTERCEPT",     "REGR_INTERCEPT"},
	{ "REGR_R2",            "REGR_R2"},
	{ "REGR_SLOPE",         "REGR_SLOPE"},
	{ "REGR_SXX",           "REGR_SXX"},
	{ "REGR_SXY",           "REGR_SXY"},
	{ "REGR_SYY",           "REGR_SYY"}, 
	{ "VARIANCE",           "VARIANCE"},
}, StringComparer.OrdinalIgnoreCase);

	/// <summary>
	/// A DATEDIFF found to be a user routine is excluded so the user call keeps its name and
	/// arguments.
	/// </summary>
	protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context) =>
		base.IsApplicable(node, context) && !IsUserDateDiffCall(node, context);

	private static bool IsUserDateDiffCall(SqlFunctionExpr node, OraToSnowContext context)
	{
		if (!FunctionArgumentUtils.GetFunctionName(node).Equals("DATEDIFF", StringComparison.OrdinalIgnoreCase))
			return false;

		// Prefer the original node when it is a function call.
		SqlFunctionExpr userExpr = node;
		// The original node is preferred because symbol lookups were made against the source call,
		// not the piped copy.
		if (context.OriginalNode is SqlFunctionExpr pipelinedNode)
			userExpr = pipelinedNode;

		// A first argument that resolves to no symbol is a bare date unit, so this is the built-in.
		if (HasUnresolvedBareUnit(userExpr, context))
			return false;

		// Qualified names always refer to a user routine.
		if (node.Name is SqlMemberAccessExpr or SqlQualifiedNameExpr)
			return true;

		// An unqualified name counts as a user routine only when it resolves to a non-embedded
		// scalar function whose schema equals the current implicit schema.
		if (!string.IsNullOrEmpty(context.CurrentImplicitSchema) &&
			context.TypeSolver.IsUserDefinedFunction(
				userExpr,
				key => context.SymbolResolver.GetSymbol(key),
				out SqlSymbolType _) &&
			context.SymbolResolver.GetSymbol<ScalarFunction>(userExpr.GetName(), true) is { ReferencedElementKind: ElementKind.CreateFunction } scalarFunction &&
			scalarFunction.SchemaName is { Length: > 0 } schemaName &&
			scalarFunction is not Miberia.AnsiSql.SymbolTable.Interfaces.IEmbeddedObjectSymbol)
		{
			// Schemas compare by symbol key, so differences in case or quoting handled by the key
			// factory do not count as a mismatch.
			return IsSameName(schemaName, context.CurrentImplicitSchema, context);
		}

		return false;
	}

	// Compares both names by the keys the symbol key factory creates for them.
	private static bool IsSameName(string first, string second, OraToSnowContext context)
	{
		SqlSymbolKeyFactory factory = context.SymbolResolver.KeyFactory;
		string? firstKey = factory.CreateKey(first)?.Key;
		// A name for which no key can be made never matches, even against itself.
		return firstKey is not null
			&& string.Equals(firstKey, factory.CreateKey(second)?.Key, StringComparison.Ordinal);
	}

	/// <summary>
	/// Bare date unit tokens (<c>YEAR</c>, <c>MONTH</c>, <c>DAY</c>, …) parse as single-name expressions.
	/// A first argument of that form that resolves to no symbol is taken as such a unit.
	/// </summary>
	private static bool HasUnresolvedBareUnit(SqlFunctionExpr call, OraToSnowContext context)
	{
		SqlArgumentBase? firstArgument = call.ArgumentList?.Arguments.FirstOrDefault();
		if (firstArgument is null || FunctionArgumentUtils.ToRegularArgument(firstArgument)?.Expr is not SqlSingleNameExpr singleName)
			return false;

		// The lookup passes false, so an unresolved unit yields null rather than reporting a
		// missing symbol.
		return context.SymbolResolver.GetSymbol<ISymbol>(singleName, false) is null;
	}
}
