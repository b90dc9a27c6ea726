using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
  /// <summary>
  /// Preprocess pass that scans every <see cref="SqlDeleteStatement"/> for a reference
  /// to an Oracle error-logging table (<c>ERR$_…</c>) in its FROM clause. Such tables
  /// are marked in the pending registry as having a DML reference, a LOG ERRORS
  /// reference and a DELETE.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableDeleteScanPreProcess
      : BaseSearchAstDelegate<SqlDeleteStatement, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableDeleteScanPreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(SqlDeleteStatement node, OraPreprocessContext ctx)
    {
      // Statements the parser flagged as errors are skipped so a partial tree never registers a
      // table.
      if (node.IsError)
        return;

      SqlDelete sqlDel = node;
      SqlFromClause fromClause = sqlDel.GetFromClause();
      // Only a single-table FROM is examined; a missing clause or several tables leave the
      // registry untouched.
      if (fromClause?.Tables is null || fromClause.Tables.Count != 1)
        return;

      // Extract the unqualified table name of the single DELETE target.
      string name = null;
      if (fromClause.Tables[0] is Miberia.Ora.Sql.Ast.OraNameObjectReference oraRef)
      {
        name = CommonUtils.StripIdentifierDelimiters(
                   oraRef.Name.GetName(NameFormat.Plain) ?? string.Empty);
      }
      else if (fromClause.Tables[0] is SqlTableOrQueryFactor tableFactor)
      {
        if (tableFactor.TableOrQuery is not null)
        {
          name = CommonUtils.StripIdentifierDelimiters(
                     tableFactor.TableOrQuery.GetName(NameFormat.Plain) ?? string.Empty);
        }
      }

      // The symbol lookup is skipped for an empty name, and a missing resolver yields a null
      // symbol, which the registry calls still receive.
      var symbol = string.IsNullOrEmpty(name)
          ? null
          : ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(name);

      if (string.IsNullOrEmpty(name)
          || !errorTableRegistry.IsErrorTable(symbol, name))
        return;

      // An error table with no resolvable base table is not marked, so all three marks are set
      // together or not at all.
      if (!errorTableRegistry.TryGetBaseTable(symbol, name, out string resolvedBase) || resolvedBase is null)
        return;

      pendingRegistry.MarkHasDmlRef(name);
      pendingRegistry.MarkHasLogErrorsRef(name);
      pendingRegistry.MarkHasDelete(name);
    }
  }
}
