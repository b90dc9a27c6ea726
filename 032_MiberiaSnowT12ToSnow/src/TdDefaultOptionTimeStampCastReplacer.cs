/*
 * Rewrites a default whose expression is a timestamp literal as an explicit cast of that literal
 * to a timestamp type carrying the column's declared precision. The existing default expression
 * node is both input and output type. It applies only when the column's date-time type is a
 * SqlTimestamp with a precision, which NewNode relies on when it reads the context again.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{

	/// <summary>
	/// Normalizes timestamp precision and time zone settings for default options in T12.
	/// </summary>
	[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
	public class TdDefaultOptionTimeStampCastReplacer: TdSingleReplaceAstDelegate<SqlDefaultOptionExpression, SqlDefaultOptionExpression, T12ToSnowReplacerContext>
	{
		protected override bool IsApplicable(SqlDefaultOptionExpression node, T12ToSnowReplacerContext context)
		{
			if (!context.TryGetColumnDataTypeFromContext(out var dataType))
				return false;

			if (node.ValueExpression is not SqlTimestampLiteral)
				return false;
			
			if (dataType is not SqlDateTimeType dateTimeType)
				return false;
				
			if (dateTimeType.DateTime is not SqlTimestamp timeStamp)
				return false;

			return timeStamp.TimePrecision.HasValue;
		}

		protected override SqlDefaultOptionExpression NewNode(SqlDefaultOptionExpression node, T12ToSnowReplacerContext ctx)
		{
			// The result is ignored; IsApplicable has already guaranteed that this lookup and the
			// casts below succeed.
			ctx.TryGetColumnDataTypeFromContext(out var dataType);
			var timeStamp = (SqlTimestamp)((SqlDateTimeType)dataType!).DateTime;
			var precise = timeStamp.TimePrecision;

			// With no WithWithoutTimeZone value, the plain timestamp type is used; when it has any
			// value, the TimestampTZ form is built with the same precision.
			SqlDateTime sqlDateTime = !timeStamp.WithWithoutTimeZone.HasValue 
				? Sql.Timestamp((SqlDataTypeSize)precise, null, default)
                : SfEmit.Instance.TimestampTZ((SqlDataTypeSize)precise, default);
			var literal = (node.ValueExpression as SqlTimestampLiteral)!.Literal;

			return Sql.DefaultOptionExpression(
				SqlEmit.Instance.ExplicitCast(
					Sql.LiteralExpr(literal),
					Sql.DateTimeType(sqlDateTime)
					)
				);
		}
	}
}
