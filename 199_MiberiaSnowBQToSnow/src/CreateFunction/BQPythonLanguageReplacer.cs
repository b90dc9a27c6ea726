/*
 * Replaces a Python language clause with one built from LanguageName.Java and marks it for manual
 * review.
 */
using Zenletia.Common.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.BQToSnow.CreateFunction;

[System.ComponentModel.Composition.Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQPythonLanguageReplacer : BaseReplaceAstDelegate<BQPythonLanguage, SfSpecificLanguague, BQToSnowContext>
{
    protected override bool Replace(BQPythonLanguage node, BQToSnowContext ctx, out SfSpecificLanguague result)
    {
        result = Sf.SpecificLanguague(Sf.LanguagueNameKeyword(Miberia.SnowFlake.Sql.Ast.LanguageName.Java));
        // The issue comment goes to the right of the new language clause, so it is attached to the
        // result and not to the replaced node.
        EwiProcessor.AddEwiDecoration(result, ctx, IssueName.BQPythonUdfRequiresManualReview, CommentPos.Right);
        return true;
    }
}
