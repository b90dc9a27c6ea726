/*
 * Records Databricks magic-command nodes as inventory entries. Collect builds one item per node
 * and adds it to the context's Databricks element storage. The item is keyed by the magic's
 * percentage token joined to its command name. Its category, support and mapping fields come from
 * the context's conversion-status lookup for that name, and its location and session fields come
 * from the context's current state.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Databricks.AST;
using Snowflake.SnowConvert.Json.AST;
using Snowflake.SnowConvert.SparkCommon.Assessment;
using Snowflake.SnowConvert.SparkCommon.Assessment.Extensions;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;
using Snowflake.SnowConvert.SparkCommon.Contracts.Contexts;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

namespace Snowflake.SnowConvert.PythonSnow.PythonToSnow.Utils;

public static class DbxMagicCollectorUtils
{
	internal static void Collect(DbxElement node, IPySclCollectorContext ctx)
	{
		var      visitorItem = CreateMagicCommandInventoryItem(ctx, node);
		// CreateMagicCommandInventoryItem always constructs a DbxElementsInventoryItem, so this
		// cast yields the item itself rather than null.
		ctx.DbxElementsInventoryStorage.AddItem(visitorItem as DbxElementsInventoryItem);
	}

	private static IUsagesInventoryItem CreateMagicCommandInventoryItem(IPySclCollectorContext ctx, DbxElement node)
	{
		// The name is resolved first because both the conversion-status lookup and the item's
		// Element field depend on it.
		GetDbxNode(node, out var   elementName);
		var line = ctx.GetLine(node);
		var        text = ctx.GetStatement(node).RemoveStartAndFinalQuotes();
		var          conversionStatus = ctx.ConversionStatusDbxElementsData.GetConversionStatusItem(elementName);
		// Each call records a single occurrence, so Count is fixed at 1 and Kind is always
		// "Magic".
		var newItem        = new DbxElementsInventoryItem
		{
			Element              = elementName,
			ProjectId            = ctx.ProjectId,
			FileId               = ctx.GetCurrentFileId(true),
			Count                = 1,
			Category             = conversionStatus.Category,
			Kind                 = "Magic",
			Line                 = line,
			PackageName          = ctx.GetCurrentPackageName(true),
			Supported            = conversionStatus.SnowflakeSupported.ToString(),
			Automated            = conversionStatus.ToolSupported.ToString(),
			MappingStatus        = conversionStatus.Status,
			SessionId            = ctx.SessionId,
			SnowConvertCoreVersion = ctx.SnowConvertCoreVersion,
			CellId               = ctx.CurrentNotebookCellId,
			ExecutionId          = ctx.ExecutionId,
			Technology           = Technology.Python.ToString()
		};
		return newItem;
	}
	private static void GetDbxNode(DbxElement node, out string elementName)
	{
		switch (node)
		{
			// Each magic kind exposes the same Command shape. For example, a Percentage text of
			// "%" and a Name text of "sql" give "%sql".
			case DbxMagicOtherElement otherElement: elementName = $"{otherElement.Command.Percentage.Text}{otherElement.Command.Name.Text}"; break;
			case DbxMagicPythonElement pythonElement: elementName = $"{pythonElement.Command.Percentage.Text}{pythonElement.Command.Name.Text}"; break;
			case DbxMagicScalaElement scalaElement: elementName = $"{scalaElement.Command.Percentage.Text}{scalaElement.Command.Name.Text}"; break;
			case DbxMagicSqlElement sqlElement: elementName = $"{sqlElement.Command.Percentage.Text}{sqlElement.Command.Name.Text}"; break;
			// Node kinds not listed above get an empty element name instead of throwing.
			default: elementName = string.Empty; break;
		}
	}
}
