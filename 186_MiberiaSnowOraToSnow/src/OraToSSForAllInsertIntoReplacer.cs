using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Rewrites INSERT ... VALUES in a FORALL pattern into INSERT ... SELECT from the generated
/// subquery, keeping the original target column list.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllInsertIntoReplacer : OraToSSSingleReplaceAstDelegate<SqlInsertIntoValues, SqlInsertIntoValues, OraForAllToSnowContext>
{
	private readonly IForAllSelectBuilder ForAllSelectBuilder;

	[ImportingConstructor]
	public OraToSSForAllInsertIntoReplacer(
		[Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder)
	{
		ForAllSelectBuilder = forAllSelectBuilder;
	}

	// We want to execute it only if we have pattern transformation.
	protected override bool CustomIsApplicable(SqlInsertIntoValues node, OraForAllToSnowContext context)
		=> context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Pattern;

	protected override void EnterNode(
		SqlInsertIntoValues node,
		OraForAllToSnowContext ctx)
	{
		// having ForAll pattern, we don't want to process normally,
		// this will lead to double SNOWCONVERT AI mapping and double mapping in SQL Translation Output.
		ctx.Visitor.SkipChildren();

		base.EnterNode(node, ctx);
	}

	protected override SqlInsertIntoValues NewNode(
		SqlInsertIntoValues node,
		OraForAllToSnowContext ctx)
	{
		var subQyery = ForAllSelectBuilder.Build(ctx);
		// Each insert form keeps its column list in a different member; any other form yields
		// null, so no column list is emitted.
		var targetDerivedColumnList =
			node is SqlInsertValuesConstructor svc ? svc.ColumnList.Value :
			node is SqlInsertValuesSubQuery svs ? svs.ColumnList.Value :
			node is OraInsertColumnList oics ? oics.InsertColumnList : null;

		return Sql.InsertValuesSubQuery(
			Sql.NestedQuery(subQyery),
			targetDerivedColumnList);
	}
}
