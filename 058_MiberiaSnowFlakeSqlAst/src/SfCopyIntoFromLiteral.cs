/*
 * Wraps one SqlLiteral as the only child of a node derived from SfCopyIntoSourceElement. The
 * internal constructors reject a null literal, and the error constructors leave it null. Slot
 * access, serialization and Replace each handle that one child. Copy and the nested Builder let a
 * caller replace the literal. When a builder starts from an existing node, a null literal means
 * keep the original; a builder started from nothing needs a literal.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCopyIntoFromLiteral : SfCopyIntoSourceElement
    {
        // NOTE: AST class members are define as public readonly
        //       fields to allow direct access to children.
        //
        public readonly SqlLiteral Literal;

        public const string NodeName = @"CopyIntoFromLiteral";
        /// <summary>
        /// The null check runs before the chained constructor. When it passes, the original literal
        /// is forwarded unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoFromLiteral(SqlLiteral literal) : this(MemberValidation(literal) ? literal : null, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLiteral literal)
        {
            var nullMemberName = literal == null ? @"Literal" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SfCopyIntoFromLiteral must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only selects this overload, which skips the null check. The
        /// serializer's CreateObject uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromLiteral(SqlLiteral literal, int __filler)
            :   base(0)
        {
            this.Literal = literal;
        }
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoFromLiteral(SqlLiteral literal, ref LocationInfo locationInfo)
            :   this(ref locationInfo, MemberValidation(literal) ? literal : null) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromLiteral(ref LocationInfo locationInfo, SqlLiteral literal)
            :   base(ref locationInfo, false)
        {
            this.Literal = literal;
        }
        /// <summary>
        /// Error nodes leave Literal null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromLiteral(ref LocationInfo locationInfo, bool isError)
            :   base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoFromLiteral(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoFromLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoFromLiteral(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CopyIntoFromLiteral; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 is valid, which matches SlotCount of 1. Any other index throws
            // ArgumentException.
            switch (index)
            {
            case 0: return slot.Fill(Literal);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }
        [ExcludeFromCodeCoverage]
        public new static Factory<SfCopyIntoFromLiteral, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfCopyIntoFromLiteral Copy(SqlLiteral literal = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps this node's literal. For example, Copy() gives a new node
            // holding the same Literal instance, while Copy(x) gives one holding x.
            var copy = SfEmit.Instance.CreateCopyIntoFromLiteral((literal == null ? Literal : literal));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The literal is passed through ctx.Apply, and a new node is built from the result.
            return SfEmit.Instance.CreateCopyIntoFromLiteral(
                ctx.Apply(Literal)
               );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoFromLiteral, Builder>
        {
            protected override SfCopyIntoFromLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new SfCopyIntoFromLiteral(ref location);
            }
            protected override SfCopyIntoFromLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCopyIntoFromLiteral(text);
            }
            public override Builder CreateBuilder(SfCopyIntoFromLiteral node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCopyIntoFromLiteral>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the single child, which CreateObject reads back and casts to SqlLiteral.
            /// </summary>
            protected override void WriteChildren(SfCopyIntoFromLiteral node, SerializerContext ctx)
            {
                ctx.Write(node.Literal);
            }
            protected override SfCopyIntoFromLiteral CreateObject(SerializerContext ctx)
            {
                return new SfCopyIntoFromLiteral((SqlLiteral)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// This value is reported as the serializer's Key, so it must stay distinct from the keys
        /// of other node types.
        /// </summary>
        const long uniqueKey = 639276724022867958L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfCopyIntoFromLiteral>
        {
            private SqlLiteral literal;
            public Builder(SfCopyIntoFromLiteral origin = null)
                :   base(origin)
            {
                // Starts from the origin's literal, so reading Literal before any assignment
                // returns the current value.
                if (origin != null)
                {
                    literal = origin.Literal;
                }
            }
            public override int TypeId { get { return SfConstants.CopyIntoFromLiteral; } }
            public SqlLiteral Literal
            {
                get { return literal; }
                set {
                    // Null is accepted only when the builder has an origin, because BuildImpl then
                    // passes it to Origin.Copy, which falls back to the origin's literal.
                    if (Origin == null && value == null) { throw new ArgumentNullException("value", "Literal value can't be null."); }
                    this.literal = value; SetModified();
                }
            }

            protected override SfCopyIntoFromLiteral BuildImpl()
            {
                if (Origin != null)
                {
                    // Passes the builder's tracker token so that TrackCopy can relate the new node
                    // to its origin.
                    return Origin.Copy(literal, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a literal that was never set is still null here. Any
                        // ArgumentNullException from creation is rethrown through
                        // GetMissingMemberException.
                        return SfEmit.Instance.CopyIntoFromLiteral(literal);
                    }
                    catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
                }
            }
        }
    }
}
