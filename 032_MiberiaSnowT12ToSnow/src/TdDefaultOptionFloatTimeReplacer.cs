/*
 * Replaces a time default on a float column inside a CREATE TABLE with a numeric default built
 * from the current time. IsApplicable delegates to the public static IsFloatDefaultTime check.
 * NewNode nests argument lists to build TO_NUMBER(TO_CHAR(CURRENT_TIME(), format), 8, 2).
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Converts a Teradata float value represented as a time (e.g. 12:59:59.99)
	/// into its numeric equivalent for use in Snowflake.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdDefaultOptionFloatTimeReplacer : TdSingleReplaceAstDelegate<TdDefaultOptionTime, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
	{
		/// <summary>
		/// Hours, minutes and seconds followed by two fractional digits, so 12:59:59.99 renders as
		/// '125959.99'.
		/// </summary>
		const string Format = "HH24MISS.FF2";
		/// <summary>
		/// Precision 8 with scale 2 leaves six integer digits, exactly enough for HHMISS, so
		/// '125959.99' converts to 125959.99.
		/// </summary>
		const int Precision = 8;
		const int Scale = 2;
		
		/// <summary>
		/// Returns true only when the option is a time option whose HasValue2 holds, the column
		/// type is found, is non-null and is a float type, and a SqlCreateTable is among the
		/// parents; any failed condition gives false.
		/// </summary>
		public static bool IsFloatDefaultTime(SqlDefaultOption option, T12ToSnowReplacerContext context)
		{
			if (option is TdDefaultOptionTime time
				&& time.Time.HasValue2
				&& context.TryGetColumnDataTypeFromContext(out var dt)
				&& dt is not null
				&& dt.IsFloatType()
				&& context.GetParents().HasOfType<SqlCreateTable>(context))
			{
				return true;
			}
			
			return false;
		}

		protected override bool IsApplicable(TdDefaultOptionTime node, T12ToSnowReplacerContext context)
		{
			return IsFloatDefaultTime(node, context);
		}
		
		protected override SqlDefaultOptionExpression NewNode(TdDefaultOptionTime node, T12ToSnowReplacerContext ctx)
		{
			
			// Left empty so CURRENT_TIME is emitted as a call with no arguments.
			var indexFunctionArgs = new List<SqlArgumentBase>();
			
			List<SqlArgumentBase> toCharArgs =
			[
				Sql.Argument(Sql.FunctionExpr(
					Sql.SingleNameExpr((SqlIdent)"CURRENT_TIME"),
					Sql.ArgumentList(indexFunctionArgs))),
				Sql.Argument(Sql.LiteralExpr(Sql.Literal(Format)))
			];
			
			List<SqlArgumentBase> toNumberArgs =
			[
				Sql.Argument(
					Sql.FunctionExpr(
						Sql.SingleNameExpr((SqlIdent)"TO_CHAR"),
						Sql.ArgumentList(toCharArgs)
					)
				),
				Sql.Argument(Sql.LiteralExpr((SqlLiteral)Precision)),
				Sql.Argument(Sql.LiteralExpr((SqlLiteral)Scale))
			];
			
			return Sql.DefaultOptionExpression(
				Sql.FunctionExpr(Sql.SingleNameExpr((SqlIdent)"TO_NUMBER"),
				Sql.ArgumentList(toNumberArgs)
					)
				);
		}
	}
}
