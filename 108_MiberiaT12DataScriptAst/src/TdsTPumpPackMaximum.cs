/*
 * Represents a syntax-tree node whose only child is a keyword. The class can create the node, walk
 * that child, copy it, rewrite it, serialize it and rebuild it through a builder. The internal
 * constructors null-check the keyword through MemberValidation; the serializer uses the protected
 * filler constructor, which skips the check. Copy takes no member argument, so a copy always
 * reuses the same keyword, and the builder has no member properties of its own. Error nodes come
 * from the lazily created NodeFactory and have no keyword.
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

    public class TdsTPumpPackMaximum
        : TdsCompound, ITPump
    {

        public readonly TdsKeyword PackMaximum;

        public const string NodeName = "TPumpPackMaximum";

        #region Factories

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdsTPumpPackMaximum, Builder> Factory
        {
            // Builds the NodeFactory on first read and returns that cached instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory
            : Zenletia.Common.AST.Factory<TdsTPumpPackMaximum, Builder>
        {

            /// <summary>
            /// Uses the location-only constructor, which sets the base error flag to true and
            /// leaves PackMaximum null.
            /// </summary>
            protected override TdsTPumpPackMaximum CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTPumpPackMaximum(ref location);
            }

            protected override TdsTPumpPackMaximum CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTPumpPackMaximum(text);
            }

            public override Builder CreateBuilder(TdsTPumpPackMaximum node)
            {
                return new Builder(node);
            }
        }
        #endregion


        #region Constructors

        /// <summary>
        /// MemberValidation either throws or returns true, so packMaximum always reaches the
        /// chained constructor unchanged, but only after it has been checked for null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTPumpPackMaximum(
            TdsKeyword packMaximum)
            : this(MemberValidation(packMaximum) ? packMaximum : default(TdsKeyword),0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword packMaximum)
        {
            // With a single member there is only one case to report: a null keyword gives the name
            // PackMaximum.
            var invalid = packMaximum is null ? nameof(PackMaximum) :
                          null;

            if (invalid != null)
                throw new System.ArgumentNullException(invalid, "TdsTPumpPackMaximum must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter is ignored and only separates this signature from the internal
        /// one-argument constructor. No null check runs on this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpPackMaximum(
            TdsKeyword packMaximum,
            int __filler)
            : base(0)
        {
            this.PackMaximum = packMaximum;
        }

        [ExcludeFromCodeCoverage]
        internal TdsTPumpPackMaximum(
            TdsKeyword packMaximum,
            ref LocationInfo locationInfo)
            : this(
                ref locationInfo,
                MemberValidation(packMaximum) ? packMaximum : default(TdsKeyword))
        {
        }

        /// <summary>
        /// Records the location and passes false as the base error flag; the keyword is assigned
        /// without a further check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTPumpPackMaximum(
            ref LocationInfo locationInfo,
            TdsKeyword packMaximum)
            : base(ref locationInfo, false)
        {
            this.PackMaximum = packMaximum;
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpPackMaximum(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpPackMaximum(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsTPumpPackMaximum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTPumpPackMaximum(PlainAtom node) : base(node) { }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.TPumpPackMaximum; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            // Index 0 is the only valid slot, in line with SlotCount of 1; any other index throws
            // ArgumentException.
            if (index == 0)
            {
                return slot.Fill(PackMaximum);
            }
            
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Emits a new node with the same keyword and registers it through TrackCopy with the
        /// optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTPumpPackMaximum Copy(
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTPumpPackMaximum(
                this.PackMaximum);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The keyword is passed through ctx.Apply, so the new node holds whatever the replacer
            // context returns for it.
            return TdsEmit.Instance.CreateTPumpPackMaximum(
                ctx.Apply(PackMaximum));
        }
        
        /// <summary>
        /// Returned as this node type's serializer Key.
        /// </summary>
        const long uniqueKey = 639276723739495213L;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so it can be discovered.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTPumpPackMaximum>
        {
            public override long Key { get { return TdsTPumpPackMaximum.uniqueKey; } }

            protected override void WriteChildren(
                TdsTPumpPackMaximum node,
                SerializerContext ctx)
            {
                ctx.Write(node.PackMaximum);
            }

            protected override TdsTPumpPackMaximum CreateObject(SerializerContext ctx)
            {
                // Reads back the single value written by WriteChildren and casts it to a keyword.
                // The value is not null-checked.
                return new TdsTPumpPackMaximum(
                    (TdsKeyword)ctx.Read(),
                    0
                );
            }
        }
        
        /// <summary>
        /// Holds no member fields. What it builds depends only on whether an origin was given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTPumpPackMaximum>
        {
            public Builder(TdsTPumpPackMaximum origin = null)
                : base(origin)
            {
            }

            public override int TypeId { get { return TdsConstants.TPumpPackMaximum; } }

            protected override TdsTPumpPackMaximum BuildImpl()
            {
                // With an origin, building copies it unchanged apart from linking CopyTrackerToken
                // to the copy.
                if (!(this.Origin is null))
                {
                    return this.Origin.Copy(
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                // Without an origin, only the builder's comments are passed on; no keyword is
                // supplied here.
                try
                {
                    return TdsEmit.Instance.TPumpPackMaximum(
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
