using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;
using Miberia.T12Data.Sql.Ast;


/// <summary>
/// YEAR_END UDFs as navigational, we need to be sure that include the correct schema name 
/// on the UDF name call, this will make that for us on the function name call
/// 
/// This replacer is for the CAST expression that contains the YE as the argument
/// </summary>
namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Handles TD_YEAR_END appearing as the operand of a CAST, turning the whole cast into a call
	/// to the year-end helper.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdYearEndCastFunctionReplacer : TdSingleReplaceAstDelegate<TdCast, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string YearEndUdf = "TD_YEAR_END_UDF";
        private const string PublicYearEndUdf = "PUBLIC.TD_YEAR_END_UDF";

		/// <summary>
		/// Runs at CASE_NODE priority rather than the default.
		/// </summary>
		public override PriorityLevel SCPriority => PriorityLevel.CASE_NODE;

		protected override bool IsApplicable(TdCast node, T12ToSnowReplacerContext context)
		{
			// The name match is exact and case-sensitive, unlike the upper-cased ISO check in the
			// function replacers.
			return node.Expr.GetNonTopLevelObjectName().Equals("TD_YEAR_END");
		}

		protected override SqlFunctionExpr NewNode(TdCast node, T12ToSnowReplacerContext ctx)
		{
			var argument = GetCastArgumentName(node);
			// The original CAST operand is dropped; the single argument is a bare name derived
			// only from the target type.
			var arguments = new List<SqlArgumentBase>() { Sql.Argument(argument) };

			ctx.UdfManager?.AddUDF(YearEndUdf, ctx);

			return Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)PublicYearEndUdf), Sql.ArgumentList(arguments));
		}
		/// <summary>
		/// Yields the identifier DATE when the cast target is a date type; for any other target
		/// type the identifier text is empty.
		/// </summary>
		private SqlSingleNameExpr GetCastArgumentName(TdCast node)
		{
			var dateVarName = string.Empty;
			var targetDataType = CastSpecificationUtils.GetTargetDataType(node);

			if (targetDataType is SqlDateTimeType dateTimeType)
			{
				dateVarName = dateTimeType.DateTime is SqlDate ? "DATE" : string.Empty;
			}

			return Sql.SingleNameExpr(Sql.Ident(dateVarName));
		}
	}	
}
