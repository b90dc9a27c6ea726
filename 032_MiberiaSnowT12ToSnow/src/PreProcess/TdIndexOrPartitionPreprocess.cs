/*
 * Puts the unsupported-option decoration on two kinds of CREATE TABLE index or partition option: a
 * NO PRIMARY INDEX value, and a PARTITION BY that has derived column levels.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdIndexOrPartitionPreprocess : BaseSearchAstDelegate<TdIndexDefinitionOrPartitionOption, T12PreProcessContext>
{
	protected override void Visit(TdIndexDefinitionOrPartitionOption node, T12PreProcessContext ctx)
	{
		// Any other option value passes through unmarked.
		if(node.Value is TdNoPrimaryIndex)
		{
			TdDecorations.SetUnsupportedCreateTableOption(node, ctx.ItemInstance);
		}else if(node.Value is TdPartitionBy tdPartitionBy && tdPartitionBy.HasDerivedColumnLevels)
		{
			TdDecorations.SetUnsupportedCreateTableOption(node, ctx.ItemInstance);
		}
	}
}
