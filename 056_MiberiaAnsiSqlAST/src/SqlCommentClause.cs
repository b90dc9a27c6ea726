/*
 * Models a COMMENT clause in the SQL syntax tree as an immutable node that holds a keyword
 * followed by a literal. The internal constructors check both members with MemberValidation before
 * chaining to protected constructors that only assign fields. Other constructors build error nodes
 * from a location or from raw atoms. GetSlot, the Serializer and Replace all visit the children in
 * the same order: keyword, then literal. Builder edits only the literal, and it produces a node
 * either through Copy on an origin, which keeps the origin's keyword, or through SqlEmit for a
 * fresh clause.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using cmp = System.ComponentModel.Composition;
using Zenletia.Common.Serialization;

namespace Miberia.AnsiSql.AST
{
    ///<summary type="SqlCommentClause">
    ///<Sequence>
    ///	<Item type="SqlKeyword">SqlKeyword</Item>
    ///	<Item>SqlLiteralStringExpr</Item>
    ///</Sequence>
    ///</summary>
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("COMMENT", true, false)]
    public class SqlCommentClause: SqlCompound, ISqlColumnDefinitionOption, ISqlCompound, ICompound, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable, ISql, ISqlOrderSensitiveOption, ISqlRoutineCharacteristic, ISqlDdlOption, ISqlViewSpecification, ISqlCreateTableOption, ISqlCreateTableProperty
    {
        public const string NodeName = "CommentClause";
        /// <summary>
        /// Non-null whenever the node was made through a validating internal constructor. The
        /// protected constructors assign it without any check.
        /// </summary>
        public readonly SqlKeyword Comment;
        public readonly SqlLiteralExpr Literal;
        
        /// <summary>
        /// MemberValidation runs inside the chained argument, so the null check happens before the
        /// base constructor. The ternary always yields comment, because validation either returns
        /// true or throws. The __filler argument only selects the protected overload, which calls
        /// base(0).
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCommentClause
        (
            SqlKeyword comment,
            SqlLiteralExpr literal
        ): 
            this(comment: MemberValidation(comment, literal) ? comment : null, literal: literal, __filler: 0)
        {
        }

        /// <summary>
        /// Returns a bool rather than void so the check can sit inside a constructor-argument
        /// expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlKeyword comment,
            SqlLiteralExpr literal
        )
        {
            // The ?? chain reports the first null member in declaration order. If both members are
            // null, the exception names Comment, not Literal.
            string nullMemberName = null
                ?? (comment == null ? nameof(Comment) : null)
                ?? (literal == null ? nameof(Literal) : null);
            
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SqlCommentClause must not contain null members.");
            }

            return true;
        }
        
        /// <summary>
        /// __filler exists only to give this overload a signature that differs from the internal
        /// one. Nothing is validated here, so callers such as the Serializer must supply complete
        /// members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentClause
        (
            SqlKeyword comment,
            SqlLiteralExpr literal,
            int __filler
        )
        : base(0)
        {
            this.Comment = comment;
            this.Literal = literal;
        }

        /// <summary>
        /// Same validation as the location-less overload, but the result goes to the located
        /// protected constructor, which marks the node as not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SqlCommentClause
        (
            SqlKeyword comment,
            SqlLiteralExpr literal,
            ref LocationInfo locationInfo
        ): 
            this(ref locationInfo, MemberValidation(comment, literal) ? comment : null, literal)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentClause
        (
            ref LocationInfo locationInfo,
            SqlKeyword comment,
            SqlLiteralExpr literal
        ) : 
            base(ref locationInfo, isError: false)
        {
            this.Comment = comment;
            this.Literal = literal;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to turn a run of raw atoms into an error node. No members are
        /// assigned, so Comment and Literal stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCommentClause(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node that carries a location and no children. isError is fixed to true, unlike the
        /// overload above, which takes the flag.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SqlCommentClause(ref LocationInfo locationInfo) : base(locationInfo: ref locationInfo, isError: true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SqlCommentClause(PlainAtom node) : base(node)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CommentClause;
        #region Private methods.
        
        /// <summary>
        /// Index 0 returns the keyword and index 1 returns the literal, which covers exactly
        /// SlotCount = 2. Any other index throws ArgumentException.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Comment);
                case 1:
                    return slot.Fill(this.Literal);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        #endregion Private methods.

        #region Factory.
        /// <summary>
        /// Returned by the Serializer as its Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723485190343;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCommentClause, SqlCommentClause.Builder>
        {
            protected override SqlCommentClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCommentClause(locationInfo: ref location);
            }

            protected override SqlCommentClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCommentClause(text: text);
            }

            public override SqlCommentClause.Builder CreateBuilder(SqlCommentClause node)
            {
                return new Builder(origin: node);
            }
        }
        
        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and then reused through the static field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SqlCommentClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        #endregion // Factory.

        #region Serializer
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate. WriteChildren and CreateObject must keep
        /// the same member order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [cmp.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlCommentClause>
        {
            public override long Key => SqlCommentClause.uniqueKey;
            
            protected override void WriteChildren(SqlCommentClause node, SerializerContext ctx)
            {
                ctx.Write(node: node.Comment);
                ctx.Write(node: node.Literal);
            }

            protected override SqlCommentClause CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds a keyword and then a literal. Any other order
                // fails with InvalidCastException.
                var comment = (SqlKeyword)ctx.Read();
                var literal = (SqlLiteralExpr)ctx.Read();

                // Goes through the unchecked protected constructor, so a null read from the stream
                // is not rejected here.
                return new SqlCommentClause(comment: comment, literal: literal, __filler: 0);
            }
        }
        #endregion //Serializer
        #region SqlCommentClauseBuilder

        /// <summary>
        /// Only the literal is editable. The keyword comes from the origin when copying, or from
        /// SqlEmit when building from scratch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder: CompoundBuilder<SqlCommentClause>
        {
            private BaseBuilder.Member<SqlLiteralExpr> literal;

            public Builder(SqlCommentClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    literal.Value = origin.Literal;
                }
            }
            
            public override int TypeId => SqlConstants.CommentClause;
            
            /// <summary>
            /// The setter rejects null with ArgumentNullException, and the stored value is
            /// registered with this builder through SetValue.
            /// </summary>
            public SqlLiteralExpr Literal { get => literal.Value; set => literal.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(Literal)} value can't be null."), this); }
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlLiteralExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.literal);
            }

            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlLiteralExpr
            {
                literal.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns the field by reference, so the proxy reads and writes the
            /// builder's own literal member instead of a copy.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetLiteralSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.literal);
            }
            
            /// <summary>
            /// With an origin, the result is a Copy that keeps the origin's keyword and records the
            /// copy against CopyTrackerToken. Without one, SqlEmit builds the clause and carries
            /// over the builder's Comments. An ArgumentNullException raised there, for example by
            /// an unset literal, is turned into a missing-member exception.
            /// </summary>
            protected override SqlCommentClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(literal: this.literal.GetValue(), trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return SqlEmit.Instance.CommentClause(literal: this.literal.GetValue(), comments: this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

        #endregion // SqlCommentClauseBuilder

        #region Copy methods.
        /// <summary>
        /// A null literal keeps the current one, and the keyword is always reused. For example,
        /// Copy() produces a new node with the same keyword and literal, linked through TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SqlCommentClause Copy
        (
            SqlLiteralExpr literal = null,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var result = SqlEmit.Instance.CreateCommentClause(comment: this.Comment, literal: literal ?? this.Literal);

            TrackCopy(copy: result, trackerTokenSource: trackerTokenSource);

            return result;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Both children pass through the replacer context before a new node is emitted, so
            // replacements inside either child reach the result.
            var comment = ctx.Apply(this.Comment);
            var literal = ctx.Apply(this.Literal);

            var result = SqlEmit.Instance.CreateCommentClause(comment: comment, literal: literal);
            return result;
        }
        #endregion // Copy Methods.
    }
}
