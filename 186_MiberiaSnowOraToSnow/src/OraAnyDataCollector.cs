using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects ANYDATA custom types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraAnyDataCollector : OraBaseBuiltinCustomTypeCollector
  {
    /// <summary>
    /// Retrieves the key for tracking ANYDATA occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "ANYDATATypesInTables";
    /// <summary>
    /// Retrieves the kind of the collected custom type.
    /// </summary>
    protected override OraCustomTypeUsageTransformationUtils.CustomTypeKind CustomTypeKind => OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYDATA;
  }
}
