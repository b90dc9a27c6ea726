// Added: the PowerCenter AST's literal node (InfPcLiteral, tag Literal, holding each attribute value), which its
// node classes, InfPcEmit and the delegate provider use but the first commit does not hold; written from those callers after the DTSX AST's DtsxLiteral (037).
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.InfPc.AST
{
    /// <summary>
    /// Syntax node for an attribute or text value; its single child slot holds the literal value.
    /// </summary>
    public class InfPcLiteral : InfPcCompound
    {
        public readonly InfPcLiteralValue Value;
        public new const string NodeName = "Literal";

        /// <summary>The value's text without its enclosing double quotes (see InfPcLiteralValue.AsString).</summary>
        public string AsString() => Value.AsString();

        /// <summary>
        /// Writes the value as element text with one pair of enclosing double quotes removed, for
        /// example "\"abc\"" becomes abc. XmlWriter escapes any markup characters.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer) => writer.WriteString(Value.AsString());

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null value throws
        /// ArgumentNullException before any base constructor runs. Its result is always true, so
        /// the value passes through unchanged, and default(int) selects the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal InfPcLiteral(InfPcLiteralValue value)
                : this(MemberValidation(value) ? value : null, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(InfPcLiteralValue value)
        {
            if (value == null) {
                // The parameter name given to the exception is the node name "Literal", not
                // "value".
                throw new ArgumentNullException(InfPcLiteral.NodeName, "InfPcLiteral must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int parameter only keeps this overload apart from the public-facing one. It assigns
        /// Value without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected InfPcLiteral(InfPcLiteralValue value, int __filler) :
                base(0)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal InfPcLiteral(InfPcLiteralValue value, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(value) ? value : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected InfPcLiteral(ref LocationInfo locationInfo, InfPcLiteralValue value) :
                base(ref locationInfo, false)
        {
            this.Value = value;
        }

        /// <summary>
        /// Error-node constructor used by the factory. Value is never assigned and stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcLiteral(Sequence<PlainAtom> text) :
                base(text)
        {
        }

        /// <summary>
        /// Error-node constructor that passes true to the base, where the valid-node constructor
        /// passes false. Value stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal InfPcLiteral(ref LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                return InfPcConstants.Literal;
            } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, which matches SlotCount returning 1. Any other index throws.
            if (index == 0) {
                return slot.Fill(this.Value);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get {
                return 1;
            } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<InfPcLiteral, Builder>
        {
            protected override InfPcLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new InfPcLiteral(ref location);
            }

            protected override InfPcLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new InfPcLiteral(text);
            }

            public override Builder CreateBuilder(InfPcLiteral node)
            {
                return new Builder(node);
            }
        }

        private static InfPcLiteral.NodeFactory factory = default(InfPcLiteral.NodeFactory);
        [ExcludeFromCodeCoverage]
        public static Factory<InfPcLiteral, Builder> Factory {
            get {
                // Created on first access without locking, so concurrent first calls may each
                // build a factory, and the last assignment is kept.
                return ((factory != null) ? factory : (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Identifies this node type in serialized data. Changing it leaves streams written with
        /// the old key unreadable by this serializer.
        /// </summary>
        private const long uniqueKey = 639276723730872004;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<InfPcLiteral>
        {
            public override long Key {
                get {
                    return InfPcLiteral.uniqueKey;
                }
            }

            protected override void WriteChildren(InfPcLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The single child written here must match what CreateObject reads back.
                ctx.Write(node.Value);
            }

            protected override InfPcLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The cast assumes the stored item is an InfPcLiteralValue.
                InfPcLiteralValue p0 = ((InfPcLiteralValue)(ctx.Read()));
                // default converts to int, so this calls the filler constructor and skips
                // MemberValidation.
                return new InfPcLiteral(p0, default);
            }
        }

        [ExcludeFromCodeCoverage]
        public InfPcLiteral Copy(InfPcLiteralValue value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument means "keep the current value", so Copy cannot produce a literal
            // with a null Value.
            InfPcLiteral result = InfPcEmit.Instance.CreateLiteral(value == null ? this.Value : value);
            // Links the new node to this one as a copy, using the given token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to the value child and emits a new literal instead of changing
            // this node.
            return InfPcEmit.Instance.CreateLiteral(ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<InfPcLiteral>
        {
            private InfPcLiteralValue value;

            /// <summary>
            /// Starts from the origin's value, so a builder made from an existing node needs no
            /// assignment before Build.
            /// </summary>
            public Builder(InfPcLiteral origin = default) :
                    base(origin)
            {
                if (origin != null) {
                    this.value = origin.Value;
                }
            }

            public override int TypeId { get {
                    return InfPcConstants.Literal;
                } }

            public InfPcLiteralValue Value { get {
                    return this.value;
                } set {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // stored, and BuildImpl passes it to Copy, which then keeps the origin's
                    // value.
                    if ((this.Origin == null && value == null)) {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    base.SetModified();
                } }

            protected override InfPcLiteral BuildImpl()
            {
                // With an origin, the result goes through Copy so the copy is tracked. An unset or
                // null value falls back to the origin's value.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(value, CopyTrackerToken);
                }
                // Without an origin, a null value makes the emitter throw ArgumentNullException.
                // That exception is reported as a missing-member error naming this builder's
                // member.
                try {
                    return InfPcEmit.Instance.Literal(value);
                }
                catch (ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
