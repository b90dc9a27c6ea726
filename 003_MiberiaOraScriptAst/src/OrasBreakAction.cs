/*
 * Represents one action of a break command in the script syntax tree. It holds a keyword node On,
 * a report element that is either a SQL expression or another break keyword, and a sequence of
 * element actions. Internal constructors check that no member is null before the protected
 * constructors store them. Copy, Replace, the serializer and the nested Builder all rebuild nodes
 * through these constructors or through OrasEmit. GetSlot exposes the three members by index 0 to
 * 2, in the same order the serializer writes them. The Builder either copies an existing origin
 * node, replacing only the members that changed, or creates a fresh node, in which case On and
 * ReportElement must be set.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Ast = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Script.Ast {
    /// <summary>
    /// Members are readonly fields, so any change goes through Copy, Replace or the Builder, and
    /// each of these produces a new node.
    /// </summary>
    public class OrasBreakAction : OrasCompound {
        #region Node Members
        public readonly OrasBreakKeyword On;
        /// <summary>
        /// A Choice holds one of two alternatives. Within this class its Value is what the null
        /// checks inspect, and a Kind of 0 is treated as "no value given".
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword> ReportElement;
        public readonly Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction> ReportElementAction;
        #endregion
        #region Constructors/Destructor
        /// <summary>
        /// Factory method for OrasBreakAction
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBreakAction(Miberia.Ora.Script.Ast.OrasBreakKeyword on, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction) : this((MemberValidation(on, reportElement, reportElementAction) ? on : default(Miberia.Ora.Script.Ast.OrasBreakKeyword)), reportElement, reportElementAction, 0) {
        }
        /// <summary>
        /// Runs inside the argument list of the internal constructors' this(...) call, so the check
        /// happens before any field is assigned. Members are checked in the order On,
        /// ReportElement, ReportElementAction, and the first null one is named in the
        /// ArgumentNullException. For example, a null On together with a null sequence reports
        /// "On". On success it returns true, so the ternary at the call site passes on through
        /// unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.Ora.Script.Ast.OrasBreakKeyword on, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction) {
            // For ReportElement the Choice's Value is tested, not the Choice itself.
            string name = (on == null ? "On" : (reportElement.Value == null ? "ReportElement" : (reportElementAction == null ? "ReportElementAction" : null)));
            if (name != null) {
                throw new ArgumentNullException(name, "OrasBreakAction must not contain null members.");
            }
            else {
            return true;
            }
        }
        /// <summary>
        /// Constructor for OrasBreakAction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBreakAction(Miberia.Ora.Script.Ast.OrasBreakKeyword on, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction, int __filler) : base(0) {
            // Members
            this.On = on;
            // This constructor skips MemberValidation and gives the base no location; the
            // serializer relies on it. Its unused int parameter only keeps its signature apart
            // from the internal three-argument constructor.
            this.ReportElement = reportElement;
            this.ReportElementAction = reportElementAction;
        }
        /// <summary>
        /// Factory method for OrasBreakAction
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasBreakAction(Miberia.Ora.Script.Ast.OrasBreakKeyword on, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(on, reportElement, reportElementAction) ? on : default(Miberia.Ora.Script.Ast.OrasBreakKeyword)), reportElement, reportElementAction) {
        }
        /// <summary>
        /// Constructor for OrasBreakAction.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBreakAction(ref LocationInfo locationInfo, Miberia.Ora.Script.Ast.OrasBreakKeyword on, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement, Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction) : base(ref locationInfo, false) {
            // Members
            this.On = on;
            // The location-carrying path passes isError false, marking a regular node, whereas the
            // error-recovery constructors below pass true.
            this.ReportElement = reportElement;
            this.ReportElementAction = reportElementAction;
        }
        /// <summary>
        /// Sets only the location and error flag, so On and ReportElementAction stay null and
        /// ReportElement stays at its default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBreakAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasBreakAction(Sequence<PlainAtom> text) : base(text) {
        }
        /// <summary>
        /// Error recovery constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasBreakAction(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        /// <summary>
        /// Node-downconversion constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasBreakAction(PlainAtom node) : base(node) {
        }
        #endregion
        #region Node Overrides
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            // Builder.TypeId returns the same OrasConstants value, so a builder and the node it
            // makes share one type identifier.
            get { return OrasConstants.BreakAction; }
        }
        /// <summary>
        /// Index 0 is the On keyword, 1 the report element and 2 the action sequence. Choice and
        /// Sequence fill the slot themselves through Fill(ref slot), while the single keyword goes
        /// through slot.Fill. Any other index, including a negative one, throws ArgumentException,
        /// so the cases here must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
            case 0: return slot.Fill(On);
            case 1: return ReportElement.Fill(ref slot);
            case 2: return ReportElementAction.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get { return 3; }
        }
        #endregion
        #region Builder
        /// <summary>
        /// The factory is created on first access and cached in the static factory field for later
        /// calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OrasBreakAction, OrasBreakAction.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Each argument left at its default keeps the current node's value. A null On or null
        /// sequence falls back through the null checks, and a Choice whose Kind is 0, as
        /// default(Choice) is, falls back too. So Copy() with no arguments yields a new node with
        /// the same members. The new node is then registered through TrackCopy with the optional
        /// token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasBreakAction Copy(Miberia.Ora.Script.Ast.OrasBreakKeyword on = default(Miberia.Ora.Script.Ast.OrasBreakKeyword), Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>  reportElement = default(Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>), Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>  reportElementAction = default(Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>), ICopyTrackerTokenSource trackerTokenSource= default(Zenletia.Common.Tools.ICopyTrackerTokenSource)) {
            var n = OrasEmit.Instance.CreateBreakAction((on == null ? this.On : on), (reportElement.Kind == 0 ? this.ReportElement : reportElement), (reportElementAction ?? this.ReportElementAction));
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies the replacer context to each of the three members separately and emits a new
            // node from the results.
            return OrasEmit.Instance.CreateBreakAction(ctx.Apply(this.On), ctx.Apply(this.ReportElement), ctx.Apply(this.ReportElementAction));
        }
        /// <summary>
        /// Supplies error nodes through the two error-recovery constructors, and builders seeded
        /// from an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OrasBreakAction, OrasBreakAction.Builder> {
            protected override OrasBreakAction CreateErrorNode(ref LocationInfo location) {
                return new OrasBreakAction(ref location);
            }
            protected override OrasBreakAction CreateErrorNode(Sequence<PlainAtom> text) {
                return new OrasBreakAction(text);
            }
            public override OrasBreakAction.Builder CreateBuilder(OrasBreakAction node) {
                return new OrasBreakAction.Builder(node);
            }
        }
        #endregion
        #region Serialization
        /// <summary>
        /// Export makes this serializer discoverable through MEF composition as an
        /// ISerializerDelegate. Its Key ties serialized data to this node type through uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OrasBreakAction> {
            public override long Key {
                get { return OrasBreakAction.uniqueKey; }
            }
            /// <summary>
            /// Writes the members in the order On, ReportElement, ReportElementAction; CreateObject
            /// must read them back in exactly this order.
            /// </summary>
            protected override void WriteChildren(OrasBreakAction node, SerializerContext ctx) {
                ctx.Write(node.On);
                node.ReportElement.Serialize(ctx);
                node.ReportElementAction.Serialize(ctx);
            }
            protected override OrasBreakAction CreateObject(SerializerContext ctx) {
                // Uses the protected filler constructor, so deserialized nodes skip
                // MemberValidation and get no location.
                return new OrasBreakAction((Miberia.Ora.Script.Ast.OrasBreakKeyword)ctx.Read(), Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword>.Read(ctx), Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction>.Read(ctx), 0);
            }
        }
        #endregion
        #region Node Class
        /// <summary>
        /// Collects member values and produces a node in BuildImpl, copying the origin node when
        /// one was given and creating a fresh node otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OrasBreakAction> {
            /// <summary>
            /// Copy constructor.
            /// </summary>
            public Builder(OrasBreakAction origin = null) : base(origin) {
                // Without an origin all fields stay unset and must be assigned before building.
                if (ReferenceEquals(origin, null)) {
                    return;
                }
                this.on = origin.On;
                this.reportElement = origin.ReportElement;
                this.reportElementAction = origin.ReportElementAction;
            }
            public override int TypeId {
                get { return OrasConstants.BreakAction; }
            }
            Miberia.Ora.Script.Ast.OrasBreakKeyword on;
            public Miberia.Ora.Script.Ast.OrasBreakKeyword On {
                get {
                    return this.on;
                }
                set {
                    // Null is rejected only when there is no origin. With an origin a null is
                    // allowed, because Copy then keeps the origin's On.
                    if ((ReferenceEquals(base.Origin, null) && ReferenceEquals(value, null))) {
                        throw new ArgumentNullException("value", "On value can't be null.");
                    }
                    this.on = value;
                    base.SetModified();
                }
            }
            Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword> reportElement;
            Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword> reportElementBuilder;
            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword> ReportElementBuilder {
                get {
                    // Created on first read from the current reportElement and reused afterwards;
                    // BuildImpl builds it instead of using the stored field.
                    return this.reportElementBuilder ?? (this.reportElementBuilder = this.CreateChoiceBuilder(this.reportElement));
                }
            }
            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlExpr, Miberia.Ora.Script.Ast.OrasBreakKeyword> ReportElement {
                get {
                    return this.reportElement;
                }
                set {
                    // Follows the same origin rule as On, but tests value.Value.
                    if ((ReferenceEquals(base.Origin, null) && ReferenceEquals(value.Value, null))) {
                        throw new ArgumentNullException("value", "ReportElement value can't be null.");
                    }
                    this.reportElement = value;
                    base.SetModified();
                    // Dropping the builder makes the value set here win over any earlier edits
                    // made through ReportElementBuilder.
                    this.reportElementBuilder = null;
                }
            }
            Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction> reportElementAction;
            Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasBreakReportElementAction> reportElementActionBuilder;
            public Zenletia.Common.AST.SequenceBuilder<Miberia.Ora.Script.Ast.OrasBreakReportElementAction> ReportElementActionBuilder {
                get {
                    return this.reportElementActionBuilder ?? (this.reportElementActionBuilder = this.CreateSequenceBuilder(this.reportElementAction));
                }
            }
            public Zenletia.Common.AST.Sequence<Miberia.Ora.Script.Ast.OrasBreakReportElementAction> ReportElementAction {
                get {
                    return this.reportElementAction;
                }
                set {
                    // No null check is made here. Clearing the sequence builder makes BuildImpl
                    // use this value rather than a builder started earlier.
                    this.reportElementAction = value;
                    base.SetModified();
                    this.reportElementActionBuilder = null;
                }
            }
            /// <summary>
            /// A started sub-builder takes precedence over the stored field. For ReportElement the
            /// built Choice is also written back into reportElement, while the built action
            /// sequence is not stored.
            /// </summary>
            protected override OrasBreakAction BuildImpl() {
                if (!ReferenceEquals(base.Origin, null)) {
                    return base.Origin.Copy(this.on, (ReferenceEquals(this.reportElementBuilder, null) ? this.reportElement : (this.reportElement = (this.reportElementBuilder.Build()))), (this.reportElementActionBuilder == null ? this.reportElementAction : this.reportElementActionBuilder.Build()), base.CopyTrackerToken);
                }
                try {
                    // A fresh build goes through OrasEmit.Instance.BreakAction. Any
                    // ArgumentNullException it raises is rethrown as the exception from
                    // GetMissingMemberException, which names the member that was left unset.
                    return OrasEmit.Instance.BreakAction(this.on, (ReferenceEquals(this.reportElementBuilder, null) ? this.reportElement : (this.reportElement = (this.reportElementBuilder.Build()))), (this.reportElementActionBuilder == null ? this.reportElementAction : this.reportElementActionBuilder.Build()));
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
        private const long uniqueKey = 639276724018005055L;
        public const string NodeName = "BreakAction";
        /// <summary>
        /// Backing field for the lazily created Factory.
        /// </summary>
        private static NodeFactory factory;
    }
}
