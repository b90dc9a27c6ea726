/*
 * Badfile, Discardfile or Logfile; NoBadDiscardLogfile holds the matching No forms.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum BadDiscardLogfile
  {
		Badfile	= 676,
		Discardfile	= 770,
		Logfile	= 906,
  }
}
