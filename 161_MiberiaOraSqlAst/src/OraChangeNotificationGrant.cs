/*
 * Models a grant node whose two children, Change and Notification, are both OraKeyword values,
 * placed in the Ora SQL syntax tree as a compound. Normal nodes pass a null check in the internal
 * constructors or are rebuilt through OraEmit by Copy, Replace and the Builder. The Serializer
 * restores nodes through a constructor that does no check, reading the children in the order it
 * wrote them. GetSlot and SlotCount let the tree code walk both children by index. Error nodes
 * keep only a location or text and no children.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraChangeNotificationGrant : OraCompound, ISqlGrant, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        /// <summary>
        /// First child: slot 0, written first, and checked first for null.
        /// </summary>
        public readonly OraKeyword Change;
        /// <summary>
        /// Second child: slot 1, written second; the same type as Change, so only their order tells
        /// them apart in serialized data and in slots.
        /// </summary>
        public readonly OraKeyword Notification;
        public const string NodeName = "ChangeNotificationGrant";
        private static NodeFactory factory;
        /// <summary>
        /// Key that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723779190862L;

        /// <summary>
        /// The ternary in the chained call makes MemberValidation run before the base constructor;
        /// since it throws or returns true, change is always the value passed on.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraChangeNotificationGrant(OraKeyword change, OraKeyword notification)
            : this(MemberValidation(change, notification) ? change : null, notification, 0)
        {
        }

        /// <summary>
        /// Reports only the first null member in declaration order: when Change is set but
        /// Notification is null, the parameter name is "Notification"; when both are null, it is
        /// "Change".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword change, OraKeyword notification)
        {
            string missing = change is null ? "Change" : notification is null ? "Notification" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "OraChangeNotificationGrant must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter exists only to pick this overload apart from the checking one; the
        /// Serializer passes 0 here, so restored children are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraChangeNotificationGrant(OraKeyword change, OraKeyword notification, int __filler)
            : base(0)
        {
            Change = change;
            Notification = notification;
        }

        /// <summary>
        /// Checks members like the two-argument constructor, then keeps the location and marks the
        /// node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraChangeNotificationGrant(OraKeyword change, OraKeyword notification, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(change, notification) ? change : null, notification)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraChangeNotificationGrant(ref LocationInfo locationInfo, OraKeyword change, OraKeyword notification)
            : base(ref locationInfo, false)
        {
            Change = change;
            Notification = notification;
        }

        /// <summary>
        /// Passes the error flag straight to the base; Change and Notification stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraChangeNotificationGrant(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node from raw text; the base keeps the text and neither child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraChangeNotificationGrant(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraChangeNotificationGrant(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraChangeNotificationGrant(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.ChangeNotificationGrant; }
        }

        /// <summary>
        /// Index 0 fills the slot with Change and 1 with Notification, each cast to Atom; any other
        /// index throws ArgumentException. SlotCount must stay equal to the number of handled
        /// indexes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Atom)Change);
            }
            if (index == 1)
            {
                return slot.Fill((Atom)Notification);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Lazily creates the single NodeFactory and hands out the same instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraChangeNotificationGrant, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Makes a new node through OraEmit from the existing children and registers it with
        /// TrackCopy and the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraChangeNotificationGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraChangeNotificationGrant copy = OraEmit.Instance.CreateChangeNotificationGrant(Change, Notification);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child goes through ctx.Apply in slot order, and OraEmit builds a new node from the
        /// results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateChangeNotificationGrant(ctx.Apply<OraKeyword>(Change), ctx.Apply<OraKeyword>(Notification));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraChangeNotificationGrant, Builder>
        {
            protected override OraChangeNotificationGrant CreateErrorNode(ref LocationInfo location)
            {
                return new OraChangeNotificationGrant(ref location);
            }

            protected override OraChangeNotificationGrant CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraChangeNotificationGrant(text);
            }

            public override Builder CreateBuilder(OraChangeNotificationGrant node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Found through the MEF Export attribute. Because both children have the same type, a
        /// change to the write order in WriteChildren would swap them silently on read; the two
        /// Read calls run left to right.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraChangeNotificationGrant>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(OraChangeNotificationGrant node, SerializerContext ctx)
            {
                ctx.Write<OraKeyword>(node.Change);
                ctx.Write<OraKeyword>(node.Notification);
            }

            protected override OraChangeNotificationGrant CreateObject(SerializerContext ctx)
            {
                return new OraChangeNotificationGrant((OraKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraChangeNotificationGrant>
        {
            public Builder(OraChangeNotificationGrant origin = null)
                : base(origin)
            {
            }

            public override int TypeId
            {
                get { return OraConstants.ChangeNotificationGrant; }
            }

            /// <summary>
            /// An origin node is copied under the builder's CopyTrackerToken; without one, OraEmit
            /// builds from Comments, and an ArgumentNullException is turned into the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override OraChangeNotificationGrant BuildImpl()
            {
                if (Origin is object)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return OraEmit.Instance.ChangeNotificationGrant(Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
