/*
 * Represents a message destination made of a single client keyword. Public construction validates
 * that the keyword is present before storing it. The other constructors build error nodes or
 * restore a node during deserialization without that check. The node exposes its keyword through
 * one slot, is rebuilt through SyEmit on Copy and Replace, and can be assembled through a Builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Sybase.Sql.Ast
{
    public class SyMessageClientDestination : SyCompound, ISyMessageDestinationType
    {
        public readonly SyKeyword Client;

        /// <summary>
        /// Argument validation happens inside the constructor-chain call so a null keyword throws
        /// before the base constructor runs. ValidatingArg either returns true or throws, so the
        /// ternary always forwards the given keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyMessageClientDestination(SyKeyword client)
            : this(ValidatingArg(client) ? client : null, 0) { }

        [ExcludeFromCodeCoverage]
        static bool ValidatingArg(SyKeyword client)
        {
            var __paramName__ = client == null ? "Client" : null;
            if (__paramName__ != null)
                throw new ArgumentNullException(__paramName__, "SyMessageClientDestination must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only tells this unchecked overload apart from the validating
        /// one; the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyMessageClientDestination(SyKeyword client, int __filler) : base(0)   { this.Client = client; }

        [ExcludeFromCodeCoverage]
        internal SyMessageClientDestination(SyKeyword client, ref LocationInfo locationInfo)
            : this(ref locationInfo, ValidatingArg(client) ? client : null) { }

        [ExcludeFromCodeCoverage] protected SyMessageClientDestination(ref LocationInfo locationInfo, SyKeyword client) : base(ref locationInfo, false) { this.Client = client; }
        /// <summary>
        /// These constructors produce error or placeholder nodes, leaving Client null, so code
        /// reading Client on such nodes must allow for null.
        /// </summary>
        [ExcludeFromCodeCoverage] protected SyMessageClientDestination(ref LocationInfo locationInfo, bool isError)                                      : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage] protected internal SyMessageClientDestination(Sequence<PlainAtom> text)                                               : base(text) { }
        [ExcludeFromCodeCoverage] protected internal SyMessageClientDestination(ref LocationInfo locationInfo)                                           : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage] protected SyMessageClientDestination(PlainAtom node)                                                                  : base(node) { }
        [ExcludeFromCodeCoverage] protected override int AstType                                                                                        => SyConstants.MessageClientDestination;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only valid slot, matching SlotCount of 1; any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Client);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage] protected override int SlotCount => 1;

        static NodeFactory factory;
        /// <summary>
        /// The factory is created on first access and then reused.
        /// </summary>
        [ExcludeFromCodeCoverage] public static Factory<SyMessageClientDestination, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public SyMessageClientDestination Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The copy is built through SyEmit with the same keyword; TrackCopy then records the
            // link between this node and the copy.
            var node = SyEmit.Instance.CreateMessageClientDestination(Client);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) => SyEmit.Instance.CreateMessageClientDestination(ctx.Apply<SyKeyword>(Client));

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SyMessageClientDestination, Builder>
        {
            protected override SyMessageClientDestination CreateErrorNode(ref LocationInfo location) => new SyMessageClientDestination(ref location);
            protected override SyMessageClientDestination CreateErrorNode(Sequence<PlainAtom> text)  => new SyMessageClientDestination(text);
            public    override Builder CreateBuilder(SyMessageClientDestination node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyMessageClientDestination>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes exactly one child; CreateObject below reads one child back in the same order,
            /// so the two must change together.
            /// </summary>
            protected override void WriteChildren(SyMessageClientDestination node, SerializerContext ctx) { ctx.Write(node.Client); }
            protected override SyMessageClientDestination CreateObject(SerializerContext ctx) => new SyMessageClientDestination((SyKeyword)ctx.Read(), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyMessageClientDestination>
        {
            public Builder(SyMessageClientDestination origin = null) : base(origin) { }
            public override int TypeId => SyConstants.MessageClientDestination;

            protected override SyMessageClientDestination BuildImpl()
            {
                // With an origin, building is a tracked copy of it. Without one, only the
                // collected comments are passed to SyEmit, and a missing member reported as
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);

                try {
                    return SyEmit.Instance.MessageClientDestination(Comments);
                } catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }

        }

        public const string NodeName = "MessageClientDestination";
        const long uniqueKey = 639276723919715553;
    }
}
