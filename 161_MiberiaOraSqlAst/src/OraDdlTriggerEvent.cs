/*
 * Immutable syntax-tree node for a trigger event whose only child is an OraDdlEventKeyword,
 * exposed to tree walkers as slot 0. The internal constructors reject a null keyword before any
 * base construction runs. The serializer and the error-node factory use constructors that skip
 * that check. Copy, Replace and the nested Builder never change an existing node; each produces a
 * new one through OraEmit.Instance. The nested Serializer writes the single child and reads it
 * back in the same order, using uniqueKey as its Key.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{

    [ExcludeFromCodeCoverage]
    public class OraDdlTriggerEvent
        : SqlTriggerEvent
    {
        /// <summary>
        /// The node's only child, and readonly, so every change goes through Copy, Replace or the
        /// Builder, each of which creates a new node.
        /// </summary>
        public readonly OraDdlEventKeyword DdlEvent;

        public const string NodeName = "DdlTriggerEvent";
        private static readonly Nil InitToken = OraLanguageServices.InitToken;

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so a null keyword throws
        /// before the base constructor executes. The trailing default argument selects the
        /// protected overload that does no checking.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDdlTriggerEvent(
            OraDdlEventKeyword ddlEvent)
            : this(MemberValidation(ddlEvent) ? ddlEvent : default, default)
        {
        }

        /// <summary>
        /// Either returns true or throws, which lets it sit in a conditional inside a constructor
        /// initializer. For a null ddlEvent the ArgumentNullException carries the parameter name
        /// "DdlEvent".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraDdlEventKeyword ddlEvent)
        {
            string name =
                ddlEvent is null ? "DdlEvent" : null;
            if (name != null)
                throw new System.ArgumentNullException(
                    name,
                    "OraDdlTriggerEvent must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this unchecked overload from the validated one-argument
        /// constructor. It builds the node with base(0) and no location, which is how the
        /// Serializer recreates nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDdlTriggerEvent(
            OraDdlEventKeyword ddlEvent, int __filler)
            : base(0)
        {
            Nil initToken = InitToken;
            DdlEvent = ddlEvent;
        }

        /// <summary>
        /// Runs the same null check as the one-argument constructor, but keeps the given source
        /// location and passes false as the error flag to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDdlTriggerEvent(
            OraDdlEventKeyword ddlEvent,
            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(ddlEvent) ? ddlEvent : default(OraDdlEventKeyword))
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDdlTriggerEvent(
            ref LocationInfo locationInfo,
            OraDdlEventKeyword ddlEvent)
            : base(ref locationInfo, false)
        {
            Nil initToken = InitToken;
            DdlEvent = ddlEvent;
        }

        [ExcludeFromCodeCoverage]
        protected OraDdlTriggerEvent(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, as NodeFactory does; DdlEvent stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDdlTriggerEvent(Sequence<PlainAtom> text)
            : base(text)
        {
            Nil initToken = InitToken;
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: it passes true as the error flag and leaves
        /// DdlEvent null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDdlTriggerEvent(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraDdlTriggerEvent(PlainAtom node)
            : base(node)
        {
            Nil initToken = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DdlTriggerEvent;
            }
        }

        /// <summary>
        /// Index 0 returns DdlEvent and any other index throws, which matches SlotCount of 1.
        /// Adding a child means updating both members together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(DdlEvent);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;
        /// <summary>
        /// The factory is created on the first read and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraDdlTriggerEvent, OraDdlTriggerEvent.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null ddlEvent keeps the current keyword through the ?? fallback, so Copy() with no
        /// arguments duplicates the node. TrackCopy then records the copy, using the optional token
        /// source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDdlTriggerEvent Copy(
            OraDdlEventKeyword ddlEvent = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateDdlTriggerEvent(ddlEvent ?? DdlEvent);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the replacer on the child first, then builds a new node from the result, leaving
        /// this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateDdlTriggerEvent(
                ctx.Apply(DdlEvent));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Factory<OraDdlTriggerEvent, Builder>
        {
            protected override OraDdlTriggerEvent CreateErrorNode(ref LocationInfo location)
            {
                return new OraDdlTriggerEvent(ref location);
            }

            protected override OraDdlTriggerEvent CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraDdlTriggerEvent(text);
            }

            public override Builder CreateBuilder(OraDdlTriggerEvent node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through System.ComponentModel.Composition as an ISerializerDelegate, so a
        /// composition container can discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
            : Compound.CompoundSerializer<OraDdlTriggerEvent>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(
                OraDdlTriggerEvent node,
                SerializerContext ctx)
            {
                ctx.Write(node.DdlEvent);
            }

            /// <summary>
            /// Uses the unchecked filler constructor, so a null value read back is not rejected at
            /// this point.
            /// </summary>
            protected override OraDdlTriggerEvent CreateObject(
                SerializerContext ctx)
            {
                return new OraDdlTriggerEvent(
                    (OraDdlEventKeyword)ctx.Read(), default);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<OraDdlTriggerEvent>
        {
            public Builder(OraDdlTriggerEvent origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    ddlEvent = origin.DdlEvent;
                }
            }

            public override int TypeId { get { return OraConstants.DdlTriggerEvent; } }

            private OraDdlEventKeyword ddlEvent;
            public OraDdlEventKeyword DdlEvent
            {
                get
                {
                    return ddlEvent;
                }
                // Null is refused only when the builder has no origin. With an origin, null is
                // accepted because BuildImpl passes it to Origin.Copy, whose ?? keeps the origin's
                // keyword. For example, setting DdlEvent = null on a builder made from node n
                // builds a copy that still holds n.DdlEvent.
                set
                {
                    if (Origin is null && value is null)
                        throw new System.ArgumentNullException("value", "DdlEvent value can't be null.");
                    ddlEvent = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node is copied with the builder's keyword. Otherwise OraEmit
            /// builds a fresh node, and an ArgumentNullException from that call is rethrown as the
            /// exception that GetMissingMemberException returns.
            /// </summary>
            protected override OraDdlTriggerEvent BuildImpl()
            {
                if (Origin != null) return Origin.Copy(ddlEvent, CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.DdlTriggerEvent(ddlEvent);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }

        }

        /// <summary>
        /// The value reported by Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723778957202L - 1;
    }
}
