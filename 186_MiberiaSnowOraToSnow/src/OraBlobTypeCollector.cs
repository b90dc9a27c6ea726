using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Ora.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects BLOB automatic conversion types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraBlobTypeCollector : OraBaseTableElementCollector<SqlSimpleDataType>
  {
    /// <summary>
    /// Retrieves the key for tracking Blob occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "BLOBTypesInTables";

    protected override bool IsApplicable(SqlSimpleDataType node, OraPreConversionAssessmentContext ctx)
    {
      bool isBlob = node.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)SqlTypeAlias.Blob;
      return base.IsApplicable(node, ctx) && isBlob;
    }
  }
}
