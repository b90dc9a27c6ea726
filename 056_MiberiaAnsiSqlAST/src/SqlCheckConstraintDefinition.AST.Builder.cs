/*
 * Provides a mutable builder for a CHECK table-constraint node whose only editable part is its
 * optional search condition. The constructor copies the condition from an existing node when that
 * node has one. Callers can then store a value, attach a nested builder, or take a slot proxy.
 * BuildImpl prefers the nested builder's output over a stored value. It copies the origin when
 * there is one, so the keyword and parentheses carry over, and otherwise emits a fresh node,
 * turning an ArgumentNullException into a missing-member exception.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST {
public partial class SqlCheckConstraintDefinition: SqlTableConstraint {
    #region Builder
    [ExcludeFromCodeCoverage]
    public new class Builder: CompoundBuilder<SqlCheckConstraintDefinition> {
        public Builder(SqlCheckConstraintDefinition? origin = null): base(origin) {
            if (origin != null) {
                if (origin.SearchCondition.HasValue) {
                    this.searchCondition.Value = origin.SearchCondition.Value;
                }
            }
        }
        public override int TypeId {
            get {
                return SqlConstants.CheckConstraintDefinition;
            }
        }
        public SqlSearchCondition SearchCondition {
            get {
                return searchCondition.Value;
            }
            set {
                // The setter has no null check because the node holds the condition as an Option
                // rather than as a required member.
                searchCondition.SetValue(value, this);
            }
        }
        public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlSearchCondition where TBuilder: BaseBuilder, IAstBuilder<TNode> {
            return ((IBaseBuilder)this).GetBuilder(factory, ref searchCondition);
        }
        public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlSearchCondition {
            searchCondition.SetBuilder(builder, this);
        }
        public MemberProxy<SqlSearchCondition> GetSearchConditionSlot() {
            return BaseBuilder.CreateMemberProxy(this, static builder => ref builder.searchCondition);
        }
        protected override SqlCheckConstraintDefinition BuildImpl() {
            if (Origin is not null) {
                // Passing an explicit Option makes Copy use this builder's condition instead of
                // the origin's own, while the keyword and parentheses still come from the origin.
                return Origin.Copy(Option.New<SqlSearchCondition>(this.searchCondition.Builder?.Build()??this.searchCondition.Value),this.CopyTrackerToken);
            }
            try {
                // Without an origin, the node is emitted together with this builder's comments,
                // which the origin path does not pass.
                return SqlEmit.Instance.CheckConstraintDefinition(this.searchCondition.Builder?.Build()??this.searchCondition.Value, this.Comments);
            }
            catch (ArgumentNullException arg) {
                throw this.GetMissingMemberException(arg);
            }
        }
        Member<SqlSearchCondition> searchCondition;
    }
    #endregion
}
}
