/*
 * HierLead and HierLag, matching Keyword's Hier_Lead 844 and Hier_Lag 843.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum HierLeadLag
  {
		HierLead	= 844,
		HierLag	= 843,
  }
}
