// Added: the node of tag Literal (DtsxConstants.Literal) that every DTSX attribute and text value is
// held in; DtsxEmit.CreateLiteral, DtsxLiteralMatcher, LiteralDelegate and the node classes use it,
// but the first commit does not hold it. Written from those callers, after DtsxName.
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Syntax node for an attribute or text value; its single child slot holds the literal value.
    /// </summary>
    public class DtsxLiteral : DtsxCompound
    {
        /// <summary>
        /// The single child, held in slot 0. The error-node constructors never assign it, so it
        /// stays null on nodes built only from text or a location.
        /// </summary>
        public readonly DtsxLiteralValue Value;
        public new const string NodeName = "Literal";

        /// <summary>The value's text without its enclosing double quotes (see DtsxLiteralValue.AsString).</summary>
        public string AsString() => Value.AsString();

        /// <summary>
        /// Writes only the value's text, escaped by XmlWriter, with no element of its own. The
        /// caller must already have opened the element or attribute this value belongs to.
        /// </summary>
        public override void WriteTo(System.Xml.XmlWriter writer) => writer.WriteString(Value.AsString());

        /// <summary>
        /// MemberValidation either throws on null or returns true, so the null branch of the
        /// conditional is never taken. The node built here gets no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxLiteral(DtsxLiteralValue value)
                : this(MemberValidation(value) ? value : null, default(int))
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteralValue value)
        {
            if (value == null) {
                // Throws rather than returning false, because the builder relies on
                // ArgumentNullException to report a missing member. The parameter name passed is
                // NodeName.
                throw new ArgumentNullException(DtsxLiteral.NodeName, "DtsxLiteral must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validation. The serializer's CreateObject reaches this overload, so a
        /// value read back from the stream is not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxLiteral(DtsxLiteralValue value, int __filler) :
                base(0)
        {
            this.Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal DtsxLiteral(DtsxLiteralValue value, ref LocationInfo locationInfo) :
                this(ref locationInfo, MemberValidation(value) ? value : null)
        {
        }

        /// <summary>
        /// Reached only after validation, from the internal constructor, and marks the node as not
        /// an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxLiteral(ref LocationInfo locationInfo, DtsxLiteralValue value) :
                base(ref locationInfo, false)
        {
            this.Value = value;
        }

        /// <summary>
        /// Error-node constructor built from raw text; Value is left null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxLiteral(Sequence<PlainAtom> text) :
                base(text)
        {
        }

        /// <summary>
        /// Error-node constructor built from a location; it marks the node as an error and leaves
        /// Value null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxLiteral(ref LocationInfo locationInfo) :
                base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get {
                // Must stay equal to Builder.TypeId, which returns the same constant.
                return DtsxConstants.Literal;
            } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching a SlotCount of 1.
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
        private class NodeFactory : Factory<DtsxLiteral, Builder>
        {
            protected override DtsxLiteral CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxLiteral(ref location);
            }

            protected override DtsxLiteral CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxLiteral(text);
            }

            public override Builder CreateBuilder(DtsxLiteral node)
            {
                return new Builder(node);
            }
        }

        private static DtsxLiteral.NodeFactory factory = default(DtsxLiteral.NodeFactory);
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxLiteral, Builder> Factory {
            get {
                // The factory is created on first access and then cached in the static field.
                return ((factory != null) ? factory : (factory = new NodeFactory()));
            }
        }

        /// <summary>
        /// Serializer key for this node type. Changing it breaks reading data already written under
        /// the old key.
        /// </summary>
        private const long uniqueKey = 639276723910180488;

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxLiteral>
        {
            public override long Key {
                get {
                    return DtsxLiteral.uniqueKey;
                }
            }

            protected override void WriteChildren(DtsxLiteral node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // CreateObject must read back exactly what is written here, which is one value.
                ctx.Write(node.Value);
            }

            protected override DtsxLiteral CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                DtsxLiteralValue p0 = ((DtsxLiteralValue)(ctx.Read()));
                // The default literal binds to the int filler overload, because a ref LocationInfo
                // parameter cannot take it. Validation is therefore bypassed.
                return new DtsxLiteral(p0, default);
            }
        }

        [ExcludeFromCodeCoverage]
        public DtsxLiteral Copy(DtsxLiteralValue value = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A null argument keeps the current value, so Copy cannot clear it. For example,
            // Copy() gives a new node holding this.Value, linked to this node by TrackCopy.
            DtsxLiteral result = DtsxEmit.Instance.CreateLiteral(value == null ? this.Value : value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(ReplacerContext ctx)
        {
            // Rewriting always yields a new node from the rewritten value instead of changing this
            // one.
            return DtsxEmit.Instance.CreateLiteral(ctx.Apply(this.Value));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<DtsxLiteral>
        {
            private DtsxLiteralValue value;

            public Builder(DtsxLiteral origin = default) :
                    base(origin)
            {
                // Without an origin the value starts null and must be set before Build.
                if (origin != null) {
                    this.value = origin.Value;
                }
            }

            public override int TypeId { get {
                    return DtsxConstants.Literal;
                } }

            public DtsxLiteralValue Value { get {
                    return this.value;
                } set {
                    // Null is refused only when there is no origin. With an origin, setting null
                    // leads BuildImpl to call Copy(null), which keeps the origin's value.
                    if ((this.Origin == null && value == null)) {
                        throw new ArgumentNullException("value", "Value value can't be null.");
                    }
                    this.value = value;
                    base.SetModified();
                } }

            protected override DtsxLiteral BuildImpl()
            {
                // With an origin, building copies it so that copy tracking carries this builder's
                // token.
                if ((this.Origin != null)) {
                    return this.Origin.Copy(value, CopyTrackerToken);
                }
                try {
                    return DtsxEmit.Instance.Literal(value);
                }
                catch (ArgumentNullException e) {
                    // An ArgumentNullException raised while creating the node is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
