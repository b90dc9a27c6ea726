using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.AnsiToSnow;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
  /// <summary>
  /// Which kind of PREPARE/EXECUTE scan event was produced.
  /// </summary>
  public enum PrepareScanEventKind
  {
    /// <summary>
    /// A PREPARE, EXECUTE, OPEN or cursor use that the tracker matches by statement or cursor name.
    /// </summary>
    UsedName, Prepare, Execute, Open, CursorUse,
    /// <summary>A CHARACTER/CHAR/VARCHAR shell param.</summary>
    CharacterVariable,
    /// <summary>An INTEGER/INT/DECIMAL shell param.</summary>
    OtherVariable
  }
}
