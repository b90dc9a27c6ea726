/*
 * Represents a table comment option as a compound node whose one child slot holds a
 * SqlCommentClause, usable both as a create-table option and as a DDL option. Validated internal
 * constructors reject a null comment. The unvalidated filler overload serves the serializer, and
 * the location or text overloads produce error nodes for the factory. The nested Builder keeps the
 * child in a member slot that can hold either a value or a child builder, and BuildImpl hands the
 * value it reads to SqlEmit. Copy and Replace both rebuild through SqlEmit from the child, copied
 * or transformed.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Definition of the node SqlTableComment.
    /// </summary>
    /// <heirarchy>
    /// SqlAtom
    ///  |SqlCompound
    ///   |SqlTableComment
    /// </heirarchy>
    public class SqlTableComment : SqlCompound, ISqlCreateTableOption, IDdlOption
    {
        /// <summary>
        /// Gets the CommentClause in the child slot 0.
        /// </summary>
        public readonly SqlCommentClause TableComment;
        /// <summary>
        /// The node name of the SqlTableComment.
        /// </summary>
        public new const string NodeName = "TableComment";

        [ExcludeFromCodeCoverage]
        internal SqlTableComment(SqlCommentClause  tableComment):
                this (MemberValidation(tableComment)? tableComment : null, 0)
        {}

[ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlCommentClause  tableComment)
        {
            string __memberName = NodeName;
            // __memberName starts as NodeName but is overwritten with "TableComment" whenever the
            // comment is null, so the exception always names that member. A non-null comment
            // returns true.
            if(tableComment == null ? (__memberName = "TableComment") != null : false)
                throw new System.ArgumentNullException(__memberName, "SqlTableComment must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores the comment without validation, and the serializer calls this overload directly.
        /// The int only distinguishes this signature from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableComment(SqlCommentClause  tableComment, int __filler) :
                                                                                          base (0)

        {
            this.TableComment = tableComment;
        }

        [ExcludeFromCodeCoverage]
        internal SqlTableComment(SqlCommentClause  tableComment, ref LocationInfo locationInfo) :
                this (ref locationInfo, MemberValidation(tableComment)? tableComment : null)
        {}

        /// <summary>
        /// Passes false for isError, so a node built with a comment is a regular node. The
        /// location-only overload passes true and leaves TableComment null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableComment(ref LocationInfo locationInfo, SqlCommentClause  tableComment) :
                                                                                              base (ref locationInfo, false)

        {
            this.TableComment = tableComment;
        }

        [ExcludeFromCodeCoverage]
         protected SqlTableComment(ref LocationInfo locationInfo, bool isError) :
                                                                                              base (ref locationInfo, isError)

        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableComment(Sequence<PlainAtom> text) :
                base (text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableComment(ref LocationInfo locationInfo) :
                base (ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableComment(PlainAtom node) :
                base (node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.TableComment; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                // Slot 0 holds the comment, which is null on error nodes. Any other index throws
                // ArgumentException.
                case 0: return slot.Fill(TableComment);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

    
    
        [ExcludeFromCodeCoverage]
        private class Factory103 : Factory<SqlTableComment, Builder >
        {
            protected override SqlTableComment CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableComment(ref location);
            }

            protected override SqlTableComment CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableComment(text);
            }

            public override Builder CreateBuilder(SqlTableComment  node)
            {
                return new Builder((SqlTableComment)node);
            }
        }

        private static Factory103 factory;
        /// <summary>
        /// Gets the Factory for SqlTableComment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<SqlTableComment, Builder > Factory
        {
            get { return factory ??  (factory = new Factory103()); }
        }

    
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableComment >
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(SqlTableComment  node,SerializerContext ctx)
            {
                // Writes the single child. CreateObject reads one object back and casts it,
                // throwing InvalidCastException if it is not a SqlCommentClause.
                ctx.Write(node.TableComment);
            }

            protected override SqlTableComment CreateObject(SerializerContext ctx)
            {
                return new SqlTableComment((SqlCommentClause)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new SqlTableComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Copies the child itself by forwarding the literal and token source to
            // SqlCommentClause.Copy, so TableComment must be non-null here. The new node is then
            // tracked against the same token source.
            SqlTableComment copy = SqlEmit.Instance.CreateTableComment(this.TableComment.Copy(literal, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Builds a new node from the comment as transformed by the replacer context.
            return SqlEmit.Instance.CreateTableComment(ctx.Apply(this.TableComment));
        }

        /// <summary>
        /// Defines a builder for SqlTableComment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder  : CompoundBuilder<SqlTableComment >
        {
            /// <summary>
            /// Filled either with a value through the TableComment setter or with a child builder
            /// through SetTableCommentBuilder. BuildImpl reads it with GetValue.
            /// </summary>
            private BaseBuilder.Member<SqlCommentClause > tableComment;
public Builder(SqlTableComment origin = null) : base(origin)
            {
                // A builder made from an existing node starts with that node's comment instance,
                // not a copy of it.
                if(origin != null)
                {
                    tableComment.Value = origin.TableComment;
                }
            }

            public override int TypeId { get { return SqlConstants.TableComment; } }

            /// <summary>
            /// Gets or sets the SqlCommentClause for the child slot 0.
            /// </summary>
            public SqlCommentClause  TableComment { get { return tableComment.Value; } set { tableComment.SetValue(value ?? throw new System.ArgumentNullException("value", "TableComment value can't be null."), this);} }

            /// <summary>
            /// Obtains a child builder of the given factory's type for this slot, passing the
            /// member by ref so the call works on the field itself.
            /// </summary>
            public TBuilder GetTableCommentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode:SqlCommentClause  where TBuilder :BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlCommentClause, TNode, TBuilder>(factory, ref this.tableComment);
            }

            public void SetTableCommentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCommentClause 
            {
                this.tableComment.SetBuilder(builder, this);
            }
public MemberProxy<SqlCommentClause > GetTableCommentSlot()
            {
                // The lambda returns a ref to the builder's own member, so the proxy reads and
                // writes the slot in place rather than a copy of it.
                return CreateMemberProxy(this, (ref Builder builder)=> ref builder.tableComment);
            }
            protected override SqlTableComment BuildImpl()
            {
                try
                {
                    // Any ArgumentNullException raised by GetValue or by SqlEmit is rethrown as
                    // the builder's missing-member exception.
                    return SqlEmit.Instance.TableComment(tableComment.GetValue());
                }
                catch(System.ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }

        private static readonly long uniqueKey = 631932570659214699;
    }
}
