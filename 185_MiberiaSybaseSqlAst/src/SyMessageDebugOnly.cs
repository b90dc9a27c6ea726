/*
 * Defines a node with two SqlKeyword children, Debug and Only, kept in that order. The validating
 * constructors throw ArgumentNullException when either child is null, then chain to protected
 * constructors that assign the readonly fields. The serializer's constructor skips that check.
 * Slots, serialization, Copy and Replace all use the order Debug then Only. Nodes are rebuilt
 * through SyEmit.Instance rather than changed in place.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    public class SyMessageDebugOnly : SyCompound
    {
        public readonly SqlKeyword Debug;
        public readonly SqlKeyword Only;

        /// <summary>
        /// Validation happens in the constructor initializer, and because MemberValidation only
        /// returns true or throws, debug is always forwarded as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyMessageDebugOnly(SqlKeyword debug, SqlKeyword only)
            : this(MemberValidation(debug, only) ? debug : null, only, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword debug, SqlKeyword only)
        {
            // Debug is tested before Only. If both are null the exception reports "Debug", and if
            // only Only is null it reports "Only".
            string memberName = debug == null ? "Debug" : only == null ? "Only" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SyMessageDebugOnly must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler argument only tells this overload apart from the internal (debug, only)
        /// constructor. CreateObject relies on it, so nothing read from a stream is null-checked
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageDebugOnly(SqlKeyword debug, SqlKeyword only, int __filler)
            : base(0)
        {
            this.Debug = debug;
            this.Only = only;
        }

        [ExcludeFromCodeCoverage]
        internal SyMessageDebugOnly(SqlKeyword debug, SqlKeyword only, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(debug, only) ? debug : null, only)
        {
        }

        /// <summary>
        /// With isError false the node counts as valid. The location-only constructor, by contrast,
        /// marks an error node and assigns neither keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageDebugOnly(ref LocationInfo locationInfo, SqlKeyword debug, SqlKeyword only)
            : base(ref locationInfo, false)
        {
            this.Debug = debug;
            this.Only = only;
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageDebugOnly(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyMessageDebugOnly(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyMessageDebugOnly(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageDebugOnly(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.MessageDebugOnly; } } 

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Debug is at slot 0 and Only at slot 1, and SlotCount must stay 2 for these cases to
            // be reachable.
            switch(index)
            {
            case 0: return slot.Fill(this.Debug);
            case 1: return slot.Fill(this.Only);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static Factory<SyMessageDebugOnly, SyMessageDebugOnly.Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SyMessageDebugOnly, SyMessageDebugOnly.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// Copy takes no overrides, so both keywords are reused as they are. TrackCopy then
        /// associates the new node with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyMessageDebugOnly Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result=SyEmit.Instance.CreateMessageDebugOnly(Debug, Only);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Debug and Only are each mapped through the replacer context independently.
            return SyEmit.Instance.CreateMessageDebugOnly(ctx.Apply(this.Debug), ctx.Apply(this.Only));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyMessageDebugOnly, SyMessageDebugOnly.Builder>
        {
            protected override SyMessageDebugOnly CreateErrorNode(ref LocationInfo location)
            {
                return new SyMessageDebugOnly(ref location);
            }

            protected override SyMessageDebugOnly CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyMessageDebugOnly(text);
            }

            public override SyMessageDebugOnly.Builder CreateBuilder(SyMessageDebugOnly node)
            {
                return new SyMessageDebugOnly.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyMessageDebugOnly>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SyMessageDebugOnly node, SerializerContext ctx)
            {
                ctx.Write(node.Debug);
                ctx.Write(node.Only);
            }

            protected override SyMessageDebugOnly CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first value read becomes Debug and
                // the second becomes Only, mirroring WriteChildren.
                return new SyMessageDebugOnly(
                        (SqlKeyword)ctx.Read(),
                        (SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723919719298L;
        public const string NodeName = "MessageDebugOnly";

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyMessageDebugOnly>
        {
            /// <summary>
            /// Nothing is taken from origin here, because the builder has no member properties of
            /// its own.
            /// </summary>
            public Builder(SyMessageDebugOnly origin=null) : base(origin)
            {
            }

            public override int TypeId { get { return SyConstants.MessageDebugOnly; } }

            /// <summary>
            /// With an origin, the result is a copy made with the builder's copy-tracker token.
            /// Otherwise SyEmit.Instance.MessageDebugOnly gets only the comments, and any
            /// ArgumentNullException it throws is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override SyMessageDebugOnly BuildImpl()
            {
                if (Origin != null)
                {   return Origin.Copy(CopyTrackerToken); }
                else try 
                {   return SyEmit.Instance.MessageDebugOnly(this.Comments); }
                catch(System.ArgumentNullException ex)
                { throw this.GetMissingMemberException(ex); }
            }
        }
    }
}
