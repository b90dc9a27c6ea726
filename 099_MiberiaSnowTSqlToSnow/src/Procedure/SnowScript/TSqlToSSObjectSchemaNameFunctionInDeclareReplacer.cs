/*
 * Resolves OBJECT_SCHEMA_NAME inside a DECLARE. Within a function, the default value comes from
 * the function's schema; otherwise the base default is used. The literal value prefers a custom
 * schema name from the context. Failing that, it uses the transformed schema part of the enclosing
 * CREATE PROCEDURE name. When neither gives a value, the literal is the text UNKNOWN.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using IReplacerEwiProcessorContext = Miberia.Snow.Assessment.IReplacerEwiProcessorContext;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript;

[Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
[Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
public class TSqlToSSObjectSchemaNameFunctionInDeclareReplacer : TSqlToSSFunctionInDeclareReplacer
{
  private const string OBJECTSCHEMANAME = "OBJECT_SCHEMA_NAME";
  private const string UNKNOWN = "UNKNOWN";
  private readonly TSqlToSnowNameTransformer nameTransformer;

  [ImportingConstructor]
  public TSqlToSSObjectSchemaNameFunctionInDeclareReplacer(
    TSqlToSnowNameTransformer nameTransformer)
  {
    this.nameTransformer = nameTransformer;
  }

  protected override object SelectionKey => OBJECTSCHEMANAME;

  protected override SqlExpr? ObtainDefaultValue(TSqlToSnowContext ctx)
  {
    if (TSqlProcIdSelfReference.TryGetEnclosingFunctionName(ctx, out var functionName))
      return TSqlProcIdSelfReference.GetFunctionSchemaValue(ctx, functionName, nameTransformer);

    return base.ObtainDefaultValue(ctx);
  }

  protected override string? ObtainLiteralValue(TSqlToSnowContext ctx)
  {
    if (!string.IsNullOrEmpty(ctx.CustomSchemaName))
      return ctx.CustomSchemaName;

    // This takes the nearest enclosing CREATE PROCEDURE. Outside a procedure, the value falls back
    // to UNKNOWN.
    var procedure = ctx.GetParents().FirstOfType<SqlCreateProcedure>(ctx);
    if (procedure is null)
      return UNKNOWN;

    var schemaName = CommonUtils.GetSchemaName(procedure.SchemaQualifiedRoutineName.GetName());
    // A name with no schema part gives an empty or null schema, which also ends in UNKNOWN.
    if (!string.IsNullOrEmpty(schemaName))
      return nameTransformer.TransformNameString(schemaName);

    return UNKNOWN;
  }
}
