using Miberia.AnsiSql.AST;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects FLOAT default value constraints in order to mark them as automatic conversion when required.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraFloatDefaultCollector : OraTableDefaultCollector
  {
    /// <summary>
    /// Retrieves the key for tracking FloatDefault occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "FloatDefaultInTables";

    /// <summary>
    /// Validate DataType as FLOAT.
    /// </summary>
    /// <param name="dataType">Column data type to validate.</param>
    /// <returns>Return true if data type was FLOAT.</returns>
    protected override bool ValidateDataType(SqlDataType dataType)
      => dataType is SqlSimpleDataType typeInfo && typeInfo.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)SqlTypeAlias.Float;
  }
}
