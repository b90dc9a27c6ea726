/*
 * Builds SfCommentOnDynamicTable nodes, either from scratch or by editing an existing node passed
 * in as the origin. The builder edits one member, the object name. It is held in a
 * BaseBuilder.Member, which can carry either a finished value or a nested builder. BuildImpl
 * resolves that member with GetValue. It then either copies the origin with the resolved name or
 * emits a fresh node carrying the builder's comments.
 */
using Zenletia.Common.AST; 
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace Miberia.SnowFlake.Sql.Ast
{
    public partial class SfCommentOnDynamicTable
    {
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfCommentOnDynamicTable>
        {
            private BaseBuilder.Member<SqlName> objectName;

            public Builder(SfCommentOnDynamicTable? origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member from the origin, so a builder that is left untouched
                    // rebuilds the same object name.
                    this.objectName.Value = origin.ObjectName;
                }
            }

            public override int TypeId => SfConstants.CommentOnDynamicTable;
            public SqlName ObjectName
            {
                get => this.objectName.Value;
                // A null assignment throws at once rather than failing later in BuildImpl.
                set => this.objectName.SetValue(value ?? throw new ArgumentNullException(nameof(value), message: "ObjectName value can't be null."), this);
            }
            public TBuilder GetObjectNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                    where TNode: SqlName
                    where TBuilder: BaseBuilder, IAstBuilder<TNode> => ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.objectName);

            public void SetObjectNameBuilder<TNode>(IAstBuilder<TNode> builder)
                    where TNode: SqlName => this.objectName.SetBuilder(builder, this);

            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes the
            /// builder's own member slot.
            /// </summary>
            public MemberProxy<SqlName> GetObjectNameSlot() => CreateMemberProxy(this, v => ref v.objectName);

            protected override SfCommentOnDynamicTable BuildImpl()
            {
                if(this.Origin != null)
                {
                    // The origin's Dynamic and Table keywords are kept, and only the object name
                    // is replaced.
                    return this.Origin.Copy(this.objectName.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.CommentOnDynamicTable(this.objectName.GetValue(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // An ArgumentNullException raised here, such as one from an object name that
                    // was never set, is rethrown as the builder's missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
