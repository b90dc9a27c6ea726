/*
 * Comments out a CREATE FUNCTION whose language clause names a language other than SQL, compared
 * without regard to case. Only the first SqlLanguageClause among the specs is checked, and only
 * when its language name is a TdSpecificLanguage; a function without such a clause is not matched.
 * ReplaceTopLevel returns the same node. It is tagged with the CommentOutTriggerAlterTrigger issue
 * carrying its friendly name, commented out by the pretty printer, marked as transformed and
 * counted as out-of-scope lines of code.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdOutOfScopeCreateFunctionReplacer
    : TopLevelUnitReplaceAstDelegate<SqlCreateFunction, SqlCreateFunction, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Highest;
    protected override bool IsApplicable(SqlCreateFunction node, T12ToSnowReplacerContext context)
    {
        return node.Specs.FirstOrDefault(routineCharacteristic =>
                   routineCharacteristic is SqlLanguageClause) is SqlLanguageClause { LanguageName: TdSpecificLanguage language }
               && !language.Languague.Kind.ToText().Equals("SQL", StringComparison.OrdinalIgnoreCase);
    }

    protected override void InitTopLevelDependencies(SqlCreateFunction node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren(false);
    }

    protected override bool ReplaceTopLevel(SqlCreateFunction node, T12ToSnowReplacerContext ctx, out SqlCreateFunction result)
    {
        result = node;
        ctx.EwiProcessor.AddEwiDecoration(result, ctx, IssueName.CommentOutTriggerAlterTrigger, CommentPos.Front, node.GetFriendlyName());
        Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, result);
        node.MarkTransformation(ctx);

        OutOfScopeCodeUnitCalculator.AddOutOfScopeLinesOfCode(node, ctx.LocatorToken);

        return true;
    }
}
