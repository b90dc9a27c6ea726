/*
 * Holds the members of an SfCreateDynamicTable node in editable form and turns them back into an
 * immutable node. A builder can start from an existing node, whose members it copies, or from
 * nothing. Each single-node member holds either a value or a child builder. The option list is
 * kept either as a plain sequence or as a sequence builder created on demand. BuildImpl takes a
 * child builder's result over a stored value. It then copies the origin node with the new members
 * or, with no origin, emits a new node, turning a missing required member into the base class's
 * missing-member exception.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCreateDynamicTable
    {
        /// <summary>
        /// Node builders encapsulate complex logic
        /// to build immutable nodes of type <see cref="SfCreateDynamicTable"/>.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<SfCreateDynamicTable>
        {
            /// <summary>
            /// OrReplace is the optional member: this slot is left untouched when the origin has no
            /// OR REPLACE, and in BuildImpl its result is wrapped with Option.New for Copy or
            /// passed directly to the emit call.
            /// </summary>
            private BaseBuilder.Member<SqlOrReplace> orReplace;
            private BaseBuilder.Member<SqlName> name;
            /// <summary>
            /// The option list lives here until DynamicTableOptionsBuilder is first read; from then
            /// on the sequence builder below takes precedence in BuildImpl.
            /// </summary>
            private Sequence<ISqlCreateTableOption> dynamicTableOptions;
            private SequenceBuilder<ISqlCreateTableOption> dynamicTableOptionsBuilder;
            private BaseBuilder.Member<SqlViewQuery> queryExpression;

            public Builder(SfCreateDynamicTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Only a present option is copied, so an origin without OR REPLACE leaves this
                    // member in its initial state.
                    if (origin.OrReplace.HasValue)
                        this.orReplace.Value = origin.OrReplace.Value;

                    this.name.Value = origin.Name;
                    // The origin's sequence is stored directly; no sequence builder exists until
                    // one is asked for.
                    this.dynamicTableOptions = origin.DynamicTableOptions;
                    this.queryExpression.Value = origin.QueryExpression;
                }
            }

            /// <inheritdoc/>
            public override int TypeId { get { return SfConstants.CreateDynamicTable; } }

            public SqlOrReplace OrReplace
            {
                get => this.orReplace.Value;
                // Unlike Name and QueryExpression, this setter does not reject null, matching the
                // member's optional status.
                set => this.orReplace.SetValue(value, this);
            }

            public TBuilder GetOrReplaceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlOrReplace where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref orReplace);
            }

            public void SetOrReplaceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlOrReplace
            {
                orReplace.SetBuilder(builder, this);
            }

            public MemberProxy<SqlOrReplace> GetOrReplaceSlot()
            {
                return CreateMemberProxy<Builder, SqlOrReplace>(this, static builder => ref builder.orReplace);
            }

            public SqlName Name
            {
                get => this.name.Value;
                // Name is required, so null is rejected here at assignment time rather than
                // surfacing later when the node is built.
                set => this.name.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Name value can't be null."), this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.name);
            }

            public SequenceBuilder<ISqlCreateTableOption> DynamicTableOptionsBuilder
            {
                // Created on first access from the current sequence and then reused, so successive
                // edits accumulate in the same builder.
                get => this.dynamicTableOptionsBuilder
                    ??= base.CreateSequenceBuilder(this.dynamicTableOptions);
            }

            public Sequence<ISqlCreateTableOption> DynamicTableOptions
            {
                get => this.dynamicTableOptions;
                set
                {
                    this.dynamicTableOptions = value;
                    this.SetModified();
                    // The old sequence builder is dropped because BuildImpl prefers a builder over
                    // the sequence; without this reset the newly assigned sequence would be
                    // ignored.
                    this.dynamicTableOptionsBuilder = default;
                }
            }

            public SqlViewQuery QueryExpression
            {
                get => this.queryExpression.Value;
                set => this.queryExpression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "QueryExpression value can't be null."), this);
            }

            public TBuilder GetQueryExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlViewQuery where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder(factory, ref queryExpression);
            }

            public void SetQueryExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlViewQuery
            {
                queryExpression.SetBuilder(builder, this);
            }

            public MemberProxy<SqlViewQuery> GetQueryExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlViewQuery>(this, static builder => ref builder.queryExpression);
            }

            /// <inheritdoc/>
            protected override SfCreateDynamicTable BuildImpl()
            {
                // With an origin, Copy keeps the origin's keyword tokens and receives only the
                // four editable members plus the tracker token.
                if (base.Origin != null)
                {
                    return base.Origin.Copy
                    (
                        orReplace: Option.New(orReplace.Builder?.Build() ?? orReplace.Value),
                        name: name.GetValue(),
                        dynamicTableOptions: dynamicTableOptionsBuilder?.Build() ?? dynamicTableOptions,
                        queryExpression: queryExpression.GetValue(),
                        trackerTokenSource: base.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Without an origin, the emit call gets the members and the builder's
                        // comments; an ArgumentNullException from it is rethrown as the exception
                        // the base class builds for a missing member.
                        return SfEmit.Instance.CreateDynamicTable
                        (
                            name.GetValue(),
                            queryExpression.GetValue(),
                            orReplace.Builder?.Build() ?? orReplace.Value,
                            dynamicTableOptionsBuilder?.Build() ?? dynamicTableOptions,
                            base.Comments
                        );
                    }
                    catch (System.ArgumentNullException ane)
                    {
                        throw base.GetMissingMemberException(ane);
                    }
                }
            } 
        }
    }
}
