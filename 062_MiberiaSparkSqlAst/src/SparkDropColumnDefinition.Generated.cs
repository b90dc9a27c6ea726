/*
 * Defines the Spark SQL syntax-tree node for a DROP COLUMN clause, holding four children in a
 * fixed order: an optional COLUMN keyword, an optional if-exists part, a comma-separated list of
 * column names and an optional drop behavior. Nodes are made by constructors, by SparkEmit through
 * Copy and Replace, by a serializer that reads children back in the order it writes them, and by a
 * mutable Builder. The Builder either copies its origin node or emits a fresh one. GetSlot,
 * WriteChildren and CreateObject all use the same 0–3 child order, so a change to one must be made
 * in all three.
 */
namespace Miberia.Spark.Sql.Ast
{
    using System;
    
    
    using System.Diagnostics.CodeAnalysis;
    
    using System.ComponentModel.Composition;
    
    
    using Zenletia.Common.AST;
    
    using Zenletia.Common.Serialization;
    
    using Zenletia.Common.Tools;
    
    using Zenletia.Common;
    
    using Miberia.AnsiSql.AST;
    
    
    
    using Miberia.Assessment.AssessmentMode.Attributes;
    
    using Miberia.Hv.Sql.Ast;
    
    
    using Miberia.Spark.Sql.Ast;
    
    
    
    [CategoryAttribute("DDL Content", true, false)]
    [GrammarElementAttribute("DROP COLUMN", true, false)]
    public class SparkDropColumnDefinition : SqlDropColumnDefinition, ISparkAst
    {
        
        public const string NodeName = @"DropColumnDefinition";
        
        /// <summary>
        /// Set from SparkLanguageServices.InitToken in the static constructor, and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;
        
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer's Key, so it identifies this node type in serialized output.
        /// </summary>
        private const long uniqueKey = 639276723765201740L;

        static SparkDropColumnDefinition()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlName, SqlComma> columnName)
        {
            // The cast to object makes this a reference null check, so any == operator defined on
            // Sequence is not used.
            string argumentName = (object)columnName == null ? "ColumnName" : null;

            if (argumentName != null)
                throw new ArgumentNullException(argumentName, "SparkDropColumnDefinition must not contain null members.");

            // The method either throws or returns true, so the `? column : default` in the
            // constructors below always passes column through.
            return true;
        }

        /// <summary>
        /// Validates the name list before chaining, and passes 0 only to select the protected
        /// overload that takes no location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior) : this(MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior, 0) { }

        /// <summary>
        /// Same validation as the overload above, but chains to the constructor that also records
        /// the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(columnName) ? column : default, ifExists, columnName, dropBehavior) { }

        /// <summary>
        /// The unused int parameter only keeps this signature apart from the public-facing
        /// overloads. This constructor does no null check of its own.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkDropColumnDefinition(Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior, int __filler)
            : base(column, ifExists, columnName, dropBehavior, 0)
        {
            // Discarding a read of InitToken keeps a reference to the static field on this
            // construction path.
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected SparkDropColumnDefinition(ref LocationInfo locationInfo, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Sequence<SqlName, SqlComma> columnName, Option<SqlDropBehavior> dropBehavior)
            : base(ref locationInfo, column, ifExists, columnName, dropBehavior)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropColumnDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal SparkDropColumnDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true for isError, so nodes made here are error nodes.
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkDropColumnDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SparkDropColumnDefinition(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Uses the same type id that Builder.TypeId returns.
            get { return SparkConstants.DropColumnDefinition; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow the child order used in the serializer: 0 COLUMN, 1 if-exists, 2
            // names, 3 drop behavior.
            switch (index)
            {
                case 0: return this.Column.Fill(ref slot);
                case 1: return this.IfExists.Fill(ref slot);
                case 2: return this.ColumnName.Fill(ref slot);
                case 3: return this.DropBehavior.Fill(ref slot);
            }

            // Any index outside 0–3 throws, which matches SlotCount of 4.
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropColumnDefinition, Builder> Factory
        {
            // The factory is created on first access and then reused.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SparkDropColumnDefinition Copy(bool? column = null, Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> columnName = null, Option<SqlDropBehavior>? dropBehavior = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // column is three-valued: null keeps this node's keyword, true sets the COLUMN keyword
            // and false clears it. For example, Copy(column: false) yields a clause without
            // COLUMN.
            Option<SqlKeyword> columnKeyword = column.HasValue
                ? (column.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Column : (Option<SqlKeyword>)Option.Empty)
                : this.Column;

            // A null argument keeps this node's child. Because ifExists and dropBehavior are
            // nullable Options, passing an empty Option removes that part, while passing nothing
            // keeps it.
            SparkDropColumnDefinition node = SparkEmit.Instance.CreateDropColumnDefinition(columnKeyword, ifExists ?? this.IfExists, columnName ?? this.ColumnName, dropBehavior ?? this.DropBehavior);
            // Links the new node to this one through the given token source before it is returned.
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order, and the node is rebuilt
            // through SparkEmit rather than a constructor.
            return SparkEmit.Instance.CreateDropColumnDefinition(ctx.Apply<SqlKeyword>(this.Column), ctx.Apply<SqlIfNotExists>(this.IfExists), ctx.Apply<SqlName, SqlComma>(this.ColumnName), ctx.Apply<SqlDropBehavior>(this.DropBehavior));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return SparkLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SparkDropColumnDefinition, Builder>
        {
            protected override SparkDropColumnDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropColumnDefinition(ref location);
            }

            protected override SparkDropColumnDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDropColumnDefinition(text);
            }

            public override Builder CreateBuilder(SparkDropColumnDefinition node)
            {
                return new SparkDropColumnDefinition.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkDropColumnDefinition>
        {
            public override long Key { get { return uniqueKey; } }

            #region ISerializer Members

            protected override void WriteChildren(SparkDropColumnDefinition node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject.
                node.Column.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                node.ColumnName.Serialize(ctx);
                node.DropBehavior.Serialize(ctx);
            }

            protected override SparkDropColumnDefinition CreateObject(SerializerContext ctx)
            {
                // Uses the protected filler constructor, so deserialized nodes skip the null check
                // on the name list.
                return new SparkDropColumnDefinition(Option<SqlKeyword>.Read(ctx), Option<SqlIfNotExists>.Read(ctx), Sequence<SqlName, SqlComma>.Read(ctx), Option<SqlDropBehavior>.Read(ctx), 0);
            }

            #endregion
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropColumnDefinition>
        {
            /// <summary>
            /// Null means the origin's keyword is kept when copying.
            /// </summary>
            private bool? column;
            
            private Member<SqlIfNotExists> ifExists;
            
            private Sequence<SqlName, SqlComma> columnName;

            private SequenceBuilder<SqlName, SqlComma> columnNameBuilder;
            
            private Member<SqlDropBehavior> dropBehavior;

            public Builder(SparkDropColumnDefinition origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // This stores true only when the origin has the keyword. Otherwise column
                    // stays null, and Copy keeps the origin's empty keyword.
                    if (origin.Column.HasValue)
                        this.column = origin.Column.HasValue;
                    if (origin.IfExists.HasValue)
                        this.ifExists.Value = origin.IfExists.Value;
                    
                    // The name list is taken over as is; no sequence builder exists until
                    // ColumnNameBuilder is first read.
                    this.columnName = origin.ColumnName;
                    
                    if (origin.DropBehavior.HasValue)
                        this.dropBehavior.Value = origin.DropBehavior.Value;
                }
            }

            public override int TypeId { get { return SparkConstants.DropColumnDefinition; } }

            public bool? Column
            {
                get { return this.column; }
                set { this.column = value; this.SetModified(); }
            }

            public SqlIfNotExists IfExists
            {
                get { return this.ifExists.Value; }
                set { this.ifExists.SetValue(value, this); }
            }


            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.ifExists);
            }


            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
            {
                this.ifExists.SetBuilder(builder, this);
            }


            public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
            {
                // The proxy reaches the builder's own ifExists field by reference, so changes made
                // through it land in this builder.
                return CreateMemberProxy<Builder, SqlIfNotExists>(this, builder => ref builder.ifExists);
            }
            
            public SequenceBuilder<SqlName, SqlComma> ColumnNameBuilder
            {
                // Created on first use from the current columnName. Once it exists, BuildImpl uses
                // its output instead of columnName.
                get { return this.columnNameBuilder ?? (this.columnNameBuilder = this.CreateSequenceBuilder(this.columnName)); }
            }
            
            public Sequence<SqlName, SqlComma> ColumnName
            {
                get { return this.columnName; }
                // Setting the list drops the sequence builder, so edits made through an earlier
                // ColumnNameBuilder are not used by BuildImpl.
                set { this.columnName = value; this.SetModified(); this.columnNameBuilder = null; }
            }

            public SqlDropBehavior DropBehavior
            {
                get { return this.dropBehavior.Value; }
                set { this.dropBehavior.SetValue(value, this); }
            }


            public TBuilder GetDropBehaviorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDropBehavior where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dropBehavior);
            }


            public void SetDropBehaviorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDropBehavior
            {
                this.dropBehavior.SetBuilder(builder, this);
            }


            public MemberProxy<SqlDropBehavior> GetDropBehaviorSlot()
            {
                return CreateMemberProxy<Builder, SqlDropBehavior>(this, builder => ref builder.dropBehavior);
            }
            

            protected override SparkDropColumnDefinition BuildImpl()
            {
                // With an origin, the result comes from Copy, using each member's sub-builder
                // output when one is set and otherwise its stored value.
                if (this.Origin != null)
                    return Origin.Copy(this.column, Option.New(this.ifExists.Builder?.Build() ?? this.ifExists.Value), this.columnNameBuilder?.Build() ?? this.columnName, Option.New(this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value), CopyTrackerToken);
                
                try {
                    // Without an origin, the node is emitted from the raw bool and values together
                    // with the builder's Comments.
                    return SparkEmit.Instance.DropColumnDefinition(this.column, this.ifExists.Builder?.Build() ?? this.ifExists.Value, this.columnNameBuilder?.Build() ?? this.columnName, this.dropBehavior.Builder?.Build() ?? this.dropBehavior.Value, this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while emitting is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
