/*
 * Represents a salt option as an immutable AST node: an optional No keyword followed by a required
 * OraKeyword Salt. The validating constructors reject only a null Salt, because No is an Option
 * and may be empty. GetSlot, Replace, Copy and the serializer handle the children in the order No,
 * Salt. The Builder exposes only No, as a nullable flag. With an origin it copies, keeping Salt;
 * without one it calls OraEmit.Instance.SaltNoSalt, which receives only the flag and comments.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Defines a class to represent nodes of type SaltNoSalt.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraSaltNoSalt : OraCompound {
        #region Public Fields

        /// <summary>
        /// Empty when the keyword is absent; Copy(true) fills it with Keyword.No.
        /// </summary>
        public readonly Option<SqlKeyword> No;
        public readonly OraKeyword Salt;

        #endregion

        #region Constructors Exclusively For Parsing

        /// <summary>
        /// Throws ArgumentNullException named "Salt" for a null Salt, and otherwise returns true so
        /// the call works inside the constructor initializers below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword salt) {
            string reason = salt == null ? "Salt" : null;
            if (reason != null) {
                throw new System.ArgumentNullException(reason, "OraSaltNoSalt must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        internal OraSaltNoSalt(Option<SqlKeyword> no, OraKeyword salt) : this(MemberValidation(salt) ? no : default, salt, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraSaltNoSalt(Option<SqlKeyword> no, OraKeyword salt, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(salt) ? no : default, salt) { }

        /// <summary>
        /// Stores both members unchecked; the serializer's CreateObject uses this overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSaltNoSalt(Option<SqlKeyword> no, OraKeyword salt, int __filler)
                : base(0) {
            this.No = no;
            this.Salt = salt;
        }
        [ExcludeFromCodeCoverage]
        protected OraSaltNoSalt(ref LocationInfo locationInfo, Option<SqlKeyword> no, OraKeyword salt)
                : base(ref locationInfo, false) {
            this.No = no;
            this.Salt = salt;
        }
        /// <summary>
        /// Lets derived types choose the error flag; No and Salt are not assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraSaltNoSalt(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error node from raw text, used by NodeFactory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSaltNoSalt(Zenletia.Common.AST.Sequence<PlainAtom> text)
                : base(text) {
        }
        /// <summary>
        /// Error node with only a location, flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraSaltNoSalt(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraSaltNoSalt(PlainAtom node)
                : base(node) {
        }

        #endregion

        #region Protected Properties And Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.SaltNoSalt;
            }
        }
        /// <summary>
        /// Slot 0 is the Option, which fills the slot itself, and slot 1 is Salt. Other indexes
        /// throw, matching SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return this.No.Fill(ref slot);
            case 1:
                return slot.Fill(this.Salt);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 2;
            }
        }

        #endregion

        #region Public Interface

        [ExcludeFromCodeCoverage]
        public static Factory<OraSaltNoSalt, OraSaltNoSalt.Builder> Factory {
            get {
                return factory ?? ( factory = new NodeFactory() );
            }
        }
        /// <summary>
        /// For no, null keeps the current No, true sets Keyword.No and false empties it; Salt is
        /// always reused. For example, Copy(true) on a node without No yields one with No and the
        /// same Salt. TrackCopy then records the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraSaltNoSalt Copy(bool? no = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraSaltNoSalt result = OraEmit.Instance.CreateSaltNoSalt(no.HasValue ? no.Value ? AnsiSql.AST.Keyword.No : Option.Empty : No, this.Salt);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to both children, the optional one included, and rebuilds the
            // node.
            return OraEmit.Instance.CreateSaltNoSalt(ctx.Apply(No), ctx.Apply(Salt));
        }

        #endregion
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraSaltNoSalt, OraSaltNoSalt.Builder> {
            protected override OraSaltNoSalt CreateErrorNode(ref LocationInfo location) {
                return new OraSaltNoSalt(ref location);
            }
            protected override OraSaltNoSalt CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraSaltNoSalt(text);
            }
            public override Builder CreateBuilder(OraSaltNoSalt node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraSaltNoSalt> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraSaltNoSalt node, SerializerContext ctx) {
                // Writes No, then Salt; CreateObject reads in this same order.
                node.No.Serialize(ctx);
                ctx.Write<OraKeyword>(node.Salt);
            }
            protected override OraSaltNoSalt CreateObject(SerializerContext ctx) {
                // Rebuilds through the unvalidated constructor, so MemberValidation is not applied
                // to stored data.
                return new OraSaltNoSalt(Option<SqlKeyword>.Read(ctx), (OraKeyword)( ctx.Read() ), 0);
            }
        }

        #region Static Fields
        public const string NodeName = "SaltNoSalt";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723778664569L;

        #endregion
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraSaltNoSalt> {
            /// <summary>
            /// Null means no change is requested, so Copy keeps the origin's No.
            /// </summary>
            private bool? no;
            public Builder(OraSaltNoSalt origin = null)
                    : base(origin) {
                if (origin != null) {
                    // Only a present No is recorded as true; an absent one leaves the flag null.
                    if (origin.No.HasValue) {
                        this.no = origin.No.HasValue;
                    }
                }
            }
            public override int TypeId {
                get {
                    return OraConstants.SaltNoSalt;
                }
            }

            public bool? No {
                get {
                    return this.no;
                }
                set {
                    this.no = value;
                    this.SetModified();
                }
            }


            /// <summary>
            /// With an origin, Copy keeps Salt and applies the flag. Without one,
            /// OraEmit.Instance.SaltNoSalt gets only the flag and the comments. An
            /// ArgumentNullException from that call is rethrown as the missing-member exception.
            /// </summary>
            protected override OraSaltNoSalt BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.no, base.CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.SaltNoSalt(this.no, base.Comments);
                }
                catch (ArgumentNullException exc) {
                    throw GetMissingMemberException(exc);
                }

            }
        }
    }
}
