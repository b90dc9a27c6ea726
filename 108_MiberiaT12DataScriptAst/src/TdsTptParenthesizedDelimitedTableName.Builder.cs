/*
 * Collects the one child of a parenthesized delimited table name node so that a new node can be
 * built, or an existing one re-created with that child changed. The child slot can hold either a
 * finished node or a nested builder, and BuildImpl uses the nested builder's result first. A
 * builder that starts from an origin node builds through that node's Copy, which keeps its
 * parentheses. Without an origin, a fresh node is emitted with the collected comments.
 */
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.T12Data.Script.Ast
{
    /// <exclude/>
    public partial class TdsTptParenthesizedDelimitedTableName
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsTptParenthesizedDelimitedTableName>
        {
            /// <summary>
            /// Holds the optional child as a plain value or a nested builder; every accessor below
            /// reads or writes this one field.
            /// </summary>
            Member<TdsTptDelimitedTableOrSingleAccess> schemaOrDelimitedTableName;

            public Builder(TdsTptParenthesizedDelimitedTableName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The node allows this child to be absent, so it is copied only when the
                    // origin has one; otherwise the member stays unset.
                    if (origin.SchemaOrDelimitedTableName.HasValue) schemaOrDelimitedTableName.Value = origin.SchemaOrDelimitedTableName.Value;
                }
            }

            public override int TypeId => TdsConstants.TptParenthesizedDelimitedTableName;

            /// <summary>
            /// Gets/Sets the SchemaOrDelimitedTableName property.
            /// </summary>
            public TdsTptDelimitedTableOrSingleAccess SchemaOrDelimitedTableName
            {
                get => schemaOrDelimitedTableName.Value;
                // There is no null check, because the node does not require this child.
                set => schemaOrDelimitedTableName.SetValue(value, this);
            }

            /// <summary>
            /// Obtains the SchemaOrDelimitedTableName builder.
            /// </summary>
            public TBuilder GetSchemaOrDelimitedTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTptDelimitedTableOrSingleAccess where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref schemaOrDelimitedTableName);
            }

            public TdsTptDelimitedTableOrSingleAccess.Builder GetSchemaOrDelimitedTableNameBuilder()
            {
                return GetSchemaOrDelimitedTableNameBuilder<TdsTptDelimitedTableOrSingleAccess, TdsTptDelimitedTableOrSingleAccess.Builder>(TdsTptDelimitedTableOrSingleAccess.Factory);
            }

            /// <summary>
            /// Sets the SchemaOrDelimitedTableName builder.
            /// </summary>
            public void SetSchemaOrDelimitedTableNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTptDelimitedTableOrSingleAccess
            {
                schemaOrDelimitedTableName.SetBuilder(builder, this);
            }

            public MemberProxy<TdsTptDelimitedTableOrSingleAccess> GetSchemaOrDelimitedTableNameSlot()
            {
                // The accessor delegate is created on first use and kept in a static field shared
                // by every Builder; it returns a reference to the given builder's own field.
                return CreateMemberProxy(this, schemaOrDelimitedTableName_accessor ?? (schemaOrDelimitedTableName_accessor = x => ref x.schemaOrDelimitedTableName));
            }
            static MemberAccessor<TdsTptDelimitedTableOrSingleAccess, Builder> schemaOrDelimitedTableName_accessor;
            protected override TdsTptParenthesizedDelimitedTableName BuildImpl()
            {
                // The origin's Lpar and Rpar are reused, and only the child is replaced.
                if (Origin != null) return Origin.Copy(Option.New(schemaOrDelimitedTableName.Builder?.Build() ?? schemaOrDelimitedTableName.Value), CopyTrackerToken);
                // An ArgumentNullException raised while emitting is rethrown as the framework's
                // missing-member exception.
                try { return TdsEmit.Instance.TptParenthesizedDelimitedTableName(schemaOrDelimitedTableName.Builder?.Build() ?? schemaOrDelimitedTableName.Value, Comments); }
                catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }
        }
    }
}
