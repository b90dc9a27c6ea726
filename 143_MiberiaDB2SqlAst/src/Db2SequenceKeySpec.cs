/*
 * Defines the syntax-tree node for a DB2 sequence key specification: a parenthesised,
 * comma-separated list of key elements, an allow/disallow keyword, the OVERFLOW keyword and an
 * optional PCTFREE clause. Validating constructors require all five required members to be
 * non-null, and unchecked protected constructors serve deserialisation, derived types and error
 * nodes. GetSlot exposes the six members in grammar order, and the Serializer writes and reads
 * them in that same order. Copy, Replace and the nested Builder all produce new nodes through
 * Db2Emit. The Builder can change only the elements, the allow/disallow keyword and PCTFREE; the
 * parentheses and OVERFLOW keyword come from the origin when copying.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Implements the generated grammar rule:
    ///     SequenceKeySpec : "(" SequenceKeySpecElement ( SqlComma SequenceKeySpecElement )* ")" Db2AllowDisallowKeyword "OVERFLOW" Db2Pctfree?
    /// </summary>
    public class Db2SequenceKeySpec : Db2Compound
    {
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Key elements with their separating commas.
        /// </summary>
        public readonly Sequence<Db2SequenceKeySpecElement, SqlComma> Elements;
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Holds the keyword that precedes OVERFLOW.
        /// </summary>
        public readonly Db2AllowDisallowKeyword AllowDisallow;
        public readonly SqlKeyword Overflow;
        /// <summary>
        /// Empty when no PCTFREE clause follows OVERFLOW.
        /// </summary>
        public readonly Option<Db2Pctfree> Pctfree;

        /// <summary>
        /// This is the type id of this node.
        /// </summary>
        public const string NodeName = "SequenceKeySpec";

        /// <summary>
        /// Lazily created by Factory and then cached.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// The value the Serializer reports as its Key; changing it changes the identity used for
        /// stored data.
        /// </summary>
        private const long uniqueKey = 639276723740193226L;

        /// <summary>
        /// Convenient way to construct a <see cref="Db2SequenceKeySpec"/> object.
        /// </summary>
        /// <returns>A new <see cref="Db2SequenceKeySpec"/> instance.</returns>
        [ExcludeFromCodeCoverage]
        public static Factory<Db2SequenceKeySpec, Db2SequenceKeySpec.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Validation runs in the chaining expression, so a null required member throws before base
        /// construction; Pctfree is not checked because it is optional.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SequenceKeySpec(SqlPunctuator lpar, Sequence<Db2SequenceKeySpecElement, SqlComma> elements, SqlPunctuator rpar, Db2AllowDisallowKeyword allowDisallow, SqlKeyword overflow, Option<Db2Pctfree> pctfree)
            : this(MemberValidation(lpar, elements, rpar, allowDisallow, overflow) ? lpar : null, elements, rpar, allowDisallow, overflow, pctfree, 0)
        {
        }

        /// <summary>
        /// Checks members in field order and throws for the first null one, naming it in the
        /// exception.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<Db2SequenceKeySpecElement, SqlComma> elements, SqlPunctuator rpar, Db2AllowDisallowKeyword allowDisallow, SqlKeyword overflow)
        {
            if (lpar == null) throw new ArgumentNullException("Lpar", "Db2SequenceKeySpec must not contain null members.");
            if (elements == null) throw new ArgumentNullException("Elements", "Db2SequenceKeySpec must not contain null members.");
            if (rpar == null) throw new ArgumentNullException("Rpar", "Db2SequenceKeySpec must not contain null members.");
            if (allowDisallow == null) throw new ArgumentNullException("AllowDisallow", "Db2SequenceKeySpec must not contain null members.");
            if (overflow == null) throw new ArgumentNullException("Overflow", "Db2SequenceKeySpec must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this overload from the validating one; no checks are
        /// done here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceKeySpec(SqlPunctuator lpar
            , Sequence<Db2SequenceKeySpecElement, SqlComma> elements
            , SqlPunctuator rpar
            , Db2AllowDisallowKeyword allowDisallow
            , SqlKeyword overflow
            , Option<Db2Pctfree> pctfree
            , int __filler) 
            : base(0)
        {
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
            AllowDisallow = allowDisallow;
            Overflow = overflow;
            Pctfree = pctfree;
        }

        /// <summary>
        /// Same checks as the other validating constructor, with a source location attached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2SequenceKeySpec(SqlPunctuator lpar, Sequence<Db2SequenceKeySpecElement, SqlComma> elements, SqlPunctuator rpar, Db2AllowDisallowKeyword allowDisallow, SqlKeyword overflow, Option<Db2Pctfree> pctfree, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, elements, rpar, allowDisallow, overflow) ? lpar : null, elements, rpar, allowDisallow, overflow, pctfree)
        {
        }

        /// <summary>
        /// Stores members with a location and a non-error flag, without validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceKeySpec(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<Db2SequenceKeySpecElement, SqlComma> elements, SqlPunctuator rpar, Db2AllowDisallowKeyword allowDisallow, SqlKeyword overflow, Option<Db2Pctfree> pctfree)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
            AllowDisallow = allowDisallow;
            Overflow = overflow;
            Pctfree = pctfree;
        }

        /// <summary>
        /// For derived types that set the error flag themselves; no members are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2SequenceKeySpec(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw atoms with every member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SequenceKeySpec(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error node for a location, always flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2SequenceKeySpec(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2SequenceKeySpec(PlainAtom node) : base(node)
        {
        }

        /// <summary>
        /// Must match the six cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount 
        {
            get 
            {
                return 6;
            }
        }

        /// <summary>
        /// Order is Lpar, Elements, Rpar, AllowDisallow, Overflow, Pctfree, the same as in the
        /// grammar rule.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return Elements.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
                case 3:
                    return slot.Fill(this.AllowDisallow);
                case 4:
                    return slot.Fill(this.Overflow);
                case 5:
                    return Pctfree.Fill(ref slot);
                default:
                    // Indexes below 0 or above 5 throw ArgumentException.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType 
        {
            get 
            {
                return Db2Constants.SequenceKeySpec;
            }
        }

        /// <summary>
        /// Null arguments keep this node's members; pctfree is a nullable Option, so passing an
        /// empty Option drops the clause while passing null keeps it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2SequenceKeySpec Copy(Sequence<Db2SequenceKeySpecElement, SqlComma> elements = null, Db2AllowDisallowKeyword allowDisallow = null, Option<Db2Pctfree>? pctfree = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Lpar, Rpar and Overflow are always taken from this node.
            var copy = Db2Emit.Instance.CreateSequenceKeySpec(Lpar
                        , elements ?? Elements
                        , Rpar
                        , allowDisallow ?? AllowDisallow
                        , Overflow
                        , pctfree != null ? pctfree.Value : Pctfree);
            // Records the copy with the tracker source when one is given.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer context over every member, the optional Pctfree included, and rebuilds
        /// the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateSequenceKeySpec(ctx.Apply(Lpar), ctx.Apply(Elements), ctx.Apply(Rpar), ctx.Apply(AllowDisallow), ctx.Apply(Overflow), ctx.Apply(Pctfree));
        }

        /// <summary>
        /// Supplies error nodes and builders to the public Factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2SequenceKeySpec, Builder>
        {
            protected override Db2SequenceKeySpec CreateErrorNode(ref LocationInfo location)
            {
                return new Db2SequenceKeySpec(ref location);
            }

            protected override Db2SequenceKeySpec CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2SequenceKeySpec(text);
            }

            public override Builder CreateBuilder(Db2SequenceKeySpec node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF so the serialization framework can discover this delegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2SequenceKeySpec>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Write order must match the read order in CreateObject, since each member is read
            /// back by position.
            /// </summary>
            protected override void WriteChildren(Db2SequenceKeySpec node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Elements.Serialize(ctx);
                ctx.Write(node.Rpar);
                ctx.Write(node.AllowDisallow);
                ctx.Write(node.Overflow);
                node.Pctfree.Serialize(ctx);
            }

            protected override Db2SequenceKeySpec CreateObject(SerializerContext ctx)
            {
                // Uses the unchecked constructor, so required members read back as null are not
                // rejected.
                return new Db2SequenceKeySpec((SqlPunctuator)ctx.Read(), Sequence<Db2SequenceKeySpecElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), (Db2AllowDisallowKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<Db2Pctfree>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Edits a node given as origin, or collects members for a new one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<Db2SequenceKeySpec>
        {
            private Sequence<Db2SequenceKeySpecElement, SqlComma> elements;
            /// <summary>
            /// When present, it takes precedence over elements at build time.
            /// </summary>
            private SequenceBuilder<Db2SequenceKeySpecElement, SqlComma> elementsBuilder;
            private Db2AllowDisallowKeyword allowDisallow;
            /// <summary>
            /// Holds either a finished Pctfree node or a nested builder for it.
            /// </summary>
            private Member<Db2Pctfree> pctfree;

            public Builder(Db2SequenceKeySpec origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.elements = origin.Elements;
                    this.allowDisallow = origin.AllowDisallow;
                    // Copies PCTFREE only when the origin has one, so the member otherwise stays
                    // unset.
                    if (origin.Pctfree.HasValue) this.pctfree.Value = origin.Pctfree.Value;
                }
            }

            public override int TypeId
            {
                get { return Db2Constants.SequenceKeySpec; }
            }

            public SequenceBuilder<Db2SequenceKeySpecElement, SqlComma> ElementsBuilder
            {
                get
                {
                    // Created on first access from the current elements, so later edits go through
                    // this builder.
                    return this.elementsBuilder ?? (this.elementsBuilder = CreateSequenceBuilder(elements));
                }
            }
            public Sequence<Db2SequenceKeySpecElement, SqlComma> Elements
            {
                get { return this.elements; }
                set 
                {
                    this.elements = value;
                    SetModified();
                    // Drops the old builder so that the next build uses the newly assigned
                    // sequence.
                    this.elementsBuilder = null;
                }
            }

            public Db2AllowDisallowKeyword AllowDisallow
            {
                get { return this.allowDisallow; }
                // Null is refused only without an origin; with an origin, null makes Copy keep the
                // origin's keyword.
                set { if (Origin == null && value == null) throw new ArgumentNullException("value", "AllowDisallow value can't be null."); this.allowDisallow = value; SetModified();} 
            }
            
            public Db2Pctfree Pctfree
            {
                get { return this.pctfree.Value; }
                // Null is allowed here because the clause is optional.
                set { this.pctfree.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a nested builder for the PCTFREE slot, made through the given factory.
            /// </summary>
            public TBuilder GetPctfreeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: Db2Pctfree where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.pctfree);
            }

            public void SetPctfreeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: Db2Pctfree
            {
                this.pctfree.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives a proxy that reads and writes the pctfree member by reference.
            /// </summary>
            public MemberProxy<Db2Pctfree> GetPctfreeSlot()
            {
                return CreateMemberProxy(this, b => ref b.pctfree);
            }

            /// <summary>
            /// A nested builder's result is preferred over a stored value for both elements and
            /// PCTFREE.
            /// </summary>
            protected override Db2SequenceKeySpec BuildImpl()
            {
                if (Origin != null)
                {
                    // The PCTFREE value is always wrapped in an Option and passed on, so Copy
                    // replaces the origin's clause rather than keeping it.
                    return Origin.Copy(
                        this.elementsBuilder?.Build() ?? this.elements
                        , this.allowDisallow
                        , Option.New(this.pctfree.Builder?.Build() ?? this.pctfree.Value)
                        , CopyTrackerToken
                        );
                }
                // Only the allow/disallow keyword, elements, PCTFREE and comments are passed; no
                // parentheses or OVERFLOW keyword come from the builder.
                try
                {
                    return Db2Emit.Instance.SequenceKeySpec(
                        this.allowDisallow
                        , this.elementsBuilder?.Build() ?? this.elements
                        , this.pctfree.Builder?.Build() ?? this.pctfree.Value
                        , Comments
                    );
                }
                catch (ArgumentNullException ex)
                {
                    // Reports a null required member as the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
