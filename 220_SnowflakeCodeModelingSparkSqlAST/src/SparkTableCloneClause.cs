/*
 * Models a Spark SQL table clone clause as an immutable syntax node with an optional clone-type
 * keyword, the CLONE keyword and the source table name; it can serve as a table-contents source or
 * as an alternative form of table creation. Only the CLONE keyword and the source table are
 * null-checked on construction, while the clone type is an Option that may be empty. Slot access,
 * Replace and serialization all walk the members in the order clone type, keyword, source table.
 * The nested Builder rebuilds through Copy when it wraps an existing node and through SparkEmit
 * otherwise.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
namespace Snowflake.CodeModeling.Spark.Sql.AST
{
	using Miberia.Assessment.AssessmentMode.Attributes;
	/// <summary>
	/// Represents a Spark SQL table clone clause.
	/// </summary>
    [Category("DDL Content")]
    [GrammarElement("CLONE TABLE")]
    public class SparkTableCloneClause: SparkCompound, ISqlTableContentsSource, ISqlTableCreationAlternative
    {
		/// <summary>
		/// Optional: an empty Option means no clone-type keyword is present, and no constructor
		/// validates it.
		/// </summary>
		public readonly Option<SparkShallowDeepKeyword> CloneType;
		public readonly SqlKeyword Clone;
		public readonly SqlName SourceTable;
		/// <summary>Gets the SqlName of the SourceTable (as 062's SparkTableCloneClause)</summary>
		public SqlName GetSourceTable() => SourceTable;
        public const string NodeName = "TableCloneClause";
        private static readonly Nil InitToken;
        private static Factory1123 factory;

        #region Miscellaneous

        /// <summary>
        /// Checks Clone before SourceTable and names only the first null one; it throws or returns
        /// true, so it can be used inside the constructor chains.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword clone, SqlName sourceTable)
        {
            string paramName = clone is null ? nameof(Clone) : sourceTable is null ? nameof(SourceTable) : null;
            if (paramName is not null)
                throw new ArgumentNullException(paramName, $"{nameof(SparkTableCloneClause)} must not contain null members.");
            return true;
        }


        #region Constructors

		// The internal constructors SparkEmit calls (as the other nodes have), forwarding to the protected ones.
		internal SparkTableCloneClause(Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable) : this(MemberValidation(clone, sourceTable) ? cloneType : default, clone, sourceTable, 0) { }
		/// <summary>
		/// Location-aware variant: the validation in the argument list still runs before the
		/// protected constructor, and the clone type passes through unchanged whenever validation
		/// returns.
		/// </summary>
		internal SparkTableCloneClause(Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(clone, sourceTable) ? cloneType : default, clone, sourceTable) { }
        /// <summary>
        /// The unused int separates this overload from the three-argument internal one; no
        /// validation happens here, and the serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable, int __filler) : base(0)
		{
			CloneType = cloneType;
			Clone = clone;
			SourceTable = sourceTable;
		}
		
		[ExcludeFromCodeCoverage]
		protected SparkTableCloneClause(ref LocationInfo locationInfo, Option<SparkShallowDeepKeyword> cloneType, SqlKeyword clone, SqlName sourceTable): base(ref locationInfo, false)
		{
			CloneType = cloneType;
			Clone = clone;
			SourceTable = sourceTable;
		}
    #endregion
        #endregion

        [ExcludeFromCodeCoverage]
        protected SparkTableCloneClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        { }
        [ExcludeFromCodeCoverage]
        protected internal SparkTableCloneClause(Sequence<PlainAtom> text) : base(text)
        { }
        /// <summary>
        /// Error node from a location alone; the true flag marks it as an error, and all three
        /// members keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SparkTableCloneClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        { }
        [ExcludeFromCodeCoverage]
        protected SparkTableCloneClause(PlainAtom node) : base(node)
        { }

        /// <summary>
        /// Reading SparkLanguageServices.InitToken forces that type's static initialization before
        /// this node type is first used.
        /// </summary>
        static SparkTableCloneClause()
        {
            InitToken = SparkLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.TableCloneClause;

        /// <summary>
        /// Slot 0 lets the Option fill the slot itself instead of passing a node; slots 1 and 2 are
        /// the keyword and the source table, and SlotCount must stay in step with this switch.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return CloneType.Fill(ref slot);
                case 1: return slot.Fill(Clone);
                case 2: return slot.Fill(SourceTable);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        private class Factory1123 : Factory<SparkTableCloneClause, SparkTableCloneClause.Builder>
        {
           protected override SparkTableCloneClause CreateErrorNode(ref LocationInfo location)
           => new SparkTableCloneClause(ref location);

           protected override SparkTableCloneClause CreateErrorNode(Sequence<PlainAtom> text)
           => new SparkTableCloneClause(text);

           public override SparkTableCloneClause.Builder CreateBuilder(SparkTableCloneClause node)
           => new SparkTableCloneClause.Builder(node);
        }
        /// <summary>
        /// Created on first access and cached in the static field for later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkTableCloneClause, SparkTableCloneClause.Builder> Factory
              => factory ?? (factory = new Factory1123());



        #region Copy
		/// <summary>
		/// The nullable Option separates "not given" from "given": null keeps CloneType, while a
		/// supplied Option, even an empty one, replaces it. A null sourceTable keeps SourceTable in
		/// the same way, and the Clone keyword is always reused.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SparkTableCloneClause Copy(Option<SparkShallowDeepKeyword>? cloneType = default, SqlName sourceTable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SparkEmit.Instance.CreateTableCloneClause(cloneType ?? CloneType, Clone, sourceTable ?? SourceTable);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// All three members, the Option included, pass through the replacer before a new node is
		/// created.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		=> SparkEmit.Instance.CreateTableCloneClause(ctx.Apply(CloneType), ctx.Apply(Clone), ctx.Apply(SourceTable));

        #endregion

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => SparkLanguageServices.Instance;

        /// <summary>
        /// Identifies this node type in serialized data, so changing it stops earlier streams from
        /// being read back as this type.
        /// </summary>
        private const long uniqueKey = 638367812761431380L;

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SparkTableCloneClause>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The Option writes itself first, so CreateObject must read it with Option.Read before
            /// the two node reads.
            /// </summary>
            protected override void WriteChildren(SparkTableCloneClause node, SerializerContext ctx)
			{
                node.CloneType.Serialize(ctx);
				ctx.Write(node.Clone);
				ctx.Write(node.SourceTable);
			}

            /// <summary>
            /// Uses the unvalidated constructor, so no null check runs on the values read back.
            /// </summary>
            protected override SparkTableCloneClause CreateObject(SerializerContext ctx)
			=> new SparkTableCloneClause(Option<SparkShallowDeepKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), 0);

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkTableCloneClause>
        {
			/// <summary>
			/// Held as a plain value rather than a Member, so it has no nested builder or slot
			/// proxy, and its setter flags the builder as modified itself.
			/// </summary>
			private SparkShallowDeepKeyword cloneType;
			private Member<SqlName> sourceTable;

            public Builder(SparkTableCloneClause origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // An empty Option leaves the field at its default, and a later build passes
                    // that default on as the clone type.
                    cloneType = origin.CloneType.HasValue ? origin.CloneType.Value : cloneType;
                    this.sourceTable.Value = origin.SourceTable;
                }
            }
            public override int TypeId => SparkConstants.TableCloneClause;
			/// <summary>
			/// This member is optional. It can be <c>null</c>.
			/// </summary>
			public SparkShallowDeepKeyword CloneType 
			{ get => cloneType; set 
                {cloneType = value;
                    SetModified();
                }}
			/// <summary>
			/// Rejects null, because the source table is a required member.
			/// </summary>
			public SqlName SourceTable { get => sourceTable.Value; 
                set
                    => this.sourceTable.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SourceTable value can't be null."), this); }
            public TBuilder GetSourceTableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.sourceTable);
            public void SetSourceTableBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName => this.sourceTable.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetSourceTableSlot()
            => CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.sourceTable);

			/// <summary>
			/// With an origin, Copy keeps the original CLONE keyword and receives the builder's
			/// clone type and source table; otherwise SparkEmit creates a fresh node along with the
			/// collected comments.
			/// </summary>
			protected override SparkTableCloneClause BuildImpl()
			{
				if (Origin is not null)
					return Origin.Copy(cloneType, sourceTable.GetValue(), CopyTrackerToken);
				try
				{
					// The source table comes first here and the clone type second, the reverse of
					// the node's member order.
					return SparkEmit.Instance.TableCloneClause(sourceTable.GetValue(), cloneType, Comments);
				}
				catch (ArgumentNullException el)
				{
					// An ArgumentNullException raised while building is rethrown as the base
					// builder's missing-member exception.
					throw GetMissingMemberException(el);
				}
			}
		}

	}
}
