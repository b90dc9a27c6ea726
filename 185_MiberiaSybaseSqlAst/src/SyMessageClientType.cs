/*
 * Represents a syntax-tree node with two children: a SqlKeyword Type and a SyMessageTypeKeyword
 * MessageType. It also supplies the code around the node: validated and unchecked constructors,
 * error-node constructors, indexed slot access, copying, replacement, a lazily created factory, a
 * serializer and a builder. The validated constructors check both children for null before
 * chaining to the protected constructors that store them. Copy, Replace and the builder all
 * produce new nodes through SyEmit.Instance, because both fields are readonly. The serializer
 * writes the two children in slot order and reads them back in the same order through the
 * unchecked constructor.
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

    public class SyMessageClientType : SyCompound
    {
        public readonly SqlKeyword Type;
        public readonly SyMessageTypeKeyword MessageType;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so the null check happens
        /// before the base constructor. The ternary always yields type, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SyMessageClientType(SqlKeyword type, SyMessageTypeKeyword messageType)
            : this(MemberValidation(type, messageType) ? type : null, messageType, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation (SqlKeyword type, SyMessageTypeKeyword messageType)
        {
            // Type is checked first, so if both are null the exception names "Type". If only
            // MessageType is null, it names "MessageType".
            string memberName = type == null ? "Type" : messageType == null ? "MessageType" : null;
            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SyMessageClientType must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused __filler argument gives this unchecked constructor a signature distinct from
        /// the internal two-argument one. The serializer calls it, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageClientType(SqlKeyword type, SyMessageTypeKeyword messageType, int __filler)
            : base(0)
        {
            this.Type = type;
            this.MessageType = messageType;
        }

        [ExcludeFromCodeCoverage]
        internal SyMessageClientType(SqlKeyword type, SyMessageTypeKeyword messageType, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(type, messageType) ? type : null, messageType)
        {
        }

        /// <summary>
        /// Passing false for the error flag makes nodes built here with a location regular nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SyMessageClientType(ref LocationInfo locationInfo, SqlKeyword type, SyMessageTypeKeyword messageType)
            : base(ref locationInfo, false)
        {
            this.Type = type;
            this.MessageType = messageType;
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageClientType(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SyMessageClientType(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// The factory uses this constructor and the text overload to build error nodes, which are
        /// marked true and leave both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SyMessageClientType(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SyMessageClientType(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.MessageClientType; } } 

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Type and slot 1 is MessageType. This order must agree with SlotCount and
            // with the serializer's write order.
            switch(index)
            {
            case 0: return slot.Fill(this.Type);
            case 1: return slot.Fill(this.MessageType);
            default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        private static Factory<SyMessageClientType, SyMessageClientType.Builder> factory;

        [ExcludeFromCodeCoverage]
        public static Factory<SyMessageClientType, SyMessageClientType.Builder> Factory
        {
            get
            {
                // The factory is created on first access and kept in the static field for later
                // calls.
                return factory ?? (factory = new NodeFactory());
            }
        }
        /// <summary>
        /// A null messageType keeps the current MessageType, so a copy cannot clear it, and Type is
        /// always carried over unchanged. TrackCopy then records the result against the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SyMessageClientType Copy(SyMessageTypeKeyword messageType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result=SyEmit.Instance.CreateMessageClientType(Type, messageType==null?MessageType:messageType);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child passes through ctx.Apply and a new node is built from the results,
            // leaving this node unchanged.
            return SyEmit.Instance.CreateMessageClientType(ctx.Apply(this.Type), ctx.Apply(this.MessageType));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyMessageClientType, SyMessageClientType.Builder>
        {
            protected override SyMessageClientType CreateErrorNode(ref LocationInfo location)
            {
                return new SyMessageClientType(ref location);
            }

            protected override SyMessageClientType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyMessageClientType(text);
            }

            public override SyMessageClientType.Builder CreateBuilder(SyMessageClientType node)
            {
                return new SyMessageClientType.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute lets MEF composition discover this serializer as an
        /// ISerializerDelegate. Key returns the class's uniqueKey constant to identify it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyMessageClientType>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(SyMessageClientType node, SerializerContext ctx)
            {
                ctx.Write(node.Type);
                ctx.Write(node.MessageType);
            }

            protected override SyMessageClientType CreateObject(SerializerContext ctx)
            {
                // Reads must follow WriteChildren's order, Type then MessageType. If the stream
                // holds an object of another type at either position, the cast throws.
                return new SyMessageClientType(
                        (SqlKeyword)ctx.Read(),
                        (SyMessageTypeKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723919716835L;
        public const string NodeName = "MessageClientType";

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyMessageClientType>
        {
            public Builder(SyMessageClientType origin=null) : base(origin)
            {
                // When starting from an existing node, the builder begins with that node's
                // MessageType, so building without setting anything reproduces the original's
                // children.
                if (origin!=null)
                {
                    messageType = origin.MessageType;
                }
            }

            public override int TypeId { get { return SyConstants.MessageClientType; } }

            private SyMessageTypeKeyword messageType;

            public SyMessageTypeKeyword MessageType { get { return messageType; } set {
                // Null is rejected only when there is no origin. With an origin, a null falls
                // through to Copy, which then keeps the origin's MessageType.
                if (Origin==null && value==null)throw new System.ArgumentNullException("value", "MessageType value can't be null.");
                        messageType = value; SetModified();} }

            /// <summary>
            /// With an origin, the result is a copy carrying the builder's messageType and
            /// copy-tracker token. Otherwise SyEmit.Instance.MessageClientType receives messageType
            /// and the comments, and any ArgumentNullException it throws becomes the builder's
            /// missing-member exception. Type has no builder property, so it comes only from the
            /// origin or from SyEmit.
            /// </summary>
            protected override SyMessageClientType BuildImpl()
            {
                if (Origin != null)
                {   return Origin.Copy(messageType, CopyTrackerToken); }
                else try 
                {   return SyEmit.Instance.MessageClientType(messageType, this.Comments); }
                catch(System.ArgumentNullException ex)
                { throw this.GetMissingMemberException(ex); }
            }
        }
    }
}
