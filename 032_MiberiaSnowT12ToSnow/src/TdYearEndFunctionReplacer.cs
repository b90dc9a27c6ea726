using System;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow;


/// <summary>
/// YEAR_END UDFs as navigational, we need to be sure that include the correct schema name 
/// on the UDF name call, this will make that for us on the function name call
/// </summary>
namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Rewrites TD_YEAR_END calls like the year-begin replacer: the first argument is kept and
	/// 'ISO' in any case as the second argument selects the ISO helper.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdYearEndFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string YearEndUdf = "TD_YEAR_END_UDF";
        private const string YearEndIsoUdf = "YEAR_END_ISO_UDF";
        private const string PublicYearEndUdf = "PUBLIC.TD_YEAR_END_UDF";
        private const string PublicYearEndIsoUdf = "PUBLIC.YEAR_END_ISO_UDF";
        
		protected override object SelectionKey => "TD_YEAR_END";

		protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
		{
			var arguments = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };

			// Two arguments whose second is not 'ISO', or three or more arguments, fall to the
			// default helper and extra arguments are dropped.
			if (node.ArgumentList.Arguments.Count == 2 &&
				node.ArgumentList.Arguments.GetArgumentAt(1).GetNonTopLevelObjectName().ToUpperInvariant().Equals("'ISO'"))
			{
				ctx.UdfManager?.AddUDF(YearEndIsoUdf, ctx);
				return node.Copy(
					Sql.SingleNameExpr((SqlIdent)PublicYearEndIsoUdf),
					Sql.ArgumentList(arguments));
			}
			else
			{
				ctx.UdfManager?.AddUDF(YearEndUdf, ctx);
				return node.Copy(
					Sql.SingleNameExpr((SqlIdent)PublicYearEndUdf),
					Sql.ArgumentList(arguments));
			}
		}
	}	
}
