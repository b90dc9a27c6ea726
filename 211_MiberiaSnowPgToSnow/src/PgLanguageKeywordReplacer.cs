/*
 * Replaces a LANGUAGE keyword found inside a function or procedure. plpgsql becomes SQL. Any other
 * language inside a function becomes Java. Inside a procedure, any other language keeps its node,
 * which is marked with an issue decoration naming LANGUAGE PLPythonU. Keywords outside routines
 * are not touched.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Pg.Sql.Ast;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow;

[Export("GP->Snow", typeof(IExtensibleAstDelegate))]
[Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
[Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
[Export("RS->Snow", typeof(IExtensibleAstDelegate))]
public class PgLanguageKeywordReplacer
    : SingleReplaceAstDelegate<PgLanguageKeyword, SqlLanguageName, PgToSnowContext>
{
    protected override bool IsApplicable(PgLanguageKeyword node, PgToSnowContext context)
    {
        return context.IsInsideFunction || context.IsInsideProcedure;
    }

    protected override SqlLanguageName? NewNode(PgLanguageKeyword node, PgToSnowContext ctx)
    {
        // plpgsql becomes SQL (Snowflake Scripting), whatever the enclosing routine.
        if (node.Keyword.Kind == Miberia.Pg.Sql.Ast.Keyword.Plpgsql)
        {
            return Sql.SpecificLanguage(LanguageName.SQL);
        }

        // This is reached only for a language other than plpgsql, and inside a function it is
        // always mapped to Java.
        if (ctx.IsInsideFunction)
        {
            return Sf.SpecificLanguague(
                Sf.LanguagueNameKeyword(SnowFlake.Sql.Ast.LanguageName.Java));
        }

        // Only a procedure with a non-plpgsql language reaches this point. It keeps its original
        // keyword and gains the decoration.
        ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.ProanaSourceCleanReplacedCodeUnreachableCode, (CommentPos)2, new[] { "LANGUAGE PLPythonU" });
        return node;
    }
}
