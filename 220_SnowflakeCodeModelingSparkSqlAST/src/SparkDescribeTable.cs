/*
 * Defines the syntax-tree node for a Spark SQL DESC/DESCRIBE table statement, and a keyword atom
 * for FROM or IN. A SparkDescribeTable holds six read-only children in grammar order: the
 * DESC/DESCRIBE keyword, optional TABLE and EXTENDED keywords, the table name, an optional
 * partition clause and an optional column name. It exposes them by slot index, serializes them in
 * that same order, and rebuilds itself through SparkEmit for Copy and Replace. The nested Builder
 * collects changes and then either copies an existing node or emits a new one, and the Factory
 * hands out builders and error nodes.
 */
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    
    [Category("Statement", true, false)]
    public class SparkDescribeTable : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, ITopLevelElement, ISparkAst
    {
        #region Members
        /// <summary>
        /// Never null on nodes made through the validating internal constructors, because
        /// MemberValidation throws first; error-node constructors leave it null.
        /// </summary>
        public readonly SparkDescOrDescribeKeyword DescOrDescribeKeyword;
        /// <summary>
        /// Present only when TABLE was written; Copy and Builder reduce this child to a yes/no
        /// flag, so any keyword instance here is replaced by Keyword.Table when toggled on.
        /// </summary>
        public readonly Option<SqlKeyword> Table;
        public readonly Option<SparkKeyword> Extended;
        /// <summary>
        /// Required child; like DescOrDescribeKeyword it is null-checked only on the validating
        /// constructor paths.
        /// </summary>
        public readonly SqlName Name;
        public readonly Option<SparkPartitionClause> PartitionClause;
        public readonly Option<SqlName> ColName;
        #endregion
        public const string NodeName = "DescribeTable";
        /// <summary>
        /// Set once by the static constructor from SparkLanguageServices.InitToken; every instance
        /// constructor reads it, so that token is always fetched before the first node exists.
        /// </summary>
        private static readonly Nil InitToken;
        
        static SparkDescribeTable()
        {
            InitToken = SparkLanguageServices.InitToken;
        }
        
        #region Constructors
        /// <summary>
        /// DescribeTable
        ///  : (DescOrDescribeKeyword)
        ///    Table?
        ///    Extended?
        ///    (Name)
        ///    PartitionClause?
        ///    ColName?
        /// ;
        /// 
        /// DescOrDescribeKeyword
        ///  : 'desc'
        ///  | 'describe'
        /// ;
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDescribeTable
        (
            SparkDescOrDescribeKeyword descOrDescribeKeyword,
            Option<SqlKeyword> table,
            Option<SparkKeyword> extended,
            SqlName name,
            Option<SparkPartitionClause> partitionClause,
            Option<SqlName> colName
        )
            :
            this(MemberValidation(descOrDescribeKeyword, name) ? descOrDescribeKeyword : null, table, extended, name, partitionClause, colName, 0)
        { }
        
        /// <summary>
        /// Checks the two required children in declaration order and throws for the first null one.
        /// It returns true so it can sit inside a constructor-initializer conditional, where the
        /// false branch is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SparkDescOrDescribeKeyword descOrDescribeKeyword,
            SqlName name
        )
        {
            // Example: if both arguments are null, the name reported is "DescOrDescribeKeyword",
            // because that check comes first.
            var firstNullArgument = descOrDescribeKeyword == null ? "DescOrDescribeKeyword" :
                name == null ? "Name" :
                null;
            if (firstNullArgument != null)
            {
                throw new ArgumentNullException(firstNullArgument, "SparkDescribeTable must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only separates this overload from the internal one with the
        /// same member list; unlike that one, it skips MemberValidation and calls base(0), so the
        /// serializer can rebuild nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDescribeTable
        (
            SparkDescOrDescribeKeyword descOrDescribeKeyword,
            Option<SqlKeyword> table,
            Option<SparkKeyword> extended,
            SqlName name,
            Option<SparkPartitionClause> partitionClause,
            Option<SqlName> colName,
            int __filler
        )
            : base(0)
        {
            _ = InitToken;
            DescOrDescribeKeyword = descOrDescribeKeyword;
            Table = table;
            Extended = extended;
            Name = name;
            PartitionClause = partitionClause;
            ColName = colName;
        }

        /// <summary>
        /// Same validation as the first constructor, but it also passes source location data down
        /// to the base node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDescribeTable
        (
            SparkDescOrDescribeKeyword descOrDescribeKeyword,
            Option<SqlKeyword> table,
            Option<SparkKeyword> extended,
            SqlName name,
            Option<SparkPartitionClause> partitionClause,
            Option<SqlName> colName,
            ref LocationInfo locationInfo
        )
            :
            this(ref locationInfo, MemberValidation(descOrDescribeKeyword, name) ? descOrDescribeKeyword : null, table, extended, name, partitionClause, colName)
        {
        }
            
        /// <summary>
        /// Passes false for the error flag, marking a normal parsed node; the location parameter
        /// comes first so this signature differs from the internal one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDescribeTable
        (
            ref LocationInfo locationInfo,
            SparkDescOrDescribeKeyword descOrDescribeKeyword,
            Option<SqlKeyword> table,
            Option<SparkKeyword> extended,
            SqlName name,
            Option<SparkPartitionClause> partitionClause,
            Option<SqlName> colName
        )
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            DescOrDescribeKeyword = descOrDescribeKeyword;
            Table = table;
            Extended = extended;
            Name = name;
            PartitionClause = partitionClause;
            ColName = colName;
        }
        
        /// <summary>
        /// Lets derived types choose the error flag themselves; none of the child fields is set
        /// here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDescribeTable(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node built from raw atom text; all six children keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDescribeTable(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Error node built from a location only: passes true as the error flag, and the children
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDescribeTable(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected SparkDescribeTable(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion
        
        #region IAst overriden members
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Snowflake.CodeModeling.Spark.Sql.AST.SparkConstants.DescribeTable; }
        }
        
        /// <summary>
        /// Maps slot indexes 0 to 5 to the children in grammar order, matching SlotCount and the
        /// serializer's write order. The optional children fill the slot through their Option, so
        /// an absent child still occupies its index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index) {
                case 0: return slot.Fill(DescOrDescribeKeyword);
                case 1: return Table.Fill(ref slot);
                case 2: return Extended.Fill(ref slot);
                case 3: return slot.Fill(Name);
                case 4: return PartitionClause.Fill(ref slot);
                case 5: return ColName.Fill(ref slot);
                // Any index outside 0 to 5 is rejected rather than clamped.
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        #endregion
        
        #region Ast overriden members
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must stay equal to the number of cases handled in GetSlot.
            get { return 6; }
        }
        #endregion
        
        #region AstNode overriden members
        /// <summary>
        /// Built on first access and then cached in the static factory field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkDescribeTable, Builder> Factory
        {
            get
            {
                return factory
                ?? (factory = new Factory1127());
            }
        }
        
        /// <summary>
        /// Each argument left at null keeps the node's current child. For table and extended, true
        /// inserts the keyword and false removes it. For partitionClause and colName, passing an
        /// empty Option removes the child, which is why they are nullable Options rather than plain
        /// references.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkDescribeTable Copy
        (
            SparkDescOrDescribeKeyword descOrDescribeKeyword = null,
            bool? table = null,
            bool? extended = null,
            SqlName name = null,
            Option<SparkPartitionClause>? partitionClause = null,
            Option<SqlName>? colName = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(extended: false) on "DESCRIBE TABLE EXTENDED t" keeps DESCRIBE, TABLE
            // and t but emits an empty Extended, giving "DESCRIBE TABLE t".
            var node = SparkEmit.Instance.CreateDescribeTable(descOrDescribeKeyword == null ? DescOrDescribeKeyword : descOrDescribeKeyword, (table != null) ? (table.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Table : (Option<SqlKeyword>)Option.Empty) : Table, (extended != null) ? (extended.Value ? (Option<SparkKeyword>)(SparkKeyword)Keyword.Extended : (Option<SparkKeyword>)Option.Empty) : Extended, name ?? Name, (partitionClause != null) ? partitionClause.Value : PartitionClause, (colName != null) ? colName.Value : ColName);
            // Records the copy against the tracker source so the new node can be related back to
            // this one.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        
        /// <summary>
        /// Runs the replacer over every child, including the optional ones, and emits a fresh node;
        /// the original node is left untouched.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateDescribeTable(ctx.Apply(DescOrDescribeKeyword), ctx.Apply(Table), ctx.Apply(Extended), ctx.Apply(Name), ctx.Apply(PartitionClause), ctx.Apply(ColName));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get {
                return SparkLanguageServices.Instance;
            }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Error nodes produced here go through the constructors that leave every child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class Factory1127 : Factory<SparkDescribeTable, Builder>
        {
            protected override SparkDescribeTable CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDescribeTable(ref location);
            }

            protected override SparkDescribeTable CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDescribeTable(text);
            }

            public override Builder CreateBuilder(SparkDescribeTable node)
            {
                return new Builder(node);
            }
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Exported so it can be discovered as an ISerializerDelegate. WriteChildren and
        /// CreateObject must keep the same six-step order, or reading back would cast children to
        /// the wrong types.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkDescribeTable>
        {
            /// <summary>
            /// Constant that identifies this node type in serialized data; changing it would break
            /// reading previously written data.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkDescribeTable node, SerializerContext ctx)
            {
                ctx.Write(node.DescOrDescribeKeyword);
                node.Table.Serialize(ctx);
                node.Extended.Serialize(ctx);
                ctx.Write(node.Name);
                node.PartitionClause.Serialize(ctx);
                node.ColName.Serialize(ctx);
            }

            protected override SparkDescribeTable CreateObject(SerializerContext ctx)
            {
                // Uses the constructor with the int parameter, so a deserialized node is not
                // null-checked.
                return new SparkDescribeTable
                (
                    (SparkDescOrDescribeKeyword)ctx.Read(),
                    Option<SqlKeyword>.Read(ctx),
                    Option<SparkKeyword>.Read(ctx),
                    (SqlName)ctx.Read(),
                    Option<SparkPartitionClause>.Read(ctx),
                    Option<SqlName>.Read(ctx),
                    0
                );
            }
        }
        #endregion
        #region Builder class
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDescribeTable>
        {
            /// <summary>
            /// Seeds the builder from an existing node. The two keyword flags are set only when
            /// present, so an absent keyword stays null, which Copy reads as "keep as is".
            /// </summary>
            public Builder(SparkDescribeTable origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.descOrDescribeKeyword = origin.DescOrDescribeKeyword;
                    if (origin.Table.HasValue)
                    {
                        this.table = origin.Table.HasValue;
                    }
                    if (origin.Extended.HasValue)
                    {
                        this.extended = origin.Extended.HasValue;
                    }
                    // Name is required on any valid origin, so it is copied unconditionally.
                    this.name.Value = origin.Name;
                    if (origin.PartitionClause.HasValue)
                    {
                        this.partitionClause.Value = origin.PartitionClause.Value;
                    }
                    if (origin.ColName.HasValue)
                    {
                        this.colName.Value = origin.ColName.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return Snowflake.CodeModeling.Spark.Sql.AST.SparkConstants.DescribeTable; }
            }

            private SparkDescOrDescribeKeyword descOrDescribeKeyword;

            public SparkDescOrDescribeKeyword DescOrDescribeKeyword
            {
                get
                {
                    return descOrDescribeKeyword;
                }
                set
                {
                    // Null is accepted only when the builder wraps an origin, where BuildImpl
                    // passes it to Copy and the origin's keyword is kept.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "DescOrDescribeKeyword value can't be null.");
                    }
                    this.descOrDescribeKeyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// Three states: null keeps the origin's TABLE keyword, true adds it, false removes it;
            /// the same holds for extended.
            /// </summary>
            private bool? table;

            public bool? Table
            {
                get
                {
                    return table;
                }
                set
                {
                    this.table = value;
                    this.SetModified();
                }
            }

            private bool? extended;

            public bool? Extended
            {
                get
                {
                    return extended;
                }
                set
                {
                    this.extended = value;
                    this.SetModified();
                }
            }

            private BaseBuilder.Member<SqlName> name;

            public SqlName Name
            {
                get { return name.Value; }
                // Rejects null outright, even with an origin present, unlike the keyword setter.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            /// <summary>
            /// Opens or reuses a nested builder for the name, so edits to the child can be made
            /// before this node is built.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            /// <summary>
            /// Returns a proxy bound by ref to the name member, so writes through it update this
            /// builder's slot.
            /// </summary>
            public MemberProxy<SqlName> GetNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.name);
            }

            private BaseBuilder.Member<SparkPartitionClause> partitionClause;

            public SparkPartitionClause PartitionClause
            {
                get { return partitionClause.Value; }
                // Null is allowed here, since the partition clause is optional.
                set { partitionClause.SetValue(value, this); }
            }

            public TBuilder GetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SparkPartitionClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SparkPartitionClause, TNode, TBuilder>(factory, ref partitionClause);
            }

            public SparkPartitionClause.Builder GetPartitionClauseBuilder()
            {
                return GetPartitionClauseBuilder<SparkPartitionClause, SparkPartitionClause.Builder>(SparkPartitionClause.Factory);
            }

            public void SetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SparkPartitionClause
            {
                partitionClause.SetBuilder(builder, this);
            }

            public MemberProxy<SparkPartitionClause> GetPartitionClauseSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.partitionClause);
            }

            private BaseBuilder.Member<SqlName> colName;

            public SqlName ColName
            {
                get { return colName.Value; }
                set { colName.SetValue(value, this); }
            }

            public TBuilder GetColNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref colName);
            }

            public void SetColNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                colName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetColNameSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.colName);
            }

            /// <summary>
            /// With an origin, builds through Copy: a nested child builder, if one was opened, is
            /// built and takes priority over the stored value. Without an origin, it emits a
            /// brand-new node.
            /// </summary>
            protected override SparkDescribeTable BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.descOrDescribeKeyword, this.table, this.extended, this.name.GetValue(), this.partitionClause.Builder?.Build() ?? this.partitionClause.Value, this.colName.Builder?.Build() ?? this.colName.Value, this.CopyTrackerToken);
                }
                try
                {                    
                    // Note the argument order here: name comes second, before the Table and
                    // Extended flags, unlike the constructor order. Collected comments are passed
                    // along as well.
                    return SparkEmit.Instance.DescribeTable(this.DescOrDescribeKeyword, this.Name, this.Table, this.Extended, this.PartitionClause, this.ColName, this.Comments);

                }
                catch (ArgumentNullException ex)
                {
                    // Turns a null-argument failure from SparkEmit into the builder's
                    // missing-member exception, so callers see which required member was never
                    // set.
                    throw GetMissingMemberException(ex);
                }
            }
        }
        #endregion
        #region Private fields
        private static Factory1127 factory;
        
        private const long uniqueKey = 638475785353880800L;
        #endregion
    }
    
    // FromOrInKeyword ('from')|('in')
    public class SparkFromOrInKeyword : SparkKeyword, IUnfixedAtom, IAtom, IAst, IVisitable<IAst>, ILocatable
    {
        #region Constructors
        /// <summary>
        /// FromOrInKeyword
        ///  : ('from')|('in')
        /// ;
        /// </summary>
        protected SparkFromOrInKeyword()
        {
        }

        /// <summary>
        /// Stores the FROM or IN kind as the shared Keyword value, so the atom compares like any
        /// other keyword.
        /// </summary>
        internal SparkFromOrInKeyword(string text, Miberia.AnsiSql.AST.FromOrInKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        internal SparkFromOrInKeyword(Miberia.AnsiSql.AST.FromOrInKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a FromOrInKeyword value be used wherever this atom is expected, creating the atom
        /// through SparkEmit.
        /// </summary>
        public static implicit operator SparkFromOrInKeyword(Miberia.AnsiSql.AST.FromOrInKeyword kind)
            => SparkEmit.Instance.FromOrInKeyword(kind);
        #endregion
        
        #region IAst overriden members
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Snowflake.CodeModeling.Spark.Sql.AST.SparkConstants.FromOrInKeyword; }
        }
        #endregion
        
        #region Atom overriden members
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        
        #region Serializer
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SparkFromOrInKeyword>
        {
            protected override SparkFromOrInKeyword CreateObject(SerializerContext ctx)
            {
                // Returns an empty instance; its content is not set here.
                return new SparkFromOrInKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
        #endregion
        #region Private stuff
        /// <summary>
        /// Computed once, when the type is first initialized, and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion
        #region Private fields
        /// <summary>
        /// Key identifying this atom type in serialized data, kept separate from the statement
        /// node's key.
        /// </summary>
        private const long uniqueKey = 638442750017372670L;
        #endregion
        #endregion
    }
}
