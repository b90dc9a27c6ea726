/*
 * Rewrites an Oracle AS OF flashback clause whose kind is Timestamp into a Snowflake AT
 * time-travel clause that carries the same expression with a TIMESTAMP offset keyword, and
 * attaches an unsupported-syntax EWI to the new node. The kind check compares the numeric values
 * of the two enum types, so clauses of any other kind are not rewritten here.
 */
namespace Miberia.Snow.OraToSnow;

using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;

[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraAsOfTimestampReplacer : OraSingleReplaceAstDelegate<OraAsOfFlashback, SfAtBeforeTimeTravel, OraToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.High;

    // Timestamp is not supported in Snowflake
    protected override bool IsApplicable(OraAsOfFlashback node, OraToSnowContext context)
        => (int)node.ScnOrTimestamp.Kind == (int)ScnTimestamp.Timestamp;

    protected override SfAtBeforeTimeTravel NewNode(OraAsOfFlashback node, OraToSnowContext ctx)
    {
        // Shared keyword constants are cast to the Snowflake keyword types, and the original
        // flashback expression is reused unchanged as the time-travel value.
        var timeTravelOption = Sf.TimeTravelOption(
            (SfTimestampOffsetStatementKeyword)TimestampOffsetStatement.Timestamp,
            node.Expression);
        var newNode = Sf.AtBeforeTimeTravel((SfAtBeforeKeyword)AtBefore.At,
            timeTravelOption);
        // The EWI goes on the replacement node, so the warning is emitted with the Snowflake
        // clause. The empty array passes no message arguments.
        this.EwiProcessor.AddEwiDecoration(
            newNode,
            ctx,
            IssueName.UnsupportedStatementSyntax,
            CommentPos.Below,
            []);
        return newNode;
    }
}
