/*
 * Visits each Oracle INSERT INTO body and, when its target is a plain named table that the
 * error-table registry recognizes, marks that table as a DML target in the pending registry. Both
 * registries arrive through the MEF importing constructor and are shared with the other
 * error-table passes, so whether a name is recognized depends on what the registry already holds
 * when the node is visited.
 */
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
  /// Preprocess pass that detects Oracle INSERT statements whose target table is an
  /// error-logging table (<c>ERR$_…</c>) and marks that table in the pending registry
  /// as a DML target.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableInsertTargetScanPreProcess
      : BaseSearchAstDelegate<OraInsertIntoBody, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableInsertTargetScanPreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(OraInsertIntoBody node, OraPreprocessContext ctx)
    {
      if (node.IsError)
        return;

      // Must be a named table target.
      OraInsertionTargetTableExpression targetTableExpr = node.InsertionTarget as OraInsertionTargetTableExpression;
      // Any other kind of insertion target gives null from the cast, and the statement is skipped.
      if (targetTableExpr is null)
        return;

      OraNameObjectReference targetObjRef = targetTableExpr.TableExpression as OraNameObjectReference;
      if (targetObjRef is null)
        return;

      string targetUnqualified = CommonUtils.StripIdentifierDelimiters(
      targetObjRef.Name.GetName(NameFormat.Plain) ?? string.Empty);
      // The symbol lookup runs only for a non-empty name, and a missing resolver leaves the symbol
      // null; the registry is then checked with both the symbol and the bare name.
      var targetSymbol = string.IsNullOrEmpty(targetUnqualified)
              ? null
              : ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(targetUnqualified);

      if (string.IsNullOrEmpty(targetUnqualified)
          || !errorTableRegistry.IsErrorTable(targetSymbol, targetUnqualified))
        return;

      // Only the DML-target flag is set here; unlike the MERGE and UPDATE passes, an INSERT does
      // not count as a non-INSERT write.
      pendingRegistry.MarkHasDmlTarget(targetUnqualified);
    }
  }
}
