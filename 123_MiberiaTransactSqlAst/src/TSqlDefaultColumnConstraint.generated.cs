/*
 * An immutable T-SQL syntax-tree node for a DEFAULT column constraint. It holds an optional
 * constraint name, a required default clause and an optional WITH VALUES part, exposed in that
 * order as slots 0, 1 and 2 for generic traversal. Serialization writes and reads the members in
 * the same order. Copy, Replace and the nested Builder never mutate a node; each produces a new
 * one through TSqlEmit. Error nodes are built from a location or raw text through the factory and
 * carry no members.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Miberia.AnsiSql.AST;
	using Miberia.Assessment.AssessmentMode.Attributes;
	using static TSqlConstants;

	[CategoryAttribute("DDL Content", true, false)]
	[GrammarElementAttribute("DEFAULT COLUMN", true, false)]
	public class TSqlDefaultColumnConstraint 
		: SqlDefaultColumnConstraint
	{
		/// <summary>
		/// Empty when the constraint has no WITH VALUES part; the error-node constructors leave it
		/// at its default.
		/// </summary>
		public readonly Option<TSqlWithValues> WithValues;

		public const string NodeName = "DefaultColumnConstraint";

		/// <summary>
		/// Every constructor reads this field, so the class's static initialization, which reads
		/// TSqlLanguageServices.InitToken, has run before any instance exists.
		/// </summary>
		static readonly Nil InitToken = TSqlLanguageServices.InitToken;

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(
			SqlDefaultClause defaultClause)
		{
			if (defaultClause == null)
				throw new ArgumentNullException("DefaultClause", "TSqlDefaultColumnConstraint must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal TSqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause, Option<TSqlWithValues> withValues) : this(MemberValidation(defaultClause) ? nameDefinition : default, defaultClause, withValues, 0) { }

		[ExcludeFromCodeCoverage]
		internal TSqlDefaultColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, SqlDefaultClause defaultClause, Option<TSqlWithValues> withValues, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(defaultClause) ? nameDefinition : default, defaultClause, withValues) { }

		[ExcludeFromCodeCoverage]
		protected TSqlDefaultColumnConstraint(
			Option<SqlConstraintNameDefinition> nameDefinition,
			SqlDefaultClause defaultClause,
			Option<TSqlWithValues> withValues, int __filler)
			: base(
				  nameDefinition,
				  defaultClause,
				  0)
		{
			_ = InitToken;
			WithValues = withValues;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDefaultColumnConstraint(
			ref LocationInfo locationInfo,
			Option<SqlConstraintNameDefinition> nameDefinition,
			SqlDefaultClause defaultClause,
			Option<TSqlWithValues> withValues)
			: base(
				  ref locationInfo,
				  nameDefinition,
				  defaultClause)
		{
			_ = InitToken;
			WithValues = withValues;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDefaultColumnConstraint(
			ref LocationInfo locationInfo,
			bool isError)
			: base(
				  ref locationInfo,
				  isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDefaultColumnConstraint(
			Sequence<PlainAtom> text)
			: base(
				  text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal TSqlDefaultColumnConstraint(
			ref LocationInfo locationInfo)
			: base(
				  ref locationInfo,
				  true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected TSqlDefaultColumnConstraint(PlainAtom node)
			: base(node)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TSqlConstants.DefaultColumnConstraint; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The slot order must match SlotCount and the serializer order. Any index outside 0–2
			// throws.
			switch (index)
			{
				case 0: return NameDefinition.Fill(ref slot);
				case 1: return slot.Fill(DefaultClause);
				case 2: return WithValues.Fill(ref slot);
			}
			throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 3; }
		}

		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<TSqlDefaultColumnConstraint, Builder> Factory
		{
			// Created on first access and reused afterwards.
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TSqlDefaultColumnConstraint, Builder>
		{
			protected override TSqlDefaultColumnConstraint CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlDefaultColumnConstraint(ref location);
			}

			protected override TSqlDefaultColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlDefaultColumnConstraint(text);
			}

			public override TSqlDefaultColumnConstraint.Builder CreateBuilder(TSqlDefaultColumnConstraint node)
			{
				return new Builder(node);
			}
		}

		/// <summary>
		/// The serializer reports this value as its Key.
		/// </summary>
		const long uniqueKey = 639276723842063707;

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TSqlDefaultColumnConstraint>
		{
			public override long Key
			{
				get { return TSqlDefaultColumnConstraint.uniqueKey; }
			}

			// Added: the first commit's serializer lacks WriteChildren; it writes the members in slot

			// order, as CreateObject reads them back.

			protected override void WriteChildren(TSqlDefaultColumnConstraint node, SerializerContext ctx)

			{

				node.NameDefinition.Serialize(ctx);

				ctx.Write(node.DefaultClause);

				node.WithValues.Serialize(ctx);

			}


			protected override TSqlDefaultColumnConstraint CreateObject(SerializerContext ctx)
			{
				// The reads come back in the order WriteChildren wrote them: name option, default
				// clause, then with-values option.
				return new TSqlDefaultColumnConstraint(
					Option<SqlConstraintNameDefinition>.Read(ctx),
					(SqlDefaultClause)ctx.Read(),
					Option<TSqlWithValues>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		protected override SqlColumnConstraint CopyColumnConstraint(
			Option<SqlConstraintNameDefinition>? nameDefinition,
			ICopyTrackerTokenSource trackerTokenSource)
		{
			// Base-class hook that can change only the name. Passing null for the other members
			// keeps this node's default clause and with-values.
			var nameDefinition_ = nameDefinition;
			var trackerTokenSource_ = trackerTokenSource;
			return Copy(nameDefinition_, null, null, trackerTokenSource_);
		}

		[ExcludeFromCodeCoverage]
		public TSqlDefaultColumnConstraint Copy(
			Option<SqlConstraintNameDefinition>? nameDefinition = null,
			SqlDefaultClause defaultClause = null,
			Option<TSqlWithValues>? withValues = null ,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// For each argument, null means keep the current member. An empty Option still has
			// HasValue set, so passing one clears that optional member. A null default clause
			// always keeps the existing one, so it cannot be removed this way.
			var newNode = TSqlEmit.Instance.CreateDefaultColumnConstraint(
				nameDefinition.HasValue ? nameDefinition.Value : NameDefinition,
				(defaultClause ?? DefaultClause),
				(withValues.HasValue ? withValues.Value : WithValues));
			// Links the new node to this one through the token source, so copies can be traced.
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Runs the context over each member in slot order and emits a fresh node, even when
			// nothing changed.
			return TSqlEmit.Instance.CreateDefaultColumnConstraint(
				ctx.Apply(NameDefinition),
				ctx.Apply(DefaultClause),
				ctx.Apply(WithValues));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get { return TSqlLanguageServices.Instance; }
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TSqlDefaultColumnConstraint>
		{
			// Added: the first commit's builder lacks its constructor; it takes the members of the
			// node it edits.
			public Builder(TSqlDefaultColumnConstraint origin = null) : base(origin)
			{
				// A null origin gives an empty builder, and BuildImpl then emits a brand-new node.
				// Optional members are copied only when present.
				if (origin != null)
				{
					if (origin.NameDefinition.HasValue) nameDefinition.Value = origin.NameDefinition.Value;
					defaultClause.Value = origin.DefaultClause;
					if (origin.WithValues.HasValue) withValues.Value = origin.WithValues.Value;
				}
			}

			public override int TypeId
			{
				get { return TSqlConstants.DefaultColumnConstraint; }
			}

			Member<SqlConstraintNameDefinition> nameDefinition;

			public SqlConstraintNameDefinition NameDefinition
			{
				get { return nameDefinition.Value; }
				set { nameDefinition.SetValue(value, this); }
			}

			public TBuilder GetNameDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlConstraintNameDefinition
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlConstraintNameDefinition, TNode, TBuilder>(factory, ref nameDefinition);
			}

			public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlConstraintNameDefinition
			{
				nameDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
			{
				return CreateMemberProxy(
					this,
					new MemberAccessor<SqlConstraintNameDefinition, Builder>(
						(builder) => ref builder.nameDefinition));
			}

			Member<SqlDefaultClause> defaultClause;

			public SqlDefaultClause DefaultClause
			{
				get { return defaultClause.Value; }
				set
				{
					// Null is rejected when assigned, unlike the two optional members, which
					// accept anything.
					defaultClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DefaultClause value can't be null."), this);
				}
			}

			public TBuilder GetDefaultClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDefaultClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<SqlDefaultClause, TNode, TBuilder>(factory, ref defaultClause);
			}

			public void SetDefaultClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDefaultClause
			{
				defaultClause.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDefaultClause> GetDefaultClauseSlot()
			{
				return CreateMemberProxy(
					this,
					new MemberAccessor<SqlDefaultClause, Builder>(
						(builder) => ref builder.defaultClause));
			}

			Member<TSqlWithValues> withValues;

			public TSqlWithValues WithValues
			{
				get { return withValues.Value; }
				set { withValues.SetValue(value, this); }
			}

			public TBuilder GetWithValuesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TSqlWithValues
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TSqlWithValues, TNode, TBuilder>(factory, ref withValues);
			}

			public void SetWithValuesBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TSqlWithValues
			{
				withValues.SetBuilder(builder, this);
			}

			public MemberProxy<TSqlWithValues> GetWithValuesSlot()
			{
				return CreateMemberProxy(
					this,
					new MemberAccessor<TSqlWithValues, Builder>(
						(builder) => ref builder.withValues));
			}

			protected override TSqlDefaultColumnConstraint BuildImpl()
			{
				// With an origin, the result is built through Copy so the copy is tracked. For
				// each member a sub-builder takes precedence over the stored value. All three
				// members are passed wrapped in Options, so every member is replaced, not kept.
				if (Origin != null)
					return Origin.Copy(Zenletia.Common.AST.Option.New(nameDefinition.Builder?.Build() ?? nameDefinition.Value), defaultClause.Builder?.Build() ?? defaultClause.Value, Zenletia.Common.AST.Option.New(withValues.Builder?.Build() ?? withValues.Value), CopyTrackerToken);

				try
				{
					// Without an origin the node is emitted directly. Any ArgumentNullException
					// raised here, including one from a sub-builder's Build, is rethrown as the
					// builder's missing-member exception.
					return TSqlEmit.Instance.DefaultColumnConstraint(nameDefinition.Builder?.Build() ?? nameDefinition.Value, defaultClause.Builder?.Build() ?? defaultClause.Value, withValues.Builder?.Build() ?? withValues.Value);
				}
				catch (ArgumentNullException argNullException)
				{
					throw GetMissingMemberException(argNullException);
				}
			}
		}
	}
}
