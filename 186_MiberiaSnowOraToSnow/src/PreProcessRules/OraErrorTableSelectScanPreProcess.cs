using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;
using Miberia.Snow.Constants;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
  /// <summary>
  /// Preprocess pass that detects SELECT references to tables that are already
  /// registered as Oracle error-logging tables (<c>ERR$_…</c>).
  ///
  /// In addition to recording the DML reference in the pending registry, this pass
  /// stamps a per-node decoration (<see cref="Decorations.SetDecorationSelectsFromErrorTable"/>)
  /// on the SELECT body so that conversion can report the reference.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableSelectScanPreProcess
      : BaseSearchAstDelegate<OraSelectBody, OraPreprocessContext>
  {
    private readonly ErrorTableNamesRegistry errorTableRegistry;
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableSelectScanPreProcess(
        ErrorTableNamesRegistry errorTableRegistry,
        OraErrorTablePendingRegistry pendingRegistry)
    {
      this.errorTableRegistry = errorTableRegistry;
      this.pendingRegistry = pendingRegistry;
    }

    /// <summary>
    /// Search-pass priority of this pass.
    /// </summary>
    public override PriorityLevel SCPriority => (PriorityLevel)(-1000);

    protected override void Visit(OraSelectBody node, OraPreprocessContext ctx)
    {
      if (node.IsError || node.FromClause is null || node.FromClause.Tables is null)
        return;

      // Each FROM element is handled on its own; an element of an unrecognised shape leaves the
      // name null and is rejected in TryMarkDmlRef.
      foreach (SqlFromElement fromElem in node.FromClause.Tables)
      {
        string unqualifiedName = null;

        if (fromElem is OraNameObjectReference innerRef)
        {
          unqualifiedName = CommonUtils.StripIdentifierDelimiters(
              innerRef.Name.GetName(NameFormat.Plain) ?? string.Empty);
        }
        else if (fromElem is SqlTableOrQueryFactor tableFactor)
        {
          if (tableFactor.TableOrQuery is not null)
          {
            unqualifiedName = CommonUtils.StripIdentifierDelimiters(
                tableFactor.TableOrQuery.GetName(NameFormat.Plain) ?? string.Empty);
          }
        }
        else if (fromElem is SqlJoinedTable joinedTable)
        {
          // Only the table directly referenced by a joined element is read; nested joins inside it
          // are not walked here.
          if (joinedTable.TableReference is OraNameObjectReference joinedRef)
          {
            unqualifiedName = CommonUtils.StripIdentifierDelimiters(
                joinedRef.Name.GetName(NameFormat.Plain) ?? string.Empty);
          }
          else if (joinedTable.TableReference is SqlTableOrQueryFactor joinedFactor)
          {
            if (joinedFactor.TableOrQuery is not null)
            {
              unqualifiedName = CommonUtils.StripIdentifierDelimiters(
                  joinedFactor.TableOrQuery.GetName(NameFormat.Plain) ?? string.Empty);
            }
          }
        }

        // This is called for every element, so one SELECT can be decorated more than once when it
        // reads several error tables.
        TryMarkDmlRef(unqualifiedName, node, ctx);
      }
    }

    /// <summary>
    /// Marks the table and decorates the SELECT only when the name is a registered error table with
    /// a non-null base table.
    /// </summary>
    private void TryMarkDmlRef(
        string unqualifiedName,
        OraSelectBody node,
        OraPreprocessContext ctx)
    {
      var symbol = string.IsNullOrEmpty(unqualifiedName)
          ? null
          : ctx.SymbolResolver?.GetSymbol<Miberia.AnsiSql.SymbolTable.Interfaces.IDdlSymbol>(unqualifiedName);

      if (string.IsNullOrEmpty(unqualifiedName)
          || !errorTableRegistry.IsErrorTable(symbol, unqualifiedName))
        return;

      // Only tables with a resolvable base table are marked.
      if (!errorTableRegistry.TryGetBaseTable(symbol, unqualifiedName, out string resolvedBase) || resolvedBase is null)
        return;

      pendingRegistry.MarkHasDmlRef(unqualifiedName);

      // Flag the SELECT so that conversion can report the error-table reference.
      Miberia.Snow.Common.Decorations.SetDecorationSelectsFromErrorTable(
          node,
          ctx.ItemInstance);
    }
  }
}
