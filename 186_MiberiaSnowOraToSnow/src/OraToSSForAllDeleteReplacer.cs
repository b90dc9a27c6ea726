/*
 * Rewrites a DELETE inside a FORALL loop that was recognised as a pattern transformation into a
 * Snowflake DELETE whose USING clause reads from a subquery built from the loop. EnterNode stores
 * the target table name in the shared context before the base handling runs. NewNode builds the
 * replacement and then clears that name, so it is only set while this statement is being
 * converted.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSForAllDeleteReplacer : OraToSSSingleReplaceAstDelegate<SqlDeleteStatement, SfDelete, OraForAllToSnowContext>
{

	private readonly IForAllSelectBuilder ForAllSelectBuilder;
    private readonly IOraCursorUsagesUtils OraCursorUsagesUtils;
    public override PriorityLevel SCPriority { get; } = PriorityLevel.High;



    [ImportingConstructor]
	public OraToSSForAllDeleteReplacer(
        [Import(AllowDefault = true)] IForAllSelectBuilder forAllSelectBuilder,
        [Import(AllowDefault = true)] IOraCursorUsagesUtils oraCursorUsagesUtils)
	{
		ForAllSelectBuilder = forAllSelectBuilder;
        OraCursorUsagesUtils = oraCursorUsagesUtils;
	}

	// We want to execute it only if we have pattern transformation.
	protected override bool CustomIsApplicable(SqlDeleteStatement node, OraForAllToSnowContext context)
		=> context.ForAllPattern?.ForAllTransformation == ForAllTransformation.Pattern;

	protected override void EnterNode(
		SqlDeleteStatement node,
		OraForAllToSnowContext ctx)
	{
		// Only a FROM with exactly one table that is a plain Oracle name reference sets the
		// target; in any other case the context value is left as it was.
		if (node.FromClause.Value?.Tables.Count == 1
			&& node.FromClause.Value?.Tables.FirstOrDefault() is OraNameObjectReference orn)
			ctx.DeleteTargetTable = orn.Name;
		base.EnterNode(node, ctx);
	}

	protected override SfDelete NewNode(
		SqlDeleteStatement node,
		OraForAllToSnowContext ctx)
	{
        var subQuery = ForAllSelectBuilder.Build(ctx);
        var collectionName = ctx.ForAllPattern!.CollectionName;
        // An empty collection name gives no alias, so the USING subquery has no correlation name;
        // otherwise the subquery is aliased as the collection name.
        var correlationName = collectionName != string.Empty ?
            Sql.AsCorrelationName(null, Sql.SimpleName(collectionName)) : null;

        var result = Sf.Delete(
            node.FromClause.Value,
			Sf.Using(
				true,
				Sequence.Create<ISqlUsingItem, SqlComma>(
                    Sql.UsingItem(
						Sql.SubQuery(
							subQuery))),
				true,
				correlationName),
			node.Where.Value,
			null);

        // A cursor query given as a name leaves the DELETE unchanged; any other query, or none,
        // gets a warning from the cursor usages helper.
        result = ctx.ForAllPattern?.CursorQuery is ISqlName
            ? result
            : OraCursorUsagesUtils.AddWarning(result, ctx);

		ctx.DeleteTargetTable = null;
		return result;
	}

}
