using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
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
  /// Collects NUMBER automatic conversion types in order to mark them as pertaining to Table Definitions or not.
  /// </summary>
#if USE_EXT_COMP
  [Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
#endif
  public class OraNumberTypeCollector : OraBaseTableElementCollector<SqlSimpleDataType>
  {
    /// <summary>
    /// Retrieves the key for tracking Number occurrences in the pre-conversion assessment summary.
    /// </summary>
    protected override string Key => "NUMBERTypesWithoutPrecisionInTables";

    protected override bool IsApplicable(SqlSimpleDataType node, OraPreConversionAssessmentContext ctx) => 
      base.IsApplicable(node, ctx) &&
      node.TypeAlias.Kind == (Miberia.AnsiSql.AST.Keyword)SqlTypeAlias.Number;

    protected override void Visit(SqlSimpleDataType node, OraPreConversionAssessmentContext ctx)
    {
      if (!IsApplicable(node, ctx)) return;
      if (!node.DataTypeSize.HasValue)
      {
        SourceCalculator.Add(Key, 1);
        return;
      }

      SetMaxPrecisionInAssessment(node);
      SetScalesInAssessment(node);
    }

    /// <summary>
    /// Sets the maximum precision in the assessment.
    /// </summary>
    /// <param name="node">The data type node to evaluate.</param>
    private void SetMaxPrecisionInAssessment(SqlSimpleDataType node)
    {
      var currentValue = SourceCalculator.GetFieldValue("NUMBERMaxPrecisionInTables");
      var fieldValue = OraTypeAnalyzer.Instance.CreateType(node);
      if (fieldValue is null) return;

      long precisionAsInt = fieldValue.Size.Precision;
      // -1 is undefined precision.
      if (precisionAsInt != -1 && precisionAsInt > currentValue)
      {
        SourceCalculator.Add("NUMBERMaxPrecisionInTables", (int) precisionAsInt, true);
      }
    }

    /// <summary>
    /// Sets the scale values in the assessment by evaluating the data type size and scale.
    /// </summary>
    /// <param name="node">The data type node to assess.</param>
    private void SetScalesInAssessment(SqlSimpleDataType node)
    {
      // No scale, nothing to do
      if (!node.DataTypeSize.Value.Scale.HasValue || node.DataTypeSize.Value.TypeScale is null) return;

      int currentMaxScale = SourceCalculator.GetFieldValue("NUMBERMaxScaleInTables");
      int scaleValue = GetScaleValue(node.DataTypeSize.Value.TypeScale);

      // Update the max scale if the current scale is greater
      if (scaleValue > currentMaxScale)
      {
        SourceCalculator.Add("NUMBERMaxScaleInTables", scaleValue, true);
      }

      // Check and update for negative scales
      if (scaleValue < 0)
      {
        SourceCalculator.Add("NUMBERNegativeScaleInTables", 1);
      }
    }

    /// <summary>
    /// Extracts the numeric value from a scale size argument.
    /// </summary>
    /// <param name="scaleSize">The scale size argument.</param>
    /// <returns>The scale value as an integer.</returns>
    private int GetScaleValue(SqlDataTypeSizeArgument scaleSize)
    {
      string scaleValueAsString = "0";
      if (scaleSize is SqlLiteralPrecision sqlLiteralPrecision)
      {
        scaleValueAsString = sqlLiteralPrecision.GetPrecisionValue();
      }
      else if (scaleSize is OraPrecisionIntegerDefined oraIntPrecision &&
          oraIntPrecision.Value is SqlNegate negativeExpression &&
          negativeExpression.Expr is SqlLiteralExpr literalExpr)
      {
        scaleValueAsString = ("-" + literalExpr.Literal.Text);
      }

      return int.TryParse(scaleValueAsString, out int value) ? value : 0;
    }
  }
}
