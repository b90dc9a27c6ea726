/*
 * Represents a return-as clause as an immutable AST node with three children: a required Return
 * keyword, an optional Aas keyword kept in an Option, and a required OraLocatorOrValueKeyword. The
 * validating constructors reject a null Return or LocatorOrValue, but Aas may be empty. GetSlot,
 * Replace, Copy and the serializer all handle the children in the order Return, Aas,
 * LocatorOrValue. The nested Builder exposes only Aas, as a nullable flag, and LocatorOrValue.
 * With an origin it builds by calling Copy; without one it asks OraEmit.Instance to make the node.
 */
namespace Miberia.Ora.Sql.Ast {
    using System.Diagnostics.CodeAnalysis;
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;


    /// <summary>
    /// Defines a class to represent nodes of type ReturnAs.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class OraReturnAs : OraCompound {
        #region Public Fields

        public readonly SqlKeyword Return;
        /// <summary>
        /// Holds Keyword.Aas when present; an empty Option is a valid value here.
        /// </summary>
        public readonly Option<SqlKeyword> Aas;
        public readonly OraLocatorOrValueKeyword LocatorOrValue;

        #endregion

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal OraReturnAs(SqlKeyword @return, Option<SqlKeyword> aas, OraLocatorOrValueKeyword locatorOrValue)
              : this(MemberValidation(@return, locatorOrValue) ? @return : null, aas, locatorOrValue, 0) {
        }
        /// <summary>
        /// Checks Return first and then LocatorOrValue, naming only the first null member; with
        /// both null the parameter name is "Return". Aas is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @return, OraLocatorOrValueKeyword locatorOrValue) {
            string reason = @return == null ? "Return" : locatorOrValue == null ? "LocatorOrValue" : null;
            if (reason != null) {
                throw new System.ArgumentNullException(reason, "OraReturnAs must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// Stores all three members without checks; the serializer's CreateObject uses this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraReturnAs(SqlKeyword @return, Option<SqlKeyword> aas, OraLocatorOrValueKeyword locatorOrValue, int __filler)
                : base(0) {
            this.Return = @return;
            this.Aas = aas;
            this.LocatorOrValue = locatorOrValue;
        }
        /// <summary>
        /// Same validation as the first constructor, but the node keeps a source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraReturnAs(SqlKeyword @return, Option<SqlKeyword> aas, OraLocatorOrValueKeyword locatorOrValue, ref LocationInfo locationInfo)
              : this(ref locationInfo, MemberValidation(@return, locatorOrValue) ? @return : null, aas, locatorOrValue) {
        }
        [ExcludeFromCodeCoverage]
        protected OraReturnAs(ref LocationInfo locationInfo, SqlKeyword @return, Option<SqlKeyword> aas, OraLocatorOrValueKeyword locatorOrValue)
                : base(ref locationInfo, false) {
            this.Return = @return;
            this.Aas = aas;
            this.LocatorOrValue = locatorOrValue;
        }
        /// <summary>
        /// Lets derived types choose the error flag; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraReturnAs(ref LocationInfo locationInfo, bool isError)
                : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error node from raw text, used by NodeFactory; all members stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraReturnAs(Zenletia.Common.AST.Sequence<PlainAtom> text)
                : base(text) {
        }
        /// <summary>
        /// Error node with only a location, flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraReturnAs(ref LocationInfo locationInfo)
                : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected OraReturnAs(PlainAtom node)
                : base(node) {
        }

        #endregion

        #region Protected Properties And Methods

        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                return OraConstants.ReturnAs;
            }
        }
        /// <summary>
        /// Slot 1 is filled by the Option itself, which deals with the empty case; any index above
        /// 2 throws, matching SlotCount of 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0:
                return slot.Fill(this.Return);
            case 1:
                return this.Aas.Fill(ref slot);
            case 2:
                return slot.Fill(this.LocatorOrValue);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                return 3;
            }
        }

        #endregion

        #region Public Interface

        [ExcludeFromCodeCoverage]
        public static Factory<OraReturnAs, OraReturnAs.Builder> Factory {
            get {
                return factory ?? ( factory = new NodeFactory() );
            }
        }
        /// <summary>
        /// An argument left at its default keeps the current value. For aas, null keeps Aas, true
        /// gives Keyword.Aas and false gives an empty Option; a null locatorOrValue keeps
        /// LocatorOrValue. Return is always taken from this node. For example, Copy(false) on a
        /// clause with Aas yields the same clause without it. TrackCopy then records the copy with
        /// the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraReturnAs Copy(bool? aas = default, OraLocatorOrValueKeyword locatorOrValue = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            OraReturnAs result = OraEmit.Instance.CreateReturnAs(Return, aas.HasValue ? aas.Value ? AnsiSql.AST.Keyword.Aas : Option.Empty : Aas, locatorOrValue == null ? this.LocatorOrValue : locatorOrValue);
            base.TrackCopy(result, trackerTokenSource);
            return result;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer to all three children, the optional one included, and builds a
            // new node from the results.
            return OraEmit.Instance.CreateReturnAs(ctx.Apply(Return), ctx.Apply(Aas), ctx.Apply(LocatorOrValue));
        }

        #endregion
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraReturnAs, OraReturnAs.Builder> {
            protected override OraReturnAs CreateErrorNode(ref LocationInfo location) {
                return new OraReturnAs(ref location);
            }
            protected override OraReturnAs CreateErrorNode(Sequence<PlainAtom> text) {
                return new OraReturnAs(text);
            }
            public override Builder CreateBuilder(OraReturnAs node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraReturnAs> {
            public override long Key {
                get {
                    return uniqueKey;
                }
            }
            protected override void WriteChildren(OraReturnAs node, SerializerContext ctx) {
                // Writes in slot order, and the Option writes itself; CreateObject must read back
                // in exactly this order.
                ctx.Write<SqlKeyword>(node.Return);
                node.Aas.Serialize(ctx);
                ctx.Write<OraLocatorOrValueKeyword>(node.LocatorOrValue);
            }
            protected override OraReturnAs CreateObject(SerializerContext ctx) {
                // Reads in the order written and uses the unvalidated constructor.
                return new OraReturnAs((SqlKeyword)( ctx.Read() ), Option<SqlKeyword>.Read(ctx), (OraLocatorOrValueKeyword)( ctx.Read() ), 0);
            }
        }

        #region Static Fields
        public const string NodeName = "ReturnAs";

        private static NodeFactory factory;
        private const long uniqueKey = 639276723778663374L;

        #endregion
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraReturnAs> {
            /// <summary>
            /// Null means no change is requested. The constructor sets it to true only when the
            /// origin has Aas.
            /// </summary>
            private bool? aas;
            private OraLocatorOrValueKeyword locatorOrValue;
            public Builder(OraReturnAs origin = null)
                    : base(origin) {
                if (origin != null) {
                    // Only a present Aas is recorded. An absent one leaves the flag null, which
                    // Copy treats as keeping the origin's empty Option.
                    if (origin.Aas.HasValue) {
                        this.aas = origin.Aas.HasValue;
                    }
                    this.locatorOrValue = origin.LocatorOrValue;
                }
            }
            public override int TypeId {
                get {
                    return OraConstants.ReturnAs;
                }
            }

            public bool? Aas {
                get {
                    return this.aas;
                }
                set {
                    this.aas = value;
                    this.SetModified();
                }
            }
            public OraLocatorOrValueKeyword LocatorOrValue {
                get {
                    return this.locatorOrValue;
                }
                set {
                    // Null is refused only when there is no origin; with an origin, null tells
                    // Copy to keep the origin's LocatorOrValue.
                    if (Origin == null && value == null) {
                        throw new ArgumentNullException("value", "LocatorOrValue value can't be null.");
                    }
                    this.locatorOrValue = value;
                    this.SetModified();
                }
            }


            /// <summary>
            /// With an origin, the node is built through Copy, so Return and any unchanged members
            /// come from the origin.
            /// </summary>
            protected override OraReturnAs BuildImpl() {
                if (this.Origin != null) {
                    return this.Origin.Copy(this.aas, this.locatorOrValue, base.CopyTrackerToken);
                }
                try {
                    // OraEmit.Instance.ReturnAs receives only locatorOrValue, the flag and the
                    // builder's comments; no Return is passed.
                    return OraEmit.Instance.ReturnAs(this.locatorOrValue, this.aas, base.Comments);
                }
                catch (ArgumentNullException exc) {
                    // Rethrows an ArgumentNullException as the base class's missing-member
                    // exception.
                    throw GetMissingMemberException(exc);
                }

            }
        }
    }
}
