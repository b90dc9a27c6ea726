using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
  /// <summary>
  /// Preprocess pass that detects Oracle UPDATE statements whose target table is an
  /// error-logging table (<c>ERR$_…</c>) and marks that table in the pending registry
  /// as a DML target with a non-INSERT write.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableUpdateTargetScanPreProcess
      : BaseSearchAstDelegate<SqlUpdateStatement, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableUpdateTargetScanPreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(SqlUpdateStatement node, OraPreprocessContext ctx)
    {
      if (node.IsError)
        return;

      // Grammar: UPDATE [schema.]table_name SET …
      // Only simple named table targets are handled.

      if (node.TargetTable.First is not SqlUpdateTargetName updateTargetName)
        return;

      string unqualifiedName = CommonUtils.StripIdentifierDelimiters(
          updateTargetName.NameTarget.GetName(NameFormat.Plain) ?? string.Empty);

      var symbol = string.IsNullOrEmpty(unqualifiedName)
          ? null
          : ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(unqualifiedName);

      if (string.IsNullOrEmpty(unqualifiedName)
          || !errorTableRegistry.IsErrorTable(symbol, unqualifiedName))
        return;

      // UPDATE is a real write to the ERR$_ table — mark as having DML target AND a real write (non-INSERT).
      pendingRegistry.MarkHasDmlTarget(unqualifiedName);
      // UPDATE and MERGE set the same two marks.
      pendingRegistry.MarkHasNonInsertWrite(unqualifiedName);
    }
  }
}
