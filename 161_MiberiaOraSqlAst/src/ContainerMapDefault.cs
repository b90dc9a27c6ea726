/*
 * Two container options with Keyword's codes 724 and 726; Keyword's 725 is Containers.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum ContainerMapDefault
  {
		Container_Map	= 724,
		Containers_Default	= 726,
  }
}
