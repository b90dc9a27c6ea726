/*
 * Defines four syntax-tree node types: TdCT, TdGeneratedAsTimeColumn, TdMultiSet and TdSet. Each
 * holds one or two keyword children, and the base classes reach them through numbered slots
 * (GetSlot and SlotCount). All four follow the same pattern. A validating internal constructor
 * checks for null members and then chains to an unvalidated overload. Copy and Replace rebuild
 * nodes through TdEmit.Instance, a nested Serializer writes and reads the children in a fixed
 * order under a per-type key, and a nested Builder either copies an origin node or asks TdEmit for
 * a fresh one. Each type lazily creates one static NodeFactory, which makes error nodes and
 * builders for it.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// Node with a single keyword child, Ct, that can serve as the start of a create-table
    /// statement through ISqlCreateTableStart.
    /// </summary>
    public class TdCT : TdCompound, ISqlCreateTableStart
    {
        /// <summary>
        /// The only child, exposed as slot 0; it stays null when the node comes from one of the
        /// error or raw-text constructors.
        /// </summary>
        public readonly TdKeyword Ct;
        /// <summary>
        /// Every instance reports the shared TdLanguageServices.Instance rather than holding
        /// services of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Always returns null, so code reading this node through ISqlCreateTableStart gets no OR
        /// REPLACE part; GetIfNotExists below does the same for IF NOT EXISTS.
        /// </summary>
        public SqlOrReplace GetOrReplace()
        {
            return null;
        }
        public SqlIfNotExists GetIfNotExists()
        {
            return null;
        }

        /// <summary>
        /// C# allows no statement before a chained this(...) call, so the null check runs inside
        /// the argument expression. MemberValidation either throws or returns true, so the ternary
        /// always passes ct on, and its null branch is never taken. The 0 only picks the
        /// two-argument overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCT(TdKeyword ct)
            : this((MemberValidation(ct) ? ct : null), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with "Ct" as the parameter name when ct is null; otherwise
        /// returns true so that it can sit inside a constructor initializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword ct)
        {
            string message = null;
            if(ct == null) message = "Ct";
            
            if(message != null) throw new System.ArgumentNullException(message, "TdCT must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler is ignored; it only makes this signature differ from the internal one-argument
        /// constructor. The Serializer calls this overload, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCT(TdKeyword ct, System.Int32 __filler)
            : base(0)
        {
            Ct = ct;
        }

        /// <summary>
        /// Same null check as above, then hands ct to the location-first overload, which passes
        /// isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdCT(TdKeyword ct, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(ct) ? ct : null))
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCT(ref LocationInfo locationInfo, TdKeyword ct)
            : base(ref locationInfo, false)
        {
            Ct = ct;
        }

        /// <summary>
        /// Keeps whatever error flag the caller gives and leaves Ct null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCT(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Builds the node from raw text atoms with no Ct; NodeFactory uses it for error nodes made
        /// from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCT(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only form that always passes isError true; NodeFactory uses it for error nodes
        /// made from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdCT(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps an existing PlainAtom and leaves Ct null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdCT(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "CT";
        /// <summary>
        /// The static constructor copies TdLanguageServices.InitToken into this field, so the first
        /// use of this type also runs TdLanguageServices' static initialization.
        /// </summary>
        private static readonly Nil InitToken;

        static TdCT()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Same constant that Builder.TypeId returns, so a node and its builder report one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return TdConstants.CT; }
        }

        /// <summary>
        /// Only index 0 exists, and it yields Ct. Any other index throws ArgumentException, so this
        /// switch and SlotCount must change together if a child is added.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Ct);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// One slot, so valid indexes run from 0 to 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCT, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Supplies error nodes built from a location or from text, and builders bound to an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdCT, Builder>
        {
            protected override TdCT CreateErrorNode(ref LocationInfo location)
            {
                return new TdCT(ref location);
            }

            protected override TdCT CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCT(text);
            }

            public override Builder CreateBuilder(TdCT node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Builds a new node through TdEmit.CreateCT from the same Ct reference. TrackCopy then
        /// records the copy against the token source, which is null when the caller passes none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdCT Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            var result = TdEmit.Instance.CreateCT(Ct);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs ctx.Apply on the child and builds a new node from the result; this node keeps its
        /// readonly Ct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateCT(ctx.Apply(Ct));
        }

        /// <summary>
        /// The Serializer exposes this as its Key; each of the four classes in this file uses a
        /// different value.
        /// </summary>
        private const Int64 uniqueKey = 639276723623502943;

        /// <summary>
        /// The MEF Export attribute makes this serializer discoverable through composition as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdCT>
        {
            public override Int64 Key { get { return TdCT.uniqueKey; } }

            /// <summary>
            /// Writes exactly one child; CreateObject reads exactly one value back, so both sides
            /// must keep the same count and order.
            /// </summary>
            protected override void WriteChildren(TdCT node, SerializerContext ctx)
            {
                ctx.Write(node.Ct);
            }

            /// <summary>
            /// The value read is cast to TdKeyword, so any other type in the stream throws
            /// InvalidCastException here.
            /// </summary>
            protected override TdCT CreateObject(SerializerContext ctx)
            {
                return new TdCT((TdKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Builds a TdCT either from an existing node or from scratch through TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCT>
        {
            public Builder(TdCT origin = null) : base(origin)
            { }

            public override int TypeId { get { return TdConstants.CT; } }

            /// <summary>
            /// With an Origin, the result is a tracked copy of it that uses CopyTrackerToken.
            /// Without one, TdEmit.CT builds the node from the builder's Comments. An
            /// ArgumentNullException from that call is turned into the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override TdCT BuildImpl()
            {
                if(Origin != null) return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.CT(Comments);
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }



    }

    /// <summary>
    /// Node with an optional System keyword and a required TimeColumn keyword; only TimeColumn is
    /// checked for null.
    /// </summary>
    public class TdGeneratedAsTimeColumn : SqlGeneratedClauseValue
    {
        /// <summary>
        /// Option child for slot 0; an empty Option means the keyword is absent, and it is never
        /// validated.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> System;
        public readonly TdKeyword TimeColumn;

        /// <summary>
        /// Throws ArgumentNullException with "TimeColumn" as the parameter name when timeColumn is
        /// null; system is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword timeColumn)
        {
            string message = null;
            if(timeColumn == null) message = "TimeColumn";
            
            if(message != null) throw new global::System.ArgumentNullException(message, "TdGeneratedAsTimeColumn must not contain null members.");
            return true;
        }

        /// <summary>
        /// The ternary passes system through once validation returns true; its default branch is
        /// never reached because MemberValidation otherwise throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdGeneratedAsTimeColumn(Zenletia.Common.AST.Option<SqlKeyword> system, TdKeyword timeColumn) : this(MemberValidation(timeColumn) ? system : default, timeColumn, 0) { }

        /// <summary>
        /// Same validation as above, then the location-first overload stores both children and
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdGeneratedAsTimeColumn(Zenletia.Common.AST.Option<SqlKeyword> system, TdKeyword timeColumn, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timeColumn) ? system : default, timeColumn) { }

        /// <summary>
        /// __filler only tells this overload apart from the validated one; the Serializer uses it,
        /// so no null check runs on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGeneratedAsTimeColumn(Zenletia.Common.AST.Option<SqlKeyword> system, TdKeyword timeColumn, global::System.Int32 __filler)
            : base(0)
        {
            // Every constructor of this type reads InitToken, so TdLanguageServices is initialized
            // before any instance exists.
            _ = InitToken;
            System = system;
            TimeColumn = timeColumn;
        }

        [ExcludeFromCodeCoverage]
        protected TdGeneratedAsTimeColumn(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<SqlKeyword> system, TdKeyword timeColumn)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            System = system;
            TimeColumn = timeColumn;
        }

        /// <summary>
        /// Error-flag constructor: System stays the default Option and TimeColumn stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdGeneratedAsTimeColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Raw-text form that NodeFactory uses for error nodes; neither child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdGeneratedAsTimeColumn(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only form that always passes isError true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdGeneratedAsTimeColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdGeneratedAsTimeColumn(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        public const string NodeName = "GeneratedAsTimeColumn";
        /// <summary>
        /// Holds a copy of TdLanguageServices.InitToken, set once by the static constructor below.
        /// </summary>
        private static readonly Nil InitToken;

        static TdGeneratedAsTimeColumn()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override global::System.Int32 AstType
        {
            get { return TdConstants.GeneratedAsTimeColumn; }
        }

        /// <summary>
        /// Slot 0 lets the Option fill the slot itself through System.Fill, which covers the empty
        /// case. Slot 1 is TimeColumn, and any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::System.Int32 GetSlot(global::System.Int32 index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return System.Fill(ref slot);
                case 1:
                    return slot.Fill(TimeColumn);
            }
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Two slots: 0 for System and 1 for TimeColumn.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override global::System.Int32 SlotCount
        {
            get { return 2; }
        }

        /// <summary>
        /// Lazily created factory for this type, shared by all readers of Factory.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdGeneratedAsTimeColumn, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdGeneratedAsTimeColumn, Builder>
        {
            protected override TdGeneratedAsTimeColumn CreateErrorNode(ref LocationInfo location)
            {
                return new TdGeneratedAsTimeColumn(ref location);
            }

            protected override TdGeneratedAsTimeColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdGeneratedAsTimeColumn(text);
            }

            public override Builder CreateBuilder(TdGeneratedAsTimeColumn node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// The nullable flag picks the new System. Null keeps the current Option, true puts
        /// Keyword.System wrapped in an Option, and false gives Option.Empty. For example,
        /// Copy(true) on a node without SYSTEM returns one with it, Copy(false) drops it, and
        /// Copy() leaves it as it is. TimeColumn is passed on unchanged in every case.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdGeneratedAsTimeColumn Copy(global::System.Boolean? system = default(global::System.Boolean?), Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            var result = TdEmit.Instance.CreateGeneratedAsTimeColumn((system.HasValue
                ? (system.Value
                    ? ((Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.System)
                    : (Zenletia.Common.AST.Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty)
                : System), TimeColumn);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Both children go through ctx.Apply, System as an Option and TimeColumn as a keyword,
        /// before a new node is built.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateGeneratedAsTimeColumn(ctx.Apply(System), ctx.Apply(TimeColumn));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        /// <summary>
        /// Serializer key for this type, distinct from the other three in this file.
        /// </summary>
        private const Int64 uniqueKey = 639276723623504746;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdGeneratedAsTimeColumn>
        {
            public override Int64 Key { get { return TdGeneratedAsTimeColumn.uniqueKey; } }

            /// <summary>
            /// System is written through the Option's own Serialize and TimeColumn through
            /// ctx.Write. CreateObject must read them back in this same order.
            /// </summary>
            protected override void WriteChildren(TdGeneratedAsTimeColumn node, SerializerContext ctx)
            {
                node.System.Serialize(ctx);
                ctx.Write(node.TimeColumn);
            }

            protected override TdGeneratedAsTimeColumn CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so Option<SqlKeyword>.Read consumes the
                // System entry before ctx.Read takes TimeColumn, matching WriteChildren.
                return new TdGeneratedAsTimeColumn(Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdGeneratedAsTimeColumn>
        {
            /// <summary>
            /// Three states: null means leave System as the origin has it, true means add the
            /// keyword, and false means remove it.
            /// </summary>
            private bool? system;

            /// <summary>
            /// Starts as true only when the origin has System. Otherwise it stays null, and Copy
            /// then keeps the origin's empty Option, which gives the same result as false.
            /// </summary>
            public Builder(TdGeneratedAsTimeColumn origin = null) : base(origin)
            {
                if(origin != null)
                {
                    if(origin.System.HasValue) system = true;
                }
            }

            public override int TypeId { get { return TdConstants.GeneratedAsTimeColumn; } }

            /// <summary>
            /// The setter records the change through SetModified.
            /// </summary>
            public bool? System
            {
                get
                {
                    return system;
                }
                set
                {
                    this.system = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an Origin, the result is Origin.Copy(system, ...), so the System setting is
            /// applied to the copy. A builder made from a node with SYSTEM and then set to false
            /// yields a node without it that has the same TimeColumn. Without an Origin, TdEmit
            /// builds the node from system and Comments, and ArgumentNullException is converted as
            /// in the other builders.
            /// </summary>
            protected override TdGeneratedAsTimeColumn BuildImpl()
            {
                if(Origin != null) return Origin.Copy(system, CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.GeneratedAsTimeColumn(system, Comments);
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }



    }

    /// <summary>
    /// Create-set option node tagged with the "DDL" category and the grammar text CREATE MULTISET
    /// TABLE. It holds one SqlKeyword, Multiset, in slot 0.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement(@"CREATE MULTISET TABLE", true, false)]
    public class TdMultiSet : TdCreateSetOption
    {
        /// <summary>
        /// Public and not readonly, unlike TdCT.Ct, so it can be reassigned after construction;
        /// GetSlot, Copy and the Serializer read whatever value it holds at that moment.
        /// </summary>
        public SqlKeyword Multiset;

        /// <summary>
        /// Validating constructor: MemberValidation throws on null, and otherwise the ternary
        /// always passes multiset to the unvalidated overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMultiSet(SqlKeyword multiset)
            : this((MemberValidation(multiset) ? multiset : null), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with "Multiset" as the parameter name when multiset is
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword multiset)
        {
            string message = null;
            if(multiset == null) message = "Multiset";
            
            if(message != null) throw new System.ArgumentNullException(message, "TdMultiSet must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this signature from the validated one; the Serializer calls it
        /// directly, so no null check runs on read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdMultiSet(SqlKeyword multiset, System.Int32 __filler)
            : base(0)
        {
            Multiset = multiset;
        }

        /// <summary>
        /// Validates, then hands the keyword to the location-first overload, which passes isError
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdMultiSet(SqlKeyword multiset, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(multiset) ? multiset : null))
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdMultiSet(ref LocationInfo locationInfo, SqlKeyword multiset)
            : base(ref locationInfo, false)
        {
            Multiset = multiset;
        }

        [ExcludeFromCodeCoverage]
        protected TdMultiSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Raw-text error form; Multiset stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMultiSet(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only form that always passes isError true; NodeFactory uses it for error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdMultiSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdMultiSet(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "MultiSet";

        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return TdConstants.MultiSet; }
        }

        /// <summary>
        /// Only index 0 is valid and returns Multiset; anything else throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Multiset);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Lazily created on the first read of Factory and reused for later reads.
        /// </summary>
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdMultiSet, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdMultiSet, Builder>
        {
            protected override TdMultiSet CreateErrorNode(ref LocationInfo location)
            {
                return new TdMultiSet(ref location);
            }

            protected override TdMultiSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdMultiSet(text);
            }

            public override Builder CreateBuilder(TdMultiSet node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Rebuilds through TdEmit.CreateMultiSet from the current Multiset value and records the
        /// copy with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdMultiSet Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            var result = TdEmit.Instance.CreateMultiSet(Multiset);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to the keyword and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMultiSet(ctx.Apply(Multiset));
        }

        /// <summary>
        /// Serializer key, distinct from those of the other classes in this file.
        /// </summary>
        private const Int64 uniqueKey = 639276723623506293;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdMultiSet>
        {
            public override Int64 Key { get { return TdMultiSet.uniqueKey; } }

            /// <summary>
            /// Writes the single child; CreateObject reads one value back and casts it to
            /// SqlKeyword.
            /// </summary>
            protected override void WriteChildren(TdMultiSet node, SerializerContext ctx)
            {
                ctx.Write(node.Multiset);
            }

            protected override TdMultiSet CreateObject(SerializerContext ctx)
            {
                return new TdMultiSet((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdMultiSet>
        {
            public Builder(TdMultiSet origin = null) : base(origin)
            { }

            public override int TypeId { get { return TdConstants.MultiSet; } }

            /// <summary>
            /// A builder with an Origin returns a tracked copy of it. Otherwise TdEmit.MultiSet
            /// builds from Comments, and a missing-member ArgumentNullException is converted by
            /// GetMissingMemberException.
            /// </summary>
            protected override TdMultiSet BuildImpl()
            {
                if(Origin != null) return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.MultiSet(Comments);
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }



    }

    /// <summary>
    /// Counterpart of TdMultiSet tagged with the grammar text CREATE SET TABLE. It has the same
    /// shape and differs only in the field name, AstType constant, serializer key and TdEmit calls.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement(@"CREATE SET TABLE", true, false)]
    public class TdSet : TdCreateSetOption
    {
        public SqlKeyword Set;

        [ExcludeFromCodeCoverage]
        internal TdSet(SqlKeyword @set)
            : this((MemberValidation(@set) ? @set : null), 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException with "Set" as the parameter name when the keyword is null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set)
        {
            string message = null;
            if(@set == null) message = "Set";
            
            if(message != null) throw new System.ArgumentNullException(message, "TdSet must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unvalidated overload that the Serializer also uses, so a value read from a stream is
        /// stored without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSet(SqlKeyword @set, System.Int32 __filler)
            : base(0)
        {
            Set = @set;
        }

        [ExcludeFromCodeCoverage]
        internal TdSet(SqlKeyword @set, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@set) ? @set : null))
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSet(ref LocationInfo locationInfo, SqlKeyword @set)
            : base(ref locationInfo, false)
        {
            Set = @set;
        }

        [ExcludeFromCodeCoverage]
        protected TdSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSet(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSet(PlainAtom node)
            : base(node)
        {
        }

        public const string NodeName = "Set";

        [ExcludeFromCodeCoverage]
        protected override System.Int32 AstType
        {
            get { return TdConstants.Set; }
        }

        /// <summary>
        /// Slot 0 is Set; any other index throws, and that matches the SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override System.Int32 GetSlot(System.Int32 index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(Set);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override System.Int32 SlotCount
        {
            get { return 1; }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TdSet, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdSet, Builder>
        {
            protected override TdSet CreateErrorNode(ref LocationInfo location)
            {
                return new TdSet(ref location);
            }

            protected override TdSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSet(text);
            }

            public override Builder CreateBuilder(TdSet node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// New node from TdEmit.CreateSet with the current Set value, recorded through TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSet Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default(Zenletia.Common.Tools.ICopyTrackerTokenSource))
        {
            var result = TdEmit.Instance.CreateSet(Set);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx to the keyword and builds a new node from the result.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateSet(ctx.Apply(Set));
        }

        private const Int64 uniqueKey = 639276723623507765;

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSet>
        {
            public override Int64 Key { get { return TdSet.uniqueKey; } }

            /// <summary>
            /// Writes one child, and CreateObject reads one back, so the two must stay in step.
            /// </summary>
            protected override void WriteChildren(TdSet node, SerializerContext ctx)
            {
                ctx.Write(node.Set);
            }

            protected override TdSet CreateObject(SerializerContext ctx)
            {
                return new TdSet((SqlKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSet>
        {
            public Builder(TdSet origin = null) : base(origin)
            { }

            public override int TypeId { get { return TdConstants.Set; } }

            /// <summary>
            /// Copies the Origin when there is one. Otherwise it builds through TdEmit.Set from
            /// Comments and turns an ArgumentNullException into the exception that
            /// GetMissingMemberException returns.
            /// </summary>
            protected override TdSet BuildImpl()
            {
                if(Origin != null) return Origin.Copy(CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.Set(Comments);
                }
                catch(ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }



    }
}
