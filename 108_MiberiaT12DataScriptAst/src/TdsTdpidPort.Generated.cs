/*
 * Defines an immutable node made of a colon punctuator followed by a port literal, together with
 * the code that constructs, copies, rewrites and serializes it. The internal constructors reject a
 * null colon or port before storing them, while the error-node constructors keep only a location
 * or raw text. Children are exposed in slot order, colon then port, and the serializer writes and
 * reads them in that same order. Builder tracks only the port. With an origin node it copies that
 * node and keeps its colon; otherwise it passes the port and the comments to TdsEmit.TdpidPort.
 */
using System;
using System.Diagnostics.CodeAnalysis;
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
    public class TdsTdpidPort : TdsCompound
    {
        #region Children 
        /// <summary>
        /// Slot 0 holds the separator. Copy and Builder never change it once the node exists.
        /// </summary>
        public readonly TdsPunctuator Colon;
        /// <summary>
        /// Slot 1 holds the port literal. This is the only child that Copy and Builder can replace.
        /// </summary>
        public readonly TdsLiteral Port;
        #endregion
        public const string NodeName = "TdpidPort";

        /// <summary>
        /// Filled in on the first read of Factory and shared by later reads.
        /// </summary>
        private static NodeFactory factory;

        #region Constructors
        /// <summary>
        /// The conditional only forwards colon after MemberValidation returns. A null colon or port
        /// throws first, so the storing constructor never sees one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpidPort(
            TdsPunctuator colon,
            TdsLiteral port
            ) : this(MemberValidation(colon, port) ? colon : default, port, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsPunctuator colon,
            TdsLiteral port
)
        {
            // Checks colon before port; when both are null, the exception names Colon.
            var name =
                                        colon == null ? "Colon" : 
                                        port == null ? "Port" : 
                                        null;
            if (name != null) {
                // The parameter name in this exception is what identifies the absent child to the
                // caller.
                throw new ArgumentNullException(name, "TdsTdpidPort must not contain null members.");
            } else {
                return true;
            }
        }
        /// <summary>
        /// Stores the children without a null check. The serializer uses this overload, and the
        /// trailing int only separates it from the validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidPort(
            TdsPunctuator colon,
            TdsLiteral port,
            int __filler
            ) : base(0)
        {
            this.Colon = colon;
            this.Port = port;
        }
        #endregion
        #region Error node constructors and children management methods
        /// <summary>
        /// Validates the children like the first constructor but also records where the node came
        /// from, by passing locationInfo by ref.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsTdpidPort(
TdsPunctuator colon,
TdsLiteral port,
            ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(colon, port) ? colon : default, port)
        { 
        }

        /// <summary>
        /// Marks the node as not an error while still attaching a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidPort(
            ref LocationInfo locationInfo,
            TdsPunctuator colon,
            TdsLiteral port
            ) : base(ref locationInfo, false)
        {
            this.Colon = colon;
            this.Port = port;
        }

        /// <summary>
        /// The caller chooses whether the node is flagged as an error. Colon and Port are left
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsTdpidPort(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text. NodeFactory creates it when only text is known.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpidPort(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Error node at a location, with isError forced to true and no children stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsTdpidPort(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsTdpidPort(PlainAtom node)
           : base(node)
        {
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                // Builder.TypeId returns the same constant, which ties a builder to the node kind
                // it makes.
                return TdsConstants.TdpidPort;
            }
        }

        #region Children Management
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Colon comes before Port, which matches both SlotCount and the serializer's write
            // order.
            switch (index)
            {
                case 0: return slot.Fill(Colon);
                case 1: return slot.Fill(Port);
                // Any index outside 0 to 1 is rejected.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Kept in step with the two cases in GetSlot.
                return 2;
            }
        }

        #endregion

        #region Factory & Builder & Replacer
        [ExcludeFromCodeCoverage]
        public static Factory<TdsTdpidPort, Builder> Factory
        {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null port means "keep the current port", because of the fallback with ??. The colon is
        /// always taken from this node. TrackCopy then associates the new node with this one using
        /// the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsTdpidPort Copy(TdsLiteral port = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = TdsEmit.Instance.CreateTdpidPort(Colon, port ?? Port);
            TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and the node is rebuilt from
            // the results.
            return TdsEmit.Instance.CreateTdpidPort(
                ctx.Apply(Colon),
                ctx.Apply(Port)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsTdpidPort, Builder>
        {
            protected override TdsTdpidPort CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTdpidPort(ref location);
            }

            protected override TdsTdpidPort CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTdpidPort(text);
            }

            public override Builder CreateBuilder(TdsTdpidPort node)
            {
                return new Builder(node);
            }
        }
        #endregion

        #region Serialization
        /// <summary>
        /// Serves as the serializer Key that identifies this node type in stored data.
        /// </summary>
        const long uniqueKey = 639276723739106669L;

        /// <summary>
        /// Made discoverable through MEF by exporting it as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTdpidPort>
        {
            public override long Key
            { get { return TdsTdpidPort.uniqueKey; } }

            protected override void WriteChildren(TdsTdpidPort node, SerializerContext ctx)
            {
                // Colon is written first and Port second; CreateObject relies on exactly this
                // order.
                ctx.Write(node.Colon);
                ctx.Write(node.Port);
            }

            protected override TdsTdpidPort CreateObject(SerializerContext ctx)
            {
                // The two casts read the children back in write order. Construction bypasses
                // MemberValidation.
                return new TdsTdpidPort((TdsPunctuator)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
            }
        }
    #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsTdpidPort>
        {
            /// <summary>
            /// Copied from the origin, so a builder over an existing node starts with that node's
            /// port.
            /// </summary>
            TdsLiteral port = default;
            public Builder(TdsTdpidPort origin = null) : base(origin)
            {
                if (origin != null) {
                    port = origin.Port;
                }
            }

            public override int TypeId { get { return TdsConstants.TdpidPort; } }

            /// <summary>
            /// Gets or sets the Port Child node.
            /// </summary>
            public TdsLiteral Port {
                get {
                    return port;
                }
                set {
                    // Without an origin there is no fallback value, so null is refused at once.
                    // With an origin, null is accepted because Copy then keeps the origin's port.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "Port value can't be null.");
                    }
                    port = value;
                    SetModified();
                }
            }
            /// <summary>
            /// Nothing in this builder sets the colon. With an origin, the colon comes from that
            /// node; otherwise only the port and the comments are handed to TdsEmit.
            /// </summary>
            protected override TdsTdpidPort BuildImpl()
            {
                if (Origin != null) {
                    // If port is null here, Copy falls back to the origin's own port.
                    return Origin.Copy(port, CopyTrackerToken);
                }
                try {
                    return TdsEmit.Instance.TdpidPort(
                        port,
                        Comments
                    );
                } catch (ArgumentNullException ex) {
                    // Rethrows a null-member error as the base class's missing-member exception,
                    // so callers get a single kind of failure.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
    }
}
