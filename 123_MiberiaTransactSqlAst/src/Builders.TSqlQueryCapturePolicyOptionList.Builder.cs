/*
 * Builds or rebuilds a TSqlQueryCapturePolicyOptionList node from a keyword-equal-number member
 * and a retention-period keyword. A builder seeded with an existing node copies that node's
 * values, and BuildImpl then calls the node's Copy. Without a seed node, it asks TSqlEmit for a
 * new node. The keyword member can hold either a value or a nested builder, reached through the
 * get/set builder methods or a slot proxy.
 */
namespace Miberia.Transact.Sql.Ast
{
    using global::Zenletia.Common.AST;

    public partial class TSqlQueryCapturePolicyOptionList
    {
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<TSqlQueryCapturePolicyOptionList>
        {
            private Member<TSqlKeywordEqualNumber> keywordEqualNumber;
            /// <summary>
            /// Holds a plain value, not an Option; when the origin has no DaysHours, this field
            /// keeps its default value.
            /// </summary>
            private TSqlRetentionPeriodKeyword daysHours;

            public Builder(TSqlQueryCapturePolicyOptionList origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keywordEqualNumber.Value = origin.KeywordEqualNumber;
                    if (origin.DaysHours.HasValue)
                    {
                        this.daysHours = origin.DaysHours.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.QueryCapturePolicyOptionList;
                }
            }

            public TSqlKeywordEqualNumber KeywordEqualNumber
            {
                get { return this.keywordEqualNumber.Value; }
                set
                {
                    // Null is rejected here at once, not later when the node is built.
                    this.keywordEqualNumber.SetValue(value ?? throw new global::System.ArgumentNullException("value", "KeywordEqualNumber value can't be null."), this);
                }
            }

            public TBuilder GetKeywordEqualNumberBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlKeywordEqualNumber
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The member is passed by ref so the base GetBuilder can update this builder's
                // field itself.
                return GetBuilder(factory, ref keywordEqualNumber);
            }

            public void SetKeywordEqualNumberBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlKeywordEqualNumber
            {
                this.keywordEqualNumber.SetBuilder(builder, this);
            }
            public MemberProxy<TSqlKeywordEqualNumber> GetKeywordEqualNumberSlot()
            {
                // The proxy reaches the field through a ref-returning lambda, so it reads and
                // writes this builder's member in place.
                return CreateMemberProxy<Builder, TSqlKeywordEqualNumber>(this, (Builder builder) => ref builder.keywordEqualNumber);
            }
            public TSqlRetentionPeriodKeyword DaysHours
            {
                get { return this.daysHours; }
                set
                {
                    this.daysHours = value;
                    SetModified();
                }
            }

            protected override TSqlQueryCapturePolicyOptionList BuildImpl()
            {
                if (Origin != null)
                {
                    // When seeded from a node, the result comes from that node's Copy with the
                    // current values and CopyTrackerToken, so the new node is tracked as a copy of
                    // the origin.
                    return Origin.Copy(keywordEqualNumber.GetValue(), daysHours, CopyTrackerToken);
                }
                try
                {
                    return TSqlEmit.Instance.QueryCapturePolicyOptionList(keywordEqualNumber.GetValue(), daysHours);
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // A missing keyword member surfaces from the emitter as ArgumentNullException
                    // and is rethrown as the base class's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
