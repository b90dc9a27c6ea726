using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects USERDEFINED custom types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraUserDefinedTypeCollector : OraBaseBuiltinCustomTypeCollector
  {
    /// <summary>
    /// Retrieves the key for tracking USERDEFINED occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "USERDEFINEDTypesInTables";
    /// <summary>
    /// Retrieves the kind of the collected custom type.
    /// </summary>
    protected override OraCustomTypeUsageTransformationUtils.CustomTypeKind CustomTypeKind => OraCustomTypeUsageTransformationUtils.CustomTypeKind.USERDEFINEDTYPE;
  }
}
