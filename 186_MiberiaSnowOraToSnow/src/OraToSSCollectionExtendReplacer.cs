/*
 * Rewrites each COLL.EXTEND that the collection helper accepts as a dense extend into a Snow
 * assignment that rebuilds the collection variable with appended slots. NewNode dispatches on
 * ElementIndex. An indexed call rebuilds one nested element. Otherwise, BuildNamedExtend chooses
 * between unrolling a literal count and looping over a runtime count, and both use
 * BuildNamedExtendSlot for each new value.
 */
namespace Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Script.Ast;
using Miberia.Ora.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

/// <summary>
/// Narrow synth replacer that lifts Oracle COLL.EXTEND onto Snow collection
/// append. Each new slot is NULL, or a copy of the element named by the copy
/// index when one is given. A literal count is unrolled; a runtime count is
/// appended in a FOR loop. An indexed EXTEND extends the element at that index.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSCollectionExtendReplacer
	: OraToSSSingleReplaceAstDelegate<
		OraPlCollectionMethodOptionalParam,
		SqlStat,
		OraToSnowContext>
{
	/// <summary>
	/// Loop variable of the counted FOR loop; the loop body never reads it.
	/// </summary>
	private const string ExtendCountIteratorName = "SC_EXTEND_I";

	/// <inheritdoc />
	public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

	/// <inheritdoc />
	protected override bool CustomIsApplicable(
		OraPlCollectionMethodOptionalParam node,
		OraToSnowContext context)
	{
		return OraCollectionHelper.IsSupportedDenseExtend(
			node,
			context.SymbolResolver);
	}

	/// <inheritdoc />
	protected override SqlStat NewNode(
		OraPlCollectionMethodOptionalParam node,
		OraToSnowContext ctx)
	{
		var name = OraCollectionHelper.GetCollectionMethodTargetName(node);

		if (node.ElementIndex.HasValue)
		{
			return BuildIndexedInnerExtend(node, name, ctx);
		}

		return BuildNamedExtend(node, name);
	}

	private static SqlStat BuildNamedExtend(
		OraPlCollectionMethodOptionalParam node,
		string name)
	{
		// With a literal count of 3, the result is one assignment COLL :=
		// append(append(append(COLL, slot), slot), slot); with a count of 0 it is COLL := COLL.
		if (OraCollectionHelper.TryGetLiteralExtendCount(node, out var literalTimes))
		{
			return BuildUnrolledNamedExtend(node, name, literalTimes);
		}

		return BuildCountedNamedExtend(node, name);
	}

	private static SqlStat BuildUnrolledNamedExtend(
		OraPlCollectionMethodOptionalParam node,
		string name,
		int times)
	{
		SqlExpr expr;
		expr = OraCollectionHelper.BoundCollectionVariable(name);

		for (var i = 0; i < times; i++)
		{
			// Append NULL, or a copy of the requested element.
			expr = OraCollectionExpressionBuilder.BuildArrayAppend(
				expr,
				BuildNamedExtendSlot(node, name));
		}

		return Sf.AssignStat(Sql.SimpleName(name), expr);
	}

	private static SqlStat BuildCountedNamedExtend(
		OraPlCollectionMethodOptionalParam node,
		string name)
	{
		// Runtime count: repeat the single-slot append in a FOR loop over 1..n.
		var extendStat = Sf.Stat(
			Sf.AssignStat(
					Sql.SimpleName(name),
					OraCollectionExpressionBuilder.BuildArrayAppend(
						OraCollectionHelper.BoundCollectionVariable(name),
						BuildNamedExtendSlot(node, name))),
				semicolon: true);

		SqlExpr extendCountExpr;
		// The helper supplies the bound count expression, or its default when none is found.
		extendCountExpr = OraCollectionHelper.GetBoundCountExprOrDefault(node);

		// FOR SC_EXTEND_I IN 1 TO count runs the single append once per iteration, so a runtime
		// count of 2 appends two slots.
		return Sql.ForStatement(
			AsInKeyword.In,
			Sf.ForRangeBody(
				Sql.LiteralExpr(1),
				extendCountExpr,
				false,
				null),
			Sql.ForDoLoopBody(
				new ISqlStatement[] { extendStat },
				true,
				null),
			Sql.NameList(new SqlName[] { Sql.SimpleName(ExtendCountIteratorName) }));
	}

	private static SqlExpr BuildNamedExtendSlot(
		OraPlCollectionMethodOptionalParam node,
		string name)
	{
		// With a copy index, EXTEND(n, i) makes each slot read element i, converted to a
		// zero-based index, from the collection variable itself. Unrolled copies therefore come
		// from the collection as it was before the statement, not from the partly built
		// expression.
		if (OraCollectionHelper.TryGetExtendCopyIndex(node, out var copyOracleIndex))
		{
			return OraCollectionExpressionBuilder.BuildGet(
				OraCollectionHelper.BoundCollectionVariable(name),
				OraCollectionExpressionBuilder.ToZeroBasedIndex(
					OraCollectionHelper.BindCollectionOperand(copyOracleIndex)));
		}

		return OraCollectionExpressionBuilder.NullLiteral();
	}

	private SqlStat? BuildIndexedInnerExtend(
		OraPlCollectionMethodOptionalParam node,
		string name,
		OraToSnowContext ctx)
	{
		// A missing index expression yields null, and NewNode passes that null on as its result.
		var elementIndex = node.ElementIndex!.Value.GetExpr();

		if (elementIndex is null)
		{
			return null;
		}

		var collRef = OraCollectionHelper.BoundCollectionVariable(name);
		var dynIdx = OraCollectionExpressionBuilder.ToZeroBasedIndex(elementIndex);

		// The element at the index is replaced by itself with one NULL appended, extending that
		// inner collection by one slot.
		var replaced = OraCollectionExpressionBuilder.BuildMultilineArrayReplaceAtIndex(
			collRef,
			dynIdx,
			OraCollectionExpressionBuilder.BuildArrayAppend(
				OraCollectionExpressionBuilder.BuildGet(collRef, dynIdx),
				OraCollectionExpressionBuilder.NullLiteral()),
			ctx.CurrentItem.SourceBuilder);

		var inner = Sf.AssignStat(Sql.SimpleName(name), replaced);
		OraCollectionExpressionBuilder.AddIndexAdjustedNorvevexIfLiteral(
			elementIndex,
			inner,
			ctx,
			EwiProcessor);

		return inner;
	}
}
