/*
 * Supplies the literal value for OBJECT_NAME when it is used inside a DECLARE. The name
 * transformer comes in by MEF injection and is used only when an enclosing function name is found.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow.Utils;
using IReplacerEwiProcessorContext = Miberia.Snow.Assessment.IReplacerEwiProcessorContext;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSObjectNameFunctionInDeclareReplacer : TSqlToSSFunctionInDeclareReplacer
{
  private const string OBJECTNAME = "OBJECT_NAME";
  private readonly TSqlToSnowNameTransformer nameTransformer;

  [ImportingConstructor]
  public TSqlToSSObjectNameFunctionInDeclareReplacer(TSqlToSnowNameTransformer nameTransformer)
  {
    this.nameTransformer = nameTransformer;
  }

  protected override object SelectionKey => OBJECTNAME;

  /// <summary>
  /// Inside a function, the transformed function object name is used. Otherwise the procedure or
  /// function name is used with all leading and trailing double quotes trimmed, so "MyProc" in
  /// quotes becomes MyProc.
  /// </summary>
  protected override string ObtainLiteralValue(TSqlToSnowContext ctx) =>
    TSqlProcIdSelfReference.TryGetEnclosingFunctionName(ctx, out var functionName)
      ? TSqlProcIdSelfReference.GetFunctionObjectName(functionName, nameTransformer)
      : ctx.ProcedureOrFunctionName.Trim('"');
}
