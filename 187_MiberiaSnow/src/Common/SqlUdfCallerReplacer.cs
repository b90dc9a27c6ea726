/*
 * Keeps calls to user-defined functions as they are, and records on each call how far it could be
 * migrated. IsApplicable asks the type solver whether the called function resolves, through the
 * symbol resolver, to a user-defined function. NewNode repeats that lookup to get the function
 * symbol. If that function's target transformation is ToSsProcedure and the call is not handled as
 * a procedure call, it adds an I19 issue and records Pending. Otherwise it records Transformation
 * on the original node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common {
  /// <summary>
  /// A rule for migrating udfs into Snowflake scripting
  /// </summary>
  [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Ansi->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
  public class SqlUdfCallerReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, ToSnowContext> {
    /// <summary>
    /// This text goes into the I19 issue after the function name.
    /// </summary>
    private const string Queries = "CALLING PROCEDURES INSIDE QUERIES";

    /// <summary>
    ///   I need to execute this rule after SqlPathOpBracketReplacer.
    ///   Because that rule migrate ':' to '.'.
    ///   And UDP function can have a PathOp like P2.P3_1().
    ///   So, we need UDP function name as P2.P3_1 in this rule.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(SqlFunctionExpr node, ToSnowContext context) {
      return context.TypeSolver.IsUserDefinedFunction(node, key => context.SymbolResolver.GetSymbol(key), out _);
    }

    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, ToSnowContext ctx) {
      // This overload repeats the check made in IsApplicable, and also yields the symbol whose key
      // selects the target transformation below.
      ctx.TypeSolver.IsUserDefinedFunction(node, key => ctx.SymbolResolver.GetSymbol(key), out _, out var funcSymbol);

      // The status is stored on the node from before replacement. The cast expects that node to be
      // a SqlFunctionExpr, like the input.
      var oldNode = (SqlFunctionExpr)ctx.OriginalNode;

      var status = FunctionMigrationStatus.Transformation;

      // The null-conditional makes a missing transformation source compare as not true, so the
      // status stays Transformation. It also stays Transformation when the key has no entry, when
      // the target is another transformation, or when the call is already handled as a procedure
      // call.
      if (ctx.UserDefinedFunctionTargetTransformation?.GetUserDefinedFunctionTargetTransformation(funcSymbol.Key.Key, out var transformation) == true &&
          transformation == FunctionTargetTransformation.ToSsProcedure &&
          !ctx.IsHandledFunctionProcedureCall) {
        EwiProcessor.AddEwiDecoration(node, ctx, IssueName.I19_FunctionNotSupported, CommentPos.Right, FunctionArgumentUtils.GetFunctionName(node), Queries);
        status = FunctionMigrationStatus.Pending;
      }

      oldNode.SetMigrationStatus(ctx.ItemInstance, status);

      // The input node is returned unchanged, so only the decoration and the recorded status
      // differ.
      return node;
    }
  }
}
