/*
 * Models the parenthesised body of a system-versioning clause as an immutable node: an opening
 * punctuator, a comma-separated sequence of TSqlHistoryTableOption nodes, and a closing
 * punctuator. It follows the same pattern as TSqlHistoryRetentionPeriod: validating constructors
 * reject null members, error-node constructors serve NodeFactory, and the serializer writes and
 * reads the three children in slot order. Copy, Replace and Builder.BuildImpl create new nodes
 * through TSqlEmit.Instance. The Builder exposes only the option sequence, leaving the parentheses
 * to the origin node or to the emitter.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast {

    /// <summary>
    /// <para>Represents a T-SQL system versioning body (opening and closing parenthesis with history table options).</para>
    /// </summary>
    public class TSqlSystemVersioningBody : TSqlCompound {
        
        /// <summary>
        /// <para>Represents the Lpar child.</para>
        /// </summary>
        public readonly SqlPunctuator Lpar;
        
        /// <summary>
        /// <para>Represents the HistoryTableOptions child.</para>
        /// </summary>
        public readonly Sequence<TSqlHistoryTableOption, SqlComma> HistoryTableOptions;
        
        /// <summary>
        /// <para>Represents the Rpar child.</para>
        /// </summary>
        public readonly SqlPunctuator Rpar;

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
            // Index 1 delegates to the Sequence so it can fill the slot with the whole
            // comma-separated list. Indexes 0 and 2 are the parentheses, and anything else throws,
            // matching SlotCount 3.
            switch (index) {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return this.HistoryTableOptions.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
                default:
                    throw (new System.ArgumentException("Index out of bounds"));
            }
        }


        /// <summary>
        /// <para>Creates a copy of this node.</para>
        /// <para>Optionally replaces the <c>historyTableOptions</c> node and metadata in the copy.</para>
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
        public TSqlSystemVersioningBody Copy(
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions = default(Sequence<TSqlHistoryTableOption, SqlComma>),
                    ICopyTrackerTokenSource trackerTokenSource = null) {
            // Unlike the Choice in TSqlHistoryRetentionPeriod.Copy, the sequence is tested for
            // null. Passing null, the default, keeps this node's options, while any non-null
            // sequence, even an empty one, replaces them.
            var copy = TSqlEmit.Instance.CreateSystemVersioningBody(
                            this.Lpar,
                            historyTableOptions ?? this.HistoryTableOptions,
                            this.Rpar);
            // TrackCopy gets the optional token source, which is null when the caller passes none.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Applies ctx to each child in slot order and builds a new body from the results.
            return TSqlEmit.Instance.CreateSystemVersioningBody(
                            ctx.Apply(this.Lpar),
                            ctx.Apply(this.HistoryTableOptions),
                            ctx.Apply(this.Rpar));
        }

        /// <summary>
        /// <para>Represents the name of this node.</para>
        /// </summary>
        public const string NodeName = "SystemVersioningBody";

        /// <summary>
        /// Cached NodeFactory, null until the Factory property is first read.
        /// </summary>
        private static TSqlSystemVersioningBody.NodeFactory factory;

        /// <summary>
        /// Validation runs in the argument list of the chained this(...) call, so a null throws
        /// before any field is set; the trailing 0 selects the non-validating constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSystemVersioningBody(
                    SqlPunctuator lpar, 
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions, 
                    SqlPunctuator rpar) : 
                this((MemberValidation(lpar, historyTableOptions, rpar) ? lpar : null), historyTableOptions, rpar, 0) {
        }
        
        /// <summary>
        /// Checks lpar, then historyTableOptions, then rpar, and names only the first null one in
        /// the ArgumentNullException; an empty but non-null sequence passes. Example: lpar present
        /// and both others null reports "HistoryTableOptions".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
                    SqlPunctuator lpar, 
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions, 
                    SqlPunctuator rpar) {
            string nullParameterName;
            nullParameterName = (lpar == null ? "Lpar" : (historyTableOptions == null ? "HistoryTableOptions" : (rpar == null ? "Rpar" : null)));
            if ((nullParameterName != null)) {
                throw (new System.ArgumentNullException(nullParameterName, "TSqlSystemVersioningBody must not contain null members."));
            }
            return true;
        }
        
        /// <summary>
        /// Assigns fields without validation; the int is only an overload marker. The serializer's
        /// CreateObject reaches this constructor, so deserialized bodies are not null-checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSystemVersioningBody(
                    SqlPunctuator lpar, 
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions, 
                    SqlPunctuator rpar, 
                    int __filler) : 
                base(0) {
            this.Lpar = lpar;
            this.HistoryTableOptions = historyTableOptions;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validates like the three-argument constructor and records the location; the chained
        /// constructor passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSystemVersioningBody(
                    SqlPunctuator lpar, 
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions, 
                    SqlPunctuator rpar, 
                    ref LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(lpar, historyTableOptions, rpar) ? lpar : null), historyTableOptions, rpar) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlSystemVersioningBody(
                    ref LocationInfo locationInfo, 
                    SqlPunctuator lpar, 
                    Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions, 
                    SqlPunctuator rpar) : 
                base(ref locationInfo, false) {
            this.Lpar = lpar;
            this.HistoryTableOptions = historyTableOptions;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// This and the following constructors leave Lpar, HistoryTableOptions and Rpar at their
        /// defaults and serve error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSystemVersioningBody(
                    ref LocationInfo locationInfo, 
                    bool isError) : 
                base(ref locationInfo, isError) {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlSystemVersioningBody(Sequence<PlainAtom> text) : 
                base(text) {
        }
        
        /// <summary>
        /// isError is fixed to true here. NodeFactory.CreateErrorNode(ref LocationInfo) calls this
        /// constructor, and CreateErrorNode(Sequence&lt;PlainAtom&gt;) uses the text form above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSystemVersioningBody(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true) {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlSystemVersioningBody(PlainAtom node) : 
                base(node) {
        }
        
        public static Factory<TSqlSystemVersioningBody, TSqlSystemVersioningBody.Builder> Factory {
            [ExcludeFromCodeCoverage]
            get {
                // Creates the NodeFactory on the first read, then returns the cached one.
                return factory ?? (factory = new TSqlSystemVersioningBody.NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType {
            get {
                // Same constant as Builder.TypeId.
                return TSqlConstants.SystemVersioningBody;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount {
            get {
                // Kept equal to the number of GetSlot cases.
                return 3;
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSystemVersioningBody, TSqlSystemVersioningBody.Builder> {
            
            protected override TSqlSystemVersioningBody CreateErrorNode(ref LocationInfo location) {
                return new TSqlSystemVersioningBody(ref location);
            }
            
            protected override TSqlSystemVersioningBody CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlSystemVersioningBody(text);
            }
            
            public override TSqlSystemVersioningBody.Builder CreateBuilder(TSqlSystemVersioningBody node) {
                return new TSqlSystemVersioningBody.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlSystemVersioningBody> {
            
            /// <summary>
            /// Key for this node type in serialized data; Export makes this serializer discoverable
            /// by MEF as an ISerializerDelegate.
            /// </summary>
            public override long Key {
                get {
                    return TSqlSystemVersioningBody.uniqueKey;
                }
            }
            
            /// <summary>
            /// The order is Lpar, options, Rpar, and CreateObject reads in the same order; the
            /// Sequence serializes and reads itself.
            /// </summary>
            protected override void WriteChildren(TSqlSystemVersioningBody node, SerializerContext ctx) {
                ctx.Write(node.Lpar);
                node.HistoryTableOptions.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            
            protected override TSqlSystemVersioningBody CreateObject(SerializerContext ctx) {
                // Each cast throws InvalidCastException if a different node type sits at a
                // punctuator position; Sequence.Read reads the options between the two.
                return new TSqlSystemVersioningBody(
                            ((SqlPunctuator)(ctx.Read())), 
                            Sequence<TSqlHistoryTableOption, SqlComma>.Read(ctx), 
                            ((SqlPunctuator)(ctx.Read())), 
                            0);
            }
        }
        
        /// <summary>
        /// Value returned by Serializer.Key; it differs from the key used by
        /// TSqlHistoryRetentionPeriod.
        /// </summary>
        private const long uniqueKey = 639276723842057654;
        
        /// <summary>
        /// <para>Allows creating and transforming nodes of type <c>TSqlSystemVersioningBody</c> in a fluent manner.</para>
        /// </summary>
        /// <remarks>
        /// <para><c>build = builder.Lpar(...).HistoryTableOptions(...).Rpar(...).Build();</c></para>
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSystemVersioningBody> {
            
            /// <summary>
            /// Pending option sequence, seeded from the origin and replaced by the setter. Unlike
            /// the retention-period builder, BuildImpl does not write the sub-builder's result back
            /// here.
            /// </summary>
            private Sequence<TSqlHistoryTableOption, SqlComma> historyTableOptions;
            
            /// <summary>
            /// Lazily created sequence builder; when present, its non-null Build result takes
            /// precedence over historyTableOptions.
            /// </summary>
            private SequenceBuilder<TSqlHistoryTableOption, SqlComma> historyTableOptionsBuilder;

            public Builder(TSqlSystemVersioningBody origin = null) : 
                    base(origin) {
                if ((origin != null)) {
                    this.historyTableOptions = origin.HistoryTableOptions;
                }
            }
            
            public override int TypeId {
                get {
                    return TSqlConstants.SystemVersioningBody;
                }
            }
            
            /// <summary>
            /// <para>Returns a fluent builder for the HistoryTableOptions node of type <see cref="Sequence&lt;TSqlHistoryTableOption, SqlComma&gt;"/>.</para>
            /// </summary>
            /// <remarks>
            /// <para>Returns the same node builder if it was previously accessed.</para>
            /// </remarks>
            public SequenceBuilder<TSqlHistoryTableOption, SqlComma> HistoryTableOptionsBuilder {
                get {
                    // Seeded from historyTableOptions on first access; the setter discards it, so
                    // the next access starts from the new value.
                    return (this.historyTableOptionsBuilder ?? (this.historyTableOptionsBuilder = this.CreateSequenceBuilder(this.historyTableOptions)));
                }
            }
            
            /// <summary>
            /// <para>Returns or sets the HistoryTableOptions child of this <see cref="NodeBuilder"/> of type <see cref="Sequence&lt;TSqlHistoryTableOption, SqlComma&gt;"/>.</para>
            /// </summary>
            public Sequence<TSqlHistoryTableOption, SqlComma> HistoryTableOptions {
                get {
                    return this.historyTableOptions;
                }
                // No null check here. With an origin, a null value makes Copy keep the origin's
                // options; without one, the null is passed as is to
                // TSqlEmit.Instance.SystemVersioningBody.
                set {
                    this.historyTableOptions = value;
                    this.SetModified();
                    this.historyTableOptionsBuilder = null;
                }
            }
            
            protected override TSqlSystemVersioningBody BuildImpl() {
                if ((this.Origin != null)) {
                    TSqlSystemVersioningBody originNode = this.Origin;
                    // If the sub-builder exists but its Build returns null, the ?? falls back to
                    // historyTableOptions. The result goes to Copy, where null also keeps the
                    // origin's options.
                    var historyTableOptionsNode = this.historyTableOptionsBuilder?.Build() ?? this.historyTableOptions;
                    return originNode.Copy(
                                historyTableOptionsNode, 
                                this.CopyTrackerToken);
                }
                // Only the options and the builder's comments are passed. Any
                // ArgumentNullException raised by the call is rethrown as the builder's
                // missing-member exception.
                try {
                    var historyTableOptionsNode = this.historyTableOptionsBuilder?.Build() ?? this.historyTableOptions;
                    return TSqlEmit.Instance.SystemVersioningBody(
                                historyTableOptionsNode, 
                                this.Comments);
                }
                catch (System.ArgumentNullException e) {
                    throw (this.GetMissingMemberException(e));
                }
            }
        }
    }
}
