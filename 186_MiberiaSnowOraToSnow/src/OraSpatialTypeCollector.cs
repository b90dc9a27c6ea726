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
  /// Collects geospatial custom types (SDO_GEOMETRY_TYPE, SDO_GEORASTER_TYPE, and SDO_TOPO_GEOMETRY_TYPE) in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraSpatialTypeCollector : OraBaseTableElementCollector<SqlUserDefinedType>
  {
    /// <summary>
    /// Retrieves the key for tracking Geospatial types occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "GEOSPATIALTypesInTables";

    protected override bool IsApplicable(SqlUserDefinedType node, OraPreConversionAssessmentContext ctx)
    {
      var kind = (OraCustomTypeUsageTransformationUtils.CustomTypeKind) node.GetDecorationCustomTypeKind(ctx.ItemInstance);
      bool isSpatial = kind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEOMETRY_TYPE;
      isSpatial |= kind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_GEORASTER_TYPE;
      isSpatial |= kind == OraCustomTypeUsageTransformationUtils.CustomTypeKind.SDO_TOPO_GEOMETRY_TYPE;

      return base.IsApplicable(node, ctx) && isSpatial;
    }
  }
}
