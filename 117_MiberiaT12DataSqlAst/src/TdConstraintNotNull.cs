/*
 * Holds a two-part syntax node (a not-null attribute followed by a comma punctuator) and provides
 * its construction, copying, rewriting and storage. The internal constructors reject null parts
 * and chain to protected constructors that only assign. Every constructor reads InitToken, which
 * the static constructor copies from TdLanguageServices.InitToken, so that type is initialized
 * before any node of this type exists. Children are exposed in NotNull, Comma order, and the
 * Serializer writes and reads them in that order. The nested Builder edits only the attribute, so
 * built nodes take the comma from the origin node or from TdEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdConstraintNotNull : SqlCompound, IT12DataAst
    {
        public readonly TdNotNullAttribute NotNull;
        public readonly SqlPunctuator Comma;
        public const string NodeName = "ConstraintNotNull";

        /// <summary>
        /// Set once in the static constructor; each instance constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// The nested Serializer reports this as its Key.
        /// </summary>
        private const long uniqueKey = 639276723623863648L;
        /// <summary>
        /// MemberValidation sits in the chained argument because statements cannot run before a
        /// constructor initializer. It throws or returns true, so notNull always passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
         internal TdConstraintNotNull(TdNotNullAttribute notNull, SqlPunctuator comma) : this(MemberValidation(notNull, comma) ? notNull : null, comma, 0)
        {
        }
        /// <summary>
        /// Reports only the first null part in order: with both null, the exception names NotNull.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdNotNullAttribute notNull, SqlPunctuator comma)
        {
            string messagePart = null;
            if (notNull == null) messagePart = $"{nameof(NotNull)}";
            else if (comma == null) messagePart = $"{nameof(Comma)}";
            
            if(messagePart != null) throw new ArgumentNullException(messagePart, $"{nameof(TdConstraintNotNull)} must not contain null members.");
            
            return true;
        }
        /// <summary>
        /// Assigns without checking. The int parameter only separates this overload from the
        /// validating one, and the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConstraintNotNull(TdNotNullAttribute notNull, SqlPunctuator comma, int __filler) : base(0)
        {
            // Reading the static field ensures the static constructor, and with it
            // TdLanguageServices' initialization, has run before any fields are set.
            var _ = InitToken;
            this.NotNull = notNull;
            this.Comma = comma;
        }
        /// <summary>
        /// Validates like the first constructor, and also records a source location with the error
        /// flag off.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdConstraintNotNull(TdNotNullAttribute notNull, SqlPunctuator comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(notNull, comma) ? notNull : null, comma)
        {
        }
        [ExcludeFromCodeCoverage]
        protected TdConstraintNotNull(ref LocationInfo locationInfo, TdNotNullAttribute notNull, SqlPunctuator comma) : base(ref locationInfo, false)
        {
            var _ = InitToken;
            this.NotNull = notNull;
            this.Comma = comma;
        }
        /// <summary>
        /// The error constructors leave NotNull and Comma null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdConstraintNotNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { var _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal TdConstraintNotNull(Sequence<PlainAtom> text) : base(text) { var _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected internal TdConstraintNotNull(ref LocationInfo locationInfo) : base(ref locationInfo, true) { var _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected TdConstraintNotNull(PlainAtom node) : base(node) { var _ = InitToken; }
        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.ConstraintNotNull;

        /// <summary>
        /// Index 0 is the attribute and 1 the comma, agreeing with SlotCount; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.NotNull);
                case 1: return slot.Fill(this.Comma);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The factory is created lazily on first access, then reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdConstraintNotNull, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// A null notNull keeps the current attribute, and the comma is always reused from this
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdConstraintNotNull Copy(TdNotNullAttribute notNull = null, ICopyTrackerTokenSource? trackerTokenSource = null)
        {
            var copy = TdEmit.Instance.CreateConstraintNotNull((notNull ?? this.NotNull), this.Comma);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Both parts, including the comma, go through the replacer context before the node is
        /// rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateConstraintNotNull(
                ctx.Apply(this.NotNull), 
                ctx.Apply(this.Comma));
        }

        /// <summary>
        /// Ties this node to the T12Data language services rather than those of its SqlCompound
        /// base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Copying TdLanguageServices.InitToken forces that type to initialize first.
        /// </summary>
        static TdConstraintNotNull()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdConstraintNotNull, Builder>
        {
            protected override TdConstraintNotNull CreateErrorNode(ref LocationInfo location)
            {
                return new TdConstraintNotNull(ref location);
            }

            protected override TdConstraintNotNull CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdConstraintNotNull(text);
            }

            public override Builder CreateBuilder(TdConstraintNotNull node) => new Builder(node);
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdConstraintNotNull>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdConstraintNotNull node, SerializerContext ctx)
            {
                ctx.Write(node.NotNull);
                ctx.Write(node.Comma);
            }

            /// <summary>
            /// The reads follow the order of WriteChildren, NotNull then Comma, and the unchecked
            /// constructor skips null tests.
            /// </summary>
            protected override TdConstraintNotNull CreateObject(SerializerContext ctx)
            {
                return new TdConstraintNotNull((TdNotNullAttribute)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdConstraintNotNull>
        {
            /// <summary>
            /// Only the attribute is editable; the builder has no member for the comma.
            /// </summary>
            private Member<TdNotNullAttribute> notNull;

            /// <summary>
            /// Seeds the attribute from the origin so an unchanged build keeps it.
            /// </summary>
            public Builder(TdConstraintNotNull origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.notNull.Value = origin.NotNull;
                }
            }

            public override int TypeId => TdConstants.ConstraintNotNull;

            public TdNotNullAttribute NotNull
            {
                get => notNull.Value;
                // Null is rejected, so the attribute can be swapped but not removed.
                set => notNull.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{ nameof(this.NotNull) } value can't be null."), this);
            }
            public TBuilder GetNotNullBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdNotNullAttribute where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref notNull);
            public void SetNotNullBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdNotNullAttribute => notNull.SetBuilder(builder, this);
            public MemberProxy<TdNotNullAttribute> GetNotNullSlot() => CreateMemberProxy(this, static builder => ref builder.notNull);
            /// <summary>
            /// A pending child builder wins over a stored value: if notNull.Builder is set, its
            /// Build result is used, otherwise notNull.Value.
            /// </summary>
            protected override TdConstraintNotNull BuildImpl()
            {
                if(Origin != null)
                {
                    // With an origin, the build goes through Copy, keeping the origin's comma and
                    // tracking the copy with CopyTrackerToken.
                    return Origin.Copy(notNull.Builder?.Build() ?? notNull.Value, trackerTokenSource: CopyTrackerToken);
                }

                try 
                {
                    // Without an origin, the node is emitted fresh with the builder's Comments.
                    return TdEmit.Instance.ConstraintNotNull(notNull.Builder?.Build() ?? notNull.Value, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Converts a null-argument failure into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
