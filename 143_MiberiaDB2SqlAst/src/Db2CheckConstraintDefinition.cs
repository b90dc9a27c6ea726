/*
 * Extends the base check-constraint node with an optional DB2 functional-dependency member placed
 * between the search condition and the closing parenthesis. Construction requires the CHECK
 * keyword and both parentheses, while the search condition and functional dependency are Options
 * that may be empty. Slot order, serialization order and the member lists in Copy and Replace all
 * follow one sequence: Check, Lpar, SearchCondition, FunctionalDependency, Rpar. The nested
 * Builder holds only the two optional members, each settable as a value or through a child
 * builder. BuildImpl turns them into a node by copying an origin or by emitting a new one through
 * Db2Emit.
 */
using System;
using System.Linq;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2CheckConstraintDefinition : SqlCheckConstraintDefinition
	{
		private const long uniqueKey = 639276723740218981L;

		/// <summary>
		/// Set from Db2LanguageServices.InitToken by the static constructor. Every instance
		/// constructor reads this field and discards the value, so the type's static state is
		/// touched before any node is set up.
		/// </summary>
		private static readonly Nil InitToken;

		/// <summary>
		/// Reading Db2LanguageServices.InitToken here makes that class run its type initialization
		/// no later than this class's own.
		/// </summary>
		static Db2CheckConstraintDefinition()
		{
			InitToken = Db2LanguageServices.InitToken;
		}

		/// <summary>
		/// Only Check, Lpar and Rpar are checked for null; the two Option members may be empty. The
		/// ternary passes check through unchanged because MemberValidation either returns true or
		/// throws.
		/// </summary>
		internal Db2CheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, Option<Db2FunctionalDependency> functionalDependency, SqlPunctuator rpar) :
			this(MemberValidation(check, lpar, rpar) ? check : null, lpar, searchCondition, functionalDependency, rpar, 0) { }

		/// <summary>
		/// Reports the first null in the order Check, Lpar, Rpar. For example, a present Check with
		/// both Lpar and Rpar null throws with the parameter name "Lpar".
		/// </summary>
		private static bool MemberValidation(SqlKeyword check, SqlPunctuator lpar, SqlPunctuator rpar)
		{
			string nullElement =
				check == null ? "Check"
				: lpar == null ? "Lpar"
				: rpar == null ? "Rpar"
				: null;

			if (nullElement != null)
			{
				throw new ArgumentNullException(nullElement, "Db2CheckConstraintDefinition must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Filler overload with no validation, used by the deserializer. It stores the functional
		/// dependency here and hands the other four members to the base class.
		/// </summary>
		protected Db2CheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, Option<Db2FunctionalDependency> functionalDependency, SqlPunctuator rpar, int __filler)
			: base(check, lpar, searchCondition, rpar, 0)
		{
			_ = InitToken;
			FunctionalDependency = functionalDependency;
		}

		internal Db2CheckConstraintDefinition(SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, Option<Db2FunctionalDependency> functionalDependency, SqlPunctuator rpar, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(check, lpar, rpar) ? check : null, lpar, searchCondition, functionalDependency, rpar) { }

		/// <summary>
		/// Location-carrying counterpart of the filler constructor, reached by the internal
		/// constructor above once validation passes.
		/// </summary>
		protected Db2CheckConstraintDefinition(ref LocationInfo locationInfo, SqlKeyword check, SqlPunctuator lpar, Option<SqlSearchCondition> searchCondition, Option<Db2FunctionalDependency> functionalDependency, SqlPunctuator rpar)
			: base(ref locationInfo, check, lpar, searchCondition, rpar)
		{
			_ = InitToken;
			FunctionalDependency = functionalDependency;
		}

		protected Db2CheckConstraintDefinition(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		protected internal Db2CheckConstraintDefinition(Sequence<PlainAtom> text) : base(text)
		{
			_ = InitToken;
		}

		protected internal Db2CheckConstraintDefinition(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		protected Db2CheckConstraintDefinition(PlainAtom node) : base(node)
		{
			_ = InitToken;
		}

		protected override int AstType => Db2Constants.CheckConstraintDefinition;

		/// <summary>
		/// FunctionalDependency is slot 3, between SearchCondition and Rpar, so indexes 0 to 4
		/// yield the members in source order. SlotCount must stay at 5 to match.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(Check);
				case 1: return slot.Fill(Lpar);
				case 2: return SearchCondition.Fill(ref slot);
				case 3: return FunctionalDependency.Fill(ref slot);
				case 4: return slot.Fill(Rpar);
				default: throw new ArgumentException("Index out of bounds");
			}
		}		

		protected override int SlotCount => 5;

		/// <summary>
		/// Reports the DB2 language services for this node instead of the base class's services.
		/// </summary>
		public override LanguageServices Services => Db2LanguageServices.Instance;


		/// <summary>
		/// The attribute names SearchCondition, which is the member this field follows in GetSlot,
		/// in the serializer and in Copy.
		/// </summary>
		[Compound.After("SearchCondition")]
		public readonly Option<Db2FunctionalDependency> FunctionalDependency;


		public const string NodeName = "CheckConstraintDefinition";


		#region AST factory
		private class NodeFactory : Factory<Db2CheckConstraintDefinition, Builder>
		{
			protected override Db2CheckConstraintDefinition CreateErrorNode(ref LocationInfo location)
			{
				return new Db2CheckConstraintDefinition(ref location);
			}

			protected override Db2CheckConstraintDefinition CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2CheckConstraintDefinition(text);
			}

			public override Builder CreateBuilder(Db2CheckConstraintDefinition node)
			{
				return new Builder(node);
			}
		}
		private static NodeFactory factory;
		public static Factory<Db2CheckConstraintDefinition, Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2CheckConstraintDefinition>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// The write order Check, Lpar, SearchCondition, FunctionalDependency, Rpar must match
			/// the read order in CreateObject. Adding or moving a member in only one of the two
			/// methods misaligns every later read.
			/// </summary>
			protected override void WriteChildren(Db2CheckConstraintDefinition node, SerializerContext ctx)
			{
				ctx.Write(node.Check);
				ctx.Write(node.Lpar);
				node.SearchCondition.Serialize(ctx);
				node.FunctionalDependency.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Goes through the filler constructor, so null tokens read from the stream are not
			/// rejected by MemberValidation.
			/// </summary>
			protected override Db2CheckConstraintDefinition CreateObject(SerializerContext ctx)
			{
				return new Db2CheckConstraintDefinition(
					(SqlKeyword)ctx.Read(),
					(SqlPunctuator)ctx.Read(),
					Option<SqlSearchCondition>.Read(ctx),
					Option<Db2FunctionalDependency>.Read(ctx),
					(SqlPunctuator)ctx.Read(),
					0);
			}
		}
		#endregion AST factory

		#region Copy methods
		/// <summary>
		/// A null nullable argument keeps this node's member, while any supplied Option replaces
		/// it, even an empty one. For example, Copy(functionalDependency: Option.New(fd)) keeps
		/// SearchCondition and swaps only the dependency. Check, Lpar and Rpar are always carried
		/// over unchanged.
		/// </summary>
		public Db2CheckConstraintDefinition Copy(
			Option<SqlSearchCondition>? searchCondition = default(Option<SqlSearchCondition>?),
			Option<Db2FunctionalDependency>? functionalDependency = default(Option<Db2FunctionalDependency>?),
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateCheckConstraintDefinition(
				this.Check,
				this.Lpar,
				searchCondition.HasValue ? searchCondition.Value : this.SearchCondition,
				functionalDependency.HasValue ? functionalDependency.Value : this.FunctionalDependency,
				this.Rpar);

			TrackCopy(node, trackerTokenSource);

			return node;
		}

		/// <summary>
		/// Each of the five members passes through ctx.Apply, and a new node is emitted from the
		/// results in slot order.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateCheckConstraintDefinition(
				ctx.Apply(this.Check),
				ctx.Apply(this.Lpar),
				ctx.Apply(this.SearchCondition),
				ctx.Apply(this.FunctionalDependency),
				ctx.Apply(this.Rpar));
		}
		#endregion Copy methods

		#region Builder
		public class Builder : CompoundBuilder<Db2CheckConstraintDefinition>
		{
			/// <summary>
			/// Only members the origin actually holds are copied into the member slots; an absent
			/// Option leaves its slot unset.
			/// </summary>
			public Builder(Db2CheckConstraintDefinition origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					if (origin.SearchCondition.HasValue)
					{
						this.searchCondition.Value = origin.SearchCondition.Value;
					}

					if (origin.FunctionalDependency.HasValue)
					{
						this.functionalDependency.Value = origin.FunctionalDependency.Value;
					}
				}
			}

			public override int TypeId => Db2Constants.CheckConstraintDefinition;

			#region SearchCondition property
			private BaseBuilder.Member<SqlSearchCondition> searchCondition;
			public SqlSearchCondition SearchCondition
			{
				get { return searchCondition.Value; }
				set { this.searchCondition.SetValue(value, this); }
			}

			public TBuilder GetSearchConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : SqlSearchCondition
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref searchCondition);
			}

			public void SetSearchConditionBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : SqlSearchCondition
			{
				searchCondition.SetBuilder(builder, this);
			}

			public MemberProxy<SqlSearchCondition> GetSearchConditionSlot()
			{
				// The ref-returning lambda gives the proxy a reference to this builder's
				// searchCondition field itself rather than a copy of it.
				return CreateMemberProxy(this, (builder) => ref builder.searchCondition);
			}
			#endregion SearchCondition property

			#region FunctionalDependency property
			private BaseBuilder.Member<Db2FunctionalDependency> functionalDependency;
			public Db2FunctionalDependency FunctionalDependency
			{
				get { return functionalDependency.Value; }
				set { this.functionalDependency.SetValue(value, this); }
			}

			public TBuilder GetFunctionalDependencyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
					where TNode : Db2FunctionalDependency
					where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref functionalDependency);
			}

			/// <summary>
			/// Uses Db2FunctionalDependency.Factory, so the caller gets the concrete
			/// Db2FunctionalDependency.Builder without naming a factory.
			/// </summary>
			public Db2FunctionalDependency.Builder GetFunctionalDependencyBuilder()
			{
				return GetFunctionalDependencyBuilder(Db2FunctionalDependency.Factory);
			}

			public void SetFunctionalDependencyBuilder<TNode>(IAstBuilder<TNode> builder)
					where TNode : Db2FunctionalDependency
			{
				functionalDependency.SetBuilder(builder, this);
			}

			public MemberProxy<Db2FunctionalDependency> GetFunctionalDependencySlot()
			{
				// Like the search-condition slot, the proxy receives a reference to the
				// functionalDependency field itself.
				return CreateMemberProxy(this, (builder) => ref builder.functionalDependency);
			}
			#endregion FunctionalDependency property

			#region Build method
			/// <summary>
			/// Each member prefers the output of its child builder and falls back to the stored
			/// value when there is no builder or the builder produces null. With an origin, both
			/// results are wrapped in Option.New, so Copy always receives supplied arguments and
			/// replaces both members; the builder was seeded from the origin, so untouched members
			/// carry over. Without an origin, Db2Emit creates the node with the builder's comments,
			/// and any ArgumentNullException becomes a missing-member exception.
			/// </summary>
			protected override Db2CheckConstraintDefinition BuildImpl()
			{
				if (Origin != null)
				{
					// Build immutable node from builder or from original node
					return Origin.Copy(
						searchCondition: Option.New(this.searchCondition.Builder?.Build() ?? this.searchCondition.Value),
						functionalDependency: Option.New(this.functionalDependency.Builder?.Build() ?? this.functionalDependency.Value),
						trackerTokenSource: base.CopyTrackerToken);
				}
				else
				{
					// Create new node
					try
					{
						return Db2Emit.Instance.CheckConstraintDefinition(
							searchCondition: this.searchCondition.Builder?.Build() ?? this.searchCondition.Value, functionalDependency: this.functionalDependency.Builder?.Build() ?? this.functionalDependency.Value, comments: base.Comments);
					}
					catch (ArgumentNullException ex)
					{
						throw GetMissingMemberException(ex);
					}
				}
			}
			#endregion Build method
		}
		#endregion Builder
	}
}
