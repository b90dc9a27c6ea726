// ReSharper disable CheckNamespace
namespace Miberia.Snow.AnsiToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Composition;
    using Miberia.AnsiSql.AST;
    using Miberia.Snow.Common;

    /// <summary>
    /// Replace selec * 
    /// </summary>
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlViewWithSelectAsteriskReplacer : SingleReplaceAstDelegate<SqlViewQueryExpression, SqlViewQueryExpression, ToSnowContext>
    {
        public override Common.PriorityLevel SCPriority => Common.PriorityLevel.Low;
        /// <inheritdoc/>
        protected override bool IsApplicable(SqlViewQueryExpression node, ToSnowContext ctx)
        {
            // The decision rests entirely on IsSelectValidFormat, and the context is not
            // consulted.
            return ViewWithSelectAsteriskUtils.IsSelectValidFormat(node);
        }

        protected override SqlViewQueryExpression NewNode(SqlViewQueryExpression node, ToSnowContext ctx)
        {
            var newNode = node;
            // newNode is the same instance, so the decoration lands on the original view query,
            // with the issue comment placed to the left.
            this.EwiProcessor.AddEwiDecoration(newNode, ctx, Issues.IssueName.SelectClauseColumnWithTable, CommentPos.Left);
            // Returning the same node leaves the tree unchanged, so the only effect is the
            // SelectClauseColumnWithTable issue.
            return newNode;
        }
    }
}
