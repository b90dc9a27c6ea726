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
  /// Collects ROWID automatic conversion types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraRowIdTypeCollector : OraBaseTableElementCollector<SqlSimpleDataType>
  {
    /// <summary>
    /// Retrieves the key for tracking RowId occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "ROWIDTypesInTables";

    protected override bool IsApplicable(SqlSimpleDataType node, OraPreConversionAssessmentContext ctx)
    {
      // Check whether the node is ROWID data type
      bool isRowId = node.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)OraTypeAlias.RowId;
      return base.IsApplicable(node, ctx) && isRowId;
    }
  }
}
