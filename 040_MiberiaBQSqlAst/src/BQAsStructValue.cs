/*
 * Defines an immutable syntax node with two children, an Aas keyword and a StructValue keyword,
 * that can serve as a select-body start option. Public constructors check both children through
 * MemberValidation, then hand off to protected constructors that store them. GetSlot and SlotCount
 * expose the children by index, and Serializer writes and reads them in that same order. New
 * instances come from BQEmit through Copy, Replace or the nested Builder, while NodeFactory makes
 * error nodes from a location or from raw text.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.BQ.Sql.Ast
{
    public class BQAsStructValue : BQCompound, ISqlSelectBodyStartOption
    {
        public readonly SqlKeyword Aas;
        public readonly BQStructValueKeyword StructValue;

        public const string NodeName = "AsStructValue";

        
        /// <summary>
        /// Validation runs inside the this(...) argument list, so it happens before any constructor
        /// body. MemberValidation either throws or returns true, so the ternary always passes aas
        /// through and never uses default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal BQAsStructValue(SqlKeyword aas, BQStructValueKeyword structValue) : this(MemberValidation(aas, structValue) ? aas : default, structValue, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword aas, BQStructValueKeyword structValue)
        {
            // The ?? chain yields the name of the first null member, or null when neither is null.
            // For example, with both children null the reported parameter name is "Aas".
            var noNullNodes = default(string) ??
                (aas == null ? "Aas" : null) ??
                (structValue == null ? "StructValue" : null) ??
                default(string);

            if (noNullNodes != null)
            {
                throw new ArgumentNullException(noNullNodes, "BQAsStructValue must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Stores the children without validating them. Serializer.CreateObject reaches this
        /// overload, so deserialized nodes are not checked by MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAsStructValue(SqlKeyword aas, BQStructValueKeyword structValue, int __filler) : base(0)
        {
            Aas = aas;
            StructValue = structValue;
        }

        [ExcludeFromCodeCoverage]
        internal BQAsStructValue(SqlKeyword aas, BQStructValueKeyword structValue, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(aas, structValue) ? aas : default, structValue)
        {
        }

        [ExcludeFromCodeCoverage]
            protected BQAsStructValue(ref LocationInfo locationInfo, SqlKeyword aas, BQStructValueKeyword structValue) : base(ref locationInfo, false)
            {
                Aas = aas;
                StructValue = structValue;
            }

        [ExcludeFromCodeCoverage]
        protected BQAsStructValue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory for raw text. The location-only overload
        /// below passes true as the error flag and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal BQAsStructValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal BQAsStructValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected BQAsStructValue(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => BQConstants.AsStructValue;

        /// <summary>
        /// Index 0 is Aas and index 1 is StructValue, and any other index throws. This order must
        /// agree with SlotCount and with the serializer's write order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(Aas);
            }
            if (index == 1)
            {
                return slot.Fill(StructValue);
            }
            
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// Built on the first access of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = default;

        [ExcludeFromCodeCoverage]
        public static Factory<BQAsStructValue, BQAsStructValue.Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// A null structValue keeps the current one, so Copy cannot clear it, and Aas is always
        /// carried over unchanged. The new node is passed to TrackCopy with the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQAsStructValue Copy(BQStructValueKeyword structValue = null, 
                        ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = BQEmit.Instance.CreateAsStructValue(
                            Aas, 
                            structValue == null ? StructValue : structValue);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        /// <summary>
        /// Key that Serializer returns to identify this node type's serialized form.
        /// </summary>
        private const long uniqueKey = 639276723730187679L;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAsStructValue>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(BQAsStructValue node, SerializerContext ctx)
            {
                ctx.Write(node.Aas);
                ctx.Write(node.StructValue);
            }

            /// <summary>
            /// Reads the children in the order WriteChildren writes them, Aas first and then
            /// StructValue. Changing the order on one side without the other breaks the round trip.
            /// </summary>
            protected override BQAsStructValue CreateObject(SerializerContext ctx)
            {
                var aas = (SqlKeyword) ctx.Read();
                var structValue = (BQStructValueKeyword) ctx.Read();

                return new BQAsStructValue(aas, structValue, 0);
            }
        }

        /// <summary>
        /// Rebuilds the node through BQEmit, passing each child through ctx.Apply in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateAsStructValue(
                ctx.Apply(Aas),
                ctx.Apply(StructValue));
        }


        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<BQAsStructValue, Builder>
        {
            [ExcludeFromCodeCoverage]
            protected override BQAsStructValue CreateErrorNode(ref LocationInfo location)
            {
                return new BQAsStructValue(ref location);
            }

            [ExcludeFromCodeCoverage]
            protected override BQAsStructValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new BQAsStructValue(text);
            }

            [ExcludeFromCodeCoverage]
            public override Builder CreateBuilder(BQAsStructValue node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAsStructValue>
        {
            /// <summary>
            /// Only StructValue can be edited here, because the builder holds no Aas.
            /// </summary>
            BQStructValueKeyword structValue;

            public Builder(BQAsStructValue origin = default) : base(origin)
            {
                if (origin != null)
                {
                    structValue = origin.StructValue;
                }
            }

            public override int TypeId => BQConstants.AsStructValue;

            public BQStructValueKeyword StructValue
            {
                get { return structValue; }
                set
                {
                    // Null is refused only when building from scratch. With an origin, null is
                    // stored, and Copy in BuildImpl then keeps the origin's StructValue. Every
                    // assignment marks the builder as modified.
                    if (Origin == null && object.ReferenceEquals(null, value)) throw new ArgumentNullException(nameof(value), "StructValue value can't be null.");
                    structValue = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the node comes from Copy and keeps the origin's Aas. Otherwise
            /// BQEmit builds it from structValue and Comments, and an ArgumentNullException there,
            /// for example when StructValue was never set, is replaced by the exception from
            /// GetMissingMemberException.
            /// </summary>
            protected override BQAsStructValue BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(structValue, CopyTrackerToken);

                try
                {
                    return BQEmit.Instance.AsStructValue(
                        structValue, 
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }

    }
}
