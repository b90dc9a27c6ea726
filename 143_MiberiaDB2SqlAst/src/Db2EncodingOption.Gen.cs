/*
 * Represents an ENCODING option of a Db2 importing clause as an immutable syntax node with two
 * children: the ENCODING keyword and its value keyword. Nodes come from several places: validating
 * constructors, the serializer, Copy and Replace (both of which go through Db2Emit), and the
 * nested Builder. The Builder edits only Value, and it either copies an origin node or asks
 * Db2Emit for a new one. Tree walkers read the children through GetSlot in the fixed order
 * ENCODING, Value, which is also the order the serializer writes and reads them.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.DB2.Sql.Ast {
    [ExcludeFromCodeCoverage]
    public class Db2EncodingOption : Db2ImportingOption {
        public const string NodeName = "EncodingOption";
        public readonly Db2Keyword ENCODING;
        public readonly Db2EncodingValueKeyword Value;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional always passes
        /// ENCODING on; it is there to run the null checks before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2EncodingOption(Db2Keyword ENCODING, Db2EncodingValueKeyword Value) : this(MemberValidation(ENCODING, Value) ? ENCODING : null, Value, 0) {}

        /// <summary>
        /// ENCODING is checked before Value, so when both are null the exception names ENCODING.
        /// </summary>
        [ExcludeFromCodeCoverage] private static bool MemberValidation(Db2Keyword ENCODING, Db2EncodingValueKeyword Value) {
             { var paramName = (ENCODING == null ? nameof(ENCODING) : null) ?? (Value == null ? nameof(Value) : null); if (paramName != null) throw new System.ArgumentNullException(paramName, "Db2EncodingOption must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Stores the members without any checks; the int argument only separates this overload
        /// from the validating one, and the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2EncodingOption(Db2Keyword ENCODING, Db2EncodingValueKeyword Value, int __filler) : base(0) {
            this.ENCODING = ENCODING;
            this.Value = Value;
        }

        /// <remarks>
        ///     Automatic range tracking constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        internal Db2EncodingOption(Db2Keyword ENCODING, Db2EncodingValueKeyword Value, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ENCODING, Value) ? ENCODING : null, Value) {}

        /// <remarks>
        ///     Manual range tracking constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2EncodingOption(ref Zenletia.Common.AST.LocationInfo locationInfo, Db2Keyword ENCODING, Db2EncodingValueKeyword Value) : base(ref locationInfo, false) {
            this.ENCODING = ENCODING;
            this.Value = Value;
        }

        /// <remarks>
        ///     Error constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2EncodingOption(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <remarks>
        ///     Parse constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal Db2EncodingOption(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text) {}

        /// <remarks>
        ///     Parse error constructor
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected internal Db2EncodingOption(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true) {}

        /// <remarks>
        ///     Copy constructor.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        protected Db2EncodingOption(Zenletia.Common.AST.PlainAtom node) : base(node) {}

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.EncodingOption;

        /// <summary>
        /// Slot 0 is ENCODING and slot 1 is Value, matching SlotCount; any other index, negative
        /// ones included, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot) {
            if (index == 0) return slot.Fill(ENCODING);
            if (index == 1) return slot.Fill(Value);
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        /// <summary>
        /// The error nodes made here come from the parse-error and parse constructors, so they
        /// carry a location or raw text but no ENCODING or Value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<Db2EncodingOption, Builder> {
            protected override Db2EncodingOption CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) {
                return new Db2EncodingOption(ref location);
            }

            protected override Db2EncodingOption CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) {
                return new Db2EncodingOption(text);
            }

            public override Builder CreateBuilder(Db2EncodingOption node) {
                return new Builder(node);
            }
        }

        private static Zenletia.Common.AST.Factory<Db2EncodingOption, Builder> factory;

        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<Db2EncodingOption, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only Value can be swapped, and ENCODING is always carried over. A null argument keeps
        /// the current Value, so Copy() with no arguments yields a node with the same members,
        /// which TrackCopy records against this one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2EncodingOption Copy(Db2EncodingValueKeyword value = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = Db2Emit.Instance.CreateEncodingOption(ENCODING, value ?? Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Each child is passed through the context and the result is rebuilt by Db2Emit, so this
        /// node's readonly fields are left as they are.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx) {
            return Db2Emit.Instance.CreateEncodingOption(ctx.Apply(ENCODING), ctx.Apply(Value));
        }

        /// <summary>
        ///     Serializer for Db2EncodingOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<Db2EncodingOption> {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order must match the read order in CreateObject: ENCODING first, then
            /// Value.
            /// </summary>
            protected override void WriteChildren(Db2EncodingOption node, Zenletia.Common.Serialization.SerializerContext ctx) {
                ctx.Write(node.ENCODING);
                ctx.Write(node.Value);
            }

            /// <summary>
            /// Goes through the unchecked constructor, so no null check is made on the values read
            /// back.
            /// </summary>
            protected override Db2EncodingOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) {
                return new Db2EncodingOption(
                    (Db2Keyword) ctx.Read(),
                    (Db2EncodingValueKeyword) ctx.Read(),
                     0);
            }
        }
        /// <summary>
        /// Returned by the serializer's Key to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723740369553L;

        /// <summary>
        ///     Builder class for Db2EncodingOption.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<Db2EncodingOption> {
            /// <summary>
            /// Seeding from an existing node copies only Value; the builder never holds ENCODING.
            /// </summary>
            public Builder(Db2EncodingOption origin = null) : base(origin) {
                if (origin != null) {
                    value = origin.Value;
                }
            }

            public override int TypeId => Db2Constants.EncodingOption;

            private Db2EncodingValueKeyword value;

            public Db2EncodingValueKeyword Value { get => value; set {
                        // Null is rejected only when there is no origin. With an origin, a null
                        // Value is accepted, and BuildImpl then keeps the origin's Value because
                        // Copy falls back to it.
                        if (this.Origin == null && value == null) throw new System.ArgumentNullException("value", "Value value can't be null.");

                        this.value = value;
                        SetModified();
                    }
                }
            /// <summary>
            /// With an origin, the result is a Copy carrying the builder's Value and copy-tracker
            /// token. Without one, Db2Emit is given only Value and the builder's comments, and no
            /// keyword is passed.
            /// </summary>
            protected override Db2EncodingOption BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(value, CopyTrackerToken);
                }

                // An ArgumentNullException raised by Db2Emit is rethrown as the builder's
                // missing-member exception.
                try {
                    return Db2Emit.Instance.EncodingOption(
                        value,
                        this.Comments);
                } catch (System.ArgumentNullException e) {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
