/*
 * Defines two immutable Oracle SQL syntax-tree nodes: a references clause that adds an optional ON
 * DELETE action to the ANSI references specification, and a SET NULL node made of two keywords.
 * Each node exposes its children as numbered slots, and its serializer writes them in the same
 * order it reads them back. Copy and Replace produce new nodes through OraEmit. Each node's nested
 * Builder holds member values or nested builders, and BuildImpl turns them into a node, copying
 * from an origin node when there is one. The internal constructors reject null required members
 * before chaining to protected constructors that only store them.
 */
#pragma warning disable 108, 109
using System;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Serialization = Zenletia.Common.Serialization;

namespace Miberia.Ora.Sql.Ast
{
	public class OraReferencesClause : SqlReferencesSpecification
	{
		public const string NodeName=	"ReferencesClause";

		public readonly Option<OraOnDelete> OnDelete;

		private static readonly Nil InitToken;

		/// <summary>
		/// Validation runs inside the constructor initializer, so a null member throws before the
		/// base constructor runs. The conditional always yields references, because
		/// MemberValidation either returns true or throws. The trailing 0 selects the storing
		/// overload without location info.
		/// </summary>
		internal OraReferencesClause(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, Option<OraOnDelete> onDelete)
			: this(MemberValidation(references, referencedTableAndColumns, options)? references:null, referencedTableAndColumns, options, onDelete, 0)
		{
		}

		/// <summary>
		/// Members are checked in declaration order and only the first null one is reported: if
		/// references and options are both null, the exception names "References". onDelete is not
		/// checked because it is an Option and may be empty.
		/// </summary>
		private static bool MemberValidation(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options)
		{
			string name= null;
			if (references == null)
				name= "References";
			else if (referencedTableAndColumns == null)
				name= "ReferencedTableAndColumns";
			else if (options == null)
				name= "Options";

			if (name!= null)
				throw new ArgumentNullException(name, "OraReferencesClause must not contain null members.");

			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one with the same
		/// member types. It does no validation, and the serializer's CreateObject calls it
		/// directly.
		/// </summary>
		protected OraReferencesClause(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, Option<OraOnDelete> onDelete, int __filler) 
			: base(references, referencedTableAndColumns, options, 0)
		{
			_ = InitToken;

			OnDelete= onDelete;
		}

		internal OraReferencesClause(SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, Option<OraOnDelete> onDelete, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(references, referencedTableAndColumns, options)? references:null, referencedTableAndColumns, options, onDelete)
		{}

		protected OraReferencesClause(ref LocationInfo locationInfo, SqlKeyword references, SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, Option<OraOnDelete> onDelete) 
			: base(ref locationInfo, references, referencedTableAndColumns, options)
		{
			_ = InitToken;

			OnDelete= onDelete;
		}

		/// <summary>
		/// The error-node constructors store no members. The overload taking only a location passes
		/// isError as true, and NodeFactory uses it and the text overload to create error nodes.
		/// </summary>
		protected OraReferencesClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		protected internal OraReferencesClause(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		protected internal OraReferencesClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		protected OraReferencesClause(PlainAtom node): base(node)
		{
			_ = InitToken;
		}

		protected override int AstType
		{
			get { return OraConstants.ReferencesClause; }
		}

		/// <summary>
		/// Maps index 0 to References, 1 to ReferencedTableAndColumns, 2 to Options and 3 to
		/// OnDelete. This order matches SlotCount and the serializer. The Sequence and Option
		/// members fill the slot themselves, and any other index throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(References);
				case 1:
					return slot.Fill(ReferencedTableAndColumns);
				case 2:
					return Options.Fill(ref slot);
				case 3:
					return OnDelete.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get { return 4; }
		}

		private class NodeFactory: Factory<OraReferencesClause, Builder>
		{
			protected override OraReferencesClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraReferencesClause(ref location);
			}

			protected override OraReferencesClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraReferencesClause(text);
			}

			public override Builder CreateBuilder(OraReferencesClause node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		public static new Factory<OraReferencesClause, Builder> Factory
		{
			// The factory is created on first access and reused after that.
			get { return factory ?? (factory= new NodeFactory()); }
		}

		/// <summary>
		/// Returned as Serializer.Key. OraSetNull's serializer uses a different constant.
		/// </summary>
		private const long uniqueKey= 639276723778386662L;

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so a composition container can discover
		/// it.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraReferencesClause>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Children are written in slot order. CreateObject must read them back in exactly this
			/// order.
			/// </summary>
			protected override void WriteChildren(OraReferencesClause node, Serialization.SerializerContext ctx)
			{
				ctx.Write(node.References);
				ctx.Write(node.ReferencedTableAndColumns);
				node.Options.Serialize(ctx);
				node.OnDelete.Serialize(ctx);
			}

			/// <summary>
			/// Builds the node through the non-validating overload, so a deserialized node carries
			/// no location info.
			/// </summary>
			protected override OraReferencesClause CreateObject(Serialization.SerializerContext ctx)
			{
				return new OraReferencesClause(
					(SqlKeyword)ctx.Read(), 
					(SqlReferencedTableAndColumns)ctx.Read(), 
					Sequence<ISqlColumnDefinitionOption>.Read(ctx),
					Option<OraOnDelete>.Read(ctx),
					0);
			}
		}

		/// <summary>
		/// Base-class copy hook. It passes null for onDelete, which makes Copy keep this node's
		/// OnDelete.
		/// </summary>
		protected override SqlReferencesSpecification CopyReferencesSpecification(SqlReferencedTableAndColumns referencedTableAndColumns, Sequence<ISqlColumnDefinitionOption> options, ICopyTrackerTokenSource trackerTokenSource)
		{
			return Copy(referencedTableAndColumns, options, null, trackerTokenSource);
		}

		/// <summary>
		/// A null argument keeps the current value. onDelete is a nullable Option, so null means
		/// "keep", while an explicitly empty Option clears the action. References cannot be
		/// replaced and is always reused. The new node is registered with TrackCopy before being
		/// returned.
		/// </summary>
		public OraReferencesClause Copy(SqlReferencedTableAndColumns referencedTableAndColumns= null, Sequence<ISqlColumnDefinitionOption> options= null, Option<OraOnDelete>? onDelete= null, ICopyTrackerTokenSource trackerTokenSource= null)
		{
			var copy= OraEmit.Instance.CreateReferencesClause(
				References, 
				referencedTableAndColumns ?? this.ReferencedTableAndColumns, 
				options ?? this.Options, 
				onDelete.HasValue? onDelete.Value : this.OnDelete);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		/// <summary>
		/// Rebuilds the node with every child passed through ctx.Apply, in slot order.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateReferencesClause(ctx.Apply(this.References), ctx.Apply(this.ReferencedTableAndColumns), ctx.Apply(this.Options), ctx.Apply(this.OnDelete));
		}

        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }

		/// <summary>
		/// Takes InitToken from OraLanguageServices. The constructors read this field and discard
		/// the value.
		/// </summary>
		static OraReferencesClause()
		{
			InitToken= OraLanguageServices.InitToken;
		}

        public class Builder : CompoundBuilder<OraReferencesClause>
		{
			/// <summary>
			/// Seeds the builder from an origin node. References is not copied, because BuildImpl
			/// reuses the origin's keyword through Copy. OnDelete is set only when the origin has
			/// one, so the member otherwise stays unset.
			/// </summary>
			public Builder(OraReferencesClause origin= null) : base(origin)
			{
				if (origin!= null)
				{
					this.referencedTableAndColumns.Value= origin.ReferencedTableAndColumns;
					this.options= origin.Options;
					if (origin.OnDelete.HasValue)
						this.onDelete.Value= origin.OnDelete.Value;
				}
			}

			public override int TypeId
			{
				get { return OraConstants.ReferencesClause; }
			}

			public SqlReferencedTableAndColumns ReferencedTableAndColumns
			{
				get
				{
					return this.referencedTableAndColumns.Value;
				}
				set
				{
					// Null is rejected here, so a built node always receives a non-null referenced
					// table.
					this.referencedTableAndColumns.SetValue(value ?? throw new ArgumentNullException("value", "ReferencedTableAndColumns value can't be null."), this);
				}
			}

			public TBuilder GetReferencedTableAndColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)

				where TNode : SqlReferencedTableAndColumns
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.referencedTableAndColumns);
			}

			public void SetReferencedTableAndColumnsBuilder<TNode>(IAstBuilder<TNode> builder)

				where TNode : SqlReferencedTableAndColumns
			{
				this.referencedTableAndColumns.SetBuilder(builder, this);
			}

			public MemberProxy<SqlReferencedTableAndColumns> GetReferencedTableAndColumnsSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.referencedTableAndColumns);
			}

			private SequenceBuilder<ISqlColumnDefinitionOption> optionsBuilder;

			public SequenceBuilder<ISqlColumnDefinitionOption> OptionsBuilder
			{
				get
				{
					// Created lazily from the current options. BuildImpl prefers this builder's
					// result over the stored sequence.
					return this.optionsBuilder ?? (this.optionsBuilder= CreateSequenceBuilder(this.options));
				}
			}

			public Sequence<ISqlColumnDefinitionOption> Options
			{
				get
				{
					return this.options;
				}
				// Assigning a sequence drops any existing options builder. Otherwise BuildImpl
				// would build from that stale builder and ignore the new value.
				set
				{
					this.options= value;
					this.SetModified();
					this.optionsBuilder= null;
				}
			}

			public OraOnDelete OnDelete
			{
				get
				{
					return this.onDelete.Value;
				}
				set
				{
					this.onDelete.SetValue(value, this);
				}
			}

			public TBuilder GetOnDeleteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)

				where TNode : OraOnDelete
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.onDelete);
			}

			/// <summary>
			/// Shortcut that supplies OraOnDelete.Factory to the generic overload.
			/// </summary>
			public new OraOnDelete.Builder GetOnDeleteBuilder()
			{
				return this.GetOnDeleteBuilder<OraOnDelete, OraOnDelete.Builder>(OraOnDelete.Factory);
			}

			public void SetOnDeleteBuilder<TNode>(IAstBuilder<TNode> builder)

				where TNode : OraOnDelete
			{
				this.onDelete.SetBuilder(builder, this);
			}

			public MemberProxy<OraOnDelete> GetOnDeleteSlot()
			{
				return CreateMemberProxy(this, builder => ref builder.onDelete);
			}

			/// <summary>
			/// Nested builders take precedence over stored values: optionsBuilder over options, and
			/// onDelete's builder over its value. With an origin, the result goes through
			/// Origin.Copy with the onDelete result wrapped by Option.New. Without an origin,
			/// OraEmit.ReferencesClause receives the builder's Comments, and any
			/// ArgumentNullException it raises is turned into a missing-member exception.
			/// </summary>
			protected override OraReferencesClause BuildImpl()
			{
				if (this.Origin!= null)
				{
					return Origin.Copy(
						referencedTableAndColumns.GetValue(), 
						optionsBuilder?.Build() ?? options,
						Option.New(onDelete.Builder?.Build() ?? onDelete.Value),
						CopyTrackerToken);
				}

				try
				{
						return OraEmit.Instance.ReferencesClause(
							referencedTableAndColumns.GetValue(), 
					optionsBuilder?.Build() ?? options, 
					onDelete.Builder?.Build() ?? onDelete.Value, 
					Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}

			/// <summary>
			/// Holds either a value or a nested builder for the referenced table. It is read
			/// through GetValue when building.
			/// </summary>
			private Member<SqlReferencedTableAndColumns> referencedTableAndColumns;

			private Sequence<ISqlColumnDefinitionOption> options;

			private Member<OraOnDelete> onDelete;
		}
	}

	/// <summary>
	/// Node for the SET NULL keyword pair, with exactly two keyword children.
	/// </summary>
	public class OraSetNull : OraCompound
	{
		public const string NodeName=	"SetNull";

		public readonly SqlKeyword Set;

		public readonly SqlKeyword Null;

		internal OraSetNull(SqlKeyword @set, SqlKeyword @null)
			: this(MemberValidation(@set, @null)? @set:null, @null, 0)
		{
		}

		/// <summary>
		/// Set is checked before Null, so when both are null only "Set" is reported.
		/// </summary>
		private static bool MemberValidation(SqlKeyword @set, SqlKeyword @null)
		{
			string name= null;
			if (@set == null)
				name= "Set";
			else if (@null == null)
				name= "Null";

			if (name!= null)
				throw new ArgumentNullException(name, "OraSetNull must not contain null members.");

			return true;
		}

		protected OraSetNull(SqlKeyword @set, SqlKeyword @null, int __filler) : base(0)
		{
			Set= @set;
			Null= @null;
		}

		internal OraSetNull(SqlKeyword @set, SqlKeyword @null, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@set, @null)? @set:null, @null)
		{}

		protected OraSetNull(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword @null) : base(ref locationInfo, false)
		{
			Set= @set;
			Null= @null;
		}

		protected OraSetNull(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{}

		protected internal OraSetNull(Sequence<PlainAtom> text) : base(text)
		{}

		protected internal OraSetNull(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{}

		protected OraSetNull(PlainAtom node): base(node)
		{}

		protected override int AstType
		{
			get { return OraConstants.SetNull; }
		}

		/// <summary>
		/// Index 0 is Set and 1 is Null, matching SlotCount 2. Any other index throws
		/// ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index== 0)
				return slot.Fill(Set);
			if (index== 1)
				return slot.Fill(Null);

			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get { return 2; }
		}

		private class NodeFactory: Factory<OraSetNull, Builder>
		{
			protected override OraSetNull CreateErrorNode(ref LocationInfo location)
			{
				return new OraSetNull(ref location);
			}

			protected override OraSetNull CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraSetNull(text);
			}

			public override Builder CreateBuilder(OraSetNull node)
			{
				return new Builder(node);
			}
		}

		private static NodeFactory factory;

		public static new Factory<OraSetNull, Builder> Factory
		{
			get { return factory ?? (factory= new NodeFactory()); }
		}

		private const long uniqueKey= 639276723778387810L;

		[System.ComponentModel.Composition.Export(typeof(Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraSetNull>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraSetNull node, Serialization.SerializerContext ctx)
			{
				ctx.Write(node.Set);
				ctx.Write(node.Null);
			}

			protected override OraSetNull CreateObject(Serialization.SerializerContext ctx)
			{
				return new OraSetNull(
					(SqlKeyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					0);
			}
		}

		/// <summary>
		/// The copy reuses the same keyword instances and is registered with TrackCopy.
		/// </summary>
		public OraSetNull Copy(ICopyTrackerTokenSource trackerTokenSource= null)
		{
			var copy= OraEmit.Instance.CreateSetNull(Set, Null);

			TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateSetNull(ctx.Apply(this.Set), ctx.Apply(this.Null));
		}

		public class Builder : CompoundBuilder<OraSetNull>
		{
			public Builder(OraSetNull origin= null) : base(origin)
			{}

			public override int TypeId
			{
				get { return OraConstants.SetNull; }
			}

			/// <summary>
			/// This builder holds no member values. With an origin it copies that node. Without
			/// one, OraEmit.SetNull receives only the Comments and supplies the keywords itself.
			/// </summary>
			protected override OraSetNull BuildImpl()
			{
				if (this.Origin!= null)
				{
					return Origin.Copy(CopyTrackerToken);
				}

				try
				{
						return OraEmit.Instance.SetNull(Comments);
				}
				catch(ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
