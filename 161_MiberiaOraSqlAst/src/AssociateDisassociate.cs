/*
 * Associate or Disassociate, sharing Keyword's codes 668 and 769.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum AssociateDisassociate
  {
		Associate	= 668,
		Disassociate	= 769,
  }
}
