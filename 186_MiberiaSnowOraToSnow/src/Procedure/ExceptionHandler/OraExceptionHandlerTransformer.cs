/*
 * Turns one exception handler into a JavaScript switch section. The entries of postfixResult are
 * split into switch labels and statements, and a break is appended so that control does not fall
 * through into the next section. The handler's own comments and those of its THEN part are carried
 * over onto the section.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using static Miberia.Snow.Common.JSDefaults;

namespace Miberia.Snow.OraToSnow.Procedure.ExceptionHandler;

[Export("Ora->Js", typeof(IExtensibleAstDelegate))]
public class OraExceptionHandlerTransformer : OraBaseTransformAstDelegate<SqlExceptionHandler, OraToJsContext>
{
    /// <summary>
    /// The fallback is a section labelled with the shared DefaultCondition and holding no
    /// statements.
    /// </summary>
    protected override ICompound DefaultValue => Js.SwitchSection([Js.Case(DefaultCondition)], []);

    protected override bool Transform(SqlExceptionHandler node, ref PostfixResult postfixResult, OraToJsContext context, out ICompound result)
    {
        var sectionComments = CommentUtils.CopyNodeComments(node, Miberia.Snow.Common.EmbeddedCommentsBehavior.All);

        var conditionComments = CommentUtils.ExtractAtomComments(node.Then.Value);

        List<JSSwitchLabel> cases = [];
        List<JSStat> statements = [];

        // Entries that are neither labels nor statements are dropped. Each list keeps the order of
        // postfixResult, even when labels and statements are interleaved.
        for (int i = 0; i < postfixResult.Count; i++)
        {
            var sub = postfixResult[i];
            if (sub is JSSwitchLabel caseLabel)
            {
                cases.Add(caseLabel);
            }
            else if (sub is JSStat stat)
            {
                statements.Add(stat);
            }
        }

        //Add "break" statement.
        statements.Add(Js.Break());

        var body = Js.Block(statements);

        // Both comment sets are attached to the new section, the handler's comments first.
        result = Js.SwitchSection(cases, [body])
            .AddOriginalComments(sectionComments)
            .AddOriginalComments(conditionComments);
        return true;
    }
}
