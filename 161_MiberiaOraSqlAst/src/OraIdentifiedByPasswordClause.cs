/*
 * Represents an immutable node made of an Identified keyword, a By keyword and a password that is
 * either an SqlExpr or an OraValuesPassword. The validating constructors check all three members.
 * Slots 0 to 2 and the Serializer follow field order, and error nodes from NodeFactory carry only
 * a location or text. Copy and the Builder can change only the password: Copy carries the keywords
 * over from the existing node, and the Builder, when it has no origin, passes OraEmit just the
 * password and comments.
 */
using System;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast {
    // Non terminal type nodes.

    public class OraIdentifiedByPasswordClause : OraClause {
        public readonly OraKeyword Identified;
        public readonly SqlKeyword By;
        /// <summary>
        /// Either alternative may be held; validation only checks that the held Value is not null,
        /// whatever its kind.
        /// </summary>
        public readonly Choice<SqlExpr, OraValuesPassword> Password;

        [ExcludeFromCodeCoverage]
        internal OraIdentifiedByPasswordClause(
            OraKeyword identified,
            SqlKeyword by,
            Choice<SqlExpr, OraValuesPassword> password)
        : this(
            MemberValidation(identified, by, password)
                ? identified : null,
            by,
            password,
            0) {
        }

        /// <summary>
        /// Checks members in field order and names only the first null one. For Password it tests
        /// the held Value, since the Choice itself is a value that cannot be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            OraKeyword identified,
            SqlKeyword by,
            Choice<SqlExpr, OraValuesPassword> password)
        {
            var memberName = identified == null ? "Identified"
                : by == null ? "By"
                : password.Value == null ? "Password"
                : null;
            if (memberName != null) {
                throw new ArgumentNullException(memberName, "OraIdentifiedByPasswordClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int selects this non-validating overload; the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByPasswordClause(
            OraKeyword identified,
            SqlKeyword by,
            Choice<SqlExpr, OraValuesPassword> password,
            int __filler)
        : base(0) {

            this.Identified = identified;
            this.By = by;
            this.Password = password;
        }

        [ExcludeFromCodeCoverage]
        internal OraIdentifiedByPasswordClause(
            OraKeyword identified,
            SqlKeyword by,
            Choice<SqlExpr, OraValuesPassword> password,
            ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(identified, by, password)
                ? identified : null,
            by,
            password) {
        }

        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByPasswordClause(
            ref LocationInfo locationInfo,
            OraKeyword identified,
            SqlKeyword by,
            Choice<SqlExpr, OraValuesPassword> password)
        : base(ref locationInfo, false) {
            this.Identified = identified;
            this.By = by;
            this.Password = password;
        }

        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByPasswordClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal OraIdentifiedByPasswordClause(Sequence<PlainAtom> text)
        : base(text) { }

        /// <summary>
        /// Error-node constructor used by NodeFactory; it sets the error flag to true and assigns
        /// no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraIdentifiedByPasswordClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected OraIdentifiedByPasswordClause(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return OraConstants.IdentifiedByPasswordClause; }
        }

        /// <summary>
        /// Slot order matches the fields and the serializer; the Choice fills slot 2 with whichever
        /// alternative it holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(this.Identified);
                case 1: return slot.Fill(this.By);
                case 2: return this.Password.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }

        public const string NodeName = "IdentifiedByPasswordClause";

        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraIdentifiedByPasswordClause, Builder> Factory { get {
            if (factory == null) { factory = new NodeFactory(); }
            return factory; } }

        /// <summary>
        /// Only the password can change. A password whose Kind equals the Kind of a default Choice
        /// counts as not supplied and keeps the current one, so Copy() with no arguments reproduces
        /// the same children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraIdentifiedByPasswordClause Copy(
            Choice<SqlExpr, OraValuesPassword> password = default(Choice<SqlExpr, OraValuesPassword>),
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = OraEmit.Instance.CreateIdentifiedByPasswordClause(
                this.Identified,
                this.By,
                password.Kind == default(Choice<SqlExpr, OraValuesPassword>).Kind ? this.Password : password
            );
            this.TrackCopy(r, trackerTokenSource);
            return r;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateIdentifiedByPasswordClause(
                ctx.Apply(this.Identified),
                ctx.Apply(this.By),
                ctx.Apply(this.Password)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraIdentifiedByPasswordClause, Builder> {

            protected override OraIdentifiedByPasswordClause CreateErrorNode(
                ref LocationInfo location)
            {
                return new OraIdentifiedByPasswordClause(ref location);
            }

            protected override OraIdentifiedByPasswordClause CreateErrorNode(
                Sequence<PlainAtom> text)
            {
                return new OraIdentifiedByPasswordClause(text);
            }

            public override Builder CreateBuilder(OraIdentifiedByPasswordClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraIdentifiedByPasswordClause> {

            public override long Key {
                get { return uniqueKey; }
            }

            /// <summary>
            /// This order must match CreateObject; the Choice serializes itself last.
            /// </summary>
            protected override void WriteChildren(OraIdentifiedByPasswordClause node, SerializerContext ctx) {
                ctx.Write(node.Identified);
                ctx.Write(node.By);
                node.Password.Serialize(ctx);
            }

            /// <summary>
            /// Reads values in write order and passes them to the non-validating constructor.
            /// </summary>
            protected override OraIdentifiedByPasswordClause CreateObject(SerializerContext ctx) {
                return new OraIdentifiedByPasswordClause(
                    (OraKeyword) ctx.Read(),
                    (SqlKeyword) ctx.Read(),
                    Choice<SqlExpr, OraValuesPassword>.Read(ctx),
                    0
                );
            }
        }

        private const long uniqueKey = 639276723780152799L;

        /// <summary>
        /// Holds only the password; the keywords cannot be edited through this builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraIdentifiedByPasswordClause> {

            Choice<SqlExpr, OraValuesPassword> password;

            public Builder(OraIdentifiedByPasswordClause origin = null)
            : base(origin) {

                if (origin != null) {
                    this.password = origin.Password;
                }
            }

            /// <summary>
            /// Created on first use from the current password and cached until Password is assigned
            /// again.
            /// </summary>
            public ChoiceBuilder<SqlExpr, OraValuesPassword> PasswordBuilder {
                get {
                    return passwordBuilder ?? (passwordBuilder = this.CreateChoiceBuilder(password));
                }
            }
            private ChoiceBuilder<SqlExpr, OraValuesPassword> passwordBuilder;

            public Choice<SqlExpr, OraValuesPassword> Password {
                get { return password; }
                set {
                    // Null is rejected only when the builder has no origin; with an origin, the
                    // value is stored as given.
                    if (this.Origin == null && value.Value == null) {
                        throw new ArgumentNullException("value", "Password value can't be null.");
                    }
                    password = value;
                    base.SetModified();
                    // Clearing the cached builder makes the next PasswordBuilder access start from
                    // the new value rather than an outdated one.
                    this.passwordBuilder = null;
                }
            }

            public override int TypeId {
                get { return OraConstants.IdentifiedByPasswordClause; }
            }

            /// <summary>
            /// If a choice builder was opened, its result is built and also written back into
            /// password, so later reads of Password return it. With an origin, Copy keeps the
            /// keywords. Without one, only the password and Comments go to OraEmit, and its
            /// ArgumentNullException becomes the base builder's missing-member exception.
            /// </summary>
            protected override OraIdentifiedByPasswordClause BuildImpl() {
                if (Origin != null) {
                    return Origin.Copy(
                        password: passwordBuilder != null ? this.password = this.passwordBuilder.Build() :  this.password,
                        trackerTokenSource: CopyTrackerToken
                    );
                }
                try {
                    return OraEmit.Instance.IdentifiedByPasswordClause(
                        password: passwordBuilder != null ? this.password = this.passwordBuilder.Build() :  this.password,
                        comments: this.Comments
                    );
                }
                catch (ArgumentNullException e) {
                    throw base.GetMissingMemberException(e);
                }
            }
        }
    }
} // namespace Miberia.Ora.Sql.Ast
