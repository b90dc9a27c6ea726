/*
 * Represents a PostgreSQL CREATE INDEX statement as an immutable syntax-tree node. It adds the
 * optional CONCURRENTLY, IF NOT EXISTS and ONLY parts to the ANSI base node. Constructors check
 * the required keywords and children, store the three extra members and hand the rest to the base
 * class, while the error constructors make placeholder nodes for the factory. The ten children
 * keep one fixed order, shared by slot access, serialization, deserialization, Copy and Replace.
 * Edits go through Copy or the nested Builder, which gather changes and emit a new node through
 * PgEmit instead of mutating this one.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Pg.Sql.Ast 
{
    public class PgCreateIndex : SqlCreateIndex, IPgAst
    {
		/// <summary>
		/// Empty when the statement has no CONCURRENTLY. Copy and the Builder treat it as a flag,
		/// where true means the keyword is present.
		/// </summary>
		[AfterAttribute("Index")]
		public readonly Option<PgKeyword> Concurrently;

		[AfterAttribute("Concurrently")]
		public readonly Option<SqlIfNotExists> IfNotExists;

		/// <summary>
		/// Present only when ONLY follows ON. Like Concurrently, Copy and the Builder turn a bool
		/// into this keyword or into an empty option.
		/// </summary>
		[AfterAttribute("On")]
		public readonly Option<SqlKeyword> Only;
		
		public const string NodeName = "CreateIndex";
		/// <summary>
		/// Set once by the static constructor. Its value is never used; the instance constructors
		/// only read it.
		/// </summary>
		private static readonly Nil InitToken;
		static PgCreateIndex() {
			InitToken = PgLanguageServices.InitToken;
		}
        /// <summary>
        /// Returned as Key by the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723731704023L;
        
		/// <summary>
		/// Validation runs inside the argument list of the chained call, so a null required member
		/// throws before the base constructor runs. The trailing 0 only selects the overload that
		/// takes __filler. Optional members are not checked here.
		/// </summary>
		[ExcludeFromCodeCoverage]
        internal PgCreateIndex(
					SqlKeyword create, 
					Option<SqlCreateIndexProperties> properties, 
					SqlKeyword index, 
					Option<PgKeyword> concurrently, 
					Option<SqlIfNotExists> ifNotExists, 
					Option<SqlName> indexName, 
					SqlKeyword on, 
					Option<SqlKeyword> only, 
					SqlIndexDefinition indexDefinition, 
					Sequence<ISqlCreateIndexOption> indexOption
					) : this(
						MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null,
						properties, 
						index, 
						concurrently, 
						ifNotExists, 
						indexName, 
						on, 
						only, 
						indexDefinition, 
						indexOption,
						0
					) { }
					
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
						SqlKeyword create, 
						SqlKeyword index, 
						SqlKeyword on, 
						SqlIndexDefinition indexDefinition, 
						Sequence<ISqlCreateIndexOption> indexOption
						) {
			// ReferenceEquals bypasses any overloaded == on the node types, so only a real null
			// reference fails. The checks run in order, so if both create and on are null, the
			// exception names Create.
			if (System.Object.ReferenceEquals(create, null))
				throw new System.ArgumentNullException("Create", "PgCreateIndex must not contain null members.");
			if (System.Object.ReferenceEquals(index, null))
				throw new System.ArgumentNullException("Index", "PgCreateIndex must not contain null members.");
			if (System.Object.ReferenceEquals(on, null))
				throw new System.ArgumentNullException("On", "PgCreateIndex must not contain null members.");
			if (System.Object.ReferenceEquals(indexDefinition, null))
				throw new System.ArgumentNullException("IndexDefinition", "PgCreateIndex must not contain null members.");
			if (System.Object.ReferenceEquals(indexOption, null))
				throw new System.ArgumentNullException("IndexOption", "PgCreateIndex must not contain null members.");
			return true;
		}

		/// <summary>
		/// Does no null checks of its own. It is reached from the validating constructor above, and
		/// directly from Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCreateIndex(
					SqlKeyword create, 
					Option<SqlCreateIndexProperties> properties, 
					SqlKeyword index, 
					Option<PgKeyword> concurrently, 
					Option<SqlIfNotExists> ifNotExists, 
					Option<SqlName> indexName, 
					SqlKeyword on, 
					Option<SqlKeyword> only, 
					SqlIndexDefinition indexDefinition, 
					Sequence<ISqlCreateIndexOption> indexOption,
					int __filler
					) : base(
						create, 
						properties, 
						index, 
						indexName, 
						on, 
						indexDefinition, 
						indexOption,
						0
						) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
			// The base constructor stores the shared members, so only the PostgreSQL-specific ones
			// are assigned here.
			Concurrently = concurrently;
			IfNotExists = ifNotExists;
			Only = only;
        }
        
		/// <summary>
		/// Applies the same validation as the first constructor, but forwards the caller's source
		/// location by reference to the location-aware overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PgCreateIndex(
					SqlKeyword create, 
					Option<SqlCreateIndexProperties> properties, 
					SqlKeyword index, 
					Option<PgKeyword> concurrently, 
					Option<SqlIfNotExists> ifNotExists, 
					Option<SqlName> indexName, 
					SqlKeyword on, 
					Option<SqlKeyword> only, 
					SqlIndexDefinition indexDefinition, 
					Sequence<ISqlCreateIndexOption> indexOption,
                    ref LocationInfo locationInfo
					) : this(
						ref locationInfo,
						MemberValidation(create, index, on, indexDefinition, indexOption) ? create : null,
						properties, 
						index,
						concurrently, 
						ifNotExists, 
						indexName, 
						on, 
						only, 
						indexDefinition, 
						indexOption
					) { }

		[ExcludeFromCodeCoverage]
		protected PgCreateIndex(
					ref LocationInfo locationInfo,
					SqlKeyword create, 
					Option<SqlCreateIndexProperties> properties, 
					SqlKeyword index, 
					Option<PgKeyword> concurrently, 
					Option<SqlIfNotExists> ifNotExists, 
					Option<SqlName> indexName, 
					SqlKeyword on, 
					Option<SqlKeyword> only, 
					SqlIndexDefinition indexDefinition, 
					Sequence<ISqlCreateIndexOption> indexOption
					) : base(
						ref locationInfo, 
						create, 
						properties, 
						index, 
						indexName, 
						on, 
						indexDefinition, 
						indexOption
						) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
			Concurrently = concurrently;
			IfNotExists = ifNotExists;
			Only = only;
        }

		/// <summary>
		/// Builds an error node that carries only a location. isError is passed to the base
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PgCreateIndex(ref LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
		}

		/// <summary>
		/// Builds an error node from raw text atoms; NodeFactory.CreateErrorNode(text) uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PgCreateIndex(Sequence<PlainAtom> text) : base(text) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
		}

        /// <summary>
        /// Makes error nodes at a location for NodeFactory. It always passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected internal PgCreateIndex(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected PgCreateIndex(PlainAtom node) : base(node) {
			// ensure that the type initializer is invoked
			var __token = InitToken;
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PgConstants.CreateIndex;
		
		/// <summary>
		/// Index order matches the constructor parameters and SlotCount, for example 0 is Create, 3
		/// is Concurrently, 7 is Only and 9 is IndexOption. Required members are filled directly
		/// after a cast to Atom or ICompound, while options and the sequence use their own Fill.
		/// Any index outside 0 to 9 throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0:
					return slot.Fill((Atom)Create);
				case 1:
					return Properties.Fill(ref slot);
				case 2:
					return slot.Fill((Atom)Index);
				case 3:
					return Concurrently.Fill(ref slot);
				case 4:
					return IfNotExists.Fill(ref slot);
				case 5:
					return IndexName.Fill(ref slot);
				case 6:
					return slot.Fill((Atom)On);
				case 7:
					return Only.Fill(ref slot);
				case 8:
					return slot.Fill((ICompound)IndexDefinition);
				case 9:
					return IndexOption.Fill(ref slot);
				default:
                    throw new System.ArgumentException("Index out of bounds");
			}
		}
		
		/// <summary>
		/// Must equal the number of cases in GetSlot, so adding a member means updating both.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 10;
		
		static Factory<PgCreateIndex, Builder> factory;
		
		/// <summary>
		/// The factory is created on first access and cached in the static field, so later reads
		/// return the same instance.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<PgCreateIndex, Builder> Factory => factory ?? (factory = new NodeFactory());
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<PgCreateIndex, Builder> {
		
			protected override PgCreateIndex CreateErrorNode(ref LocationInfo location) {
				return new PgCreateIndex(ref location);
			}
			
			protected override PgCreateIndex CreateErrorNode(Sequence<PlainAtom> text) {
				return new PgCreateIndex(text);
			}

			public override Builder CreateBuilder(PgCreateIndex node) {
				return new Builder(node);
			}
		}
		
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate, so a composition container can find it
		/// without a direct reference.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PgCreateIndex> {

			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Writes the children in slot order, and CreateObject must read them back in exactly
			/// this order. Required members use ctx.Write and ctx.Read, and optional ones use their
			/// own Serialize and Read pairs. For example, On is the seventh item written and the
			/// seventh read, cast to SqlKeyword.
			/// </summary>
			protected override void WriteChildren(PgCreateIndex node, SerializerContext ctx) {
				
				ctx.Write(node.Create);
                node.Properties.Serialize(ctx);
				ctx.Write(node.Index);
                node.Concurrently.Serialize(ctx);
                node.IfNotExists.Serialize(ctx);
                node.IndexName.Serialize(ctx);
				ctx.Write(node.On);
                node.Only.Serialize(ctx);
				ctx.Write(node.IndexDefinition);
				node.IndexOption.Serialize(ctx);
			}
			
			/// <summary>
			/// Calls the __filler overload, so the MemberValidation null checks are not applied to
			/// deserialized children.
			/// </summary>
			protected override PgCreateIndex CreateObject(SerializerContext ctx) {
				return new PgCreateIndex(
					(SqlKeyword)ctx.Read(), 
					Zenletia.Common.AST.Option<SqlCreateIndexProperties>.Read(ctx), 
					(SqlKeyword)ctx.Read(), 
					Zenletia.Common.AST.Option<PgKeyword>.Read(ctx), 
					Zenletia.Common.AST.Option<SqlIfNotExists>.Read(ctx), 
					Zenletia.Common.AST.Option<SqlName>.Read(ctx), 
					(SqlKeyword)ctx.Read(), 
					Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), 
					(SqlIndexDefinition)ctx.Read(), 
					Zenletia.Common.AST.Sequence<ISqlCreateIndexOption>.Read(ctx),
					0
				);
			}
		}
		
		/// <summary>
		/// A null argument keeps this node's current value, and Create, Index and On are always
		/// reused. The bool flags map to keywords: true inserts CONCURRENTLY or ONLY, false gives
		/// an empty option, and null keeps the current one. So Copy(only: false) on a node that has
		/// ONLY drops it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new PgCreateIndex Copy(
								Option<SqlCreateIndexProperties>? properties = null,
								bool? concurrently = null,
								Option<SqlIfNotExists>? ifNotExists = null,
								Option<SqlName>? indexName = null,
								bool? only = null,
								SqlIndexDefinition indexDefinition = null,
								Sequence<ISqlCreateIndexOption> indexOption = null,
								ICopyTrackerTokenSource trackerTokenSource = null) {

			PgCreateIndex copy = PgEmit.Instance.CreateCreateIndex(  
				Create, 
				properties ?? Properties, 
				Index, 
				concurrently != null ? concurrently.Value ? (Option<PgKeyword>)(PgKeyword)Keyword.Concurrently :  (Option<PgKeyword>)Zenletia.Common.AST.Option.Empty :  Concurrently, 
				ifNotExists ?? IfNotExists, 
				indexName ?? IndexName, 
				On, 
				only != null ? only.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Only :  (Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty :  Only, 
				indexDefinition ?? IndexDefinition, 
				indexOption ?? IndexOption
				);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Passes each child through the replacer context in slot order and emits a new node from
		/// the results. The typed Apply overloads handle the options and the sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return PgEmit.Instance.CreateCreateIndex(  
				ctx.Apply(Create), 
				ctx.Apply<SqlCreateIndexProperties>(Properties), 
				ctx.Apply(Index), 
				ctx.Apply<PgKeyword>(Concurrently), 
				ctx.Apply<SqlIfNotExists>(IfNotExists), 
				ctx.Apply<SqlName>(IndexName), 
				ctx.Apply(On), 
				ctx.Apply<SqlKeyword>(Only), 
				ctx.Apply(IndexDefinition), 
				ctx.Apply<ISqlCreateIndexOption>(IndexOption)
				);
		}
		
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => PgLanguageServices.Instance;

        /// <summary>
        /// Mutable counterpart for editing or assembling a node. Each Member field holds either a
        /// value or a child builder, and BuildImpl prefers the child builder's result.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<PgCreateIndex> {
		
			/// <summary>
			/// Accessors are static, created lazily on the first slot request and then shared by
			/// all builders. Each one returns a ref to the instance field, so a MemberProxy can
			/// read and write that builder's member.
			/// </summary>
			static MemberAccessor<SqlCreateIndexProperties, Builder> propertiesAccessor;

			static MemberAccessor<SqlIfNotExists, Builder> ifNotExistsAccessor;

			static MemberAccessor<SqlName, Builder> indexNameAccessor;

			static MemberAccessor<SqlIndexDefinition, Builder> indexDefinitionAccessor;

			Member<SqlCreateIndexProperties> properties;

			/// <summary>
			/// Null means not set. The value is passed as is to Copy or PgEmit.CreateIndex, which
			/// turn true or false into the keyword or its absence.
			/// </summary>
			bool? concurrently;

			Member<SqlIfNotExists> ifNotExists;

			Member<SqlName> indexName;

			bool? only;

			Member<SqlIndexDefinition> indexDefinition;

			Sequence<ISqlCreateIndexOption> indexOption;

			/// <summary>
			/// Created lazily from indexOption and discarded whenever IndexOption is assigned.
			/// </summary>
			SequenceBuilder<ISqlCreateIndexOption> indexOptionBuilder;
		
			public Builder(PgCreateIndex origin = null) : base(origin) {
				if (origin != null) {
					if (origin.Properties.HasValue) { properties.Value = origin.Properties.Value; }
					// Stores true only when the keyword exists. With no keyword the flag stays
					// null, so Copy keeps the origin's empty option.
					if (origin.Concurrently.HasValue) { concurrently = origin.Concurrently.HasValue; }
					if (origin.IfNotExists.HasValue) { ifNotExists.Value = origin.IfNotExists.Value; }
					if (origin.IndexName.HasValue) { indexName.Value = origin.IndexName.Value; }
					if (origin.Only.HasValue) { only = origin.Only.HasValue; }
					// IndexDefinition and IndexOption are copied without a HasValue check, unlike
					// the optional members above.
					indexDefinition.Value = origin.IndexDefinition;
					indexOption = origin.IndexOption;
				}
			}

			public override int TypeId => PgConstants.CreateIndex;
		
			public SqlCreateIndexProperties Properties { 
				get { return properties.Value; }
				set { properties.SetValue(value, this); }
			}
			
			public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCreateIndexProperties where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref properties);
			}
			
			public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCreateIndexProperties {
				properties.SetBuilder(builder, this);
			}

			public MemberProxy<SqlCreateIndexProperties> GetPropertiesSlot() {
				return CreateMemberProxy(this, propertiesAccessor ??= new MemberAccessor<SqlCreateIndexProperties, Builder>(static builder => ref builder.properties));
			}
		
			public bool? Concurrently { 
				get { return concurrently; }
				set { concurrently = value; SetModified(); }
			}

		
			public SqlIfNotExists IfNotExists { 
				get { return ifNotExists.Value; }
				set { ifNotExists.SetValue(value, this); }
			}
			
			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref ifNotExists);
			}
			
			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
				ifNotExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot() {
				return CreateMemberProxy(this, ifNotExistsAccessor ??= new MemberAccessor<SqlIfNotExists, Builder>(static builder => ref builder.ifNotExists));
			}
		
			public SqlName IndexName { 
				get { return indexName.Value; }
				set { indexName.SetValue(value, this); }
			}
			
			public TBuilder GetIndexNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref indexName);
			}
			
			public void SetIndexNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName {
				indexName.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetIndexNameSlot() {
				return CreateMemberProxy(this, indexNameAccessor ??= new MemberAccessor<SqlName, Builder>(static builder => ref builder.indexName));
			}
		
			public bool? Only { 
				get { return only; }
				set { only = value; SetModified(); }
			}

		
			public SqlIndexDefinition IndexDefinition { 
				get { return indexDefinition.Value; }
				// This is the only member setter here that rejects null, because IndexDefinition
				// is a required child of the node.
				set { indexDefinition.SetValue(value ?? throw new System.ArgumentNullException("value", "IndexDefinition value can't be null."), this); }
			}
			
			public TBuilder GetIndexDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIndexDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode> {
				return GetBuilder(factory, ref indexDefinition);
			}
			
			public void SetIndexDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIndexDefinition {
				indexDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIndexDefinition> GetIndexDefinitionSlot() {
				return CreateMemberProxy(this, indexDefinitionAccessor ??= new MemberAccessor<SqlIndexDefinition, Builder>(static builder => ref builder.indexDefinition));
			}
		
			/// <summary>
			/// Reading this turns the current indexOption into a builder. Once that builder exists,
			/// BuildImpl uses its result instead of indexOption.
			/// </summary>
			public SequenceBuilder<ISqlCreateIndexOption> IndexOptionBuilder => indexOptionBuilder ??= CreateSequenceBuilder(indexOption);

			public Sequence<ISqlCreateIndexOption> IndexOption {
				get { return indexOption; }
				// Clearing the builder stops a stale builder from overriding the newly assigned
				// sequence in BuildImpl.
				set { indexOption = value; SetModified(); indexOptionBuilder = null; }
			}
			
			/// <summary>
			/// With an origin node, builds through Copy so unchanged members are reused; otherwise
			/// it emits a fresh node. For each member, a child builder that has been set wins over
			/// the stored value.
			/// </summary>
			protected override PgCreateIndex BuildImpl() {
				if (Origin != null)
					return Origin.Copy(
						Option.New(((IBuilder<SqlCreateIndexProperties>)properties.Builder)?.Build() ?? properties.Value),
						concurrently,
						Option.New(((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value),
						Option.New(((IBuilder<SqlName>)indexName.Builder)?.Build() ?? indexName.Value),
						only,
						indexDefinition.GetValue(),
						indexOptionBuilder?.Build() ?? indexOption, CopyTrackerToken
					);

				// IndexDefinition goes first because PgEmit.CreateIndex takes it as its leading
				// argument. The builder passes no Create, Index or On keywords on this path.
				try {
					return PgEmit.Instance.CreateIndex( 
									indexDefinition.GetValue(), 
									((IBuilder<SqlCreateIndexProperties>)properties.Builder)?.Build() ?? properties.Value, 
									concurrently, 
									((IBuilder<SqlIfNotExists>)ifNotExists.Builder)?.Build() ?? ifNotExists.Value, 
									((IBuilder<SqlName>)indexName.Builder)?.Build() ?? indexName.Value, 
									only, 
									indexOptionBuilder?.Build() ?? indexOption, 
									Comments
								);
				} catch (System.ArgumentNullException ex) {
					// A null required member comes out of PgEmit as an ArgumentNullException. It
					// is rethrown as the builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}
		
		}
	}
}
