using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// HvComment represents a pertinent node element.
    /// </summary>
    ///
    /// <remarks>
    /// <para>
    /// For additional information, refer to the description of
    /// <see cref="HvAst"/>.
    /// </para>
    /// <para>
    /// This class implements immutable objects that contain two
    /// mandatory members and; <see cref="HvComment.Comment"/> and
    /// <see cref="HvComment.Literal"/>.
    /// </para>
    /// </remarks>
    [GrammarElementAttribute("COMMENT")]
    [CategoryAttribute("DDL Content")]
    public class HvComment : HvCompound, ISqlColumnDefinitionOption
    {
        public readonly SqlKeyword Comment;
        public readonly SqlLiteralExpr Literal;

        public const string NodeName = "Comment";

        /// <summary>
        /// Initializes an instance of
        /// <see cref="HvComment"/>.
        /// </summary>
        ///
        /// <param name="comment" type="Miberia.AnsiSql.AST.SqlKeyword">
        /// A <c>constant</c> <see cref="SqlKeyword.Comment"/>.
        /// </param>
        /// <param name="literal" type="Miberia.AnsiSql.AST.SqlLiteralExpr">
        /// A <c>non-null</c> <see cref="ISqlExpr"/> object.
        /// </param>
        ///
        /// <exception cref="System.ArgumentNullException">
        /// Thrown when either <paramref name="comment"/> or <paramref name="literal"/> are <c>null</c>.
        /// </exception>
        [ExcludeFromCodeCoverage]
        internal HvComment(SqlKeyword comment, SqlLiteralExpr literal) : this(ValidateMember(comment, literal) ? comment : null, literal, 0)
        { }

        /// <summary>
        /// Runs inside the constructor initializer so both members are checked before any base
        /// constructor executes; it either throws or returns true, so the conditional always passes
        /// comment through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool ValidateMember(SqlKeyword comment, SqlLiteralExpr literal)
        {
            // The parameter name reported is the field name, not the argument name, so callers see
            // which member of the node was missing.
            if (comment == null) { throw new ArgumentNullException(nameof(Comment), $"HvComment must not contain null members."); };
            if (literal == null) { throw new ArgumentNullException(nameof(Literal), $"HvComment must not contain null members."); };
            return true;
        }

        /// <summary>
        /// Performs no validation; only the validating internal constructor and the serializer
        /// reach it, and the serializer trusts the stream to hold both members. The int argument
        /// only separates this overload from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvComment(SqlKeyword comment, SqlLiteralExpr literal, int __filler) : base(0)
        {
            this.Comment = comment;
            this.Literal = literal;
        }

        /// <summary>
        /// Same validation trick as the plain internal constructor, but keeps the source location
        /// and marks the node as not being an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvComment(SqlKeyword comment, SqlLiteralExpr literal, ref LocationInfo locationInfo) : this(ref locationInfo, ValidateMember(comment, literal) ? comment : null, literal)
        { }

        [ExcludeFromCodeCoverage]
        protected HvComment(ref LocationInfo locationInfo, SqlKeyword comment, SqlLiteralExpr literal) : base(locationInfo: ref locationInfo, isError: false)
        {
            this.Comment = comment;
            this.Literal = literal;
        }

        /// <summary>
        /// Error-node constructors leave Comment and Literal null, so code reading these fields
        /// cannot assume they are set on every instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvComment(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvComment(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal HvComment(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected HvComment(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// The ast node type.
        /// </summary>
        ///
        /// <value>
        /// <c>HvConstants.Comment</c>.
        /// </value>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.Comment; } }

        /// <summary>
        /// Populates a slot based on an index.
        /// </summary>
        /// <param name="index">
        /// The index of the slot to be populated.
        /// </param>
        /// <param name="slot">
        /// A <c>target</c> <see cref="Slot"/> to be populated.
        /// </param>
        /// <returns>
        /// An <c>integer</c> representing the first index
        /// after the slot's indexes.
        /// </returns>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the COMMENT keyword and slot 1 the literal, matching source order and
            // SlotCount of 2; any other index throws.
            if (index == 0)
            {
                return slot.Fill(Comment);
            }
            if (index == 1)
            {
                return slot.Fill(Literal);
            }
            throw new ArgumentException("Index out of bounds");
        }


        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        /// <summary>
        /// Gets a factory that creates
        /// new instances of <see cref="HvComment"/>.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<HvComment, Builder> Factory
        {
            // Lazy creation without locking; two threads may each build a NodeFactory, and the
            // later assignment wins, which is harmless because the factory holds no state.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type in serialized data; changing it makes previously written
        /// streams unreadable for this type.
        /// </summary>
        private const long uniqueKey = 639276723729526503L;


        /// <summary>
        /// Creates a copy of the current <see cref="HvComment"/>, updating any number of
        /// its properties.
        /// </summary>
        ///
        /// <param name="literal" type="Miberia.AnsiSql.AST.SqlLiteralExpr">
        /// The <see cref="Miberia.AnsiSql.AST.SqlLiteralExpr"/> of the node to be copied.
        ///  The new node's <see cref="HvComment.Literal"/> property will be set to this value and not to the current node's.
        /// </param>
        ///
        /// <returns>
        /// A new <see cref="HvComment"/> object or a subtype if overriden.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public HvComment Copy(SqlLiteralExpr literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the literal can be overridden; the keyword is always carried over from this
            // node. A null argument means keep the current literal, so a copy can never clear it.
            HvComment retNode = HvEmit.Instance.CreateComment(comment: this.Comment, literal: literal ?? this.Literal);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        /// <summary>
        /// Rebuilds through HvEmit so replaced children go through the same creation path as new
        /// nodes rather than mutating this immutable node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateComment(comment: ctx.Apply(this.Comment), literal: ctx.Apply(this.Literal));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvComment, HvComment.Builder>
        {
            protected override HvComment CreateErrorNode(ref LocationInfo location) { return new HvComment(ref location); }

            protected override HvComment CreateErrorNode(Sequence<PlainAtom> text) { return new HvComment(text); }

            public override HvComment.Builder CreateBuilder(HvComment node)
            {
                return new HvComment.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvComment>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Children are written in slot order; CreateObject must read them back in exactly this
            /// order and with the same casts.
            /// </summary>
            protected override void WriteChildren(HvComment node, SerializerContext ctx)
            {
                ctx.Write(node.Comment);
                ctx.Write(node.Literal);
            }

            protected override HvComment CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so a stream with a missing member yields a
                // node with a null field instead of an exception.
                return new HvComment((SqlKeyword)ctx.Read(),
                (SqlLiteralExpr)ctx.Read(),
                0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<HvComment>
        {
            private BaseBuilder.Member<SqlLiteralExpr> literal;

            public Builder(HvComment origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.literal.Value = origin.Literal;
                }
            }

            public override int TypeId { get { return HvConstants.Comment; } }

            
            public SqlLiteralExpr Literal
            {
                get => literal.Value;
                set
                {
                    // Rejects null at assignment time; an unset literal is only reported later,
                    // when BuildImpl turns the ArgumentNullException into a missing-member error.
                    if (value == null)
                    {
                        throw new ArgumentNullException("value", "Literal value can't be null.");
                    }
                    this.literal.SetValue(value, this);
                }

            }
            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref literal);
            }
            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                this.literal.SetBuilder(builder, this);
            }
            public MemberProxy<SqlLiteralExpr> GetLiteralSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.literal);
            }

            protected override HvComment BuildImpl()
            {
                // With an origin, the build is a copy that keeps the original keyword and tracks
                // the copy; without one, a fresh node is emitted with the builder's comments.
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        literal: this.literal.GetValue(),
                        trackerTokenSource: this.CopyTrackerToken);
                }

                try
                {
                    return HvEmit.Instance.Comment(literal: this.literal.GetValue(),
                        comments: this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
        
    }
}
