/*
 * Defines an immutable Snowflake SQL syntax-tree node for a path segment made of a divide
 * operator, a name, and an optional dot and optional extension. Internal constructors reject a
 * null Divide or Name and then delegate to protected constructors that store the fields.
 * Error-node constructors leave all four fields unset. The node exposes its children by slot
 * index, serializes them in that same order, and rebuilds itself through SfEmit for Copy and
 * Replace. A nested Builder holds an editable name, dot flag and extension, and on build either
 * copies its origin or asks SfEmit for a fresh node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.SnowFlake.Sql.Ast {
    [SuppressMessage("ReSharper", "RedundantOverriddenMember")]
    public class SfGetPathSegment : SfCompound {
        public readonly SqlOperator Divide;
        public readonly SqlIdent Name;
        public readonly Option<SqlOperator> Dot;
        public readonly Option<SqlIdent> Extension;
        public const string NodeName = "GetPathSegment";
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276724022883188L;

        /// <summary>
        /// MemberValidation runs inside the constructor-initializer argument, so a null Divide or
        /// Name throws before any field is assigned. The trailing 0 only selects the storing
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGetPathSegment(SqlOperator divide, SqlIdent name, Option<SqlOperator> dot, Option<SqlIdent> extension): this((MemberValidation(divide, name)? divide : null), name, dot, extension, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlOperator divide, SqlIdent name) {
            // Divide is checked before Name, so if both are null the exception names Divide.
            string nullMember = divide == null ? "Divide" : (name == null ? "Name" : null);
            if (nullMember != null) throw new System.ArgumentNullException(nullMember, "SfGetPathSegment must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without null checks; both the validating constructor and deserialization
        /// reach the node through here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfGetPathSegment(SqlOperator divide, SqlIdent name, Option<SqlOperator> dot, Option<SqlIdent> extension, int __filler): base(0) {
            this.Divide = divide;
            this.Name = name;
            this.Dot = dot;
            this.Extension = extension;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but the node also records source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfGetPathSegment(SqlOperator divide, SqlIdent name, Option<SqlOperator> dot, Option<SqlIdent> extension, ref LocationInfo locationInfo): this(ref locationInfo, (MemberValidation(divide, name)? divide : null), name, dot, extension) {
        }

        [ExcludeFromCodeCoverage]
        protected SfGetPathSegment(ref LocationInfo locationInfo, SqlOperator divide, SqlIdent name, Option<SqlOperator> dot, Option<SqlIdent> extension): base(ref locationInfo, false) {
            this.Divide = divide;
            this.Name = name;
            this.Dot = dot;
            this.Extension = extension;
        }

        [ExcludeFromCodeCoverage]
        protected SfGetPathSegment(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected internal SfGetPathSegment(Sequence<PlainAtom> text): base(text) {
        }

        /// <summary>
        /// Passes true for isError, producing an error node with no members set; NodeFactory uses
        /// this for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfGetPathSegment(ref LocationInfo locationInfo): base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SfGetPathSegment(PlainAtom node): base(node) {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return SfConstants.GetPathSegment;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Divide);
                case 1: return slot.Fill(Name);
                case 2: return Dot.Fill(ref slot);
                case 3: return Extension.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 4;
            }
        }

        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SfGetPathSegment, Builder> Factory {
            get {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Null arguments keep the current values and Divide is always carried over. dot is
        /// tri-state: null keeps Dot, true substitutes the standard Dot operator, and false clears
        /// it. For example, Copy(dot: false) on a segment with a dot and extension yields one with
        /// an empty Dot but the same Extension.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SfGetPathSegment Copy(SqlIdent name = null, bool? dot = default(bool?), Option<SqlIdent>? extension = default(Option<SqlIdent>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = SfEmit.Instance.CreateGetPathSegment(Divide, name ?? Name, dot == null ? Dot : (dot.Value ? (Option<SqlOperator>)(SqlOperator)global::Miberia.AnsiSql.AST.Operator.Dot : Zenletia.Common.AST.Option.Empty), extension == null ? Extension : extension.Value);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return SfEmit.Instance.CreateGetPathSegment(
                ctx.Apply(this.Divide),
                ctx.Apply(this.Name),
                ctx.Apply(this.Dot),
                ctx.Apply(this.Extension)
            );
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<SfGetPathSegment, Builder> {
            protected override SfGetPathSegment CreateErrorNode(ref LocationInfo location) {
                return new SfGetPathSegment(ref location);
            }

            protected override SfGetPathSegment CreateErrorNode(Sequence<PlainAtom> text) {
                return new SfGetPathSegment(text);
            }

            public override Builder CreateBuilder(SfGetPathSegment node) {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: Compound.CompoundSerializer<SfGetPathSegment> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(SfGetPathSegment node, SerializerContext ctx) {
                ctx.Write(node.Divide);
                ctx.Write(node.Name);
                node.Dot.Serialize(ctx);
                node.Extension.Serialize(ctx);
            }

            protected override SfGetPathSegment CreateObject(SerializerContext ctx) {
                // Goes through the storing constructor, so deserialized members are not
                // re-validated for null.
                return new SfGetPathSegment((SqlOperator) ctx.Read(), (SqlIdent) ctx.Read(), Option<SqlOperator>.Read(ctx), Option<SqlIdent>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SfGetPathSegment> {
            /// <summary>
            /// Dot is recorded only as true when the origin has one. If the origin has no Dot, dot
            /// stays null, so Copy keeps the origin's empty Dot rather than clearing it.
            /// </summary>
            public Builder(SfGetPathSegment origin = null): base(origin) {
                if (origin != null) {
                    name = origin.Name;
                    if (origin.Dot.HasValue) {
                        dot = origin.Dot.HasValue;
                    }

                    if (origin.Extension.HasValue) {
                        extension = origin.Extension.Value;
                    }
                }
            }

            public override int TypeId {
                get {
                    return SfConstants.GetPathSegment;
                }
            }

            SqlIdent name;
            public SqlIdent Name {
                get { return name; }
                set {
                    // Null is refused only for a fresh builder; with an Origin, a null name makes
                    // Copy keep the origin's Name.
                    if (Origin == null && value == null) throw new System.ArgumentNullException("value", "Name value can't be null.");
                    name = value;
                    SetModified();
                }
            }
            bool? dot;
            public bool? Dot {
                get { return dot; }
                set {
                    dot = value;
                    SetModified();
                }
            }
            SqlIdent extension;
            public SqlIdent Extension {
                get { return extension; }
                set {
                    extension = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an Origin the result is a Copy carrying the builder's values and copy-tracker
            /// token. Otherwise SfEmit builds a new node, and an ArgumentNullException for a
            /// missing member is rethrown through GetMissingMemberException.
            /// </summary>
            protected override SfGetPathSegment BuildImpl() {
                if (Origin != null)
                    return Origin.Copy(name, dot, extension, CopyTrackerToken);
                try {
                    return SfEmit.Instance.GetPathSegment(name, dot, extension, Comments);
                }
                catch (System.ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
