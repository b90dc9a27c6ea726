/*
 * Turns a script REMARK into a comment attached to an empty SQL query, so the remark text survives
 * with no executable statement.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Script.Ast;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.T12ToSnow;

[Export("Script->Snow", typeof(IExtensibleAstDelegate))]
public class TdsToSSRemarkTransformer : TdBaseTransformAstDelegate<TdsRemark, T12ScriptsToSnowTransformerContext>
{
    protected override void Transform(TdsRemark node, IBuilderSlot target, T12ScriptsToSnowTransformerContext ctx)
    {
        // If RemoveQuotes yields load done, the comment text becomes " load done ", padded with
        // one space on each side.
        var comment = " " + LiteralEmitterUtils.RemoveQuotes(node.RemarkParameters.Text) + " ";

        // The empty query gives the comment a node to attach to; the comment is placed after it.
        var sfEmptyQuery = NodeCommentsUtils.AddCommentInPosition(Sf.EmptyQuery(default),CommentPos.After,comment);
        TargetUtils.Add(target, sfEmptyQuery);
    }
}
