namespace Miberia.Ora.Sql.Ast
{
  /// <summary>
  /// Keep = 1045 is the same code as KeepRecycleDefault.Recycle, so casting this value across the
  /// two enums gives Recycle.
  /// </summary>
  public enum KeepNoneDefault
  {
		Default	= 147,
		None	= 370,
		Keep	= 1045,
  }
}
