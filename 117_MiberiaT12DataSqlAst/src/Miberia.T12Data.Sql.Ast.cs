/*
 * Defines two immutable syntax-tree nodes for ALTER TABLE actions. One holds a RELEASE ... ROWS
 * clause with five optional keywords; the other holds a comma-separated sequence of alter options.
 * Each node checks its required members in its internal constructors and exposes its children
 * through numbered slots in a fixed order. It is never changed in place: Copy, Replace and the
 * nested Builder each build a new instance through TdEmit.Instance. A nested Serializer writes the
 * children in slot order and reads them back in that order through a protected constructor that
 * skips the null checks.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    
    /// <summary>
    /// Node that represents the AlterTableReleaseRows Tree Node.
    /// </summary>
    public class TdAlterTableReleaseRows : SqlAlterTableAction, IT12DataAst
    {
        
        /// <summary>
        /// Name of the node in the grammar.
        /// </summary>
        public const string NodeName = "AlterTableReleaseRows";
        
        /// <summary>
        /// Field that represents the Release Node.
        /// </summary>
        public readonly TdKeyword Release;
        
        /// <summary>
        /// Field that represents the Deleted Node.
        /// </summary>
        public readonly Option<TdKeyword> Deleted;
        
        /// <summary>
        /// Field that represents the Rows Node.
        /// </summary>
        public readonly SqlKeyword Rows;
        
        /// <summary>
        /// Field that represents the And Node.
        /// </summary>
        public readonly Option<SqlKeyword> And;
        
        /// <summary>
        /// Field that represents the Reset Node.
        /// </summary>
        public readonly Option<TdKeyword> Reset;
        
        /// <summary>
        /// Field that represents the Load Node.
        /// </summary>
        public readonly Option<TdKeyword> Load;
        
        /// <summary>
        /// Field that represents the Identity Node.
        /// </summary>
        public readonly Option<SqlKeyword> Identity;
        /// <summary>
        /// Set once in the static constructor from TdLanguageServices.InitToken. Constructors only
        /// read it into a discard, so the class never uses its value otherwise.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type. The second node
        /// type below has its own, different value.
        /// </summary>
        private const long uniqueKey = 639276723623412019L;
        
        /// <summary>
        /// The conditional always yields release, because MemberValidation either returns true or
        /// throws. Release and Rows are thus checked before any field is set. The trailing 0
        /// selects the protected overload that stores the fields without location info.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdAlterTableReleaseRows(
                TdKeyword release,
                Option<TdKeyword> deleted,
                SqlKeyword rows,
                Option<SqlKeyword> @and,
                Option<TdKeyword> reset,
                Option<TdKeyword> load,
                Option<SqlKeyword> identity) : 
                this(MemberValidation(release, rows) ? release : null, deleted, rows, @and, reset, load, identity, 0)
        {
        }
        
        /// <summary>
        /// Returns a bool only so the check can run inside a constructor initializer. It reports
        /// just the first null member, checking Release before Rows.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(TdKeyword release, SqlKeyword rows)
        {
            // For example, if both release and rows are null, tokenName is "Release" and the
            // exception names that parameter. If only rows is null, tokenName is "Rows"; if
            // neither is null, it is null and the method returns true.
            string tokenName = ((release == null) ? "Release" : (((rows == null) ? "Rows" : null)));
            if ((tokenName != null))
            {
                throw new ArgumentNullException(tokenName, "TdAlterTableReleaseRows must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused __filler parameter only gives this overload a distinct signature. The
        /// overload does no null checks, so Serializer.CreateObject can rebuild a node from stored
        /// children through it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableReleaseRows(
                TdKeyword release,
                Option<TdKeyword> deleted,
                SqlKeyword rows,
                Option<SqlKeyword> @and,
                Option<TdKeyword> reset,
                Option<TdKeyword> load,
                Option<SqlKeyword> identity,
                int __filler) : 
                base(0)
        {
            // The discard reads the static field and has no other effect on the instance.
            _ = InitToken;
            // The fields are stored in the same order that GetSlot numbers them and the Serializer
            // writes them.
            this.Release = release;
            this.Deleted = deleted;
            this.Rows = rows;
            this.And = @and;
            this.Reset = reset;
            this.Load = load;
            this.Identity = identity;
        }
        
        /// <summary>
        /// Same null check as the location-free overload, then hands the location on by reference
        /// to the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdAlterTableReleaseRows(
                TdKeyword release,
                Option<TdKeyword> deleted,
                SqlKeyword rows,
                Option<SqlKeyword> @and,
                Option<TdKeyword> reset,
                Option<TdKeyword> load,
                Option<SqlKeyword> identity,
                ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(release, rows) ? release : null, deleted, rows, @and, reset, load, identity)
        {
        }
        
        /// <summary>
        /// Passes false as the base isError flag, marking a normal node that carries location info.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableReleaseRows(
                ref LocationInfo locationInfo,
                TdKeyword release,
                Option<TdKeyword> deleted,
                SqlKeyword rows,
                Option<SqlKeyword> @and,
                Option<TdKeyword> reset,
                Option<TdKeyword> load,
                Option<SqlKeyword> identity) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Release = release;
            this.Deleted = deleted;
            this.Rows = rows;
            this.And = @and;
            this.Reset = reset;
            this.Load = load;
            this.Identity = identity;
        }
        
        /// <summary>
        /// Only the base state is set here; all seven child fields keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableReleaseRows(
                ref LocationInfo locationInfo,
                bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory to make an error node from raw text atoms. No child fields are
        /// assigned, so Release and Rows stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdAlterTableReleaseRows(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true as isError, so this overload always produces an error node with empty
        /// children. NodeFactory.CreateErrorNode(location) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdAlterTableReleaseRows(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds the node from a single plain atom through the base constructor; child fields stay
        /// unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableReleaseRows(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Uses the same constant as Builder.TypeId, so a builder and the nodes it makes report one
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.AlterTableReleaseRows;
            }
        }
        
        /// <summary>
        /// The slot numbers follow field order: 0 Release, 1 Deleted, 2 Rows, 3 And, 4 Reset, 5
        /// Load, 6 Identity. The required keywords go straight into the slot, while optional ones
        /// fill it through their Option.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Release);
                case 1:
                    return Deleted.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rows);
                case 3:
                    return And.Fill(ref slot);
                case 4:
                    return Reset.Fill(ref slot);
                case 5:
                    return Load.Fill(ref slot);
                case 6:
                    return Identity.Fill(ref slot);
                // Any index outside 0 to 6, such as 7 or -1, throws an ArgumentException.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must match the number of cases GetSlot handles, seven here.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 7;
            }
        }
        
        /// <summary>
        /// Creates error nodes through the constructors that skip MemberValidation, and builders
        /// bound to an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdAlterTableReleaseRows, Builder>
        {
            
            [ExcludeFromCodeCoverage()]
            protected override TdAlterTableReleaseRows CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterTableReleaseRows(ref location);
            }
            
            [ExcludeFromCodeCoverage()]
            protected override TdAlterTableReleaseRows CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterTableReleaseRows(text);
            }
            
            public override Builder CreateBuilder(TdAlterTableReleaseRows node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Stays null until the Factory property first creates it.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdAlterTableReleaseRows, Builder> Factory
        {
            get
            {
                // Creates the factory on first access and returns that stored instance after that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Serializer of the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterTableReleaseRows>
        {
            
            /// <summary>
            /// Returns the class constant uniqueKey as this serializer's key.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject. Required keywords go
            /// through ctx.Write, optional ones through Option.Serialize.
            /// </summary>
            protected override void WriteChildren(TdAlterTableReleaseRows node, SerializerContext ctx)
            {
                ctx.Write(node.Release);
                node.Deleted.Serialize(ctx);
                ctx.Write(node.Rows);
                node.And.Serialize(ctx);
                node.Reset.Serialize(ctx);
                node.Load.Serialize(ctx);
                node.Identity.Serialize(ctx);
            }
            
            /// <summary>
            /// Reads the children in the order WriteChildren wrote them and casts the required
            /// ones. It calls the filler overload, so no null check runs on the stored values.
            /// </summary>
            protected override TdAlterTableReleaseRows CreateObject(SerializerContext ctx)
            {
                return new TdAlterTableReleaseRows(
                        ((TdKeyword)(ctx.Read())), 
                        Option<TdKeyword>.Read(ctx), 
                        ((SqlKeyword)(ctx.Read())), 
                        Option<SqlKeyword>.Read(ctx), 
                        Option<TdKeyword>.Read(ctx), 
                        Option<TdKeyword>.Read(ctx), 
                        Option<SqlKeyword>.Read(ctx),
                        0);
            }
        }
        
        /// <summary>
        /// Builder class of the node.
        /// It is used to replace, insert and remove childs to the source node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdAlterTableReleaseRows>
        {
            
            /// <summary>
            /// Each optional keyword has a three-state flag. Null keeps the origin's value when the
            /// node is built; true adds the keyword and false removes it.
            /// </summary>
            private Nullable<bool> deleted;
            
            private Nullable<bool> @and;
            
            private Nullable<bool> reset;
            
            private Nullable<bool> load;
            
            private Nullable<bool> identity;
            
            /// <summary>
            /// A flag is set to true only when the origin has that keyword; otherwise it stays
            /// null. A missing keyword therefore stays absent through Copy, because null keeps the
            /// origin's empty Option.
            /// </summary>
            public Builder(TdAlterTableReleaseRows origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    if (origin.Deleted.HasValue)
                    {
                        this.deleted = new Nullable<bool>(origin.Deleted.HasValue);
                    }
                    if (origin.And.HasValue)
                    {
                        this.@and = new Nullable<bool>(origin.And.HasValue);
                    }
                    if (origin.Reset.HasValue)
                    {
                        this.reset = new Nullable<bool>(origin.Reset.HasValue);
                    }
                    if (origin.Load.HasValue)
                    {
                        this.load = new Nullable<bool>(origin.Load.HasValue);
                    }
                    if (origin.Identity.HasValue)
                    {
                        this.identity = new Nullable<bool>(origin.Identity.HasValue);
                    }
                }
            }
            
            /// <summary>
            /// Returns TdConstants.AlterTableReleaseRows, the same value as the node's AstType.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return TdConstants.AlterTableReleaseRows;
                }
            }
            
            /// <summary>
            /// Every setter also calls SetModified, so the base builder knows the node has changed.
            /// </summary>
            public Nullable<bool> Deleted
            {
                get
                {
                    return this.deleted;
                }
                set
                {
                    this.deleted = value;
                    this.SetModified();
                }
            }
            
            public Nullable<bool> And
            {
                get
                {
                    return this.@and;
                }
                set
                {
                    this.@and = value;
                    this.SetModified();
                }
            }
            
            public Nullable<bool> Reset
            {
                get
                {
                    return this.reset;
                }
                set
                {
                    this.reset = value;
                    this.SetModified();
                }
            }
            
            public Nullable<bool> Load
            {
                get
                {
                    return this.load;
                }
                set
                {
                    this.load = value;
                    this.SetModified();
                }
            }
            
            public Nullable<bool> Identity
            {
                get
                {
                    return this.identity;
                }
                set
                {
                    this.identity = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// With an origin, Copy keeps the origin's Release and Rows and applies the five flags.
            /// Without one, TdEmit.Instance builds a node from the flags and the builder's
            /// Comments.
            /// </summary>
            protected override TdAlterTableReleaseRows BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(deleted, @and, reset, load, identity, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AlterTableReleaseRows(deleted, @and, reset, load, identity, this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from building is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        
        /// <summary>
        /// For each optional keyword: null keeps this node's value, true uses the matching Keyword
        /// constant and false gives Option.Empty. For example, Copy(deleted: false) on a node with
        /// DELETED returns a node with the same Release, Rows and other keywords but no Deleted.
        /// Release and Rows always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdAlterTableReleaseRows Copy(
                Nullable<bool> deleted = default(Nullable<bool>),
                Nullable<bool> @and = default(Nullable<bool>),
                Nullable<bool> reset = default(Nullable<bool>),
                Nullable<bool> load = default(Nullable<bool>),
                Nullable<bool> identity = default(Nullable<bool>),
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdAlterTableReleaseRows result = TdEmit.Instance.CreateAlterTableReleaseRows(this.Release, deleted.HasValue 
                            ? (deleted.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Deleted : Option.Empty) : (this.Deleted), this.Rows, @and.HasValue 
                            ? (@and.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.And : Option.Empty) : (this.And), reset.HasValue 
                            ? (reset.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Reset : Option.Empty) : (this.Reset), load.HasValue 
                            ? (load.Value ? (Option<TdKeyword>)(TdKeyword)Keyword.Load : Option.Empty) : (this.Load), identity.HasValue 
                            ? (identity.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Identity : Option.Empty) : (this.Identity));
            // Records the new node as a copy of this one, using the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes every child through ctx.Apply in slot order, optional ones included, and builds a
        /// new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterTableReleaseRows(ctx.Apply(this.Release), ctx.Apply(this.Deleted), ctx.Apply(this.Rows), ctx.Apply(this.And), ctx.Apply(this.Reset), ctx.Apply(this.Load), ctx.Apply(this.Identity));
        }
        
        /// <summary>
        /// Links the node to the T12Data language services singleton.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Runs before the first instance or static member is used, so InitToken is set before any
        /// constructor reads it.
        /// </summary>
        static TdAlterTableReleaseRows()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
namespace Miberia.T12Data.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    
    /// <summary>
    /// Node that represents the AlterTableSequenceAlterOptions Tree Node.
    /// </summary>
    public class TdAlterTableSequenceAlterOptions : SqlAlterTableAction, IT12DataAst
    {
        
        /// <summary>
        /// Name of the node in the grammar.
        /// </summary>
        public const string NodeName = "AlterTableSequenceAlterOptions";
        
        /// <summary>
        /// Field that represents the AlterOptions Node.
        /// </summary>
        public readonly Sequence<TdAlterTableAlterOptions, SqlComma> AlterOptions;
        /// <summary>
        /// Set from TdLanguageServices.InitToken in the static constructor; constructors only read
        /// it into a discard.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Serializer key for this node type, distinct from the release-rows node's key.
        /// </summary>
        private const long uniqueKey = 639276723623413217L;
        
        /// <summary>
        /// Rejects a null sequence before any field is set, then goes on through the filler
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdAlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions) : 
                this(MemberValidation(alterOptions) ? alterOptions : null, 0)
        {
        }
        
        /// <summary>
        /// There is one required member, so the only outcomes are returning true or throwing with
        /// the name "AlterOptions".
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions)
        {
            // A null sequence gives "AlterOptions"; any non-null sequence, even an empty one,
            // gives null and passes.
            string tokenName = ((alterOptions == null) 
                        ? "AlterOptions" : (null));
            if ((tokenName != null))
            {
                throw new ArgumentNullException(tokenName, "TdAlterTableSequenceAlterOptions must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The __filler overload skips the null check and is used by Serializer.CreateObject.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.AlterOptions = alterOptions;
        }
        
        /// <summary>
        /// Checks the sequence, then passes the location by reference to the protected constructor.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal TdAlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions, ref LocationInfo locationInfo) : 
                this(ref locationInfo, MemberValidation(alterOptions) ? alterOptions : null)
        {
        }
        
        /// <summary>
        /// Passes false as isError, so the node is a normal node with location info.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableSequenceAlterOptions(ref LocationInfo locationInfo, Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.AlterOptions = alterOptions;
        }
        
        /// <summary>
        /// Leaves AlterOptions at its default value and only sets the base state.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableSequenceAlterOptions(ref LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Used by NodeFactory for text-based error nodes; AlterOptions stays null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdAlterTableSequenceAlterOptions(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Passes true as isError, producing an error node with no sequence.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal TdAlterTableSequenceAlterOptions(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds from a single plain atom; AlterOptions stays unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected TdAlterTableSequenceAlterOptions(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Matches Builder.TypeId for this node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return TdConstants.AlterTableSequenceAlterOptions;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // There is one slot: index 0 is the whole comma-separated sequence, and any other
            // index throws.
            if ((index == 0))
            {
                return AlterOptions.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must stay equal to the single index that GetSlot accepts.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }
        
        /// <summary>
        /// Works like the release-rows factory, making error nodes and builders for this type.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<TdAlterTableSequenceAlterOptions, Builder>
        {
            
            [ExcludeFromCodeCoverage()]
            protected override TdAlterTableSequenceAlterOptions CreateErrorNode(ref LocationInfo location)
            {
                return new TdAlterTableSequenceAlterOptions(ref location);
            }
            
            [ExcludeFromCodeCoverage()]
            protected override TdAlterTableSequenceAlterOptions CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdAlterTableSequenceAlterOptions(text);
            }
            
            public override Builder CreateBuilder(TdAlterTableSequenceAlterOptions node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Created on first access through the Factory property.
        /// </summary>
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage()]
        public static Factory<TdAlterTableSequenceAlterOptions, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Serializer of the node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdAlterTableSequenceAlterOptions>
        {
            
            /// <summary>
            /// Returns this type's uniqueKey.
            /// </summary>
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The sequence serializes itself, items and separators included, so CreateObject must
            /// read it back with Sequence.Read.
            /// </summary>
            protected override void WriteChildren(TdAlterTableSequenceAlterOptions node, SerializerContext ctx)
            {
                node.AlterOptions.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the filler overload, so no null check runs on the stored sequence.
            /// </summary>
            protected override TdAlterTableSequenceAlterOptions CreateObject(SerializerContext ctx)
            {
                return new TdAlterTableSequenceAlterOptions(Sequence<TdAlterTableAlterOptions, SqlComma>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Builder class of the node.
        /// It is used to replace, insert and remove childs to the source node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public class Builder : CompoundBuilder<TdAlterTableSequenceAlterOptions>
        {
            
            /// <summary>
            /// Holds the sequence to use when no sequence builder has been made; it starts from the
            /// origin's AlterOptions.
            /// </summary>
            private Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions;
            
            /// <summary>
            /// Made only on first use of AlterOptionsBuilder. Once it exists, BuildImpl takes its
            /// result in place of alterOptions.
            /// </summary>
            private SequenceBuilder<TdAlterTableAlterOptions, SqlComma> alterOptionsBuilder;
            
            /// <summary>
            /// Copies the origin's sequence but does not create a sequence builder yet.
            /// </summary>
            public Builder(TdAlterTableSequenceAlterOptions origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.alterOptions = origin.AlterOptions;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.AlterTableSequenceAlterOptions;
                }
            }
            
            /// <summary>
            /// The sequence builder starts from the current alterOptions value at the moment it is
            /// first requested.
            /// </summary>
            public SequenceBuilder<TdAlterTableAlterOptions, SqlComma> AlterOptionsBuilder
            {
                get
                {
                    return alterOptionsBuilder ?? (alterOptionsBuilder = CreateSequenceBuilder(alterOptions));
                }
            }
            
            /// <summary>
            /// Setting a new sequence marks the builder modified and drops any sequence builder, so
            /// edits made through the old builder are lost.
            /// </summary>
            public Sequence<TdAlterTableAlterOptions, SqlComma> AlterOptions
            {
                get
                {
                    return this.alterOptions;
                }
                set
                {
                    this.alterOptions = value;
                    this.SetModified();
                    this.alterOptionsBuilder = null;
                }
            }
            
            /// <summary>
            /// A sequence builder's output takes priority over the stored sequence. If both are
            /// null and there is no origin, TdEmit throws, and the error is turned into a
            /// missing-member exception.
            /// </summary>
            protected override TdAlterTableSequenceAlterOptions BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // Copy treats a null argument as keep the origin's sequence, so an origin
                    // never loses its AlterOptions here.
                    return this.Origin.Copy(alterOptionsBuilder?.Build() ?? alterOptions, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TdEmit.Instance.AlterTableSequenceAlterOptions(alterOptionsBuilder?.Build() ?? alterOptions);
                    }
                    catch (ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        
        /// <summary>
        /// A null alterOptions argument keeps this node's sequence, so a copy always has a
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public TdAlterTableSequenceAlterOptions Copy(Sequence<TdAlterTableAlterOptions, SqlComma> alterOptions = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node comes from TdEmit.Instance, not from a direct constructor call.
            TdAlterTableSequenceAlterOptions result = TdEmit.Instance.CreateAlterTableSequenceAlterOptions(alterOptions ?? this.AlterOptions);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes the sequence through ctx.Apply and wraps the result in a new node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateAlterTableSequenceAlterOptions(ctx.Apply(this.AlterOptions));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Sets InitToken before any constructor reads it.
        /// </summary>
        static TdAlterTableSequenceAlterOptions()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
