/*
 * Mutable builder for OraBitmapJoinIndexClause nodes. It holds the editable members: the table
 * name, the indexed expression sequence, the joined table sequence, the where clause, an optional
 * local partitioned index and trailing attributes. BuildImpl turns them into an immutable node.
 * When seeded from an existing node, it copies that node's members and later rebuilds through
 * Origin.Copy, so the origin's punctuation and FROM keyword are kept; otherwise it emits a fresh
 * node through OraEmit. Each sequence can be edited by assigning a raw sequence or through a
 * lazily created SequenceBuilder, and a pending builder's output wins over the raw value.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using AST = Zenletia.Common.AST;

	public partial class OraBitmapJoinIndexClause
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraBitmapJoinIndexClause>
        {
            /// <summary>
            /// Copies each member of origin into the builder. With no origin, every member starts
            /// empty and BuildImpl takes the OraEmit path.
            /// </summary>
            public Builder(OraBitmapJoinIndexClause origin = null) : base(origin)
            {
                if(origin != null)
                {
                    tableName.Value = origin.TableName;
                    bitmapJoinIndexClauseSeq = origin.BitmapJoinIndexClauseSeq;
                    nameWithAliaSequence = origin.NameWithAliaSequence;
                    whereCondition.Value = origin.WhereCondition;
                    // The local partitioned index is optional: when origin has none, the member is
                    // left untouched instead of being assigned.
                    if (origin.LocalPartitionedIndex.HasValue)
                        localPartitionedIndex.Value = origin.LocalPartitionedIndex.Value;
                    indexAttributes = origin.IndexAttributes;
                }
            }
			
            /// <summary>
            /// Reports the same type id as the node's AstType, so the builder and the nodes it
            /// builds share one identity.
            /// </summary>
            public override int TypeId => OraConstants.BitmapJoinIndexClause;

			private BaseBuilder.Member<SqlName> tableName;
			public SqlName TableName
            {
                get => tableName.Value;
                // Required member: a null assignment throws at once, so the gap does not surface
                // later inside BuildImpl.
                set => tableName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "TableName value can't be null."), this);
            }
			
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode> => GetBuilder(factory, ref tableName);
            public void SetTableNameBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : SqlName => tableName.SetBuilder(builder, this);
            /// <summary>
            /// The lambda returns the tableName field by reference, so edits made through the proxy
            /// change this builder's own member.
            /// </summary>
            public MemberProxy<SqlName> GetTableNameSlot() => CreateMemberProxy(this, builder => ref builder.tableName);

            private Sequence<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeq;
            private SequenceBuilder<OraNameOrAliasWithIndexExpr, SqlComma> bitmapJoinIndexClauseSeqBuilder;
			/// <summary>
			/// Created on first access from the current raw sequence; once it exists, BuildImpl
			/// uses its Build output instead of bitmapJoinIndexClauseSeq.
			/// </summary>
			public SequenceBuilder<OraNameOrAliasWithIndexExpr, SqlComma> BitmapJoinIndexClauseSeqBuilder => bitmapJoinIndexClauseSeqBuilder ?? (bitmapJoinIndexClauseSeqBuilder = CreateSequenceBuilder(bitmapJoinIndexClauseSeq));
            public Sequence<OraNameOrAliasWithIndexExpr, SqlComma> BitmapJoinIndexClauseSeq {
                get => bitmapJoinIndexClauseSeq;
                set {
                    bitmapJoinIndexClauseSeq = value;
                    SetModified();
                    // Dropping the cached builder makes the newly assigned sequence authoritative;
                    // otherwise BuildImpl would still build from the old builder's contents.
                    bitmapJoinIndexClauseSeqBuilder = null;
                }
            }
			
            private Sequence<OraNameWithAlias, SqlComma> nameWithAliaSequence;
            private SequenceBuilder<OraNameWithAlias, SqlComma> nameWithAliaSequenceBuilder;
			public SequenceBuilder<OraNameWithAlias, SqlComma> NameWithAliaSequenceBuilder => nameWithAliaSequenceBuilder ?? (nameWithAliaSequenceBuilder = CreateSequenceBuilder(nameWithAliaSequence));
            public Sequence<OraNameWithAlias, SqlComma> NameWithAliaSequence {
                get => nameWithAliaSequence;
                set {
                    nameWithAliaSequence = value;
                    SetModified();
                    // The stale builder is dropped for the same reason as above, so it cannot
                    // override the sequence just assigned.
                    nameWithAliaSequenceBuilder = null;
                }
            }
			
            private BaseBuilder.Member<SqlWhereClause> whereCondition;
			public SqlWhereClause WhereCondition
            {
                get => whereCondition.Value;
                // Required like TableName; null is rejected at assignment.
                set => whereCondition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "WhereCondition value can't be null."), this);
            }
			
            public TBuilder GetWhereConditionBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlWhereClause where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode> => GetBuilder(factory, ref whereCondition);
            public void SetWhereConditionBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : SqlWhereClause => whereCondition.SetBuilder(builder, this);
            public MemberProxy<SqlWhereClause> GetWhereConditionSlot() => CreateMemberProxy(this, builder => ref builder.whereCondition);

            private BaseBuilder.Member<OraLocalPartitionedIndex> localPartitionedIndex;
            public OraLocalPartitionedIndex LocalPartitionedIndex {
                get => localPartitionedIndex.Value;
                // There is no null check here, unlike TableName and WhereCondition, because this
                // member is optional in the node.
                set => localPartitionedIndex.SetValue(value, this);
            }
            public TBuilder GetLocalPartitionedIndexBuilder<TNode, TBuilder>(AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLocalPartitionedIndex where TBuilder : AST.BaseBuilder, AST.IAstBuilder<TNode> => GetBuilder(factory, ref localPartitionedIndex);
            public void SetLocalPartitionedIndexBuilder<TNode>(AST.IAstBuilder<TNode> builder) where TNode : OraLocalPartitionedIndex => localPartitionedIndex.SetBuilder(builder, this);
            public MemberProxy<OraLocalPartitionedIndex> GetLocalPartitionedIndexSlot() => CreateMemberProxy(this, builder => ref builder.localPartitionedIndex);

            private Sequence<SqlClause> indexAttributes;
            private SequenceBuilder<SqlClause> indexAttributesBuilder;
			public SequenceBuilder<SqlClause> IndexAttributesBuilder => indexAttributesBuilder ?? (indexAttributesBuilder = CreateSequenceBuilder(indexAttributes));
            public Sequence<SqlClause> IndexAttributes {
                get => indexAttributes;
                set {
                    indexAttributes = value;
                    SetModified();
                    // Clearing the cached builder keeps a later BuildImpl from preferring its old
                    // contents over this value.
                    indexAttributesBuilder = null;
                }
            }

			/// <summary>
			/// With an Origin, Copy reuses the origin's Lpar, Rpar and From tokens and falls back
			/// to origin values for any null argument. Without one, OraEmit builds the node from
			/// these members alone, and an ArgumentNullException for a missing required member is
			/// rethrown through GetMissingMemberException. For every member, a pending
			/// sub-builder's output takes precedence over the stored value.
			/// </summary>
			protected override OraBitmapJoinIndexClause BuildImpl()
            {
                if (Origin != null)
                {
                    // Whatever the local partitioned index resolves to is handed to Option.New,
                    // even when neither a builder nor a value is set and it resolves to null.
                    return Origin.Copy(
                        tableName.GetValue(),
                        bitmapJoinIndexClauseSeqBuilder?.Build() ?? bitmapJoinIndexClauseSeq,
                        nameWithAliaSequenceBuilder?.Build() ?? nameWithAliaSequence,
                        whereCondition.GetValue(),
                        Option.New(localPartitionedIndex.Builder?.Build() ?? localPartitionedIndex.Value),
                        indexAttributesBuilder?.Build() ?? indexAttributes,
                        CopyTrackerToken);
                }
                try
                {
                    // The argument order here differs from Copy: the where clause comes second,
                    // straight after the table name.
                    return OraEmit.Instance.BitmapJoinIndexClause(
                        tableName.GetValue(),
                        whereCondition.GetValue(),
                        bitmapJoinIndexClauseSeqBuilder?.Build() ?? bitmapJoinIndexClauseSeq,
                        nameWithAliaSequenceBuilder?.Build() ?? nameWithAliaSequence,
                        localPartitionedIndex.Builder?.Build() ?? localPartitionedIndex.Value,
                        indexAttributesBuilder?.Build() ?? indexAttributes,
                        Comments
                    );
                }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
	}
}
