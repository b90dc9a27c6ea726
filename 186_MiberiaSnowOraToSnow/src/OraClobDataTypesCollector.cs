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
  /// Collects CLOB and NCLOB automatic conversion types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraClobDataTypesCollector : OraBaseTableElementCollector<SqlSimpleDataType>
  {
    /// <summary>
    /// Retrieves the key for tracking CLOB and NCLOB occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "CLOBorNCLOBTypesInTables";

    protected override bool IsApplicable(SqlSimpleDataType node, OraPreConversionAssessmentContext ctx)
    {
      // Check whether the node is CLOB or NCLOB data type
      var isClobType = node.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)SqlTypeAlias.Clob ||
        node.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)SqlTypeAlias.NClob;
      return base.IsApplicable(node, ctx) && isClobType;
    }
  }
}
