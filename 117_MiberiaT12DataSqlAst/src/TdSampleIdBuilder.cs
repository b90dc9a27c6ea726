/*
 * Provides a mutable builder for the sample-id node that either starts empty or is seeded from an
 * existing node. The keyword is tracked as a nullable flag, and the name as a member slot that can
 * hold either a value or a nested builder. When an origin exists, BuildImpl copies it with the
 * collected changes. Otherwise it creates a new node and turns a missing name into a
 * missing-member error.
 */
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
public partial class TdSampleId
{
    [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TdSampleId>
    {
        /// <summary>
        /// Null means unspecified. When the builder is seeded from an origin, Copy then keeps the
        /// origin's keyword.
        /// </summary>
        private bool? sampleId;
        private Member<SqlName> statisticsId;

        public Builder(TdSampleId? origin = null)
            : base(origin)
        {
            if (origin is not null)
            {
                // Only a present keyword sets the flag to true. An absent keyword leaves it null
                // rather than false, and Copy treats null as keeping the origin's value.
                if (origin.SampleId.HasValue)
                {
                    this.sampleId = origin.SampleId.HasValue;
                }

                this.statisticsId.Value = origin.StatisticsId;
            }
        }

        public override int TypeId => TdConstants.SampleId;

        public bool? SampleId
        {
            get
            {
                return this.sampleId;
            }

            set
            {
                this.sampleId = value;
                // Marks the builder as changed, whereas the StatisticsId setter reports the change
                // through SetValue with this builder.
                SetModified();
            }
        }

        public SqlName StatisticsId
        {
            get
            {
                return this.statisticsId.Value;
            }

            set
            {
                // Rejects null as soon as it is assigned, so a missing name can only surface at
                // build time when it was never set.
                this.statisticsId.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StatisticsId value can't be null."), this);
            }
        }

        public TBuilder GetStatisticsIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref this.statisticsId);
        }

        public void SetStatisticsIdBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            this.statisticsId.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetStatisticsIdSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.statisticsId);
        }

        protected override TdSampleId BuildImpl()
        {
            if (Origin is not null)
            {
                // With an origin, a null flag keeps the origin's keyword instead of clearing it.
                return Origin.Copy(this.sampleId, this.statisticsId.GetValue(), CopyTrackerToken);
            }

            try
            {
                return TdEmit.Instance.SampleId(this.statisticsId.GetValue(), this.sampleId, Comments);
            }
            catch (ArgumentNullException e)
            {
                // A null argument reported by the emitter is rethrown as the builder's
                // missing-member error.
                throw GetMissingMemberException(e);
            }
        }
    }
}
}
