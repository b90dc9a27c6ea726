/*
 * When the migration targets Iceberg tables, marks a PARTITION BY expression that is a bare single
 * name as a valid partition expression. The decoration goes on the inner expression, not on the
 * partition node.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdPartitionByExprNameToIcebergPreprocess : BaseSearchAstDelegate<TdPartitionByExpr, T12PreProcessContext>
{
	private readonly IMigrationDataService? migrationDataService;
	[ImportingConstructor]
	public TdPartitionByExprNameToIcebergPreprocess([Import(AllowDefault = true)] IMigrationDataService? migrationDataService)
	{
		this.migrationDataService = migrationDataService;
	}

	/// <summary>
	/// With no migration data service, the null-conditional comparison is false, so the delegate
	/// never applies. Expressions other than a single name are also skipped.
	/// </summary>
	protected override bool IsApplicable(TdPartitionByExpr node, T12PreProcessContext ctx) => 
		migrationDataService?.TargetTableType == SfTableType.SnowflakeIceberg && node.Expr is SqlSingleNameExpr;

	protected override void EnterNodeLogic(TdPartitionByExpr node, T12PreProcessContext ctx)
	{
		TdDecorations.SetValidPartitionByExpression(node.Expr, ctx.ItemInstance);
	}
}
