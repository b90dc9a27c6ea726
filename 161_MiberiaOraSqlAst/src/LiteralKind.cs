/*
 * Numbered from 0 on its own, so default(LiteralKind) is QStringLiteral.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum LiteralKind
  {
		QStringLiteral	= 0,
		NStringLiteral	= 1,
		UStringLiteral	= 2,
  }
}
