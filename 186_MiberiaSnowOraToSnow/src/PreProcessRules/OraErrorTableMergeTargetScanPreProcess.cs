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
  /// Preprocess pass that detects Oracle MERGE statements whose target table is an
  /// error-logging table (<c>ERR$_…</c>) and marks that table in the pending registry
  /// as a DML target with a non-INSERT write.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableMergeTargetScanPreProcess
      : BaseSearchAstDelegate<OraMergeStatement, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableMergeTargetScanPreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(OraMergeStatement node, OraPreprocessContext ctx)
    {
      if (node.IsError)
        return;

      // A MERGE whose target cannot be named is ignored.
      SqlName targetTable = node.GetTargetTable();
      if (targetTable is null)
        return;

      string unqualifiedName = CommonUtils.StripIdentifierDelimiters(
      targetTable.GetName(NameFormat.Plain) ?? string.Empty);
      var symbol = string.IsNullOrEmpty(unqualifiedName)
          ? null
          : ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(unqualifiedName);

      if (string.IsNullOrEmpty(unqualifiedName)
          || !errorTableRegistry.IsErrorTable(symbol, unqualifiedName))
        return;

      // MERGE writes to the ERR$_ table — mark as having a DML target AND a real write (non-INSERT).
      pendingRegistry.MarkHasDmlTarget(unqualifiedName);
      // This mark separates MERGE from plain INSERT; both set the DML target mark.
      pendingRegistry.MarkHasNonInsertWrite(unqualifiedName);
    }
  }
}
