/*
 * Finds a function created in the mlfunc language and, instead of translating it, comments out the
 * whole statement with an EWI placed above it. It runs at high priority as a top-level unit
 * replacer. InitTopLevelDependencies stops the visitor from entering the function's children, and
 * ReplaceTopLevel then decorates, comments out, marks and counts the same node it was given.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.RSToSnow
{
  /// <summary>
  /// Comments out Redshift functions written in the mlfunc language as out of scope.
  /// </summary>
  [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
  public class RSMlFuncFunctionOutOfScopeReplacer :
      TopLevelUnitReplaceAstDelegate<PgCreateFunction, PgCreateFunction, RSToSnowContext>
  {
    public override PriorityLevel SCPriority => PriorityLevel.High;

    protected override bool IsApplicable(PgCreateFunction node, RSToSnowContext context)
    {
      // The language clause may be listed in either Specs or Characteristics, so both are
      // searched, and a single match is enough.
      return node.Specs.Concat(node.Characteristics)
          .Any(spec => spec is SqlLanguageClause { LanguageName: RSMlFuncLanguageName });
    }

    protected override void InitTopLevelDependencies(PgCreateFunction node, RSToSnowContext ctx)
    {
      // Skipping children means nested nodes of a function that will be commented out are not
      // visited.
      ctx.Visitor.SkipChildren();
    }

    protected override bool ReplaceTopLevel(PgCreateFunction node, RSToSnowContext ctx, out PgCreateFunction result)
    {
      // The node is returned unchanged, and the comment-out below works on this same instance.
      result = node;

      EwiProcessor.AddEwiDecoration(
          result,
          ctx,
          IssueName.Issues_RS_MLFUNC_FUNCTION_COMMENTEDOUT,
          CommentPos.Above,
          node.GetFriendlyName() + " WITH LANGUAGE mlfunc");

      PrettyPrinter.CommentOut(ctx.ItemInstance, result, default);
      node.MarkTransformation(ctx);
      // Counts the function's lines of code as out of scope.
      OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);
      return true;
    }
  }
}
