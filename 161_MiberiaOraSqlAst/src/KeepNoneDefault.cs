namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Keep = 283 is the code of the Keep keyword, not the KeepRecycleDefault.Recycle code, so casting
  /// this value across the two enums does not give Recycle.
  /// </summary>
  public enum KeepNoneDefault
  {
		Default	= 147,
		None	= 370,
		Keep	= 283,
  }
}
