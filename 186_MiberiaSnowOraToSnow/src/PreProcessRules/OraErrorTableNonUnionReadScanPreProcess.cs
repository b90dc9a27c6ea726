using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow.PreProcessRules
{
  /// <summary>
  /// Preprocess pass that marks ERR$_ tables referenced in unsupported read contexts.
  /// This prevents the shared-definition union-read path from being used for tables that
  /// are queried anywhere other than inside a three-arm UNION/UNION ALL body.
  /// </summary>
  [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
  public class OraErrorTableNonUnionReadScanPreProcess
      : BaseSearchAstDelegate<OraNameObjectReference, OraPreprocessContext>
  {
    private readonly OraErrorTablePendingRegistry pendingRegistry;

    [ImportingConstructor]
    public OraErrorTableNonUnionReadScanPreProcess(OraErrorTablePendingRegistry pendingRegistry)
    {
      this.pendingRegistry = pendingRegistry;
    }

    protected override void Visit(OraNameObjectReference node, OraPreprocessContext ctx)
    {
      if (node.IsError)
        return;

      // References that qualify for the shared union-read path are left unmarked; every other
      // reference is marked, whether or not it names an error table.
      if (OraErrorTableUnionRead.CanTakeUnionRead(node, ctx.GetParents(), ctx))
        return;

      string unqualifiedName = CommonUtils.StripIdentifierDelimiters(
          node.Name.GetName(Miberia.AnsiSql.AST.NameFormat.Plain) ?? string.Empty);
      // Empty names are skipped so the registry never gets an empty key.
      if (unqualifiedName.Length > 0)
        pendingRegistry.MarkHasNonUnionRead(unqualifiedName);
    }
  }
}
