/*
 * Represents a parsed CREATE DATABASE statement as an immutable AST node with five children: the
 * CREATE and DATABASE keywords, an optional IF NOT EXISTS clause, the database name and a sequence
 * of DDL options. The internal constructors reject null members and then chain to protected
 * constructors that only assign fields. The serializer's reader calls the unvalidated constructor
 * directly. GetSlot, Replace and the serializer visit the children in the same order. The nested
 * Builder holds editable copies of the clause, name and options, and produces a new node either by
 * copying its origin or by emitting a fresh one.
 */
#pragma warning disable 1591

namespace Miberia.AnsiSql.AST
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;

	using Miberia.Assessment.AssessmentMode.Attributes;

	/// <summary> 
	/// CREATE DATABASE statement
	/// </summary> 
	[CategoryAttribute("DDL", true, false)]
	[GrammarElementAttribute("CREATE DATABASE", true, false)]
	public class SqlCreateDatabase : SqlDataDefinitionLanguage,
		ISqlCodeUnit
	{
		public string CodeUnitCategory
		{
			get => "DATABASE";
		}

		public ElementKind GetElementKind() => ElementKind.CreateDatabase;

		/// <summary>
		/// The code-unit name is the database name, not either keyword.
		/// </summary>
		public ISqlName GetName() => this.Name;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws
		/// ArgumentNullException before the chained constructor runs. It never returns false, so
		/// create is always passed through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateDatabase(
			SqlKeyword create,
			SqlKeyword database,
			Option<SqlIfNotExists> ifNotExists,
			SqlName name,
			Sequence<ISqlDdlOption> options):
			this(
				MemberValidation(create, database, name, options) ? create : null,
				database,
				ifNotExists,
				name,
				options,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlKeyword create,
			SqlKeyword database,
			SqlName name,
			Sequence<ISqlDdlOption> options)
		{
			// Only the first null member in declaration order is reported. For example, if both
			// database and name are null, the exception names Database. IfNotExists is not checked
			// here because an absent clause is carried by the Option itself.
			string memberName =
				create is null ? nameof(Create) :
				database is null ? nameof(Database) :
				name is null ? nameof(Name) :
				options is null ? nameof(Options) :
				null;

			if (memberName != null)
			{
				throw new ArgumentNullException(memberName, $"{nameof(SqlCreateDatabase)} must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// This constructor does no validation. The trailing int only separates its signature from
		/// the validating constructor and is otherwise ignored. CreateObject uses it to rebuild
		/// nodes from serialized data.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateDatabase(
			SqlKeyword create,
			SqlKeyword database,
			Option<SqlIfNotExists> ifNotExists,
			SqlName name,
			Sequence<ISqlDdlOption> options,
			int __filler) : base(0)
		{
			Create = create;
			Database = database;
			IfNotExists = ifNotExists;
			Name = name;
			Options = options;
		}

		/// <summary>
		/// Applies the same null checks as the location-free constructor, for nodes that also
		/// record their source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SqlCreateDatabase(
			SqlKeyword create,
			SqlKeyword database,
			Option<SqlIfNotExists> ifNotExists,
			SqlName name,
			Sequence<ISqlDdlOption> options,
			ref
			LocationInfo locationInfo):
			this(
				ref locationInfo,
				MemberValidation(create, database, name, options) ? create : null,
				database,
				ifNotExists,
				name,
				options)
		{
		}

		/// <summary>
		/// Passes false as the base error flag, which marks a well-formed node that carries a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SqlCreateDatabase(
			ref LocationInfo locationInfo,
			SqlKeyword create,
			SqlKeyword database,
			Option<SqlIfNotExists> ifNotExists,
			SqlName name,
			Sequence<ISqlDdlOption> options) : base(ref locationInfo, false)
		{
			Create = create;
			Database = database;
			IfNotExists = ifNotExists;
			Name = name;
			Options = options;
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateDatabase(
			ref LocationInfo locationInfo,
			bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal SqlCreateDatabase(
			Sequence<PlainAtom> text): base(text)
		{
		}

		/// <summary>
		/// Builds an error node: the base error flag is true and every member field stays at its
		/// default.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SqlCreateDatabase(
			ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SqlCreateDatabase(
			PlainAtom node): base(node)
		{
		}

		public readonly SqlKeyword Create;
		public readonly SqlKeyword Database;
		public readonly Option<SqlIfNotExists> IfNotExists;
		public readonly SqlName Name;
		public readonly Sequence<ISqlDdlOption> Options;
		public const string NodeName = "CreateDatabase";

		[ExcludeFromCodeCoverage]
		protected override int AstType => SqlConstants.CreateDatabase;
		/// <summary>
		/// Maps child indexes 0 to 4 to the members in statement order. The Option and Sequence
		/// members fill the slot themselves. Any index outside 0 to 4 throws ArgumentException, so
		/// callers must stay below SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(
			int index,
			ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Create);

				case 1:
					return slot.Fill(Database);

				case 2:
					return IfNotExists.Fill(ref slot);

				case 3:
					return slot.Fill(Name);

				case 4:
					return Options.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get => 5;
		}

		private static NodeFactory factory = null;
		[ExcludeFromCodeCoverage]
		public static Factory<SqlCreateDatabase, Builder> Factory
		{
			// The factory is created on first access and then reused.
			get => factory ?? (factory = new NodeFactory());
		}

		/// <summary>
		/// The keywords always come from this node. Any other argument left null keeps the current
		/// member, so Copy cannot clear Name or Options. A non-null but empty Option for
		/// ifNotExists drops the clause. The copy is then registered through TrackCopy with the
		/// given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SqlCreateDatabase Copy(
			Option<SqlIfNotExists>? ifNotExists = null,
			SqlName name = null,
			Sequence<ISqlDdlOption> options = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = SqlEmit.Instance.CreateCreateDatabase(
				create : this.Create,
				database : this.Database,
				ifNotExists : ifNotExists ??
				this.IfNotExists,
				name : name ??
				this.Name,
				options : options ??
				this.Options);

			this.TrackCopy(copy, trackerTokenSource);

			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(
			ReplacerContext ctx)
		{
			// Rebuilds the node with ctx.Apply run on every child, including both keywords.
			return SqlEmit.Instance.CreateCreateDatabase(
				create : ctx.Apply(this.Create),
				database : ctx.Apply(this.Database),
				ifNotExists : ctx.Apply(this.IfNotExists),
				name : ctx.Apply(this.Name),
				options : ctx.Apply(this.Options));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SqlCreateDatabase, Builder>
		{
			protected override SqlCreateDatabase CreateErrorNode(ref
				LocationInfo location)
			{
				return new SqlCreateDatabase(ref location);
			}

			protected override SqlCreateDatabase CreateErrorNode(
				Sequence<PlainAtom> text)
			{
				return new SqlCreateDatabase(text);
			}

			public override Builder CreateBuilder(
				SqlCreateDatabase node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SqlCreateDatabase>
		{
			public override long Key
			{
				get => uniqueKey;
			}

			/// <summary>
			/// The write order must match the read order in CreateObject: Create, Database,
			/// IfNotExists, Name, Options. Changing one without the other misaligns every later
			/// field.
			/// </summary>
			protected override void WriteChildren(
				SqlCreateDatabase node,
				SerializerContext ctx)
			{
				ctx.Write(node.Create);
				ctx.Write(node.Database);
				node.IfNotExists.Serialize(ctx);
				ctx.Write(node.Name);
				node.Options.Serialize(ctx);
			}

			protected override SqlCreateDatabase
				CreateObject(SerializerContext ctx)
			{
				return new SqlCreateDatabase(
					(SqlKeyword)ctx.Read(),
					(SqlKeyword)ctx.Read(),
					Option<SqlIfNotExists>.Read(ctx),
					(SqlName)ctx.Read(),
					Sequence<ISqlDdlOption>.Read(ctx),
					0);
			}
		}

		private const long uniqueKey = 639276723486244812L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SqlCreateDatabase>
		{
			/// <summary>
			/// Seeds the editable state from origin. The clause is copied only when present, so
			/// otherwise its member stays unset. Keywords are not held, because BuildImpl takes
			/// them from the origin or leaves them to SqlEmit.
			/// </summary>
			public Builder(SqlCreateDatabase origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.IfNotExists.HasValue)
					{
						this.ifNotExists.Value = origin.IfNotExists.Value;
					}
					this.name.Value = origin.Name;
					this.options = origin.Options;
				}
			}

			public override int TypeId { get => SqlConstants.CreateDatabase; }
			public SqlIfNotExists IfNotExists
			{
				get => this.ifNotExists.Value;
				set => this.ifNotExists.SetValue(value, this);
			}

			public TBuilder GetIfNotExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.ifNotExists);
			}

			public void SetIfNotExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists
			{
				this.ifNotExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfNotExistsSlot()
			{
				return CreateMemberProxy(
					this,
					m => ref m.ifNotExists);
			}

			Member<SqlIfNotExists> ifNotExists;
			public SqlName Name
			{
				get => this.name.Value;
				set => this.name.SetValue(
					value ?? throw new ArgumentNullException(
						nameof(value),
						"Name value can't be null."),
					this);
			}

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.name);
			}

			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				this.name.SetBuilder(builder, this);
			}

			public MemberProxy<SqlName> GetNameSlot()
			{
				return CreateMemberProxy(
					this,
					m => ref m.name);
			}

			Member<SqlName> name;

			public SequenceBuilder<ISqlDdlOption> OptionsBuilder
			{
				// The sequence builder is made from the current options on first access. After
				// that, BuildImpl prefers its built result over the options field.
				get => this.optionsBuilder ??
 (this.optionsBuilder = this.CreateSequenceBuilder(
					this.options));
			}

			public Sequence<ISqlDdlOption> Options
			{
				get => this.options;

				// The cached sequence builder is discarded so that BuildImpl uses this value
				// rather than a builder made from the old sequence.
				set
				{
					this.options = value;
					SetModified();
					this.optionsBuilder = null;
				}
			}

			Sequence<ISqlDdlOption> options;
			SequenceBuilder<ISqlDdlOption> optionsBuilder;

			protected override
			SqlCreateDatabase BuildImpl()
			{
				// With an origin, Copy keeps the origin's keywords and tracks the copy. A clause
				// sub-builder, if one was set, takes precedence over the stored clause value.
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						Option.New(this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value),
						this.name.GetValue(),
						this.optionsBuilder?.Build() ?? this.options,
						CopyTrackerToken);
				}
				else
				{
					try
					{
						return SqlEmit.Instance.CreateDatabase(
							name : this.name.GetValue(),
							ifNotExists : this.ifNotExists.Builder?.Build() ?? this.ifNotExists.Value,
							options : this.optionsBuilder?.Build() ?? this.options,
							comments : Comments);
					}
					catch (ArgumentNullException e)
					{
						// A null required member surfaces from SqlEmit as ArgumentNullException
						// and is rethrown through GetMissingMemberException.
						throw this.GetMissingMemberException(e);
					}
				}
			}
		}
	}
}
