/*
 * Replaces an OWNED BY clause inside a sequence. The issue argument is the clause text rebuilt
 * from its tokens and either the first name or the alternative token.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.PgToSnow.CreateSequence
{
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class PgOwnedByNameReplacer : PgBaseCommentSequenceOutEwiReplacer<PgOwnedByName>
    {
        protected override string[] EwiArguments(PgOwnedByName node, PgToSnowContext ctx)
        {
            // Only one of Value1 and Value2 is expected to be set. The unset side yields null, and
            // string concatenation treats null as empty. With tokens OWNED, BY and name t.c, the
            // result is "OWNED BY t.c". Only Names[0] is used.
            var ownedOption = $"{node.Owned.Text} {node.By.Text} " + (node.NameOrNone.Value1?.Names[0].GetName(NameFormat.SimpleQualified)
                + node.NameOrNone.Value2?.Text);
            
            return new[] { $"{ownedOption}" };
        }
    }
}
