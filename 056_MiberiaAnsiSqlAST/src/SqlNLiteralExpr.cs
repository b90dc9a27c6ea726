/*
 * Produces the literal's text for callers. The unquoted form drops leading N characters and one
 * pair of surrounding single quotes, and visitors receive that form. Evaluation receives the raw
 * token text.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlNLiteralExpr : ISqlEvaluableExpression
	{
		public override ValueNode Accept(IValueExpressionVisitor visitor)
		{
			return visitor.Literal(GetLiteral(LiteralFormat.Unquoted), false);
		}

		public string GetLiteral(LiteralFormat format = LiteralFormat.Unquoted)
		{
			if (format == LiteralFormat.Raw)
			{
				return LiteralValue.Text;
			}

			// TrimStart removes every leading uppercase N, so N'abc' becomes 'abc' and then abc
			// below; a lowercase n prefix is kept.
			string value = LiteralValue.Text.TrimStart('N');
			// Requiring at least two characters stops a lone ' from counting as both the opening
			// and the closing quote.
			if (value.Length >= 2 && value[0] == '\'' && value[^1] == '\'')
			{
				return value[1..^1];
			}

			return value;
		}

		public IExpressionEvalResult Eval(IExpressionEvaluationContext context)
		{
			string value = GetLiteral(LiteralFormat.Raw);

			return context.FromLiteral(value);
		}
	}
}
