/*
 * Defines the syntax-tree node for the mark-ignore label action: a mark-ignore keyword, a choice
 * between a duplicate node and a missing node, and the Rows keyword, which is passed to and held
 * by the base class. The public-facing constructors run the null check inside the
 * constructor-chaining argument, so a bad input throws before any base constructor runs. Tree
 * walkers read the children through GetSlot in the fixed order keyword, choice, Rows. The
 * serializer writes and reads them in that same order. The Builder keeps editable values and
 * either copies an origin node with overrides or emits a fresh node through TdsEmit.
 */
namespace Miberia.T12Data.Script.Ast {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using KeyValuePair = System.Collections.Generic.KeyValuePair<string, object>;

    /// <summary>
    /// Syntactic node type for 'MLDmlLabelMarkIgnore'.
    /// </summary>
    public class TdsMLDmlLabelMarkIgnore : TdsMLDmlLabelAction {
        /// <summary>Node name 'MLDmlLabelMarkIgnore'.</summary>
        public const string NodeName = "MLDmlLabelMarkIgnore";

        /// <summary>
        /// The attributes fix child order: this keyword comes first and DuplicateMissing follows
        /// it.
        /// </summary>
        [First]
        readonly public TdsMarkIgnoreKeyword MarkIgnoreKeyword;

        [After("MarkIgnoreKeyword")]
        readonly public Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> DuplicateMissing;

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelMarkIgnore'.</summary>
        /// <exception cref="System.ArgumentNullException">An item marked as mandatory is missing (i.e. null).</exception>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMarkIgnore(
         TdsMarkIgnoreKeyword markIgnoreKeyword,
         Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing,
         TdsKeyword rows) 
         : this((MemberValidation(markIgnoreKeyword, duplicateMissing, rows)) ? markIgnoreKeyword : null, duplicateMissing, rows, 0) { }

        /// <summary>
        /// Returns true or throws, so the ternary in the calling constructor always passes
        /// markIgnoreKeyword through, but only after the check has run.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsMarkIgnoreKeyword MarkIgnoreKeyword,
            Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> DuplicateMissing,
            TdsKeyword Rows
            ) {
            // Reports only the first null member, in the order keyword, choice value, Rows. For
            // example, if both the keyword and Rows are null, the exception names
            // MarkIgnoreKeyword.
            var memberName = MarkIgnoreKeyword is null ? nameof(MarkIgnoreKeyword) : DuplicateMissing.Value is null ? nameof(DuplicateMissing) : Rows is null ? nameof(Rows) : null;
            if(memberName != null)
                throw new System.ArgumentNullException(memberName, "TdsMLDmlLabelMarkIgnore must not contain null members.");
            return true;
        }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelMarkIgnore'.</summary>
        /// <exception cref="System.ArgumentNullException">An item marked as mandatory is missing (i.e. null).</exception>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMarkIgnore(
         TdsMarkIgnoreKeyword markIgnoreKeyword,
         Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing,
         TdsKeyword rows,
         int __filler) : base(rows, 0) {            
            // This constructor does no null check; the int argument only separates its signature
            // from the validating one. The serializer's CreateObject calls it.
            this.MarkIgnoreKeyword = markIgnoreKeyword;
            this.DuplicateMissing = duplicateMissing;
        }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelMarkIgnore'.</summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelMarkIgnore(
         TdsMarkIgnoreKeyword markIgnoreKeyword,
         Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing,
         TdsKeyword rows,
         ref LocationInfo locationInfo) 
         : this(ref locationInfo, (MemberValidation(markIgnoreKeyword, duplicateMissing, rows)) ? markIgnoreKeyword : null, duplicateMissing, rows) { }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelMarkIgnore'.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMarkIgnore(
         ref LocationInfo locationInfo,
         TdsMarkIgnoreKeyword markIgnoreKeyword,
         Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing,
         TdsKeyword rows)
             : base(ref locationInfo, rows) {            
            // Same assignments as the unchecked constructor; the location is handed to the base
            // together with rows.
            this.MarkIgnoreKeyword = markIgnoreKeyword;
            this.DuplicateMissing = duplicateMissing;
        }
        
        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMarkIgnore(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelMarkIgnore(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelMarkIgnore(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelMarkIgnore(PlainAtom node) : base(node) { }

        /// <summary>
        /// Identifies this node kind; Builder.TypeId returns the same constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int AstType {
            get { return TdsConstants.MLDmlLabelMarkIgnore; }
        }

        [ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot) {
            // Maps indexes 0 to 2 to the children in declaration order, matching SlotCount of 3;
            // any other index throws.
            switch (index) {
                case 0: return slot.Fill(MarkIgnoreKeyword);
                // The choice fills the slot itself, so whichever alternative it holds is what the
                // slot receives.
                case 1: return DuplicateMissing.Fill(ref slot);
                case 2: return slot.Fill(Rows);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int SlotCount { get { return 3; } }


        /// <summary>
        /// Builds error nodes from a location or from raw text, and builders for existing nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLDmlLabelMarkIgnore, TdsMLDmlLabelMarkIgnore.Builder> {
            override protected TdsMLDmlLabelMarkIgnore CreateErrorNode(ref LocationInfo location) {
                return new TdsMLDmlLabelMarkIgnore(ref location);
            }

            override protected TdsMLDmlLabelMarkIgnore CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsMLDmlLabelMarkIgnore(text);
            }

            override public TdsMLDmlLabelMarkIgnore.Builder CreateBuilder(TdsMLDmlLabelMarkIgnore node) {
                return new TdsMLDmlLabelMarkIgnore.Builder(node);
            }
        }

        /// <summary>
        /// Created on the first read of Factory and cached after that.
        /// </summary>
        static private NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        static public Factory<TdsMLDmlLabelMarkIgnore, TdsMLDmlLabelMarkIgnore.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// Returned as the serializer's Key, so it ties written data to this node type.
        /// </summary>
        const long uniqueKey = 639276723738999886L;


        [ExcludeFromCodeCoverage]
        override protected TdsMLDmlLabelAction CopyMLDmlLabelAction(ICopyTrackerTokenSource trackerTokenSource) {
            var __trackerTokenSource = trackerTokenSource;
            // Copy keeps the current keyword when given null and the current choice when the given
            // one has Kind 0, so this copies the node with all children unchanged.
            return Copy(null, default(Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing>), __trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLDmlLabelMarkIgnore Copy(
            TdsMarkIgnoreKeyword markIgnoreKeyword = default(TdsMarkIgnoreKeyword), 
            Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing = default(Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing>), 
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
            // Rows is always taken from this node; Copy has no way to replace it. The new node is
            // made by TdsEmit rather than by a constructor here.
            var __result = TdsEmit.Instance.CreateMLDmlLabelMarkIgnore((markIgnoreKeyword is null) ? MarkIgnoreKeyword : markIgnoreKeyword, (duplicateMissing.Kind == 0) ? DuplicateMissing : duplicateMissing, Rows);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }
        
        [ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx) {
            // Unlike Copy, every child, Rows included, goes through the replacer context before
            // the node is rebuilt.
            return TdsEmit.Instance.CreateMLDmlLabelMarkIgnore(ctx.Apply(MarkIgnoreKeyword), ctx.Apply(DuplicateMissing), ctx.Apply(Rows)); 
        }
                
        

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsMLDmlLabelMarkIgnore> {
            override public long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword, choice,
            /// Rows.
            /// </summary>
            override protected void WriteChildren(TdsMLDmlLabelMarkIgnore node, SerializerContext ctx) {
                ctx.Write(node.MarkIgnoreKeyword);
                node.DuplicateMissing.Serialize(ctx);
                ctx.Write(node.Rows);
            }
            
            override protected TdsMLDmlLabelMarkIgnore CreateObject(SerializerContext ctx) {
                // Uses the unchecked constructor, so nulls read from the stream are not rejected
                // at this point.
                return new TdsMLDmlLabelMarkIgnore((TdsMarkIgnoreKeyword)ctx.Read(), Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// 'MLDmlLabelMarkIgnore' node builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsMLDmlLabelMarkIgnore> {


            /// <summary>
            /// Copies the origin's keyword and choice. Rows is not held by the builder, so a build
            /// from an origin keeps the origin's Rows through Copy.
            /// </summary>
            public Builder(TdsMLDmlLabelMarkIgnore origin = default(TdsMLDmlLabelMarkIgnore)) : base(origin) {
                if(!(origin is null)) {
                    markIgnoreKeyword = origin.MarkIgnoreKeyword;
                    duplicateMissing = origin.DuplicateMissing;
                }
            }

            /// <summary>
            /// AST type ID.
            /// </summary>
            override public int TypeId { get { return TdsConstants.MLDmlLabelMarkIgnore; } }

            private TdsMarkIgnoreKeyword markIgnoreKeyword;

            public TdsMarkIgnoreKeyword MarkIgnoreKeyword {
                get { return markIgnoreKeyword; }
                set {
                    // Null is rejected only when there is no origin. With an origin, a null
                    // keyword makes Copy fall back to the origin's keyword.
                    if(Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "MarkIgnoreKeyword value can't be null.");
                    markIgnoreKeyword = value;
                    SetModified();
                }
            }

            private Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissing;

            private ChoiceBuilder<TdsDmlDuplicate,TdsMLDmlLabelMissing> duplicateMissingBuilder;
            public ChoiceBuilder<TdsDmlDuplicate,TdsMLDmlLabelMissing> DuplicateMissingBuilder {
                // Created on first access and seeded with the current choice. Once it exists,
                // BuildImpl builds the choice from it and writes the result back to
                // duplicateMissing.
                get { return duplicateMissingBuilder ?? (duplicateMissingBuilder = CreateChoiceBuilder(duplicateMissing)); }
            }
            public Choice<TdsDmlDuplicate,TdsMLDmlLabelMissing> DuplicateMissing {
                get { return duplicateMissing; }
                set {
                    // Checks the held value rather than the choice itself. Without an origin, a
                    // choice holding null is refused.
                    if(Origin is null && value.Value is null)
                        throw new ArgumentNullException(nameof(value), "DuplicateMissing value can't be null.");
                    duplicateMissing = value;
                    SetModified();
                    // Drops any sub-builder so that the choice just set is not replaced by a stale
                    // sub-builder result at build time.
                    duplicateMissingBuilder = null;
                }
            }
            
            override protected TdsMLDmlLabelMarkIgnore BuildImpl() {
                if (Origin is not null) {
                    // A null keyword or a Kind 0 choice here keeps the origin's value, and the
                    // copy is tracked with the builder's token.
                    return Origin.Copy(markIgnoreKeyword, ((duplicateMissingBuilder is null) ? duplicateMissing : (duplicateMissing = duplicateMissingBuilder.Build())), CopyTrackerToken);
                } else {
                    try {
                        // A fresh node gets no Rows argument from the builder; the builder's
                        // Comments are passed along to TdsEmit.
                        return TdsEmit.Instance.MLDmlLabelMarkIgnore(markIgnoreKeyword, ((duplicateMissingBuilder is null) ? duplicateMissing : (duplicateMissing = duplicateMissingBuilder.Build())), Comments);
                    } catch (ArgumentNullException exc) {
                        // Converts the null-argument failure from TdsEmit into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(exc);
                    }
                }
            }
        }

        
    }
}
