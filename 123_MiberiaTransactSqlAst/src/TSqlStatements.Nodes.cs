/*
 * Models a column-level unique constraint in the T-SQL syntax tree, adding a Nonclustered keyword
 * and a hash bucket clause to the inherited name definition and unique specification. Nodes are
 * immutable. Copy, Replace and CopyColumnConstraint each produce a new node through TSqlEmit
 * rather than change this one. The Builder gathers member values or nested builders, and BuildImpl
 * turns them into a node. GetSlot exposes four children in a fixed order, and the nested
 * Serializer writes and reads them in that same order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;


namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// A "UniqueIndexColumnConstraint" is a ^SqlColumnConstraint^ that
    /// represents a unique constraint in a column definition for indexes.
    /// </summary>
    public partial class TSqlUniqueIndexColumnConstraint
        : SqlUniqueColumnConstraint
        , ITSqlAst
    {
        /// <summary>
        /// The "Nonclustered" atom
        /// </summary>
        [AfterAttribute("Unique")]
        public readonly TSqlKeyword Nonclustered;
        /// <summary>
        /// The "HashClause"
        /// </summary>
        [AfterAttribute("Nonclustered")]
        public readonly TSqlHashBucketClause HashClause;

        public const string NodeName = "UniqueIndexColumnConstraint";

        private static readonly Nil InitToken;

        /// <summary>
        /// Reading TSqlLanguageServices.InitToken here forces TSqlLanguageServices to be
        /// initialized before the first node of this type exists; each instance constructor touches
        /// InitToken so this static constructor has run.
        /// </summary>
        static TSqlUniqueIndexColumnConstraint()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        #region "Creator"

        /// <summary>
        /// Checks unique, then nonclustered, then hashClause, and throws ArgumentNullException
        /// naming only the first null one; the name definition is not checked because it is an
        /// Option that may be empty.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(
            SqlUniqueSpecification unique,
            TSqlKeyword nonclustered,
            TSqlHashBucketClause hashClause)
        {
            string? memberName =
                unique == null ? nameof( Unique ) :
                nonclustered == null ? nameof( Nonclustered )  :
                hashClause == null ? nameof( HashClause ) : null;
            if (memberName != null)
                throw new System.ArgumentNullException(
                        memberName,
                        $"{nameof(TSqlUniqueIndexColumnConstraint)} must not contain null members."
                        );
            return true;
        }
        
        /// <summary>
        /// Passing 0 as the filler selects the protected overload without location info.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUniqueIndexColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, TSqlKeyword nonclustered, TSqlHashBucketClause hashClause) : this(nameDefinition, unique, nonclustered, hashClause, 0) { }

        /// <summary>
        /// Reorders the arguments so the location comes first, matching the protected
        /// location-aware overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUniqueIndexColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlUniqueSpecification unique, TSqlKeyword nonclustered, TSqlHashBucketClause hashClause, ref LocationInfo locationInfo) : this(ref locationInfo, nameDefinition, unique, nonclustered, hashClause) { }

        /// <summary>
        /// The __filler parameter only keeps this signature distinct from the public-facing
        /// overloads; the base likewise receives a 0 filler.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueIndexColumnConstraint(
            Option<SqlConstraintNameDefinition> nameDefinition,
            SqlUniqueSpecification unique,
            TSqlKeyword nonclustered,
            TSqlHashBucketClause hashClause,
            int __filler
            )
            : base(
                nameDefinition,
                unique,
                0
            )
        {
            _ = InitToken;
            this.Nonclustered = nonclustered;
            this.HashClause = hashClause;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueIndexColumnConstraint(
            ref LocationInfo locationInfo,
            Option<SqlConstraintNameDefinition> nameDefinition,
            SqlUniqueSpecification unique,
            TSqlKeyword nonclustered,
            TSqlHashBucketClause hashClause)
            : base(
                ref locationInfo,
                nameDefinition,
                unique
            )
        {
            _ = InitToken;
            this.Nonclustered = nonclustered;
            this.HashClause = hashClause;
        }
        
        /// <summary>
        /// Builds a node that carries only a location; isError marks whether it stands for a parse
        /// error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueIndexColumnConstraint( ref LocationInfo locationInfo, bool isError)
            : base( ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Builds a node from raw atoms; NodeFactory uses it for error nodes made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUniqueIndexColumnConstraint( Sequence<PlainAtom> text )
            : base(
                text
            )
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Always passes true as isError, so nodes made here are error nodes; NodeFactory uses it
        /// for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUniqueIndexColumnConstraint( ref LocationInfo locationInfo )
            : base(
                ref locationInfo,
                true
            )
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUniqueIndexColumnConstraint( PlainAtom node)
            : base( node)
        {
            _ = InitToken;
        }
        #endregion

        #region "Trivia"

        #endregion

        #region "Node"

        #region "Serialization"

        #region "Parsing"

        #endregion

        #endregion

        #region "Accessors"
        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.UniqueIndexColumnConstraint;
        
        /// <summary>
        /// Slot 0 delegates to the Option, since the name definition may be absent; slots 1 to 3
        /// fill the direct members. Any index outside 0 to 3 throws. The order must match SlotCount
        /// and the serializer order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0 : return this.NameDefinition.Fill(ref slot);
                case 1 : return slot.Fill(this.Unique);
                case 2 : return slot.Fill(this.Nonclustered);
                case 3 : return slot.Fill(this.HashClause);
                default : throw new System.ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// Creates NodeFactory on first access and reuses the cached instance afterwards.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static public Factory<
            TSqlUniqueIndexColumnConstraint,
            TSqlUniqueIndexColumnConstraint.Builder>
            Factory { get
                     => factory  ?? ( factory = new NodeFactory());
				}
        
        /// <summary>
        /// Passes null for unique and hash clause so Copy keeps this node's own values and only the
        /// name definition may change.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(Option<SqlConstraintNameDefinition>? nameDefinition, ICopyTrackerTokenSource? trackerTokenSource)
        {
            return this.Copy(nameDefinition, null, null, trackerTokenSource);
        }	
        
        #region "Copy mehtods"
        /// <summary>
        /// A null or omitted argument keeps the current member. For nameDefinition, any supplied
        /// Option, even an empty one, replaces the name, and only null keeps it. Nonclustered is
        /// always taken from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUniqueIndexColumnConstraint Copy(
            Option<SqlConstraintNameDefinition>? nameDefinition = default,
            SqlUniqueSpecification? unique = default,
            TSqlHashBucketClause? hashClause = default,
            ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var copy = TSqlEmit.Instance.CreateUniqueIndexColumnConstraint(
                nameDefinition is { } nameDefinitionValue ? nameDefinitionValue : this.NameDefinition,
                unique ?? this.Unique,
                this.Nonclustered,
                hashClause ?? this.HashClause
            );
            // Records the new node as a copy of this one under the given tracker token source.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        #endregion
        /// <summary>
        /// Rebuilds the node with the replacer context applied to each of the four members, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateUniqueIndexColumnConstraint(
                ctx.Apply(this.NameDefinition),
                ctx.Apply(this.Unique),
                ctx.Apply(this.Nonclustered),
                ctx.Apply(this.HashClause)
            );
        }
        #endregion
        #endregion
        
        #region "LanguageService"

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        #endregion
        
        #region "Factory"
        private static Factory<
            TSqlUniqueIndexColumnConstraint,
            TSqlUniqueIndexColumnConstraint.Builder>? factory;
            
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Zenletia.Common.AST.Factory<TSqlUniqueIndexColumnConstraint, TSqlUniqueIndexColumnConstraint.Builder>
        {
            /// <summary>
            /// Error nodes come from a location (flagged as errors) or from raw text; CreateBuilder
            /// makes the given node the builder's origin.
            /// </summary>
            protected override TSqlUniqueIndexColumnConstraint CreateErrorNode(ref LocationInfo location) => new TSqlUniqueIndexColumnConstraint( ref location);
            
            protected override TSqlUniqueIndexColumnConstraint CreateErrorNode(Sequence<PlainAtom> text) => new TSqlUniqueIndexColumnConstraint( text);
            public override TSqlUniqueIndexColumnConstraint.Builder CreateBuilder(TSqlUniqueIndexColumnConstraint node) => new TSqlUniqueIndexColumnConstraint.Builder(node);
        }
        #endregion
        #region Serializer
        /// <summary>
        /// Identifier returned by Serializer.Key for this node type.
        /// </summary>
        const long uniqueKey = 639276723842195995L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUniqueIndexColumnConstraint>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Read order must match the slot order: name definition, unique, nonclustered, hash
            /// clause.
            /// </summary>
            // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
            // order, as CreateObject reads them back.
            protected override void WriteChildren(TSqlUniqueIndexColumnConstraint node, SerializerContext ctx)
            {
                // The name definition serializes itself as an Option, so an absent name is written
                // too and CreateObject can read it back.
                node.NameDefinition.Serialize(ctx);
                ctx.Write(node.Unique);
                ctx.Write(node.Nonclustered);
                ctx.Write(node.HashClause);
            }

            /// <summary>
            /// Reads the Option first, then casts three ctx.Read results in the order WriteChildren
            /// wrote them. A stream in another order fails at the cast. The 0 filler picks the
            /// location-less constructor, so deserialized nodes carry no location info.
            /// </summary>
            protected override TSqlUniqueIndexColumnConstraint CreateObject(SerializerContext ctx)
            {
                return new TSqlUniqueIndexColumnConstraint(
                    Option<SqlConstraintNameDefinition>.Read(ctx),
                    (SqlUniqueSpecification)ctx.Read(),
                    (TSqlKeyword)ctx.Read(),
                    (TSqlHashBucketClause)ctx.Read(),
                    0
                );
            }
        }
        #endregion

        
        [ExcludeFromCodeCoverage]
        public partial class Builder : CompoundBuilder<TSqlUniqueIndexColumnConstraint>
        {
            /// <summary>
            /// Each member holds either a plain value or a nested builder for its slot.
            /// </summary>
            private Member<SqlConstraintNameDefinition> nameDefinition;
            private Member<SqlUniqueSpecification> unique;
            private Member<TSqlHashBucketClause> hashClause;
            
            public override int TypeId => TSqlConstants.UniqueIndexColumnConstraint;

            // Added: the first commit's builder lacks its constructor; it takes the members of the
            // node it edits (Nonclustered is carried over by Copy).
            public Builder(TSqlUniqueIndexColumnConstraint origin = null) : base(origin)
            {
                // With no origin the builder starts empty. The name definition is copied only when
                // the Option has a value, so an absent name stays unset.
                if (origin != null)
                {
                    if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
                    unique.Value = origin.Unique;
                    hashClause.Value = origin.HashClause;
                }
            }

			public SqlConstraintNameDefinition NameDefinition
			{
				get => this.nameDefinition.Value!;
				set
				{
					// Unlike Unique and HashClause, no null check is made here, since the name
					// definition is optional.
					this.nameDefinition.SetValue(value, this);
				}
			}

            /// <summary>
            /// Gets or creates a nested builder through the factory and stores it in the member by
            /// reference, so later edits to that builder feed this one.
            /// </summary>
            public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlConstraintNameDefinition
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((this as IBaseBuilder)!).GetBuilder(factory, ref this.nameDefinition);
            }

            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlConstraintNameDefinition
            {
                this.nameDefinition.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the member in place without capturing state.
            /// </summary>
            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                return CreateMemberProxy(
                    this,
                    static (builder) => ref builder.nameDefinition);
            }
			
			public SqlUniqueSpecification Unique
			{
				get => this.unique.Value!;
				set
				{
					this.unique.SetValue(value ?? throw new System.ArgumentNullException(nameof(value),"Unique value can't be null."), this);
				}
			}

            public TBuilder GetUniqueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlUniqueSpecification
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((this as IBaseBuilder)!).GetBuilder(factory, ref this.unique);
            }

            public void SetUniqueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlUniqueSpecification
            {
                this.unique.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUniqueSpecification> GetUniqueSlot()
            {
                return CreateMemberProxy(
                    this,
                    static (builder) => ref builder.unique);
            }
			
			public TSqlHashBucketClause HashClause
			{
				get => this.hashClause.Value!;
				set
				{
					this.hashClause.SetValue(value ?? throw new System.ArgumentNullException(nameof(value),"HashClause value can't be null."), this);
				}
			}

            public TBuilder GetHashClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlHashBucketClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((this as IBaseBuilder)!).GetBuilder(factory, ref this.hashClause);
            }

            public void SetHashClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlHashBucketClause
            {
                this.hashClause.SetBuilder(builder, this);
            }

            public MemberProxy<TSqlHashBucketClause> GetHashClauseSlot()
            {
                return CreateMemberProxy(
                    this,
                    static (builder) => ref builder.hashClause);
            }

            /// <summary>
            /// When an origin exists, the node is a copy of it. A nested name-definition builder
            /// takes precedence over the stored value and is wrapped with Option.New.
            /// </summary>
            protected override TSqlUniqueIndexColumnConstraint BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                            this.nameDefinition.Builder is { } nameDefinitionBuilder ? Option.New(nameDefinitionBuilder.Build()!) : this.nameDefinition.Value,
                            this.unique.GetValue(),
                            this.hashClause.GetValue(),
                            this.CopyTrackerToken);
                try
                {
                    // Here the name definition comes after unique and hash clause, followed by the
                    // builder's comments; a missing required member surfaces as
                    // ArgumentNullException.
                    return TSqlEmit.Instance.UniqueIndexColumnConstraint(
                            this.unique.GetValue(),
                            this.hashClause.GetValue(),
                        this.nameDefinition.Builder is { } nameDefinitionBuilder ? nameDefinitionBuilder.Build()! : this.nameDefinition.Value,
                        this.Comments
                        );
                }
                catch (ArgumentNullException e)
                {
                    // Converts the null-argument error into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(e);
                }
            }
        }
    }
}
