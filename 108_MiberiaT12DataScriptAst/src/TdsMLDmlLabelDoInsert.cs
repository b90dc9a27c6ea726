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
    /// Syntactic node type for 'MLDmlLabelDoInsert'.
    /// </summary>
    public class TdsMLDmlLabelDoInsert : TdsMLDmlLabelAction {
        /// <summary>Node name 'MLDmlLabelDoInsert'.</summary>
        public const string NodeName = "MLDmlLabelDoInsert";

        /// <summary>
        /// Children are ordered by First/After attributes, so Do, Insert, For, Missing and Update
        /// must keep this chain; Rows comes from the base class and is placed last.
        /// </summary>
        [First]
        readonly public TdsKeyword Do;

        [After("Do")]
        readonly public TdsKeyword Insert;

        [After("Insert")]
        readonly public TdsKeyword For;

        [After("For")]
        readonly public Option<TdsKeyword> Missing;

        [After("Missing")]
        readonly public Option<TdsKeyword> Update;

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelDoInsert'.</summary>
        /// <exception cref="System.ArgumentNullException">An item marked as mandatory is missing (i.e. null).</exception>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelDoInsert(
         TdsKeyword @do,
         TdsKeyword insert,
         TdsKeyword @for,
         Option<TdsKeyword> missing,
         Option<TdsKeyword> update,
         TdsKeyword rows) 
         : this((MemberValidation(@do, insert, @for, rows)) ? @do : null, insert, @for, missing, update, rows, 0) { }

        /// <summary>
        /// This can only return true or throw. The constructors call it inside the this(...)
        /// initializer so the check runs before any base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdsKeyword Do,
            TdsKeyword Insert,
            TdsKeyword For,
            TdsKeyword Rows
            ) {
            // The checks run in the order Do, Insert, For, Rows and only the first null is
            // reported. Missing and Update are options and are never checked.
            var memberName = Do is null ? nameof(Do) : Insert is null ? nameof(Insert) : For is null ? nameof(For) : Rows is null ? nameof(Rows) : null;
            if(memberName != null)
                throw new System.ArgumentNullException(memberName, "TdsMLDmlLabelDoInsert must not contain null members.");
            return true;
        }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelDoInsert'.</summary>
        /// <exception cref="System.ArgumentNullException">An item marked as mandatory is missing (i.e. null).</exception>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelDoInsert(
         TdsKeyword @do,
         TdsKeyword insert,
         TdsKeyword @for,
         Option<TdsKeyword> missing,
         Option<TdsKeyword> update,
         TdsKeyword rows,
         int __filler) : base(rows, 0) {            
            // This path does no null check, because the deserializer calls it directly with the
            // values it reads back.
            this.Do = @do;
            this.Insert = insert;
            this.For = @for;
            this.Missing = missing;
            this.Update = update;
        }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelDoInsert'.</summary>
        [ExcludeFromCodeCoverage]
        internal TdsMLDmlLabelDoInsert(
         TdsKeyword @do,
         TdsKeyword insert,
         TdsKeyword @for,
         Option<TdsKeyword> missing,
         Option<TdsKeyword> update,
         TdsKeyword rows,
         ref LocationInfo locationInfo) 
         : this(ref locationInfo, (MemberValidation(@do, insert, @for, rows)) ? @do : null, insert, @for, missing, update, rows) { }

        /// <summary>Creates a new instance of the class associated with
        /// the nonterminal symbol 'MLDmlLabelDoInsert'.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelDoInsert(
         ref LocationInfo locationInfo,
         TdsKeyword @do,
         TdsKeyword insert,
         TdsKeyword @for,
         Option<TdsKeyword> missing,
         Option<TdsKeyword> update,
         TdsKeyword rows)
             : base(ref locationInfo, rows) {            
            this.Do = @do;
            this.Insert = insert;
            this.For = @for;
            this.Missing = missing;
            this.Update = update;
        }
        
        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelDoInsert(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelDoInsert(Sequence<PlainAtom> text) : base(text) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsMLDmlLabelDoInsert(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        /// <summary>Creates a new syntactic node (but it does NOT instantiate it!).
        /// It is intended to be used by the framework or when reconstructing
        /// syntax trees from a binary file.</summary>
        [ExcludeFromCodeCoverage]
        protected TdsMLDmlLabelDoInsert(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        override protected int AstType {
            get { return TdsConstants.MLDmlLabelDoInsert; }
        }

        /// <summary>
        /// Slot order must match the field order Do, Insert, For, Missing, Update, Rows. SlotCount
        /// must equal the number of cases handled here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        override protected int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Do);
                case 1: return slot.Fill(Insert);
                case 2: return slot.Fill(For);
                // An empty option still fills its slot, so indexes 4 and 5 keep their meaning
                // whether or not the keywords are present.
                case 3: return Missing.Fill(ref slot);
                case 4: return Update.Fill(ref slot);
                case 5: return slot.Fill(Rows);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        override protected int SlotCount { get { return 6; } }


        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsMLDmlLabelDoInsert, TdsMLDmlLabelDoInsert.Builder> {
            override protected TdsMLDmlLabelDoInsert CreateErrorNode(ref LocationInfo location) {
                return new TdsMLDmlLabelDoInsert(ref location);
            }

            override protected TdsMLDmlLabelDoInsert CreateErrorNode(Sequence<PlainAtom> text) {
                return new TdsMLDmlLabelDoInsert(text);
            }

            override public TdsMLDmlLabelDoInsert.Builder CreateBuilder(TdsMLDmlLabelDoInsert node) {
                return new TdsMLDmlLabelDoInsert.Builder(node);
            }
        }

        /// <summary>
        /// The factory is created on first access with no locking, so two threads that reach it at
        /// once may each create an instance.
        /// </summary>
        static private NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        static public Factory<TdsMLDmlLabelDoInsert, TdsMLDmlLabelDoInsert.Builder> Factory {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        /// <summary>
        /// The serializer returns this as its Key. Keep it stable and different from every other
        /// node's key so that stored trees are read back as this type.
        /// </summary>
        const long uniqueKey = 639276723738998245L;


        [ExcludeFromCodeCoverage]
        override protected TdsMLDmlLabelAction CopyMLDmlLabelAction(ICopyTrackerTokenSource trackerTokenSource) {
            var __trackerTokenSource = trackerTokenSource;
            // Passing null for both flags keeps Missing and Update as they are, so this gives a
            // plain copy.
            return Copy(null, null, __trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdsMLDmlLabelDoInsert Copy(
            bool? missing = default(bool?), 
            bool? update = default(bool?), 
            ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
            // Each flag is three-state. Null keeps the current option, true sets the keyword and
            // false clears it. For example, Copy(false, null) drops Missing and keeps Update.
            var __result = TdsEmit.Instance.CreateMLDmlLabelDoInsert(Do, Insert, For, (missing == null) ? Missing : ((bool)missing ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Missing : (Option<TdsKeyword>)Option.Empty), (update == null) ? Update : ((bool)update ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Update : (Option<TdsKeyword>)Option.Empty), Rows);
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }
        
        [ExcludeFromCodeCoverage]
        override protected Compound Replace(ReplacerContext ctx) {
            // Every child goes through ctx.Apply, including the optional ones, so a replacement
            // anywhere in the subtree produces a new node.
            return TdsEmit.Instance.CreateMLDmlLabelDoInsert(ctx.Apply(Do), ctx.Apply(Insert), ctx.Apply(For), ctx.Apply(Missing), ctx.Apply(Update), ctx.Apply(Rows)); 
        }
                
        

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdsMLDmlLabelDoInsert> {
            override public long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject exactly, because values
            /// are read back by position.
            /// </summary>
            override protected void WriteChildren(TdsMLDmlLabelDoInsert node, SerializerContext ctx) {
                ctx.Write(node.Do);
                ctx.Write(node.Insert);
                ctx.Write(node.For);
                node.Missing.Serialize(ctx);
                node.Update.Serialize(ctx);
                ctx.Write(node.Rows);
            }
            
            override protected TdsMLDmlLabelDoInsert CreateObject(SerializerContext ctx) {
                // The arguments are evaluated left to right, which follows the write order Do,
                // Insert, For, Missing, Update, Rows. The trailing 0 picks the constructor that
                // skips validation.
                return new TdsMLDmlLabelDoInsert((TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), (TdsKeyword)ctx.Read(), Option<TdsKeyword>.Read(ctx), Option<TdsKeyword>.Read(ctx), (TdsKeyword)ctx.Read(), 0);
            }
        }


        /// <summary>
        /// 'MLDmlLabelDoInsert' node builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdsMLDmlLabelDoInsert> {


            /// <summary>
            /// A flag is set only when the origin has that option, so an absent keyword leaves the
            /// flag null. On build, null means keep the origin's value, which is also absent.
            /// </summary>
            public Builder(TdsMLDmlLabelDoInsert origin = default(TdsMLDmlLabelDoInsert)) : base(origin) {
                if(!(origin is null)) {
                    if(origin.Missing.HasValue)
                        this.missing = origin.Missing.HasValue;
                    if(origin.Update.HasValue)
                        this.update = origin.Update.HasValue;
                }
            }

            /// <summary>
            /// AST type ID.
            /// </summary>
            override public int TypeId { get { return TdsConstants.MLDmlLabelDoInsert; } }

            /// <summary>
            /// Null means unchanged. For a builder with no origin, it is passed on to TdsEmit as it
            /// is.
            /// </summary>
            private bool? missing = null;
            public bool? Missing {
                get { return missing; }
                set {
                    missing = value;
                    SetModified();
                }
            }

            private bool? update = null;
            public bool? Update {
                get { return update; }
                set {
                    update = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// With an origin the result is a tracked copy that changes only the flags. Without
            /// one, a new node is emitted and a missing member is reported as a builder error.
            /// </summary>
            override protected TdsMLDmlLabelDoInsert BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(missing, update, CopyTrackerToken);
                } else {
                    try {
                        return TdsEmit.Instance.MLDmlLabelDoInsert(missing, update, Comments);
                    } catch (ArgumentNullException exc) {
                        throw GetMissingMemberException(exc);
                    }
                }
            }
        }

        
    }
}
