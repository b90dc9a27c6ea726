/*
 * Represents a CHANGE command of the SQL*Plus script grammar as a top-level node with two members:
 * its keyword and a text argument. Internal constructors reject either member being null, GetSlot
 * exposes them at indexes 0 and 1, and the serializer writes and reads them in that order. Copy
 * and the Builder can change only the text argument and reuse the keyword from the existing node,
 * while Replace applies its context to both.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Atoms = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;using Miberia.Assessment.AssessmentMode.Attributes;
namespace Miberia.Ora.Script.Ast {
    /// <summary>
    /// Tags the class with the SQL*Plus category and the CHANGE grammar element.
    /// </summary>
    [CategoryAttribute(@"SQL*Plus", true, false), GrammarElementAttribute(@"CHANGE", true, false)]
    public class OrasChange : OrasScriptTopLevelCommand {
        #region Node Members
        public readonly OrasKeyword Change;
        public readonly OrasTextArgument Expr;
        #endregion
        /// <summary>
        /// Returns a fixed ElementKind value cast from an integer.
        /// </summary>
        public override ElementKind GetElementKind() {
            return (ElementKind)40;
        }
        #region Constructors/Destructor
        /// <summary>
        /// Factory method for OrasChange
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasChange(Miberia.Ora.Script.Ast.OrasKeyword change, Miberia.Ora.Script.Ast.OrasTextArgument expr) : this((MemberValidation(change, expr) ? change : default(Miberia.Ora.Script.Ast.OrasKeyword)), expr, 0) {
        }
        /// <summary>
        /// Checks Change before Expr, so when both are null the exception names "Change". On
        /// success it returns true so the keyword passes through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Ora.Script.Ast.OrasKeyword change, Miberia.Ora.Script.Ast.OrasTextArgument expr) {
            string name = (change == null ? "Change" : (expr == null ? "Expr" : null));
            if (name != null) {
                throw new ArgumentNullException(name, "OrasChange must not contain null members.");
            }
            else {
            return true;
            }
        }
        /// <summary>
        /// Constructor for OrasChange.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasChange(Miberia.Ora.Script.Ast.OrasKeyword change, Miberia.Ora.Script.Ast.OrasTextArgument expr, int __filler) : base(0) {
            // Members
            this.Change = change;
            // Reached from the serializer without validation and with no location; the int
            // parameter only separates this overload.
            this.Expr = expr;
        }
        /// <summary>
        /// Factory method for OrasChange
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasChange(Miberia.Ora.Script.Ast.OrasKeyword change, Miberia.Ora.Script.Ast.OrasTextArgument expr, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(change, expr) ? change : default(Miberia.Ora.Script.Ast.OrasKeyword)), expr) {
        }
        /// <summary>
        /// Constructor for OrasChange.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasChange(ref LocationInfo locationInfo, Miberia.Ora.Script.Ast.OrasKeyword change, Miberia.Ora.Script.Ast.OrasTextArgument expr) : base(ref locationInfo, false) {
            // Members
            this.Change = change;
            this.Expr = expr;
        }
        /// <summary>
        /// Sets only the location and error flag and leaves both members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasChange(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasChange(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasChange(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        /// <summary>
        /// Node-downconversion constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasChange(PlainAtom node) : base(node) {
        }
        #endregion
        #region Node Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get { return OrasConstants.Change; }
        }
        /// <summary>
        /// Index 0 is the keyword and 1 the text argument; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill(Change);
            case 1: return slot.Fill(Expr);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must match the two cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 2; }
        }
        #endregion
        #region Builder
        /// <summary>
        /// The factory is created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasChange, OrasChange.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// A null expr keeps the current Expr, and the keyword always comes from this node, so
        /// Copy() with no arguments duplicates it. The copy is registered through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasChange Copy(Miberia.Ora.Script.Ast.OrasTextArgument expr = default(Miberia.Ora.Script.Ast.OrasTextArgument), ICopyTrackerTokenSource trackerTokenSource= default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
            var n = OrasEmit.Instance.CreateChange(this.Change, (expr == null ? this.Expr : expr));
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }
        /// <summary>
        /// Applies the context to both the keyword and the argument, so a replacer may swap either
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return OrasEmit.Instance.CreateChange(ctx.Apply(this.Change), ctx.Apply(this.Expr));
        }
        /// <summary>
        /// Supplies error nodes and builders seeded from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasChange, OrasChange.Builder> {
            protected override OrasChange CreateErrorNode(ref LocationInfo location) {
                return new OrasChange(ref location);
            }
            protected override OrasChange CreateErrorNode(Sequence<PlainAtom> text) {
                return new OrasChange(text);
            }
            public override OrasChange.Builder CreateBuilder(OrasChange node) {
                return new OrasChange.Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Export registers this serializer with MEF as an ISerializerDelegate, and Key ties the
        /// data to this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasChange> {
            public override long Key {
                get { return OrasChange.uniqueKey; }
            }
            /// <summary>
            /// Writes Change then Expr; CreateObject reads them back in the same order.
            /// </summary>
            protected override void WriteChildren(OrasChange node, SerializerContext ctx) {
                ctx.Write(node.Change);
                ctx.Write(node.Expr);
            }
            protected override OrasChange CreateObject(SerializerContext ctx) {
                // Each ctx.Read result is cast to its member type, so data of another type throws
                // InvalidCastException. Validation is skipped on this path.
                return new OrasChange((Miberia.Ora.Script.Ast.OrasKeyword)ctx.Read(), (Miberia.Ora.Script.Ast.OrasTextArgument)ctx.Read(), 0);
            }
        }
        #endregion
        #region Node Class
        /// <summary>
        /// Exposes only Expr. The keyword is reused from the origin on a copy and is not passed on
        /// a fresh build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasChange> {
            /// <summary>
            /// Copy constructor.
            /// </summary>
            public Builder(OrasChange origin = null) : base(origin) {
                // Without an origin expr starts null and must be set before building.
                if (ReferenceEquals(origin, null)) {
                    return;
                }
                this.expr = origin.Expr;
            }
            public override int TypeId {
                get { return OrasConstants.Change; }
            }
            Miberia.Ora.Script.Ast.OrasTextArgument expr;
            public Miberia.Ora.Script.Ast.OrasTextArgument Expr {
                get {
                    return this.expr;
                }
                set {
                    // Null is rejected only without an origin; with one, Copy keeps the origin's
                    // Expr when given null.
                    if ((ReferenceEquals(base.Origin, null) && ReferenceEquals(value, null))) {
                        throw new ArgumentNullException("value", "Expr value can't be null.");
                    }
                    this.expr = value;
                    base.SetModified();
                }
            }
            /// <summary>
            /// With an origin the node is copied and the copy is tracked under the builder's
            /// CopyTrackerToken.
            /// </summary>
            protected override OrasChange BuildImpl() {
                if (!ReferenceEquals(base.Origin, null)) {
                    return base.Origin.Copy(this.expr, base.CopyTrackerToken);
                }
                try {
                    // A fresh build passes expr and the builder's comments to
                    // OrasEmit.Instance.Change. An ArgumentNullException from it is turned into
                    // the missing-member exception.
                    return OrasEmit.Instance.Change(this.expr, base.Comments);
                }
                catch (ArgumentNullException ex) {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
        #endregion
        /// <summary>
        /// Returned as the serializer Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724018007910L;
        public const string NodeName = "Change";
        /// <summary>
        /// Backing field for the lazily created Factory.
        /// </summary>
        private static NodeFactory factory;
    }
}
