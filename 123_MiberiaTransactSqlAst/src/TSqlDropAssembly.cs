#nullable disable
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Serialization;

namespace Miberia.Transact.Sql.Ast
{
	[GrammarElement("DROP ASSEMBLY")]
	[Category("DDL", true)]
	public class TSqlDropAssembly: SqlDataDefinitionLanguage, ITSqlAst
	{
		[ExcludeFromCodeCoverage]
		internal TSqlDropAssembly(
			SqlKeyword drop,
			TSqlKeyword assembly,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> assemblyNames,
			Option<TSqlWithNoDependents> withNoDependents)
			: this(
				MemberValidation(drop, assembly, assemblyNames) ? drop : null,
				assembly,
				ifExists,
				assemblyNames,
				withNoDependents,
				0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword drop, TSqlKeyword assembly, Sequence<SqlName, SqlComma> assemblyNames)
		{
			// Throwing here, before the chained constructor assigns anything, means a parse node
			// can never be built with a null keyword or name list; the optional members need no
			// check because Option can represent absence.
			if(drop == null)
				throw new System.ArgumentNullException("Drop", "TSqlDropAssembly must not contain null members.");
			if(assembly == null)
				throw new System.ArgumentNullException("Assembly", "TSqlDropAssembly must not contain null members.");
			if(assemblyNames == null)
				throw new System.ArgumentNullException("AssemblyNames", "TSqlDropAssembly must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDropAssembly(
			SqlKeyword drop,
			TSqlKeyword assembly,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> assemblyNames,
			Option<TSqlWithNoDependents> withNoDependents,
			int __filler)
			: base(0)
		{
			// Reading InitToken forces the static initializer to run, so the language services are
			// set up before any node of this type exists.
			_ = InitToken;
			this.Drop = drop;
			this.Assembly = assembly;
			this.IfExists = ifExists;
			this.AssemblyNames = assemblyNames;
			this.WithNoDependents = withNoDependents;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlDropAssembly(
			SqlKeyword drop,
			TSqlKeyword assembly,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> assemblyNames,
			Option<TSqlWithNoDependents> withNoDependents,
			ref LocationInfo locationInfo)
			: this(ref locationInfo,
				   MemberValidation(drop, assembly, assemblyNames) ? drop : null,
				   assembly,
				   ifExists,
				   assemblyNames,
				   withNoDependents)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDropAssembly(
			ref LocationInfo locationInfo,
			SqlKeyword drop,
			TSqlKeyword assembly,
			Option<SqlIfNotExists> ifExists,
			Sequence<SqlName, SqlComma> assemblyNames,
			Option<TSqlWithNoDependents> withNoDependents)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			this.Drop = drop;
			this.Assembly = assembly;
			this.IfExists = ifExists;
			this.AssemblyNames = assemblyNames;
			this.WithNoDependents = withNoDependents;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDropAssembly(
			ref LocationInfo locationInfo,
			bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDropAssembly(Sequence<PlainAtom> text)
			: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDropAssembly(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDropAssembly(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}


		/// <summary>
		/// Returns the <see cref="TSqlConstants"/> value associated with the node
		/// <see cref="TSqlDropAssembly"/>.
		/// </summary>
		/// <value>A <c>TSqlConstants.DropAssembly</c>.</value>
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.DropAssembly; }
		}


		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot order must match SlotCount, the serializer's write order and the order in
			// Replace; reordering any of them changes how children are enumerated and read back.
			switch(index)
			{
				case 0:
					return slot.Fill(this.Drop);
				case 1:
					return slot.Fill(this.Assembly);
				case 2:
					return this.IfExists.Fill(ref slot);
				case 3:
					return this.AssemblyNames.Fill(ref slot);
				case 4:
					return this.WithNoDependents.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}


		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			// One slot per member, indices 0 to 4 in GetSlot.
			get { return 5; }
		}

		/// <summary>
		/// Identifies this node type in serialized data; changing it makes previously serialized
		/// trees of this type unreadable.
		/// </summary>
		private const long uniqueKey = 639276723842272371L;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<TSqlDropAssembly>
		{
			public override long Key => TSqlDropAssembly.uniqueKey;

			/// <summary>
			/// Written in the same order CreateObject reads: the two keywords, then the optional
			/// check, the name list and the optional dependents clause.
			/// </summary>
			protected override void WriteChildren(TSqlDropAssembly node, SerializerContext ctx)
			{
				ctx.Write(node.Drop);
				ctx.Write(node.Assembly);
				node.IfExists.Serialize(ctx);
				node.AssemblyNames.Serialize(ctx);
				node.WithNoDependents.Serialize(ctx);
			}

			/// <summary>
			/// Uses the unchecked constructor, so members are taken as read without the null
			/// validation.
			/// </summary>
			protected override TSqlDropAssembly CreateObject(SerializerContext ctx)
				=> new(
					(SqlKeyword) ctx.Read(),
					(TSqlKeyword) ctx.Read(),
					Option<SqlIfNotExists>.Read(ctx),
					Sequence<SqlName, SqlComma>.Read(ctx),
					Option<TSqlWithNoDependents>.Read(ctx),
					0);
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TSqlDropAssembly, Builder>
		{
			/// <summary>
			/// Error nodes carry only location or raw text and have no members set.
			/// </summary>
			protected override TSqlDropAssembly CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDropAssembly(ref location);
			}

			protected override TSqlDropAssembly CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDropAssembly(text);
			}

			public override Builder CreateBuilder(TSqlDropAssembly node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// <c>Builder</c> type for <see cref="TSqlDropAssembly"/>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlDropAssembly>
		{
			private Member<SqlIfNotExists> ifExists;

			private Sequence<SqlName, SqlComma> assemblyNames;

			private Member<TSqlWithNoDependents> withNoDependents;

			/// <summary>
			/// Creates a new <see cref="TSqlDropAssembly.Builder"/> instance. If passed a non-null
			/// <see cref="TSqlDropAssembly"/> instance, populates the builder instance with the values
			/// from that instance.
			/// </summary>
			/// <param name="origin"> A <see cref="TSqlDropAssembly"/> instance to use
			/// to populate the builder values, or <c>null</c>.</param>
			public Builder(TSqlDropAssembly origin = null)
				: base(origin)
			{
				if(origin != null)
				{
					// Optional members are copied only when present, so an absent clause stays
					// unset instead of holding an empty value.
					if(origin.IfExists.HasValue) this.ifExists.Value = origin.IfExists.Value;
					// The name list is kept as a whole; a sequence builder is made from it only
					// when AssemblyNamesBuilder is first read.
					this.assemblyNames = origin.AssemblyNames;
					if(origin.WithNoDependents.HasValue) this.withNoDependents.Value = origin.WithNoDependents.Value;
				}
			}

			/// <summary>
			/// Gets the <see cref="TSqlConstants"/> value associated with the node
			/// <see cref="TSqlDropAssembly"/>.
			/// </summary>
			/// <value>A <c>TSqlConstants.DropAssembly</c>.</value>
			public override int TypeId
			{
				get { return TSqlConstants.DropAssembly; }
			}

			public SqlIfNotExists IfExists
			{
				get { return ifExists.Value; }
				set { ifExists.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves the <c>SqlIfNotExists</c> node for member <c>IfExists</c> in
			/// this <c>TSqlDropAssembly.Builder</c>, initializing it to a builder using the supplied factory, if not already
			/// initialized.
			/// </summary>
			/// <typeparam name="TNode">The <c>SqlIfNotExists</c> node type.</typeparam>
			/// <typeparam name="TBuilder">The builder type for <c>TNode</c>.</typeparam>
			/// <param name="factory">The factory used to create the <c>TBuilder</c>.</param>
			/// <returns>
			/// The builder object for member <c>IfExists</c> if it is initialized,
			/// otherwise a new builder using the supplied factory that is initialized with the current value of
			/// member <c>IfExists</c>.
			/// </returns>
			public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlIfNotExists
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.ifExists);
			}

			/// <summary>
			/// Initializes the member <c>IfExists</c> to an existing builder.
			/// </summary>
			/// <typeparam name="TNode">The <c>SqlIfNotExists</c> node type.</typeparam>
			/// <param name="builder">The builder object. Its current state will
			/// be used for the member.</param>
			public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlIfNotExists
			{
				this.ifExists.SetBuilder(builder, this);
			}

			public MemberProxy<SqlIfNotExists> GetIfExistsSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.ifExists);
			}

			private SequenceBuilder<SqlName, SqlComma> assemblyNamesBuilder;

			public SequenceBuilder<SqlName, SqlComma> AssemblyNamesBuilder
			{
				get
				{
					// Created lazily from the current list, so edits through the builder start
					// from the origin's names.
					return (assemblyNamesBuilder == null) ? (assemblyNamesBuilder = CreateSequenceBuilder(this.assemblyNames)) : assemblyNamesBuilder;
				}
			}

			public Sequence<SqlName, SqlComma> AssemblyNames
			{
				get
				{
					return this.assemblyNames;
				}
				set
				{
					this.assemblyNames = value;
					this.SetModified();
					// Dropping the cached sequence builder makes the newly assigned list win;
					// otherwise BuildImpl would prefer the stale builder's contents.
					this.assemblyNamesBuilder = null;
				}
			}

			public TSqlWithNoDependents WithNoDependents
			{
				get { return withNoDependents.Value; }
				set { withNoDependents.SetValue(value, this); }
			}

			/// <summary>
			/// Retrieves the <c>TSqlWithNoDependents</c> node for member <c>WithNoDependents</c> in
			/// this <c>TSqlDropAssembly.Builder</c>, initializing it to a builder using the supplied factory, if not already
			/// initialized.
			/// </summary>
			/// <typeparam name="TNode">The <c>TSqlWithNoDependents</c> node type.</typeparam>
			/// <typeparam name="TBuilder">The builder type for <c>TNode</c>.</typeparam>
			/// <param name="factory">The factory used to create the <c>TBuilder</c>.</param>
			/// <returns>
			/// The builder object for member <c>WithNoDependents</c> if it is initialized,
			/// otherwise a new builder using the supplied factory that is initialized with the current value of
			/// member <c>WithNoDependents</c>.
			/// </returns>
			public TBuilder GetWithNoDependentsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithNoDependents
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return (this as IBaseBuilder).GetBuilder(factory, ref this.withNoDependents);
			}

			/// <summary>
			/// Initializes the member <c>WithNoDependents</c> to an existing builder.
			/// </summary>
			/// <typeparam name="TNode">The <c>TSqlWithNoDependents</c> node type.</typeparam>
			/// <param name="builder">The builder object. Its current state will
			/// be used for the member.</param>
			public void SetWithNoDependentsBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlWithNoDependents
			{
				this.withNoDependents.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlWithNoDependents> GetWithNoDependentsSlot()
			{
				return CreateMemberProxy(this, static (Builder builder) => ref builder.withNoDependents);
			}

			protected override TSqlDropAssembly BuildImpl()
			{
				// With an origin, the Drop and Assembly keywords are reused from it through Copy;
				// without one, the emitter supplies them.
				if((object)this.Origin != null)
				{
					return this.Origin.Copy(
						ifExists: Option.New((this.ifExists.Builder?.Build() ?? this.ifExists.Value)),
						assemblyNames: this.assemblyNamesBuilder?.Build() ?? this.assemblyNames,
						withNoDependents: Option.New((this.withNoDependents.Builder?.Build() ?? this.withNoDependents.Value)),
						trackerTokenSource: this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TSqlEmit.Instance.DropAssembly(
							ifExists: (this.ifExists.Builder?.Build() ?? this.ifExists.Value),
							assemblyNames: this.assemblyNamesBuilder?.Build() ?? this.assemblyNames,
							withNoDependents: (this.withNoDependents.Builder?.Build() ?? this.withNoDependents.Value),
							comments: this.Comments);
					}
					catch(ArgumentNullException e)
					{
						// Turns a null argument from the emitter, such as an unset name list, into
						// the builder's missing-member error.
						throw GetMissingMemberException(e);
					}
				}
			}
		}

		public readonly SqlKeyword Drop;


		public readonly TSqlKeyword Assembly;


		public readonly Option<SqlIfNotExists> IfExists;


		public readonly Sequence<SqlName, SqlComma> AssemblyNames;


		public readonly Option<TSqlWithNoDependents> WithNoDependents;


		public const string NodeName = "DropAssembly";


		/// <summary>
		/// The node's associated language services instance.
		/// </summary>
		/// <value>The services object, which is always an instance of the
		/// <see cref="TSqlLanguageServices"/> class.
		/// </value>
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}


		[ExcludeFromCodeCoverage]
		public static Factory<TSqlDropAssembly, Builder> Factory
		{
			get
			{
				// Lazily created on first use; concurrent first calls can each create a factory,
				// and whichever assignment lands last is kept.
				return factory ??= new TSqlDropAssembly.NodeFactory();
			}
		}
	
		static readonly Nil InitToken = TSqlLanguageServices.InitToken;
		static NodeFactory factory;


		[ExcludeFromCodeCoverage]
		public TSqlDropAssembly Copy(Option<SqlIfNotExists>? ifExists = null, Sequence<SqlName, SqlComma> assemblyNames = null, Option<TSqlWithNoDependents>? withNoDependents = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument means keep the current member; the nullable Option wrapper lets a
			// caller pass an explicitly empty Option to remove an optional clause.
			var result = TSqlEmit.Instance.CreateDropAssembly(Drop, Assembly, ifExists ?? IfExists, assemblyNames ?? AssemblyNames, withNoDependents ?? WithNoDependents);
			TrackCopy(result, trackerTokenSource);
			return result;
		}


		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Every child passes through the replacer in slot order, and the keywords are
			// included, unlike Copy, which always reuses them.
			return TSqlEmit.Instance.CreateDropAssembly(
				ctx.Apply(Drop),
				ctx.Apply(Assembly),
				ctx.Apply(IfExists),
				ctx.Apply(AssemblyNames),
				ctx.Apply(WithNoDependents));
		}
	}
}
