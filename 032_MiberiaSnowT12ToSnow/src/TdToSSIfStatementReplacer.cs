/*
 * Rebuilds an IF statement with fresh IF, THEN and END IF keywords, each carrying over the
 * comments that were attached to the source keyword. The condition and the ELSEIF and ELSE parts
 * are passed through unchanged, while the THEN branch goes through
 * EmptyBranchGuard.EnsureNonEmpty.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

using System.ComponentModel.Composition;

using SQLAst = Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdToSSIfStatementReplacer: TdSingleReplaceAstDelegate<SQLAst.SqlIfStatement, SQLAst.SqlIfStatement, T12ToSnowReplacerContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Default;
    /// <summary>
    /// Comments are not carried over wholesale; only those on the keywords are moved, explicitly,
    /// by CreateKeyword.
    /// </summary>
    public override bool PreserveInnerComments => false;

    protected override SQLAst.SqlIfStatement NewNode(SQLAst.SqlIfStatement node, T12ToSnowReplacerContext ctx)
    {
        var statements = EmptyBranchGuardSequence(node.Statements, ctx);

        return Sql.IfStatement(
                            CreateKeyword(node.If, SQLAst.Keyword.If, ctx),
                            node.ConditionalExpression,
                            CreateKeyword(node.Then, SQLAst.Keyword.Then, ctx),
                            statements,
                            node.ElseIf,
                            node.Else,
                            CreateKeyword(node.End_, SQLAst.Keyword.End_, ctx), CreateKeyword(node.If2, SQLAst.Keyword.If, ctx));

        // Only the THEN statements are guarded here; the ELSEIF and ELSE branches are reused
        // exactly as they were.
        static Sequence<ISqlStatement> EmptyBranchGuardSequence(Sequence<ISqlStatement> statements, T12ToSnowReplacerContext ctx)
            => Sequence.Create(EmptyBranchGuard.EnsureNonEmpty(statements, ctx.ItemInstance));

        // A new keyword node is created and the source keyword's atom comments are reattached to
        // it. The closing pair End_ and If2 uses this twice, with If2 mapped to the IF keyword.
        static SqlKeyword CreateKeyword(SqlKeyword sourceKeyword, SQLAst.Keyword keyword, T12ToSnowReplacerContext ctx)
        {
            var nodeKeyword = Sql.Keyword(keyword);
            var comments = CommentUtils.ExtractAtomComments(sourceKeyword);
            return NodeCommentsUtils.AddOriginalComments(nodeKeyword, comments, ctx);
        }
    }
}
