/*
 * Rewrites a time default whose value is a time literal as an explicit cast of that literal to
 * TIME with the column's declared precision. IsApplicable requires the column type to be a
 * date-time type holding a SqlTime with a precision. NewNode then casts and unwraps those values
 * without checking them again.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
	/// <summary>
	/// Casts time default values to the column's time type, keeping its precision.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdDefaultOptionTimeCastReplacer : TdSingleReplaceAstDelegate<TdDefaultOptionTime, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
	{
		protected override bool IsApplicable(TdDefaultOptionTime node, T12ToSnowReplacerContext context)
		{
			if (!context.TryGetColumnDataTypeFromContext(out var dataType))
				return false;

			if (node.Time.Value is not SqlTimeLiteral)
				return false;
				
			if (dataType is not SqlDateTimeType dateTimeType)
				return false;
				
			if (dateTimeType.DateTime is not SqlTime sqlTime)
				return false;
			
			return sqlTime.TimePrecision.HasValue;
		}

		protected override SqlDefaultOptionExpression NewNode(TdDefaultOptionTime node, T12ToSnowReplacerContext ctx)
		{
			// The result is ignored because IsApplicable already confirmed the lookup succeeds, so
			// the casts and null-forgiving operators below hold.
			ctx.TryGetColumnDataTypeFromContext(out var d);
			var sqlTime = (SqlTime)((SqlDateTimeType)d!).DateTime;
			var precise = sqlTime.TimePrecision;
			var literal = (node.Time.Value as SqlTimeLiteral)!.Literal;

			// For a TIME(2) column, the literal is cast to TIME with precision 2.
			return Sql.DefaultOptionExpression(
				SqlEmit.Instance.ExplicitCast(
					Sql.LiteralExpr(literal), 
					Sql.DateTimeType(Sql.Time((SqlDataTypeSize)precise, null, default))
					)
				);
		}
	}
}
