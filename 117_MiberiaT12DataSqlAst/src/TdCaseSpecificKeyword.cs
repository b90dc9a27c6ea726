/*
 * Defines an immutable syntax-tree node with a single TdKeyword child, along with its factory,
 * serializer and builder. The internal constructors reject a null child and then chain to
 * protected constructors that only store it. Deserialization and error-node creation use those
 * protected constructors directly, so they skip the check. Tree walkers read the child through
 * GetSlot and SlotCount, while Copy and Replace build new nodes through TdEmit.Instance instead of
 * calling constructors. The static Factory lazily creates one NodeFactory, which makes error nodes
 * from a location or from raw atoms and wraps existing nodes in a Builder.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Visitor;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Miberia.AnsiSql.AST;


    [SuppressMessage("Microsoft.Naming", "CA1720")]
    [SuppressMessage("Microsoft.Naming", "CA1724")]
    public class TdCaseSpecificKeyword : TdCaseSpecificKeywordAbstract
    {
        /// <summary>
        /// The only child; it fills slot 0 and is the single value the serializer writes and reads
        /// back.
        /// </summary>
        public readonly TdKeyword CaseSpecific; // TdKeyword

        public new const string NodeName = "CaseSpecificKeyword";

        private static NodeFactory factory;

        /// <summary>
        /// Returned as Serializer.Key, so serialized data identifies this node type by this value.
        /// </summary>
        private const long uniqueKey = 639276723623838391L;

        /// <summary>
        /// No statement can run before a chained constructor call, so the null check sits inside
        /// the argument expression. MemberValidation either throws or returns true, so the null
        /// branch of the conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseSpecificKeyword(TdKeyword caseSpecific)
            :
            this(MemberValidation(caseSpecific) ? caseSpecific : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword caseSpecific)
        {
            var throwMember = (caseSpecific == null) ? "CaseSpecific" : null;
            if (throwMember != null)
                throw new System.ArgumentNullException(throwMember, "TdCaseSpecificKeyword must not contain null members.");
            return true;
        }

        /// <summary>
        /// The trailing int only tells this unchecked overload apart from the validated internal
        /// one with the same member parameter; its value is ignored and the base gets 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeyword(TdKeyword caseSpecific, int __filler) :
            base(0)
        {
            CaseSpecific = caseSpecific;
        }

        /// <summary>
        /// Same validation pattern as the first constructor, but it keeps the source location. It
        /// forwards to the protected overload that takes the location first, which is how the two
        /// signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCaseSpecificKeyword(TdKeyword caseSpecific, ref LocationInfo locationInfo)
            :
                this(ref locationInfo, MemberValidation(caseSpecific) ? caseSpecific : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeyword(ref LocationInfo locationInfo, TdKeyword caseSpecific)
            : base(ref locationInfo, false)
        {
            CaseSpecific = caseSpecific;
        }

        /// <summary>
        /// Builds an error node without touching CaseSpecific, so that field stays null on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificKeyword(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal TdCaseSpecificKeyword(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected TdCaseSpecificKeyword(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.CaseSpecificKeyword;
            }
        }

        /// <summary>
        /// Index 0 is the only valid slot, matching SlotCount of 1; any other index, negative ones
        /// included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(CaseSpecific);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The first read creates the NodeFactory and caches it in the static field; later reads
        /// return that same instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdCaseSpecificKeyword, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #region Copy Methods
        /// <summary>
        /// Builds a new node from the same CaseSpecific reference through TdEmit, then TrackCopy
        /// links the copy to this node using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCaseSpecificKeyword Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var output = TdEmit.Instance.CreateCaseSpecificKeyword(CaseSpecific);
            this.TrackCopy(output, trackerTokenSource);
            return output;
        }

        /// <summary>
        /// Passes the child through the replacer context and builds a new node from the result;
        /// this node's readonly field is left as it was.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCaseSpecificKeyword(ctx.Apply<TdKeyword>(CaseSpecific));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCaseSpecificKeyword, Builder>
        {

            protected override TdCaseSpecificKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new TdCaseSpecificKeyword(ref location);
            }

            protected override TdCaseSpecificKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCaseSpecificKeyword(text);
            }

            public override Builder CreateBuilder(TdCaseSpecificKeyword node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so a composition container can find it; Key ties it
        /// to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCaseSpecificKeyword>
        {
            public override Int64 Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdCaseSpecificKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.CaseSpecific);
            }

            protected override TdCaseSpecificKeyword CreateObject(SerializerContext ctx)
            {
                // Reads the one child that WriteChildren wrote and uses the filler constructor, so
                // the value read is stored without MemberValidation.
                return new TdCaseSpecificKeyword((TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCaseSpecificKeyword>
        {
            /// <param name="origin">The origin node to initialize this builder or null</param>
            public Builder(TdCaseSpecificKeyword origin = null) : base(origin)
            {}
            public override int TypeId {
                get {
                    return TdConstants.CaseSpecificKeyword;
                }
            }
            /// <summary>
            /// With an origin node the builder returns a tracked copy of it. Otherwise it asks
            /// TdEmit for a node built from the builder's Comments and turns an
            /// ArgumentNullException into the base builder's missing-member exception.
            /// </summary>
            protected override TdCaseSpecificKeyword BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(CopyTrackerToken);
                try
                {

                    return TdEmit.Instance.CaseSpecificKeyword(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
