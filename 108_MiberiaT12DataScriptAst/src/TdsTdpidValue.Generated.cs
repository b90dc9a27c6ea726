/*
 * Defines an immutable node made of a required literal, an optional operator and an optional
 * TdsTdpidPort child, together with the code that constructs, copies, rewrites and serializes it.
 * Only the literal is checked for null by the validating constructors; the two optional children
 * are Option values and are stored as given. Slots run literal, operator, port, and the serializer
 * writes and reads in that order, using Option's own Serialize and Read for the optional parts.
 * Builder models the operator as a nullable bool and the port as a Member that may hold either a
 * node or a nested builder. It resolves both when building, either through Copy on an origin node
 * or through TdsEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.T12Data.Script.Ast 
{
    public class TdsTdpidValue : TdsCompound
    {
        #region Children 
        /// <summary>
        /// Slot 0 holds the literal. It is the only child that must be non-null when a validating
        /// constructor is used.
        /// </summary>
        public readonly TdsLiteral TdPid;
        /// <summary>
        /// Slot 1 is an optional operator. Copy and Builder only ever put Operator.Point here or
        /// leave it empty.
        /// </summary>
        public readonly Option<TdsOperator> Point;
        /// <summary>
        /// Slot 2 holds an optional port node, such as a colon followed by a port number.
        /// </summary>
        public readonly Option<TdsTdpidPort> Port;
        #endregion
        public const string NodeName = "TdpidValue";

        private static NodeFactory factory;

        #region Constructors
        /// <summary>
        /// Only tdPid goes through MemberValidation. The Option arguments are passed straight to
        /// the storing overload selected by the literal 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpidValue(
            TdsLiteral tdPid,
            Option<TdsOperator> point,
            Option<TdsTdpidPort> port
            ) : this(MemberValidation(tdPid) ? tdPid : default, point, port, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsLiteral tdPid
)
        {
            // Only one child is checked, so the exception can only ever name TdPid.
            var name =
                                       tdPid == null ? "TdPid" : 
                                       null;
            if (name != null) {
                throw new ArgumentNullException(name, "TdsTdpidValue must not contain null members.");
            } else {
                return true;
            }
        }
        /// <summary>
        /// Stores all three children unchecked. The serializer calls this overload with values read
        /// from the stream.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidValue(
            TdsLiteral tdPid,
            Option<TdsOperator> point,
            Option<TdsTdpidPort> port,
            int __filler
            ) : base(0)
        {
            this.TdPid = tdPid;
            this.Point = point;
            this.Port = port;
        }
        #endregion
        #region Error node constructors and children management methods
        /// <summary>
        /// Same single null check as above, with a source location passed by ref to the storing
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpidValue(
TdsLiteral tdPid,
Option<TdsOperator> point,
Option<TdsTdpidPort> port,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tdPid) ? tdPid : default, point, port)
        { 
        }

        /// <summary>
        /// Records the location with isError false, so the node counts as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidValue(
            ref LocationInfo locationInfo,
            TdsLiteral tdPid,
            Option<TdsOperator> point,
            Option<TdsTdpidPort> port
            ) : base(ref locationInfo, false)
        {
            this.TdPid = tdPid;
            this.Point = point;
            this.Port = port;
        }

        /// <summary>
        /// Leaves all three children at their defaults and lets the caller pick the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidValue(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Text-based error node. None of the children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpidValue(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Location-based error node with isError true. NodeFactory creates it through
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpidValue(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTdpidValue(PlainAtom node)
           : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Matches Builder.TypeId, so the builder and the node agree on the node kind.
                return TdsConstants.TdpidValue;
            }
        }

        #region Children Management
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is literal, operator, port. It must agree with SlotCount, Replace and
            // WriteChildren.
            switch (index)
            {
                case 0: return slot.Fill(TdPid);
                // Options fill the slot themselves, which lets an empty operator or port be
                // represented without a null node.
                case 1: return Point.Fill(ref slot);
                case 2: return Port.Fill(ref slot);
                // Any index outside 0 to 2 is rejected.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Equals the three cases in GetSlot.
                return 3;
            }
        }

        #endregion

        #region Factory & Builder & Replacer
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTdpidValue, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Each argument is a change request. A null tdPid keeps the current literal. If point is
        /// null, the current operator is kept; true sets Operator.Point, and false sets an empty
        /// Option. A port without a value keeps the current port, while any value, even an empty
        /// Option, replaces it. For example, Copy(point: false) returns a node with the same
        /// literal and port but no operator.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTdpidValue Copy(TdsLiteral tdPid = null, bool? point = default, Option<TdsTdpidPort>? port = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Operator.Point is cast to TdsOperator and then to Option, and Option.Empty is cast
            // as well, so that both branches of the inner conditional have one type.
            var retNode = TdsEmit.Instance.CreateTdpidValue(tdPid ?? TdPid, point.HasValue ? (point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty) : Point, port.HasValue ? port.Value : Port);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, optional ones included, is passed through ctx.Apply in slot order before
            // the node is rebuilt.
            return TdsEmit.Instance.CreateTdpidValue(
                ctx.Apply(TdPid),
                ctx.Apply(Point),
                ctx.Apply(Port)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTdpidValue, Builder>
        {
            protected override TdsTdpidValue CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTdpidValue(ref location);
            }

            protected override TdsTdpidValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTdpidValue(text);
            }

            public override Builder CreateBuilder(TdsTdpidValue node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Returned as the serializer Key, so stored data maps back to this node type.
        /// </summary>
        const long uniqueKey = 639276723739108494L;

        /// <summary>
        /// Exported as an ISerializerDelegate so MEF composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTdpidValue>
        {
            public override long Key
            { get { return TdsTdpidValue.uniqueKey; } }

            protected override void WriteChildren(TdsTdpidValue node, SerializerContext ctx)
            {
                ctx.Write(node.TdPid);
                // The Options serialize themselves, which includes whether a value is present, so
                // an absent operator or port reads back as absent.
                node.Point.Serialize(ctx);
                node.Port.Serialize(ctx);
            }

            protected override TdsTdpidValue CreateObject(SerializerContext ctx)
            {
                // Reads the literal, operator and port left to right, the same order in which
                // WriteChildren wrote them.
                return new TdsTdpidValue((TdsLiteral)ctx.Read(), Option<TdsOperator>.Read(ctx), Option<TdsTdpidPort>.Read(ctx), 0);
            }
        }
    #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTdpidValue>
        {
            TdsLiteral tdPid = default;
            /// <summary>
            /// The operator is reduced to a flag: null means not set, and true means a Point
            /// operator.
            /// </summary>
            bool? point = default;
            /// <summary>
            /// Holds either a port node or a nested builder. GetPortBuilder, SetPortBuilder and
            /// GetPortSlot all work on this one field.
            /// </summary>
            Member<TdsTdpidPort> port = default;
            public Builder(TdsTdpidValue origin = null) : base(origin)
            {
                if (origin != null) {
                    tdPid = origin.TdPid;
                    if (origin.Point.HasValue) {
                        // This branch runs only when the origin has an operator, so point becomes
                        // true here. With no operator it stays null, and Copy then keeps the
                        // origin's empty operator.
                        point = origin.Point.HasValue;
                    }
                    if (origin.Port.HasValue) {
                        // Only a present port is copied. An absent one leaves the Member at its
                        // default.
                        port.Value = origin.Port.Value;
                    }
                }
            }

            public override int TypeId { get { return TdsConstants.TdpidValue; } }

            /// <summary>
            /// Gets or sets the TdPid Child node.
            /// </summary>
            public TdsLiteral TdPid {
                get {
                    return tdPid;
                }
                set {
                    // Null is only allowed when an origin exists, because Copy then falls back to
                    // the origin's literal.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "TdPid value can't be null.");
                    }
                    tdPid = value;
                    SetModified();
                }
            }
            public bool? Point {
                get {
                    return point;
                }
                set {
                    point = value;
                    SetModified();
                }
            }
            public TdsTdpidPort Port {
                get {
                    return port.Value;
                }
                set {
                    // Unlike the other setters, this one does not call SetModified itself. It
                    // hands both the value and this builder to Member.SetValue.
                    port.SetValue(value, this);
                }
            }
            /// <summary>
            /// Gets or creates a builder for the Port property.
            /// -Fills it with the current value if it was not empty or a Builder
            /// on the same type as the base node.
            /// -Don't use after calling the Port property setter.
            /// </summary>
            public TBuilder GetPortBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdsTdpidPort where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref, so GetBuilder works on this builder's own port
                // member.
                return GetBuilder(factory, ref port);
            }
            /// <summary>
            /// Sets a builder to initialize the Port property.
            /// -Use this method if you need the builder type to be different
            /// from the node type, for example an ErrorBuilder.
            /// </summary>
            public void SetPortBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsTdpidPort
            {
                // Stores a builder of any compatible type. At build time it is preferred over a
                // plain port value.
                port.SetBuilder(builder, this);
            }
            public MemberProxy<TdsTdpidPort> GetPortSlot()
            {
                // The lambda returns a ref to the port field, so the proxy reads and writes this
                // builder's member directly.
                return CreateMemberProxy(this, (Builder builder) => ref builder.port);
            }
            protected override TdsTdpidValue BuildImpl()
            {
                if (Origin != null) {
                    // A nested port builder, if present, is built first and takes precedence over
                    // port.Value. Wrapping the result with Option.New gives Copy a port argument
                    // that has a value, so the origin's port is replaced rather than kept. A null
                    // tdPid or point still keeps the origin's literal or operator.
                    return Origin.Copy(tdPid, point, Option.New(port.Builder?.Build() ?? port.Value), CopyTrackerToken);
                }

                try {
                    // Without an origin, the port is resolved the same way, and the literal, the
                    // operator flag, the port and the comments go to TdsEmit.TdpidValue.
                    return TdsEmit.Instance.TdpidValue(
                        tdPid,
                        point,
                        port.Builder?.Build() ?? port.Value,
                        Comments
                    );
                } catch (ArgumentNullException ex) {
                    // A null-member error from node creation is rethrown as the base class's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
