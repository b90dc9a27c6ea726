using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.DataTypes
{
	/// <summary>
	/// Represents a custom replacer for handling Oracle column definitions that use the SYSDATE function 
	/// combined with a <c>DEFAULT</c> SQL option.
	/// </summary>
	/// <remarks>
	/// This class extends <see cref="SingleReplaceAstDelegate{SqlColumnDefinition, SqlColumnDefinition, OraToSnowContext}"/> 
	/// and applies transformations only to <see cref="SqlColumnDefinition"/> nodes that meet the following conditions:
	/// - The column definition includes an inline constraint of type <see cref="OraColumnConstraintSequence"/>.
	/// - The column definition must have a default clause expressions <see cref="SqlDefaultOptionExpression"/>
	/// - The default value assigned to the data type is the Oracle <c>SYSDATE</c> function.
	/// - The data type is not already a date-time type (<c>DATE</c> or <c>TIMESTAMP</c>).
	/// </remarks>
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraDefaultSysdateColumnDefinitionReplacer : SingleReplaceAstDelegate<SqlColumnDefinition, SqlColumnDefinition, OraToSnowContext>
	{

		private static readonly HashSet<string> DateDatatypesNames = new(StringComparer.OrdinalIgnoreCase) { "DATE", "TIMESTAMP" };
		private readonly OraConversionService ConversionFlagsService;

		[ImportingConstructor]
		public OraDefaultSysdateColumnDefinitionReplacer(
			[Import(AllowDefault = true)] OraConversionService conversionFlagsService)
		{
			ConversionFlagsService = conversionFlagsService;
		}
		protected override Boolean IsApplicable(SqlColumnDefinition node, OraToSnowContext context)
		{
			// Only the first constraint sequence and its first DEFAULT constraint are inspected; a
			// later DEFAULT in another sequence is ignored.
			var defaultOption = (node.ColumnOptions.FirstOrDefault(e => e is OraColumnConstraintSequence) as OraColumnConstraintSequence)?.ColumnConstraint.FirstOrDefault(dc=> dc.ColumnConstraint is SqlDefaultColumnConstraint);
			var defaultClause = (defaultOption?.ColumnConstraint as SqlDefaultColumnConstraint)?.DefaultClause;
			var isSysDateAsDefault = (defaultClause?.DefaultOption.Value as SqlDefaultOptionExpression)?.ValueExpression is OraSysdateFunction;
			// If the analyzer cannot build a type, the column counts as non-date and is still
			// rewritten.
			var curretType = OraTypeAnalyzer.Instance.CreateType(node.ColumnType.Value);
			var isDateDataType = curretType is not null && DateDatatypesNames.Contains(curretType.Name);
			// All three must hold: a DEFAULT constraint exists, its value is SYSDATE, and the type
			// is neither DATE nor TIMESTAMP (case-insensitive).
			return defaultOption is not null && isSysDateAsDefault && !isDateDataType;
		}
		/// <summary>
		/// Marks the old column type to be skipped so other rules do not rewrite it, because
		/// NewNode replaces it anyway.
		/// </summary>
		protected override void BeforeChildren(SqlColumnDefinition node, OraToSnowContext ctx)
		{
			if (node.ColumnType.HasValue)
			{
				Decorations.SetShouldSkip(node.ColumnType.Value, ctx.ItemInstance);
			}
		}

		protected override SqlColumnDefinition NewNode(SqlColumnDefinition node, OraToSnowContext ctx)
		{
			// DisableDateAsTimestamp selects DATE; otherwise SYSDATE columns become TIMESTAMP.
			SqlDateTime targetTypeNode = this.ConversionFlagsService.DisableDateAsTimestamp ? SqlEmit.Instance.Date() : SqlEmit.Instance.Timestamp();
			// The warning names the type from the original node, since the current node's type may
			// already be changed by this point.
			var originalTypeInstance = ctx.OriginalNode as SqlColumnDefinition;
			var intance = new string[] { originalTypeInstance.ColumnType.Value.GetName(NameFormat.Default).ToUpper() };
			// Column options are carried over as they are, so the SYSDATE default stays on the new
			// definition.
			var newDefinition = SqlEmit.Instance.ColumnDefinition(node.ColumnName, SqlEmit.Instance.DateTimeType(targetTypeNode), node.ColumnOptions);
			EwiProcessor.AddEwiDecoration(newDefinition, ctx, IssueName.OraColumnDefinitionDefaultSysDate, CommentPos.After, intance);
			return newDefinition;
		}
	}
}
