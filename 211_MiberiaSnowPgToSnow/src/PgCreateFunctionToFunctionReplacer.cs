/*
 * Rewrites a CREATE FUNCTION that is marked for conversion to a SQL function, keeping it as a
 * PgCreateFunction. It folds the characteristics into the specs, adds the object tag comment
 * option, orders the specs by output priority, and removes the semicolons from statements in
 * dollar-quoted or dollar-tagged bodies. BeforeChildren and AfterChildren set and then reset the
 * shared context (embedded level, inside-function flag, target transformation) around the visit of
 * the node's children, so the two calls must stay paired.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.PgToSnow
{
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  public class PgCreateFunctionToFunctionReplacer : PgTopLevelObjectReplaceAstDelegate<PgCreateFunction, PgCreateFunction>
  {
    // HACK: We need to use another priorty level to guarantee post-plpgsqls things are executed first.
    // This breaks the relationship "a delegate should be related to its own node type"
    public override PriorityLevel SCPriority => PriorityLevel.Medium;

    /// <summary>
    /// The target is read from the node's decoration for the current ctx.ItemInstance, so the same
    /// node can be handled by another replacer for a different item.
    /// </summary>
    protected override bool IsApplicable(PgCreateFunction node, PgToSnowContext ctx) =>
      node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance) is FunctionTargetTransformation.ToSqlFunction;

    protected override void BeforeChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.IncreaseEmbeddedLevel(); // Collides with GP batch replacers
      ctx.IsInsideFunction = true;
      // The target is stored on the context so that delegates visiting the body can see it;
      // AfterChildren resets it to Undefined.
      ctx.FunctionTargetTransformation = node.GetDecorationFunctionTargetTransformation(ctx.ItemInstance);
    }

    protected override PgCreateFunction NewNode(PgCreateFunction node, PgToSnowContext ctx)
    {
      // Specs come first and then Characteristics. Characteristics are emptied in the copy below,
      // so no entry is emitted twice.
      List<ISqlRoutineCharacteristic> specs = [.. node.Specs, .. node.Characteristics];
      ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(specs, ctx);
      // OrderBy is a stable sort, so entries with equal output priority keep their merged order.
      List<ISqlRoutineCharacteristic> orderdSpecs = OrderFunctionSpecs(specs);
      Option<SqlRoutineBody> body = WithoutStatementTerminators(node.Body, ctx);

      return node.Copy(
        specs: Sequence.Create(orderdSpecs),
        characteristics: Sequence<ISqlRoutineCharacteristic>.Empty,
        body: body,
        trackerTokenSource: ctx);
    }

    protected override void AfterChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.DecreaseEmbeddedLevel();
      ctx.FunctionTargetTransformation = FunctionTargetTransformation.Undefined;
      ctx.IsInsideFunction = false;
    }

    private List<ISqlRoutineCharacteristic> OrderFunctionSpecs(List<ISqlRoutineCharacteristic> specs) =>
      specs.OrderBy(x => x.GetOutputPriority()).ToList();

    private Option<SqlRoutineBody> WithoutStatementTerminators(Option<SqlRoutineBody> body, PgToSnowContext ctx)
    {
      // A missing body, or a body that is not a definition, is returned as it is.
      if (!body.HasValue || body.Value is not SqlRoutineBodyDefinition definition)
      {
        return body;
      }

      // A null result means that no terminator was stripped, so the original body is reused
      // instead of copied.
      SqlRoutineBodyOptions? options = WithoutStatementTerminators(definition.RoutineOptions, ctx);
      return options is null
        ? body
        : definition.Copy(routineOptions: options, trackerTokenSource: ctx);
    }

    /// <summary>
    /// Only dollar-quoted and dollar-tagged bodies are rewritten. Any other body kind, or one with
    /// nothing to strip, yields null.
    /// </summary>
    private SqlRoutineBodyOptions? WithoutStatementTerminators(SqlRoutineBodyOptions options, PgToSnowContext ctx) =>
      options switch
      {
        SqlRoutineBodyDollarQuote dollarQuote
          when TryStripTerminators(dollarQuote.Statements, ctx, out Sequence<ISqlStatement> statements) =>
          dollarQuote.Copy(statements: statements, trackerTokenSource: ctx),
        PgRoutineBodyDollarTag dollarTag
          when TryStripTerminators(dollarTag.Statements, ctx, out Sequence<ISqlStatement> statements) =>
          dollarTag.Copy(statements: statements, trackerTokenSource: ctx),
        _ => null,
      };

    /// <summary>
    /// Returns true with a new sequence only when at least one semicolon was removed. For example,
    /// with three statements where two carry a semicolon, those two are copied with semicolon
    /// false, the third is kept, and the method returns true.
    /// </summary>
    private bool TryStripTerminators(
      Sequence<ISqlStatement> source,
      PgToSnowContext ctx,
      out Sequence<ISqlStatement>? statements)
    {
      statements = null;
      bool changed = false;

      List<ISqlStatement> values = [];
      foreach (ISqlStatement statement in source)
      {
        // Only a PgStat whose Semicolon has a value is copied. Every other statement is kept
        // unchanged and in its original order.
        if (statement is PgStat { Semicolon: { HasValue: true } } pgStat)
        {
          values.Add(pgStat.Copy(semicolon: false, trackerTokenSource: ctx));
          changed = true;
          continue;
        }

        values.Add(statement);
      }

      // With nothing changed, statements stays null and the caller keeps the source sequence.
      if (!changed)
      {
        return false;
      }

      statements = Sequence.Create(values);
      return true;
    }
  }
}
