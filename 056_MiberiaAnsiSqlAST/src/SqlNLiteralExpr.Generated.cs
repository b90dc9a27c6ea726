/*
 * Returns the literal text either unquoted or raw, by passing the matching format to GetLiteral.
 */
using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.AnsiSql.AST
{
	public partial class SqlNLiteralExpr : ISqlLiteral, ILiteralOperand
	{
		public string GetUnquotedLiteral()
		{
			return this.GetLiteral(LiteralFormat.Unquoted);
		}

		public string GetRawLiteral()
		{
			return this.GetLiteral(LiteralFormat.Raw);
		}
	}
}
