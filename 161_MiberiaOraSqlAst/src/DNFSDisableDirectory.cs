/*
 * Three options coded as in Keyword; Enable comes before Disable in the list, though its code is
 * higher.
 */
namespace Miberia.Ora.Sql.Ast
{
  public enum DNFSDisableDirectory
  {
		//[dD][nN][fF][sS]_[eE][nN][aA][bB][lL][eE]
		DNFS_Enable	= 775,
		//[dD][nN][fF][sS]_[dD][iI][sS][aA][bB][lL][eE]
		DNFS_Disable	= 774,
		//DISABLE_DIRECTORY_LINK_CHECK
		Disable_directory_link_check	= 767,
  }
}
