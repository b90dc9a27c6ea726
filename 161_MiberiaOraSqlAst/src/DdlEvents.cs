namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Each event keyword uses its Keyword code, so a parsed DDL event converts to Keyword by cast.
  /// Ddl = 747 is the generic form and is also in DmlDdlQuery.
  /// </summary>
  public enum DdlEvents
  {
		//[aA][lL][tT][eE][rR]
		Alter	= 11,
		//[aA][nN][aA][lL][yY][zZ][eE]
		Analyze	= 13,
		//[aA][uU][dD][iI][tT]
		Audit	= 669,
		//[cC][oO][mM][mM][eE][nN][tT]
		Comment	= 92,
		//[cC][rR][eE][aA][tT][eE]
		Create	= 119,
		//[dD][rR][oO][pP]
		Drop	= 174,
		//[gG][rR][aA][nN][tT]
		Grant	= 235,
		//[nN][oO][aA][uU][dD][iI][tT]
		Noaudit	= 954,
		//[rR][eE][nN][aA][mM][eE]
		Rename	= 460,
		//[rR][eE][vV][oO][kK][eE]
		Revoke	= 476,
		//[tT][rR][uU][nN][cC][aA][tT][eE]
		Truncate	= 587,
		//[dD][dD][lL]
		Ddl	= 747,
  }
}
