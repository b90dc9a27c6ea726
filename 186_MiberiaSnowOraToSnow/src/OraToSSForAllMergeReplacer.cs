/*
 * Replaces a table factor with a derived table built from the FORALL subquery while a pattern
 * transformation is active. It only acts where the decorations mark the node for replacement with
 * a cursor declaration.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllMergeReplacer : OraToSSSingleReplaceAstDelegate<SqlTableFactor, SqlTableFactor, OraForAllToSnowContext>
{
	private readonly IForAllSelectBuilder ForAllSelectBuilder;

	[ImportingConstructor]
	public OraToSSForAllMergeReplacer(
        [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder)
	{
		ForAllSelectBuilder = forAllSelectBuilder;
	}

	// We want to execute it only if we have pattern.
	protected override bool CustomIsApplicable(SqlTableFactor node, OraForAllToSnowContext context)
		=> context.ForAllPattern is { ForAllTransformation: ForAllTransformation.Pattern } fp
		&& OraDecorations.ShouldBeReplacedWithCursorDeclaration(node, context.ItemInstance);

	protected override SqlTableFactor NewNode(
		SqlTableFactor node,
		OraForAllToSnowContext ctx)
	{
		var subQuery = ForAllSelectBuilder.Build(ctx);
		var collectionName = ctx.ForAllPattern!.CollectionName;
		var correlationName = collectionName != string.Empty ?
			Sql.AsCorrelationName(null, Sql.SimpleName(collectionName)) : null;

		// The subquery is aliased as the collection name when that name is not empty and has no
		// alias otherwise, so a collection named X yields a derived table aliased X.
		var result =
			Sql.DerivedTableFactor(
				Sql.SubQuery(subQuery, true, true),
				TableFactorOptionEmitter.CreateSequence(correlationName));

		return result;
	}
}
