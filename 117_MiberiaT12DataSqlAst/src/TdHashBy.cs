namespace Miberia.T12Data.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    
    /// <summary>
    /// HashBy
    ///  node
    /// </summary>
    public class TdHashBy : TdCompound , ITdTableFunctionOption
    {
        public readonly SqlKeyword Hash;
        public readonly SqlKeyword By;
        public readonly Sequence<SqlName , SqlComma> Columns;
        public const string NodeName = "HashBy";
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Key that tags this node type in serialized data. It must stay stable and distinct from
        /// every other node's key.
        /// </summary>
        private const long uniqueKey = 639276723623623616L;
        
        /// <summary>
        /// Private constructor with all mandatory members
        /// </summary>
        /// <param name="hash">SqlKeyword inside of TdHashBy.Hash</param>
        /// <param name="by">SqlKeyword inside of TdHashBy.By</param>
        /// <param name="columns">Sequence<SqlName , SqlComma> inside of TdHashBy.Columns</param>
        [ExcludeFromCodeCoverage]
        internal TdHashBy(SqlKeyword hash, SqlKeyword by, Sequence<SqlName , SqlComma> columns) : this(MemberValidation(hash, by, columns)
                ? hash
            : null, by, columns, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword hash, SqlKeyword by, Sequence<SqlName , SqlComma> columns)
        {
            string errorMember =
                hash == null
                    ? "Hash"
                : by == null
                ? "By"
                : columns == null
                ? "Columns"
                : null;
            if ((errorMember != null))
            {
                throw new global::System.ArgumentNullException(errorMember, ("TdHashBy must not contain null members."));
            }
            // Always returns true so the check can sit in the constructor's conditional. A failure
            // throws.
            return true;
        }
        
        /// <summary>
        /// Protected constructor with all mandatory members
        /// Filler parameter is needed as base parameter should be placed before it
        /// </summary>
        /// <param name="hash">SqlKeyword inside of TdHashBy.Hash</param>
        /// <param name="by">SqlKeyword inside of TdHashBy.By</param>
        /// <param name="columns">Sequence<SqlName , SqlComma> inside of TdHashBy.Columns</param>
        /// <param name="__filler">Messy parameter needed by factory. Cannot be null.</param>
        [ExcludeFromCodeCoverage]
        protected TdHashBy(SqlKeyword hash, SqlKeyword by, Sequence<SqlName , SqlComma> columns, int __filler) : base(0)
        {
            this.Hash = hash;
            this.By = by;
            this.Columns = columns;
        }
        
        /// <summary>
        /// Private constructor with all members
        /// </summary>
        /// <param name="hash">SqlKeyword inside of TdHashBy.Hash</param>
        /// <param name="by">SqlKeyword inside of TdHashBy.By</param>
        /// <param name="columns">Sequence<SqlName , SqlComma> inside of TdHashBy.Columns</param>
        /// <param name="locationInfo">Location information for this node</param>
        [ExcludeFromCodeCoverage]
        internal TdHashBy(SqlKeyword hash, SqlKeyword by, Sequence<SqlName , SqlComma> columns, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hash, by, columns)
                ? hash
            : null, by, columns)
        {
        }
        
        /// <summary>
        /// Protected constructor with all members
        /// </summary>
        /// <param name="hash">SqlKeyword inside of TdHashBy.Hash</param>
        /// <param name="by">SqlKeyword inside of TdHashBy.By</param>
        /// <param name="columns">Sequence<SqlName , SqlComma> inside of TdHashBy.Columns</param>
        /// <param name="locationInfo">Location information for this node</param>
        [ExcludeFromCodeCoverage]
        protected TdHashBy(ref LocationInfo locationInfo, SqlKeyword hash, SqlKeyword by, Sequence<SqlName , SqlComma> columns) : base(ref locationInfo, false)
        {
            this.Hash = hash;
            this.By = by;
            this.Columns = columns;
        }
        
        /// <summary>
        /// Error constructor payload
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHashBy(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Factory error constructor wrapper
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHashBy(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Error constructor wrapper
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdHashBy(ref LocationInfo locationInfo) : this(ref locationInfo, isError: true)
        {
        }
        
        /// <summary>
        /// Deserialization constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdHashBy(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.HashBy;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indices 0 to 2 must agree with SlotCount. The column list fills slot 2 as a
            // sequence.
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Hash);
                case 1:
                    return slot.Fill(this.By);
                case 2:
                    return this.Columns.Fill(ref slot);
                default:
                    throw new global::System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        private static NodeFactory factory = null;
        
        /// <summary>
        /// HashBy Factory
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdHashBy,Builder> Factory
        {
            get
            {
                // The factory is created on first access and then reused.
                return (factory ?? (factory = new NodeFactory()));
            }
        }
        
        /// <summary>
        /// Copy method for HashBy
        /// </summary>
        /// <param name="columns">
        /// Sequence<SqlName , SqlComma> inside of TdHashBy.Columns
        /// (optional: you can omit this argument to leave unchanged.)
        /// </param>
        /// <returns>Copy of HashBy with modified members as requested.</returns>
        [ExcludeFromCodeCoverage]
        public TdHashBy Copy(Sequence<SqlName , SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null columns argument keeps the current list, so Copy cannot set Columns to null.
            // Hash and By are always taken from this node.
            var result = TdEmit.Instance.CreateHashBy(this.Hash, this.By, ((columns == null)
                            ? this.Columns
                            : columns));
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Replace method for HashBy
        /// </summary>
        /// <param name="ctx">ReplacerContext from previous visitor.</param>
        /// <returns>Replaced node if modified, same node if not.</returns>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx before the node is rebuilt through the emitter.
            return TdEmit.Instance.CreateHashBy(ctx.Apply
            (this.Hash), ctx.Apply
            (this.By), ctx.Apply
            (this.Columns));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        
        static TdHashBy()
        {
            // Reading this field forces the static initialization of TdLanguageServices to run
            // before any TdHashBy is used.
            InitToken = TdLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdHashBy,Builder>
        {
            protected override TdHashBy CreateErrorNode(ref LocationInfo location)
            {
                return new TdHashBy(ref location);
            }
            
            protected override TdHashBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHashBy(text);
            }
            
            public override Builder CreateBuilder(TdHashBy node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHashBy>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// The order here matches GetSlot and CreateObject, so all three must change together.
            /// </summary>
            protected override void WriteChildren(TdHashBy node, SerializerContext ctx)
            {
                ctx.Write(node.Hash);
                ctx.Write(node.By);
                node.Columns.Serialize(ctx);
            }
            
            protected override TdHashBy CreateObject(SerializerContext ctx)
            {
                // Reads must follow the order of WriteChildren: Hash, By, Columns.
                return new TdHashBy(((SqlKeyword)(ctx.Read())), ((SqlKeyword)(ctx.Read())), Sequence<SqlName , SqlComma>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdHashBy>
        {
            
            private Sequence<SqlName , SqlComma> columns;
            
            private SequenceBuilder<SqlName , SqlComma> columnsBuilder;
            
            /// <summary>
            /// Default constructor for an empty builder, or builds a builder with origin as a template.
            /// </summary>
            /// <param name="origin">If not null, builder will consider origin node as a template.</param>
            public Builder(TdHashBy origin = null) : base(origin)
            {
                if ((origin != null))
                {
                    // The origin's column list is held as-is. A sequence builder is only made when
                    // ColumnsBuilder is first read.
                    this.columns = origin.Columns;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.HashBy;
                }
            }
            
            public SequenceBuilder<SqlName , SqlComma> ColumnsBuilder
            {
                get
                {
                    // Seeded lazily from the current columns, so reading it before assigning
                    // Columns starts from the origin's list.
                    return (columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)));
                }
            }
            
            public Sequence<SqlName , SqlComma> Columns
            {
                get
                {
                    return this.columns;
                }
                set
                {
                    // Assigning Columns discards any existing sequence builder, so the assigned
                    // list is used unless ColumnsBuilder is read again. SetModified records the
                    // change.
                    this.columns = value;
                    this.SetModified();
                    this.columnsBuilder = null;
                }
            }
            
            protected override TdHashBy BuildImpl()
            {
                if ((this.Origin != null))
                {
                    // A sequence builder, if one exists, wins over the plain columns value.
                    return this.Origin.Copy
                    ((columnsBuilder?.Build() ?? columns), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, a null column list makes construction throw, and the
                        // error is rethrown as the builder's missing-member error.
                        return TdEmit.Instance.HashBy
                        ((columnsBuilder?.Build() ?? columns), this.Comments);
                    }
                    catch (global::System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }

    }
}
