/*
 * Defines an immutable syntax-tree node that holds a checkpoint keyword followed by an integer
 * literal, along with its factory, serializer and builder. The internal constructors reject null
 * children. The serializer instead uses the unvalidated filler overload. Generic tree walkers
 * reach the children through GetSlot in a fixed order: keyword first, then literal. Copy, Replace
 * and the Builder never change a node; each creates a new one through TdsEmit. The Builder can
 * edit only the integer literal, and Copy always reuses this node's keyword.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsFLCheckPoint : TdsCompound, IFLoadAst
    {
        /// <summary>
        /// Keyword token of the node. It is reported as slot 0 and written first by the serializer.
        /// </summary>
        public readonly TdsKeyword Checkpoint;
        /// <summary>
        /// Integer literal. It is slot 1, comes second in serialized order, and is the only member
        /// the Builder can change.
        /// </summary>
        public readonly TdsLiteralExpr Integer;
        public const string NodeName = "FLCheckPoint";

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// the base constructor executes. The conditional never passes null on, because validation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLCheckPoint(TdsKeyword checkpoint, TdsLiteralExpr integer)
            : this(MemberValidation(checkpoint, integer) ? checkpoint : null, integer, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TdsKeyword checkpoint, TdsLiteralExpr integer)
        {
            // Checks Checkpoint before Integer, so when both are null the exception names
            // Checkpoint.
            string name =
                checkpoint == null ? "Checkpoint" :
                integer == null ? "Integer" : null;
            if (name != null)
            {
                throw new System.ArgumentNullException(name,
                  "TdsFLCheckPoint must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter exists only to tell this overload apart from the validating one. It
        /// skips the null checks, which lets the serializer rebuild nodes from stored children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPoint(TdsKeyword checkpoint, TdsLiteralExpr integer, int __filler)
            : base(0)
        {
            this.Checkpoint = checkpoint; this.Integer = integer;
        }

        /// <summary>
        /// Applies the same validation as the location-free constructor, then records the source
        /// location through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsFLCheckPoint(TdsKeyword checkpoint, TdsLiteralExpr integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(checkpoint, integer) ? checkpoint : null, integer)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPoint(ref LocationInfo locationInfo, TdsKeyword checkpoint, TdsLiteralExpr integer)
            : base(ref locationInfo, false)
        {
            this.Checkpoint = checkpoint; this.Integer = integer;
        }

        /// <summary>
        /// Lets derived types set a location and an explicit error flag without children, so both
        /// fields stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPoint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory for raw text. Checkpoint and Integer stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLCheckPoint(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// The location-only variant always marks the node as an error and leaves both children
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsFLCheckPoint(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsFLCheckPoint(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.FLCheckPoint; } }

        /// <summary>
        /// Maps slot indexes to children in the same order the serializer uses. Any index other
        /// than 0 or 1 throws, which matches a SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Checkpoint);
            if (index == 1) return slot.Fill(Integer);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// A null integer argument falls back to the current Integer, so Copy() with no arguments
        /// produces a clone with the same children. The new node and the optional token source are
        /// then handed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsFLCheckPoint Copy(TdsLiteralExpr integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateFLCheckPoint(Checkpoint, integer ?? Integer);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Passes each child through the replacer context and emits a fresh node, because the
        /// readonly fields cannot be changed in place.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateFLCheckPoint(ctx.Apply(Checkpoint), ctx.Apply(Integer));
        }

        /// <summary>
        /// Created lazily on the first Factory access, then reused from this static field on later
        /// calls.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdsFLCheckPoint, TdsFLCheckPoint.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdsFLCheckPoint, TdsFLCheckPoint.Builder>
        {
            protected override TdsFLCheckPoint CreateErrorNode(ref LocationInfo location)
            {
                return new TdsFLCheckPoint(ref location);
            }
            protected override TdsFLCheckPoint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsFLCheckPoint(text);
            }
            public override TdsFLCheckPoint.Builder CreateBuilder(TdsFLCheckPoint node)
            {
                return new TdsFLCheckPoint.Builder(node);
            }
        }

        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723738916303L;

        /// <summary>
        /// Exported as an ISerializerDelegate for composition. WriteChildren and CreateObject must
        /// agree on order: keyword first, then literal. The casts in CreateObject throw if the
        /// stream holds other non-null types at those positions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsFLCheckPoint>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(TdsFLCheckPoint node, SerializerContext ctx)
            {
                ctx.Write(node.Checkpoint);
                ctx.Write(node.Integer);
            }
            protected override TdsFLCheckPoint CreateObject(SerializerContext ctx)
            {
                return new TdsFLCheckPoint((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsFLCheckPoint>
        {
            /// <summary>
            /// When editing an existing node, the integer member is seeded from it, so BuildImpl
            /// copies with either the unchanged literal or an updated one.
            /// </summary>
            public Builder(TdsFLCheckPoint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    integer.Value = origin.Integer;
                }
            }

            public override int TypeId
            {
                get { return TdsConstants.FLCheckPoint; }
            }

            public TdsLiteralExpr Integer
            {
                get { return integer.Value; }
                // Null is rejected when set, so a builder can lack an integer only if it was never
                // given one.
                set { integer.SetValue(value ?? throw new System.ArgumentNullException("value", "Integer value can't be null."), this); }
            }

            public TBuilder GetIntegerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref integer);
            }

            public void SetIntegerBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                integer.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound to the integer field by reference, so callers can read or
            /// replace the literal through the builder.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetIntegerSlot() { return CreateMemberProxy(this, (builder) => ref builder.integer); }
            Member<TdsLiteralExpr> integer;

            /// <summary>
            /// With an origin, the builder copies it using the current literal; if
            /// integer.GetValue() returns null, Copy keeps the origin's literal. Without an origin,
            /// TdsEmit builds the node from the literal and the collected comments. An
            /// ArgumentNullException from that call is rethrown as the builder's missing-member
            /// exception.
            /// </summary>
            protected override TdsFLCheckPoint BuildImpl()
            {
                if (Origin != null) return Origin.Copy(integer.GetValue(), CopyTrackerToken);
                try
                {
                    return TdsEmit.Instance.FLCheckPoint(integer.GetValue(), Comments);
                }catch(System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
