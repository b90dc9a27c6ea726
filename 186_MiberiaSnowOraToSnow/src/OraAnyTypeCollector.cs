using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects ANYTYPE custom types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraAnyTypeCollector : OraBaseBuiltinCustomTypeCollector
  {
    /// <summary>
    /// Retrieves the key for tracking ANYTYPE occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "ANYTYPETypesInTables";
    /// <summary>
    /// Retrieves the kind of the collected custom type.
    /// </summary>
    protected override OraCustomTypeUsageTransformationUtils.CustomTypeKind CustomTypeKind => OraCustomTypeUsageTransformationUtils.CustomTypeKind.ANYTYPE;
  }
}
