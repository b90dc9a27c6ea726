using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
  /// <summary>
  /// Preprocess pass that detects Oracle-proprietary error-logging tables
  /// (identified by the <c>ERR$_</c> naming convention produced by the
  /// DBMS_ERRLOG package, or by their full set of error-log columns),
  /// records their column definitions and registers them in the error-table
  /// and pending registries.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTablePreProcess
      : BaseSearchAstDelegate<SqlCreateTable, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTablePreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(SqlCreateTable node, OraPreprocessContext ctx)
    {
      if (node.IsError)
        return;

      // Only delimiter characters at the ends are trimmed, rather than going through the shared
      // stripping helper used by the scan passes.
      string tableName = (node.TableName.GetName(NameFormat.Plain) ?? string.Empty)
          .Trim('"', '\'', '[', ']');

      var symbol = ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(tableName);

      // The column definition is recorded whenever all error-log columns are present, independent
      // of which registration branch below runs.
      if (OraErrorTableDetector.HasAllOraErrColumns(node)
          && OraErrorTableDetector.TryGetColumns(node, out List<OraErrorTableColumn> capturedCols))
      {
        pendingRegistry.RecordDefinition(tableName, capturedCols);
      }

      // A name that yields a base table takes priority; the later branches run only when this
      // fails.
      if (OraErrorTableDetector.IsOracleErrorTable(node)
          && OraErrorTableDetector.TryGetBaseTableFromErrDollarName(tableName, out string baseTableName))
      {
        errorTableRegistry.Register(symbol, tableName, baseTableName);
        pendingRegistry.RegisterPending(tableName);
        return;
      }

      // Fallback: the registry already knows a base table for this table.
      if (errorTableRegistry.TryGetBaseTable(symbol, tableName, out string registryBase) && registryBase is not null)
      {
        errorTableRegistry.Register(symbol, tableName, registryBase);
        pendingRegistry.RegisterPending(tableName);
        return;
      }

      // Tables with the full set of error-log columns are registered without a base table.
      if (OraErrorTableDetector.HasAllOraErrColumns(node))
        errorTableRegistry.Register(symbol, tableName, null);
    }
  }
}
