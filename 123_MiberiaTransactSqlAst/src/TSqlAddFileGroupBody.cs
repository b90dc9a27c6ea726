/*
 * Represents a parsed T-SQL add-index body that holds five read-only children: an optional
 * keyword, a parenthesized, comma-separated column list and an optional filegroup default. Nodes
 * come from the internal constructors, which null-check the three required members, or from the
 * serializer, Copy, Replace, or a Builder that either copies an origin node or asks the emitter
 * for a fresh one. GetSlot and SlotCount expose the children by index in source order, and the
 * serializer writes and reads them in that same order. Error nodes carry only a location or raw
 * text and leave every child at its default.
 */
namespace Miberia.Transact.Sql.Ast
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    using Miberia.AnsiSql.AST;

    public class TSqlAddFileGroupBody : TSqlAddIndexBody
    {
        /// <summary>
        /// Has a value only when the keyword was written; Copy and Builder handle it as a yes/no
        /// flag rather than as a token.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlKeyword> Nonclustered;
    
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    
        /// <summary>
        /// Required: the internal constructors reject null here, although an empty sequence passes
        /// the check.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> Columns;
    
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
    
        /// <summary>
        /// Optional trailing part; it is not checked for null, since an empty Option is a valid
        /// value.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<TSqlOnFileGroupDefault> FilegroupDefault;
    
        public const string NodeName = "AddFileGroupBody";
    
        /// <summary>
        /// Created on the first read of Factory and reused afterwards.
        /// </summary>
        private static NodeFactory factory;
    
        /// <summary>
        /// Throws ArgumentNullException naming the first null among lpar, columns and rpar, checked
        /// in that order. Otherwise it returns true so that it can sit inside a constructor-chain
        /// expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            var invalidMember = 
                    lpar == null ? "Lpar" :
                    columns == null ? "Columns" :
                    rpar == null ? "Rpar" :
                    null;
            if (invalidMember != null)
            {
                throw new ArgumentNullException(invalidMember, "TSqlAddFileGroupBody must not contain null members.");
            }

            return true;
        }
    
        /// <summary>
        /// Validation runs before delegating. The conditional always passes nonclustered through,
        /// because MemberValidation either returns true or throws. A null required member therefore
        /// stops construction before any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAddFileGroupBody(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TSqlOnFileGroupDefault> filegroupDefault) : this(MemberValidation(lpar, columns, rpar) ? nonclustered : default, lpar, columns, rpar, filegroupDefault, 0) { }

        /// <summary>
        /// Same validation as the overload above, but the location is forwarded to the
        /// location-aware constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlAddFileGroupBody(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TSqlOnFileGroupDefault> filegroupDefault, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? nonclustered : default, lpar, columns, rpar, filegroupDefault) { }

        /// <summary>
        /// Stores the members without validation. The unused int only keeps this signature apart
        /// from the validating overload, and the serializer relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddFileGroupBody(Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TSqlOnFileGroupDefault> filegroupDefault, int __filler)
          : base(0)
        {
            this.Nonclustered = nonclustered;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.FilegroupDefault = filegroupDefault;
        }
    
        /// <summary>
        /// Also skips validation. The false flag marks the node as a real node, not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddFileGroupBody(ref LocationInfo locationInfo, Zenletia.Common.AST.Option<TSqlKeyword> nonclustered, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns, Miberia.AnsiSql.AST.SqlPunctuator rpar, Zenletia.Common.AST.Option<TSqlOnFileGroupDefault> filegroupDefault)
          : base(ref locationInfo, false)
        {
            this.Nonclustered = nonclustered;
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
            this.FilegroupDefault = filegroupDefault;
        }
    
    
        /// <summary>
        /// Sets no children, so every field keeps its default; whether the node counts as an error
        /// is left to the caller's flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlAddFileGroupBody(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }
    
    
        /// <summary>
        /// Error node built from raw text; all five children stay at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAddFileGroupBody(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
        }
    
        /// <summary>
        /// Always passes isError true, so Factory uses it for error nodes that have only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlAddFileGroupBody(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }
    
        [ExcludeFromCodeCoverage]
        protected TSqlAddFileGroupBody(PlainAtom node)
          : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AddFileGroupBody;
            }
        }
        
        /// <summary>
        /// Maps indexes 0 to 4 to the children in declaration order. Options and sequences fill the
        /// slot themselves, while single tokens go through slot.Fill. Any other index throws, so
        /// callers must stay below SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return Nonclustered.Fill(ref slot);
            case 1: return slot.Fill(Lpar);
            case 2: return Columns.Fill(ref slot);
            case 3: return slot.Fill(Rpar);
            case 4: return FilegroupDefault.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        
        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TSqlAddFileGroupBody, Builder> Factory
        {
            get
            {
                // Lazily creates the shared factory on first use.
                return factory ??
                    (factory = new NodeFactory());
            }
        }
    
        /// <summary>
        /// Each null argument keeps the current value. A true nonclustered adds the keyword and
        /// false removes it. For example, Copy(nonclustered: false) on a node that has the keyword
        /// gives a node without it, with the same columns and filegroup default. Lpar and Rpar are
        /// always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlAddFileGroupBody Copy(
                    bool? nonclustered = null,
                    Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlColumnNameElement, Miberia.AnsiSql.AST.SqlComma> columns = null,
                    Zenletia.Common.AST.Option<TSqlOnFileGroupDefault>? filegroupDefault = null,
                    ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateAddFileGroupBody(
                    nonclustered: nonclustered != null ? 
                        (nonclustered.Value ? (TSqlKeyword)Keyword.Nonclustered : Option.Empty) : Nonclustered,
                    lpar: Lpar,
                    columns: columns ?? Columns,
                    rpar: Rpar,
                    filegroupDefault: filegroupDefault != null ? filegroupDefault.Value : FilegroupDefault);
    
            // Records the copy through TrackCopy using the caller's token source, which may be
            // null.
            TrackCopy(result, trackerTokenSource);
    
            return result;
        }
    
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Rebuilds the node from each child after ctx.Apply, visiting them in the same order
            // as GetSlot.
            return TSqlEmit.Instance.CreateAddFileGroupBody(
                    nonclustered: ctx.Apply(this.Nonclustered),
                    lpar: ctx.Apply(this.Lpar),
                    columns: ctx.Apply(this.Columns),
                    rpar: ctx.Apply(this.Rpar),
                    filegroupDefault: ctx.Apply(this.FilegroupDefault));
        }
    
    
        /// <summary>
        /// Supplies error nodes, from a location or from raw text, and builders seeded with an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TSqlAddFileGroupBody, Builder>
        {
            protected override TSqlAddFileGroupBody CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlAddFileGroupBody(ref location);
            }
            
            protected override TSqlAddFileGroupBody CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new TSqlAddFileGroupBody(text);
            }
        
            public override Builder CreateBuilder(TSqlAddFileGroupBody node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Identifies this node type's serializer; Serializer.Key returns it.
        /// </summary>
        private const long uniqueKey = 639276723842020222;
    
        /// <summary>
        /// Exported as an ISerializerDelegate so that composition-based serialization can discover
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlAddFileGroupBody>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// This write order must match the read order in CreateObject, or the children would be
            /// restored into the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlAddFileGroupBody node, SerializerContext ctx)
            {
                node.Nonclustered.Serialize(ctx);
                ctx.Write(node.Lpar);
                node.Columns.Serialize(ctx);
                ctx.Write(node.Rpar);
                node.FilegroupDefault.Serialize(ctx);
            }
            
            /// <summary>
            /// Uses the non-validating constructor, so a null token read from the stream yields a
            /// node with a null member instead of an exception here.
            /// </summary>
            protected override TSqlAddFileGroupBody CreateObject(SerializerContext ctx)
            {
                return new TSqlAddFileGroupBody(
                        nonclustered: Option<TSqlKeyword>.Read(ctx),
                        lpar: (SqlPunctuator)ctx.Read(),
                        columns: Sequence<SqlColumnNameElement, SqlComma>.Read(ctx),
                        rpar: (SqlPunctuator)ctx.Read(),
                        filegroupDefault: Option<TSqlOnFileGroupDefault>.Read(ctx),
                        __filler: 0);
            }
        }
    
        /// <summary>
        /// Mutable counterpart of the node: it holds the changed parts, and BuildImpl turns them
        /// into a node, either as a copy of an origin or as a fresh node from the emitter.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlAddFileGroupBody>
        {
            /// <summary>
            /// Null means unset. With an origin, an unset value keeps the origin's keyword, as in
            /// Copy.
            /// </summary>
            private bool? nonclustered;

            private Sequence<SqlColumnNameElement, SqlComma> columns;
            /// <summary>
            /// When this builder exists, BuildImpl uses its output instead of the plain columns
            /// value.
            /// </summary>
            private SequenceBuilder<SqlColumnNameElement, SqlComma> columnsBuilder;

            /// <summary>
            /// Holds either a finished value or a nested builder; at build time the builder's
            /// result takes priority.
            /// </summary>
            private BaseBuilder.Member<TSqlOnFileGroupDefault> filegroupDefault;
    
            public Builder(TSqlAddFileGroupBody origin = null)
              : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Nonclustered.HasValue)
                    {
                        // Becomes true only when the origin has the keyword. Otherwise the flag
                        // stays null rather than false, which Copy reads as keep as is.
                        this.nonclustered = origin.Nonclustered.HasValue;
                    }			
                    this.columns = origin.Columns;			
                    if (origin.FilegroupDefault.HasValue)
                    {
                        this.filegroupDefault.Value = origin.FilegroupDefault.Value;
                    }
                }
            }
    
            public override int TypeId
            {
                get
                {
                    return TSqlConstants.AddFileGroupBody;
                }
            }
    
            public bool? Nonclustered
            {
                get
                {
                    return nonclustered;
                }
                set
                {
                    this.nonclustered = value;
                    SetModified();
                }
            }
    
            public Zenletia.Common.AST.SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnsBuilder
            {
                get
                {
                    // Created on first access from the current columns. Edits made through it then
                    // override the Columns value at build time.
                    return columnsBuilder ??
                        (columnsBuilder = CreateSequenceBuilder(columns));
                }
            }
            public Zenletia.Common.AST.Sequence<SqlColumnNameElement, SqlComma> Columns
            {
                get
                {
                    return columns;
                }
                set
                {
                    this.columns = value;
                    SetModified();

                    // Drops any earlier sequence builder so that its stale contents cannot
                    // override the value just assigned.
                    this.columnsBuilder = null;
                }
            }
    
            public TSqlOnFileGroupDefault FilegroupDefault
            {
                get
                {
                    return this.filegroupDefault.Value;
                }
                set
                {
                    this.filegroupDefault.SetValue(value, this);
                }
            }    
    
            public TBuilder GetFilegroupDefaultBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlOnFileGroupDefault
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.filegroupDefault);
            }
    
            public void SetFilegroupDefaultBuilder<TNode> (IAstBuilder<TNode> builder)
                where TNode : TSqlOnFileGroupDefault
            {
                this.filegroupDefault.SetBuilder(builder, this);
            }
            
            public MemberProxy<TSqlOnFileGroupDefault> GetFilegroupDefaultSlot()
            {
                // Gives access to the filegroupDefault member by reference, so changes made
                // through the proxy land in this builder's field.
                return CreateMemberProxy<Builder, TSqlOnFileGroupDefault>(this,
                    builder => ref builder.filegroupDefault);
            }

            protected override TSqlAddFileGroupBody BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, the node is built through Copy, so Lpar and Rpar come from
                    // the origin. A nested filegroup builder's result wins over the stored value.
                    return this.Origin.Copy(
                        nonclustered: nonclustered,
                        columns: columnsBuilder?.Build() ?? columns,
                        filegroupDefault: Option.New(filegroupDefault.Builder?.Build() ?? filegroupDefault.Value),
                        trackerTokenSource: CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter creates the node, and comments gathered
                        // on the builder are passed along.
                        return TSqlEmit.Instance.AddFileGroupBody(
                            nonclustered: nonclustered,
                            columns: columnsBuilder?.Build() ?? columns,
                            filegroupDefault: filegroupDefault.Builder?.Build() ?? filegroupDefault.Value,
                            comments: Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // Turns the emitter's null-argument error into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
