/*
 * Rewrites Hive INSTR calls that have two or three arguments into Snowflake CHARINDEX, swapping
 * the first two arguments and keeping any third position argument, then attaches position warnings
 * from the base class.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.HvToSnow
{
  [Export(Constants.ExtensionPoint.Hv.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Spark.Name, typeof(IExtensibleAstDelegate))]
  [Export(Constants.ExtensionPoint.Dbx.Name, typeof(IExtensibleAstDelegate))]
  public class HvInstrCharindexReplacer : HvInstrBaseReplacer
  {
    protected override bool IsApplicable(SqlFunctionExpr node, HvToSnowContext context)
    {
      var argCount = node.ArgumentList.Arguments.Count;
      return argCount == 2 || argCount == 3;
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, HvToSnowContext ctx)
    {
      var arguments = node.ArgumentList.Arguments;

      var reorderedArgs = new List<SqlArgumentBase>();
      // The first two arguments swap places, so INSTR(s, 'a') becomes CHARINDEX('a', s).
      reorderedArgs.Add(arguments[1]);
      reorderedArgs.Add(arguments[0]);

      if (arguments.Count == 3)
      {
        reorderedArgs.Add(arguments[2]);
      }

      var argList = Sequence.Create<SqlArgumentBase, SqlComma>(reorderedArgs);

      var funcName = Sql.SingleNameExpr(Sql.Ident("CHARINDEX"));
      var newFunc = Sql.FunctionExpr(funcName, Sql.ArgumentList(argList));

      // The checks read the original node's third argument. A negative position adds a
      // conversion-error note, and any other non-literal position adds a performance note.
      ApplyPositionWarnings((SqlFunctionExpr)ctx.OriginalNode, newFunc, ctx);

      return newFunc;
    }
  }
}
