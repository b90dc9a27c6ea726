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
/// YEAR_BEGIN UDFs as navigational, we need to be sure that include the correct schema name 
/// on the UDF name call, this will make that for us on the function name call
/// </summary>
namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Rewrites TD_YEAR_BEGIN calls into a call to a schema-qualified helper, registering that
	/// helper so its definition is emitted with the output.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdYearBeginFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
    {
        private const string YearBeginUdf = "TD_YEAR_BEGIN_UDF";
        private const string YearBeginIsoUdf = "YEAR_BEGIN_ISO_UDF";
        private const string PublicBeginUdf = "PUBLIC.TD_YEAR_BEGIN_UDF";
        private const string PublicYearBeginIsoUdf = "PUBLIC.YEAR_BEGIN_ISO_UDF";
        
		protected override object SelectionKey => "TD_YEAR_BEGIN";

		protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
		{
			// Only the first argument is kept; the optional second argument only selects which
			// helper is called and is never passed on.
			var arguments = new List<SqlArgumentBase>() { node.ArgumentList.Arguments.First };

			// The second argument is compared in upper case with its quotes, so 'iso' and 'ISO'
			// both pick the ISO helper; any other value or a missing argument falls to the default
			// helper.
			if (node.ArgumentList.Arguments.Count == 2 &&
				node.ArgumentList.Arguments.GetArgumentAt(1).GetNonTopLevelObjectName().ToUpperInvariant().Equals("'ISO'"))
			{
				// The registered name is unqualified while the call uses the PUBLIC-qualified
				// name, so both constants must change together.
				ctx.UdfManager?.AddUDF(YearBeginIsoUdf, ctx);
				return node.Copy(
					Sql.SingleNameExpr((SqlIdent)PublicYearBeginIsoUdf),
					Sql.ArgumentList(arguments));
			}
			else
			{
				ctx.UdfManager?.AddUDF(YearBeginUdf, ctx);

				return node.Copy(
					Sql.SingleNameExpr((SqlIdent)PublicBeginUdf),
					Sql.ArgumentList(arguments));
			}
		}
	}	
}
