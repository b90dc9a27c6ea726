/*
 * Turns the BTEQ TIMEMSG setting into a null statement, since the setting only affects BTEQ
 * display. An ApiNotSupported issue and the pretty-printed original command are attached above it
 * as a block comment.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSTimemsgTransformer : TdBaseTransformAstDelegate<TdsTimemsg, T12ScriptsToSnowTransformerContext>
{
    /// <summary>
    /// Argument passed to the issue processor, explaining why the command has no equivalent.
    /// </summary>
    private const string NorvevexArgument = "TIMEMSG IS A BTEQ-ONLY DISPLAY SETTING.";

    protected override void Transform(TdsTimemsg node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        string ewi = EwiProcessor.ProcessEWI(node, ctx, IssueName.ApiNotSupported, NorvevexArgument);
        // The original text is printed so the comment shows what was replaced.
        string statement = CommonUtils.PrettyPrintBlockCommentAware(node, ctx.CurrentFileLocator);

        // Sequence targets take the null statement wrapped as a statement; other targets take the
        // bare null statement.
        if (target is ISequenceBuilder<ISqlStatement>)
        {
            TargetUtils.Add(target, NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(new List<string> { ewi, statement }, Sf.Stat(Sql.NullStatement())));
            // Returning here stops the bare form from being added as well.
            return;
        }

        TargetUtils.Add(target, NodeCommentsUtils.ApplyBlockCommentToSqlNodeAbove(new List<string> { ewi, statement }, Sql.NullStatement()));
    }
}
