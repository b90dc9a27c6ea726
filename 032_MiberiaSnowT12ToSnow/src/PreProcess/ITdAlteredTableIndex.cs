using System.Collections.Concurrent;

using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
  /// <summary>
  /// Records which tables a Teradata script alters.
  /// </summary>
  public interface ITdAlteredTableIndex
  {
    /// <summary>
    /// Records that <paramref name="tableName"/> has been altered.
    /// </summary>
    /// <param name="tableName">The table name, as parsed.</param>
    void RegisterAlteredTable(ISqlName tableName);

    /// <summary>
    /// Whether <paramref name="tableName"/> has been altered.
    /// </summary>
    /// <param name="tableName">The table name to test.</param>
    bool IsAltered(string tableName);
  }
}
