/*
 * Models one HISTORY_RETENTION_PERIOD option as an immutable node with three children in a fixed
 * order: the keyword, the equals operator, and a retention value that is either a keyword or a
 * TSqlRetentionValue. Nodes come from validating constructors, from error-node constructors used
 * by NodeFactory, or from the serializer, which reads the children back in the order WriteChildren
 * wrote them. Copy, Replace and Builder.BuildImpl all produce new nodes through TSqlEmit.Instance
 * instead of changing fields, since every child field is readonly. Builder exposes only the
 * retention value; the keyword and operator come from an origin node or are left to
 * TSqlEmit.Instance.HistoryRetentionPeriod.
 */
namespace Miberia.Transact.Sql.Ast {
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    
    using Miberia.AnsiSql.AST;
    
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    using Zenletia.Common.Serialization;
    /// <summary>
    /// <para>Represents a T-SQL history retention period option (HISTORY_RETENTION_PERIOD = ...).</para>
    /// </summary>
    public class TSqlHistoryRetentionPeriod : TSqlHistoryTableOption {
        
        /// <summary>
        /// <para>Represents the History_Retention_Period child.</para>
        /// </summary>
        public readonly TSqlKeyword History_Retention_Period;
        
        /// <summary>
        /// <para>Represents the Equals child.</para>
        /// </summary>
        public readonly SqlOperator Equals;
        
        /// <summary>
        /// <para>Represents the RetentionValue child.</para>
        /// </summary>
        public readonly Choice<TSqlKeyword, TSqlRetentionValue> RetentionValue;

        /// <summary>
        /// <para>Fills the provided slot with the children of this node.</para>
        /// </summary>
        /// <param name="index">
        /// <para>Index of a child of this node.</para>
        /// </param>
        /// <param name="slot">
        /// <para>Slot that must be filled with the child.</para>
        /// </param>
        /// <returns>
        /// <para>Returns <c>true</c> if the child was set, <c>false</c> otherwise.</para>
        /// </returns>
        /// <exception cref="ArgumentException">
        /// <para>Thrown with an <c>index</c> that is out of bounds.</para>
        /// </exception>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
                    int index, 
                    ref Slot slot) {
            // Slot indexes follow source order and match SlotCount of 3: 0 is the keyword, 1 the
            // operator, 2 the retention value. Index 2 lets the Choice fill the slot itself
            // because it can hold either of two node types. Any other index, negatives included,
            // throws ArgumentException.
            switch (index) {
                case 0:
                    return slot.Fill(this.History_Retention_Period);
                case 1:
                    return slot.Fill(this.Equals);
                case 2:
                    return this.RetentionValue.Fill(ref slot);
                default:
                    throw (new System.ArgumentException("Index out of bounds"));
            }
        }

        /// <summary>
        /// <para>Creates a copy of this node.</para>
        /// <para>Optionally replaces the <c>retentionValue</c> node and metadata in the copy.</para>
        /// </summary>
        /// <returns>
        /// <para>Returns a non-<c>null</c> potentially modified copy of this node.</para>
        /// <para>Returns a reference to this node when no changes are detected.</para>
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// <para>Thrown when one or more required arguments are omitted.</para>
        /// </exception>
        /// <exception cref="ArgumentException">
        /// <para>Thrown when an argument is incorrect or when an argument pair contradicts one another.</para>
        /// </exception>
        [ExcludeFromCodeCoverage]
        public TSqlHistoryRetentionPeriod Copy(
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue = default(Choice<TSqlKeyword, TSqlRetentionValue>),
                    ICopyTrackerTokenSource trackerTokenSource = null) {
            // Only the retention value can be swapped: a Choice whose Kind is nonzero replaces it,
            // and a Choice with Kind 0 keeps this node's value. The keyword and operator are
            // always taken from this node.
            var copy = TSqlEmit.Instance.CreateHistoryRetentionPeriod(
                            this.History_Retention_Period,
                            this.Equals,
                            retentionValue.Kind != 0 ? retentionValue : this.RetentionValue);
            // TrackCopy runs after the new node exists and receives the optional token source,
            // which is null when the caller passes none.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each of the three children in slot order, so a
        /// replacement anywhere below ends up in a fresh node created by TSqlEmit.Instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            return TSqlEmit.Instance.CreateHistoryRetentionPeriod(
                            ctx.Apply(this.History_Retention_Period),
                            ctx.Apply(this.Equals),
                            ctx.Apply(this.RetentionValue));
        }

        /// <summary>
        /// <para>Represents the name of this node.</para>
        /// </summary>
        public const string NodeName = "HistoryRetentionPeriod";

        /// <summary>
        /// Cached NodeFactory behind the Factory property; it stays null until Factory is first
        /// read.
        /// </summary>
        private static TSqlHistoryRetentionPeriod.NodeFactory factory;

        /// <summary>
        /// Validating constructor: MemberValidation runs inside the argument list of the chained
        /// this(...) call, so a null member throws before any field is assigned. It returns true
        /// whenever it returns, so the conditional just passes history_Retention_Period through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHistoryRetentionPeriod(
                    TSqlKeyword history_Retention_Period, 
                    SqlOperator equals, 
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue) : 
                this((MemberValidation(history_Retention_Period, equals, retentionValue) ? history_Retention_Period : null), equals, retentionValue, 0) {
        }
        
        /// <summary>
        /// Checks members in the order keyword, operator, retention value and throws
        /// ArgumentNullException naming only the first null one. For the Choice, its Value is
        /// tested, so a Choice holding no node counts as missing. Example: with equals null and a
        /// Choice whose Value is null, the reported name is "Equals".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                    TSqlKeyword history_Retention_Period, 
                    SqlOperator equals, 
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue) {
            string nullParameterName;
            nullParameterName = (history_Retention_Period == null ? "History_Retention_Period" : (equals == null ? "Equals" : (retentionValue.Value == null ? "RetentionValue" : null)));
            if ((nullParameterName != null)) {
                throw (new System.ArgumentNullException(nullParameterName, "TSqlHistoryRetentionPeriod must not contain null members."));
            }
            return true;
        }
        
        /// <summary>
        /// Non-validating constructor; the int parameter only separates this overload from the
        /// validating one, and its value is ignored. The serializer's CreateObject calls it with 0,
        /// so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryRetentionPeriod(
                    TSqlKeyword history_Retention_Period, 
                    SqlOperator equals, 
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue, 
                    int __filler) : 
                base(0) {
            this.History_Retention_Period = history_Retention_Period;
            this.Equals = equals;
            this.RetentionValue = retentionValue;
        }
        
        /// <summary>
        /// Same validation as the three-argument constructor, but it keeps the source location; the
        /// chained constructor passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlHistoryRetentionPeriod(
                    TSqlKeyword history_Retention_Period, 
                    SqlOperator equals, 
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue, 
                    ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(history_Retention_Period, equals, retentionValue) ? history_Retention_Period : null), equals, retentionValue) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryRetentionPeriod(
                    ref LocationInfo locationInfo, 
                    TSqlKeyword history_Retention_Period, 
                    SqlOperator equals, 
                    Choice<TSqlKeyword, TSqlRetentionValue> retentionValue) : 
                base(ref locationInfo, false) {
            this.History_Retention_Period = history_Retention_Period;
            this.Equals = equals;
            this.RetentionValue = retentionValue;
        }
        
        /// <summary>
        /// This and the following constructors assign no child fields, leaving them at their
        /// defaults; this one passes the caller's isError flag through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryRetentionPeriod(
                    ref LocationInfo locationInfo, 
                    bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        /// <summary>
        /// Builds a node from raw text atoms;
        /// NodeFactory.CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlHistoryRetentionPeriod(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// Always passes isError true; NodeFactory.CreateErrorNode(ref LocationInfo) uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlHistoryRetentionPeriod(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlHistoryRetentionPeriod(PlainAtom node) : 
                base(node) {
        }
        
        public static Factory<TSqlHistoryRetentionPeriod, TSqlHistoryRetentionPeriod.Builder> Factory {
            [ExcludeFromCodeCoverage]
            get {
                // Creates the NodeFactory on the first read and returns the cached instance
                // afterwards.
                return factory ?? (factory = new TSqlHistoryRetentionPeriod.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                // Builder.TypeId returns the same constant, so a builder and the node it builds
                // report the same type id.
                return TSqlConstants.HistoryRetentionPeriod;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Must agree with the cases GetSlot accepts, 0 to 2.
                return 3;
            }
        }
        
        /// <summary>
        /// Supplies error nodes and builders for this type through the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlHistoryRetentionPeriod, TSqlHistoryRetentionPeriod.Builder> {
            
            protected override TSqlHistoryRetentionPeriod CreateErrorNode(ref LocationInfo location) {
                return new TSqlHistoryRetentionPeriod(ref location);
            }
            
            protected override TSqlHistoryRetentionPeriod CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlHistoryRetentionPeriod(text);
            }
            
            public override TSqlHistoryRetentionPeriod.Builder CreateBuilder(TSqlHistoryRetentionPeriod node) {
                return new TSqlHistoryRetentionPeriod.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlHistoryRetentionPeriod> {
            
            /// <summary>
            /// Identifies this node type to the serialization layer; the Export attribute lets MEF
            /// discover this serializer as an ISerializerDelegate.
            /// </summary>
            public override long Key {
                get {
                    return TSqlHistoryRetentionPeriod.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order, and CreateObject must read them back in exactly
            /// this order. The Choice writes itself through Serialize instead of ctx.Write,
            /// matching Choice.Read on the way in.
            /// </summary>
            protected override void WriteChildren(TSqlHistoryRetentionPeriod node, SerializerContext ctx) {
                ctx.Write(node.History_Retention_Period);
                ctx.Write(node.Equals);
                node.RetentionValue.Serialize(ctx);
            }
            
            protected override TSqlHistoryRetentionPeriod CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor, so a deserialized node is not checked for
                // null children. Each cast throws InvalidCastException if the stream yields a
                // different node type at that position.
                return new TSqlHistoryRetentionPeriod(
                            ((TSqlKeyword)(ctx.Read())), 
                            ((SqlOperator)(ctx.Read())), 
                            Choice<TSqlKeyword, TSqlRetentionValue>.Read(ctx), 
                            0);
            }
        }
        
        /// <summary>
        /// Constant returned by Serializer.Key; the two serializers in these files use different
        /// values.
        /// </summary>
        private const long uniqueKey = 639276723842056164;
        
        /// <summary>
        /// <para>Allows creating and transforming nodes of type <c>TSqlHistoryRetentionPeriod</c> in a fluent manner.</para>
        /// </summary>
        /// <remarks>
        /// <para><c>build = builder.History_Retention_Period(...).Equals(...).RetentionValue(...).Build();</c></para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlHistoryRetentionPeriod> {
            
            /// <summary>
            /// Pending retention value. It is copied from the origin in the constructor, replaced
            /// by the setter, and overwritten by the result of retentionValueBuilder when BuildImpl
            /// runs.
            /// </summary>
            private Choice<TSqlKeyword, TSqlRetentionValue> retentionValue;
            
            /// <summary>
            /// Lazily created sub-builder; whenever it is non-null, its Build result takes
            /// precedence over retentionValue.
            /// </summary>
            private ChoiceBuilder<TSqlKeyword, TSqlRetentionValue> retentionValueBuilder;

            /// <summary>
            /// With an origin, only the retention value is copied here; Copy later takes the
            /// keyword and operator from the origin.
            /// </summary>
            public Builder(TSqlHistoryRetentionPeriod origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.retentionValue = origin.RetentionValue;
                }
            }
            
            public override int TypeId {
                get {
                    return TSqlConstants.HistoryRetentionPeriod;
                }
            }
            
            /// <summary>
            /// <para>Returns a fluent builder for the RetentionValue node of type <see cref="Choice&lt;TSqlKeyword, TSqlRetentionValue&gt;"/>.</para>
            /// </summary>
            /// <remarks>
            /// <para>Returns the same node builder if it was previously accessed.</para>
            /// </remarks>
            public ChoiceBuilder<TSqlKeyword, TSqlRetentionValue> RetentionValueBuilder {
                get {
                    // Seeds the ChoiceBuilder from the current retentionValue on first access; a
                    // later set through RetentionValue discards it.
                    return (this.retentionValueBuilder ?? (this.retentionValueBuilder = this.CreateChoiceBuilder(this.retentionValue)));
                }
            }
            
            /// <summary>
            /// <para>Returns or sets the RetentionValue child of this <see cref="NodeBuilder"/> of type <see cref="Choice&lt;TSqlKeyword, TSqlRetentionValue&gt;"/>.</para>
            /// </summary>
            /// <exception cref="ArgumentNullException">
            /// <para>Thrown when setting a <c>null</c> value on a <see cref="Builder"/> with no <see cref="Builder.Origin"/>.</para>
            /// </exception>
            public Choice<TSqlKeyword, TSqlRetentionValue> RetentionValue {
                get {
                    return this.retentionValue;
                }
                set {
                    // The null check applies only to builders without an origin. With an origin, a
                    // Choice holding no node is accepted and passed on to Copy.
                    if ((this.Origin == null)) {
                        if ((value.Value == null)) {
                            throw (new System.ArgumentNullException("value", "RetentionValue value can\'t be null."));
                        }
                    }
                    // The sub-builder is cleared after the builder is marked modified, so
                    // BuildImpl uses this value and not a sub-builder seeded from the old one.
                    this.retentionValue = value;
                    this.SetModified();
                    this.retentionValueBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, the node comes from Copy: the keyword and operator are the origin's,
            /// and CopyTrackerToken is handed on for tracking.
            /// </summary>
            protected override TSqlHistoryRetentionPeriod BuildImpl() {
                if ((this.Origin != null)) {
                    TSqlHistoryRetentionPeriod originNode = this.Origin;
                    // The assignment inside the conditional stores the sub-builder's result back
                    // into retentionValue, so the getter then reports what was built.
                    var retentionValueNode = (this.retentionValueBuilder != null ? this.retentionValue = this.retentionValueBuilder.Build() : this.retentionValue);
                    return originNode.Copy(
                                retentionValueNode, 
                                this.CopyTrackerToken);
                }
                // Without an origin, the node is created from the retention value and the
                // builder's comments only. An ArgumentNullException from that call is turned into
                // the builder's missing-member exception, which the origin path does not do.
                try {
                    var retentionValueNode = (this.retentionValueBuilder != null ? this.retentionValue = this.retentionValueBuilder.Build() : this.retentionValue);
                    return TSqlEmit.Instance.HistoryRetentionPeriod(
                                retentionValueNode, 
                                this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    throw (this.GetMissingMemberException(e));
                }
            }
        }
    }
}
