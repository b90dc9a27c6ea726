/*
 * Represents a syntax-tree node that holds a keyword and a literal for its statements. The class
 * can create the node, walk its children, copy it, rewrite it, serialize it and edit it through a
 * builder. Nodes made through the internal constructors pass MemberValidation first, so neither
 * child is null; the serializer uses the protected constructor, which skips that check. Error
 * nodes come from the lazily created NodeFactory, built from a location or from raw text, and have
 * no children. Copy, Replace and Builder.BuildImpl all produce their new nodes through
 * TdsEmit.Instance rather than through the constructors here.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode;

    public class TdsTPumpPack
        : TdsCompound, ITPump
    {

        public readonly TdsKeyword Pack;

        public readonly TdsLiteral Statements;

        public const string NodeName = "TPumpPack";

        #region Factories

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpPack, Builder> Factory
        {
            // Creates the NodeFactory the first time this property is read and hands back that
            // same cached instance on every later read.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Zenletia.Common.AST.Factory<TdsTPumpPack, Builder>
        {

            /// <summary>
            /// Uses the location-only constructor, which passes true as the base error flag and
            /// leaves Pack and Statements null.
            /// </summary>
            protected override TdsTPumpPack CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpPack(ref location);
            }

            /// <summary>
            /// The error node keeps the raw text sequence, and both of its children stay null.
            /// </summary>
            protected override TdsTPumpPack CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpPack(text);
            }

            public override Builder CreateBuilder(TdsTPumpPack node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes pack
        /// through unchanged. It is there only so the null checks run before the chained
        /// constructor assigns the fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpPack(
            TdsKeyword pack,
            TdsLiteral statements)
            : this(MemberValidation(pack, statements) ? pack : default(TdsKeyword),statements,0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword pack,
            TdsLiteral statements)
        {
            // Members are checked in slot order, and only the first null one is reported: if both
            // are null, the exception names Pack.
            var invalid = pack is null ? nameof(Pack) :
                          statements is null ? nameof(Statements) :
                          null;

            if (invalid != null)
                throw new System.ArgumentNullException(invalid, "TdsTPumpPack must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored. It only keeps this signature apart from the internal
        /// two-argument constructor. This path runs no null check, so the caller must already hold
        /// valid members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpPack(
            TdsKeyword pack,
            TdsLiteral statements,
            int __filler)
            : base(0)
        {
            this.Pack = pack;
            this.Statements = statements;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpPack(
            TdsKeyword pack,
            TdsLiteral statements,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(pack, statements) ? pack : default(TdsKeyword),
                statements)
        {
        }

        /// <summary>
        /// Assigns the same fields as the filler constructor, but also records the location and
        /// passes false as the base error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpPack(
            ref LocationInfo locationInfo,
            TdsKeyword pack,
            TdsLiteral statements)
            : base(ref locationInfo, false)
        {
            this.Pack = pack;
            this.Statements = statements;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpPack(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpPack(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpPack(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpPack(PlainAtom node) : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPumpPack; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Index 0 is Pack and 1 is Statements, matching SlotCount of 2; any other index,
            // including a negative one, throws ArgumentException.
            if (index == 0)
            {
                return slot.Fill(Pack);
            }
            if (index == 1)
            {
                return slot.Fill(Statements);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// The original Pack keyword is kept. A null statements argument means "keep the current
        /// Statements", so Copy can swap Statements but never clear it. The new node is then passed
        /// to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpPack Copy(
            TdsLiteral statements = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPumpPack(
                this.Pack,
                statements is null ? this.Statements : statements);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply before a fresh node is emitted, so the result
            // holds whatever the replacer context returns for Pack and for Statements.
            return TdsEmit.Instance.CreateTPumpPack(
                ctx.Apply(Pack),
                ctx.Apply(Statements));
        }
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723739493470L;
        
        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpPack>
        {
            public override long Key { get { return TdsTPumpPack.uniqueKey; } }

            protected override void WriteChildren(
                TdsTPumpPack node,
                SerializerContext ctx)
            {
                ctx.Write(node.Pack);
                ctx.Write(node.Statements);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren wrote them, Pack then Statements.
            /// Changing only one of the two orders would make the casts fail. The filler
            /// constructor is used, so the values read back are not null-checked.
            /// </summary>
            protected override TdsTPumpPack CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpPack(
                    (TdsKeyword)ctx.Read(),
                    (TdsLiteral)ctx.Read(),
                    0
                );
            }
        }
        
        /// <summary>
        /// Only Statements can be edited here. The builder holds no keyword; when there is an
        /// origin, Copy reuses the origin's Pack.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpPack>
        {
            public Builder(TdsTPumpPack origin = null)
                : base(origin)
            {
                if (!(origin is null))
                {
                    // Starts from the origin's Statements, so building without setting anything
                    // reproduces the origin's value.
                    this.statements = origin.Statements;
                }
            }

            public override int TypeId { get { return TdsConstants.TPumpPack; } }


            TdsLiteral statements;

            public TdsLiteral Statements
            {
                get
                {
                    return statements;
                }
                set
                {
                    // Null is refused only when building from scratch. With an origin, null is
                    // accepted, and Copy in BuildImpl then falls back to the origin's Statements.
                    if (this.Origin is null)
                    {
                        if (value is null)
                        {
                            throw new System.ArgumentNullException(nameof(value), "Statements value can't be null.");
                        }
                    }
                    statements = value;
                    this.SetModified();
                }
            }

            protected override TdsTPumpPack BuildImpl()
            {
                // With an origin, the node is built by copying it. Statements is replaced only
                // when the builder holds a non-null value, and CopyTrackerToken links the copy to
                // its source.
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        statements: statements,
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin, only the set Statements and the builder's comments are passed
                // on; no keyword is supplied here.
                try
                {
                    return TdsEmit.Instance.TPumpPack(
                        statements: statements,
                        comments: this.Comments
                    );
                }
                catch(System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException from building is rethrown as the exception
                    // GetMissingMemberException produces.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }

    }
}
