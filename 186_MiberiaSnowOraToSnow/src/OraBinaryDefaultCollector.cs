using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
#if USE_EXT_COMP
  using System.ComponentModel.Composition;
  using Zenletia.Common.Tools.Composition;
#endif

  /// <summary>
  /// Collects BINARY_FLOAT default value constraints in order to mark them as automatic conversion when required.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraBinaryDefaultCollector : OraTableDefaultCollector
  {
    /// <summary>
    /// Retrieves the key for tracking BinaryDefault occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "BinaryDefaultInTables";

    /// <summary>
    /// Validate DataType as BINARY_FLOAT.
    /// </summary>
    /// <param name="dataType">Column data type to validate.</param>
    /// <returns>Return true if data type was BINARY_FLOAT.</returns>
    protected override bool ValidateDataType(SqlDataType dataType)
      => dataType is SqlSimpleDataType typeInfo && typeInfo.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)Miberia.Ora.Sql.Ast.OraTypeAlias.Binary_Float;
  }
}
