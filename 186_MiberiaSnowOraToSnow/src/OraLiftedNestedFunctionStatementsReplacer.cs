/*
 * Replaces a statement holding a function that owns lifted nested functions with a sequence of
 * statements. Each function collected in ctx.LiftedNestedFunctions comes first, converted to a
 * statement, and the original statement comes last.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Script.Ast;
using Miberia.Snow.Common;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Inserts hoisted Oracle nested function statements before their owning function statement.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraLiftedNestedFunctionStatementsReplacer
  : OraMultiReplaceAstDelegate<OrasStatWithTermination, OrasStat, OraToSnowContext>
{
  protected override bool IsApplicable(
    OrasStatWithTermination node,
    OraToSnowContext context)
  {
    return node.Stat is SqlCreateFunction function &&
           function.IsNestedFunctionLiftOwner(context.ItemInstance);
  }

  protected override OrasStat[] NewNodes(
    OrasStatWithTermination node,
    OraToSnowContext ctx)
  {
    List<OrasStat> result = [];
    foreach (SqlDataDefinitionLanguage fn in ctx.LiftedNestedFunctions)
    {
      result.Add(OraCreatePackageTransformationUtils.ConvertSqlQueryToOrasStat(fn));
    }
    // Cleared after emitting, so the same lifted functions are not placed before a later owner.
    ctx.LiftedNestedFunctions.Clear();

    result.Add(node);
    return [.. result];
  }
}
