using Miberia.Snow.OraToSnow.Utilities;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects XMLTYPE custom types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraXmlTypeCollector : OraBaseBuiltinCustomTypeCollector
  {
    /// <summary>
    /// Retrieves the key for tracking XMLTYPE occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "XMLTYPETypesInTables";
    /// <summary>
    /// Retrieves the kind of the collected custom type.
    /// </summary>
    protected override OraCustomTypeUsageTransformationUtils.CustomTypeKind CustomTypeKind => OraCustomTypeUsageTransformationUtils.CustomTypeKind.XMLTYPE;
  }
}
