/*
 * Keeps a CREATE FUNCTION marked ToPyFunction as a function and adds RUNTIME_VERSION = '3.13' and
 * HANDLER = 'main_py' options. It also adds the object tag comment, orders all specs by output
 * priority, and leaves the body untouched. An issue decoration is attached whose kind depends on
 * whether the migration data was preprocessed. BeforeChildren and AfterChildren raise and lower
 * the embedded level and the inside-function flag around the visit of the children.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.PgToSnow
{
  [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
  [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
  public class PgCreateFunctionToPythonFunctionReplacer : PgTopLevelObjectReplaceAstDelegate<PgCreateFunction, PgCreateFunction>
  {
    private const string RuntimeVersion = "RUNTIME_VERSION";
    private const string Handler = "HANDLER";
    private const string HandlerName = "main_py";
    private const string PyVersion = "3.13";

    /// <summary>
    /// Supplied through the ImportingConstructor and used only to choose the issue name in NewNode.
    /// </summary>
    private readonly IMigrationDataService dataService;

    [ImportingConstructor]
    public PgCreateFunctionToPythonFunctionReplacer(IMigrationDataService dataService)
    {
      this.dataService = dataService;
    }

    protected override bool IsApplicable(PgCreateFunction node, PgToSnowContext context) =>
      node.GetDecorationFunctionTargetTransformation(context.ItemInstance) is FunctionTargetTransformation.ToPyFunction;

    protected override void BeforeChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.IncreaseEmbeddedLevel(); // Collides with GP batch replacers
      ctx.IsInsideFunction = true;
    }

    protected override void AfterChildren(PgCreateFunction node, PgToSnowContext ctx)
    {
      ctx.DecreaseEmbeddedLevel();
      ctx.IsInsideFunction = false;
    }

    protected override PgCreateFunction NewNode(PgCreateFunction node, PgToSnowContext ctx)
    {
      // With equal: true each option is built in the form NAME = 'value'.
      SqlNameExprValue languageRuntime = Sql.NameExprValue(Sql.SimpleName(RuntimeVersion), equal: true, value: Sql.LiteralExpr(PyVersion));
      SqlNameExprValue functionHandler = Sql.NameExprValue(Sql.SimpleName(Handler), equal: true, value: Sql.LiteralExpr(HandlerName));

      var specs = node.Specs
        .Concat(node.Characteristics)
        .ToList();

      // The two options are appended before tagging and sorting, so their final position comes
      // from their output priority, not from the order they were added.
      specs.AddRange([languageRuntime, functionHandler]);

      ObjectTaggingProvider.AddObjectTagCommentAsDdlOption(specs, ctx);

      var orderedSpecs = OrderFunctionSpecs(specs);

      // Characteristics are emptied because they were merged into specs. The body is not passed,
      // so the copy keeps the original body.
      PgCreateFunction newNode = node.Copy(
        specs: Sequence.Create(orderedSpecs),
        characteristics: Sequence<ISqlRoutineCharacteristic>.Empty,
        trackerTokenSource: ctx);

      // When Preprocessed is true the issue is DirectUDFReplacement; otherwise it is
      // DirectUDFReplacementWithoutOriginal.
      IssueName issueName = dataService.Preprocessed
        ? IssueName.DirectUDFReplacement
        : IssueName.DirectUDFReplacementWithoutOriginal;

      EwiProcessor.AddEwiDecoration(newNode, ctx, issueName);
      return newNode;
    }

    /// <summary>
    /// A stable sort: specs with equal priority stay in merged order, so the two runtime options
    /// keep their relative order if they share a priority.
    /// </summary>
    private List<ISqlRoutineCharacteristic> OrderFunctionSpecs(List<ISqlRoutineCharacteristic> specs) =>
      specs.OrderBy(x => x.GetOutputPriority()).ToList();
  }
}
