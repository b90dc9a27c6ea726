/*
 * Replaces a catalog reference whose last name part has an entry in a special-mapping dictionary
 * with the expression made by that entry's factory. IsApplicable stores the last name part in the
 * local context, and NewNode uses it as the dictionary key. Only the alias option of the original
 * factor carries over, and children are not visited.
 */
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDbcTableReferenceSpecialMappingReplacer : TdSingleReplaceAstDelegate<
    SqlTableOrQueryFactor, SqlTableOrQueryFactorExpression, T12ToSnowReplacerContext, TdDbcSpecialMappingLocalContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Planned;

	protected override void BeforeChildren(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx, ref TdDbcSpecialMappingLocalContext localCtx)
	{
		ctx.Visitor.SkipChildren();
		base.BeforeChildren(node, ctx, ref localCtx);
	}

	protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context, out TdDbcSpecialMappingLocalContext localCtx)
	{
		// An out parameter must be assigned on every path, so the local context starts from its
		// default.
		localCtx = default;

        // Only the part after the last dot is used, so "a.b" and "b" give the same key "b".
        var referenceParts = node.TableOrQuery.GetName().Split('.');
		localCtx.NameToBeMapped = referenceParts[^1];
		var dbcSpecialInventoryContains = T12ReservedWordsMapping.DbcSpecialMappingsDictionary.ContainsKey(localCtx.NameToBeMapped);

        // The dictionary lookup runs even when the reference is not a catalog reference; both must
        // hold.
        return T12DbcInventory.IsDbcReference(node.TableOrQuery, context) && dbcSpecialInventoryContains;
    }

	protected override SqlTableOrQueryFactorExpression NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx, ref TdDbcSpecialMappingLocalContext localCtx)
	{
		// Each dictionary value is a factory that is invoked on each replacement.
		var newNode = T12ReservedWordsMapping.DbcSpecialMappingsDictionary[localCtx.NameToBeMapped]();
		// Only the correlation-name option is handed to the new factor's options.
		var aliasOption = node.GetOption<SqlAsCorrelationName>();

		return Sql.TableOrQueryFactorExpression(newNode, TableFactorOptionEmitter.CreateSequence(aliasOption));
	}
}
