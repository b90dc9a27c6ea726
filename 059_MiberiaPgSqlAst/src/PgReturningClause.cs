using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using static Zenletia.Common.AST.BaseBuilder;
using static Zenletia.Common.AST.Compound;

namespace Miberia.Pg.Sql.Ast;

/// <summary>
/// 3.2.79.3. PgReturningClause ::= Returning PgOutputExpression [ IntoClause ]
/// 4.2.272.2.#. PgUpdateOption ::= ReturningClause
/// </summary>
public class PgReturningClause : SqlUpdateOption
{
	public const string NodeName = "ReturningClause";

	public readonly SqlKeyword Returning;
	public readonly Choice<SqlOperator, PgOutputExpression> OutputExpr;
	public readonly Option<SqlInto> IntoClause;

	static readonly Zenletia.Common.Nil InitToken;

	const long uniqueKey = 639276723732116326;

	static PgReturningClause()
	{
		// Reading the language services token here forces their static setup before any node is
		// built. The constructors assert on this token.
		InitToken = PgLanguageServices.InitToken;
	}

	#region Creation
	[ExcludeFromCodeCoverage]
	internal PgReturningClause(SqlKeyword returning, Choice<SqlOperator, PgOutputExpression> outputExpr, Option<SqlInto> intoClause)
		: this(!MemberValidation(returning, outputExpr) ? null : returning, outputExpr, intoClause, 0)
	{
		// default constructor: constructor for complete nodes. All the parameters must come from valid nodes that are not error nodes
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(SqlKeyword returning, Choice<SqlOperator, PgOutputExpression> outputExpr)
	{
		// Only Returning and the chosen OutputExpr value are required. IntoClause is optional and
		// is not checked.
		var argumentName =
			returning == null ? "Returning" :
			outputExpr.Value == null ? "OutputExpr" :
			null;
		if (argumentName != null)
			throw new ArgumentNullException(argumentName, "PgReturningClause must not contain null members.");

		return true; //always valid
	}

	[ExcludeFromCodeCoverage]
	protected PgReturningClause(SqlKeyword returning, Choice<SqlOperator, PgOutputExpression> outputExpr, Option<SqlInto> intoClause, int __filler__)
		: base(0)
	{
		// init alternative constructor: constructor for complete nodes. Set all members directly as passed in
		Debug.Assert(InitToken != null);
		Returning = returning;
		OutputExpr = outputExpr;
		IntoClause = intoClause;
	}

	[ExcludeFromCodeCoverage]
	internal PgReturningClause(SqlKeyword returning, Choice<SqlOperator, PgOutputExpression> outputExpr, Option<SqlInto> intoClause, ref LocationInfo locationInfo)
		: this(ref locationInfo, !MemberValidation(returning, outputExpr) ? null : returning, outputExpr, intoClause)
	{
		// copy constructor: constructor for incomplete nodes. Partial nodes that were valid. The fillers are empties or incomplete nodes (Any child is not a ErrorNode)
	}

	[ExcludeFromCodeCoverage]
	protected PgReturningClause(ref LocationInfo locationInfo, SqlKeyword returning, Choice<SqlOperator, PgOutputExpression> outputExpr, Option<SqlInto> intoClause)
		: base(ref locationInfo, false)
	{
		Debug.Assert(InitToken != null);
		Returning = returning;
		OutputExpr = outputExpr;
		IntoClause = intoClause;
	}

	[ExcludeFromCodeCoverage]
	protected PgReturningClause(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) // unsets all properties
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected internal PgReturningClause(Sequence<PlainAtom> text)
		: base(text) // error node constructor
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected internal PgReturningClause(ref LocationInfo locationInfo)
		: base(ref locationInfo, isError: true)
	{
		Debug.Assert(InitToken != null);
	}

	[ExcludeFromCodeCoverage]
	protected PgReturningClause(PlainAtom node)
		: base(node) // just for incompatible nested nodes
	{
		Debug.Assert(InitToken != null);
	}

	#endregion Creation

	#region Language specific node interface
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return PgConstants.ReturningClause; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			// Slot order is Returning, OutputExpr, IntoClause, matching the grammar and SlotCount
			// of 3. Walkers rely on this index order.
			case 0: return slot.Fill(Returning);
			case 1: return this.OutputExpr.Fill(ref slot);
			case 2: return this.IntoClause.Fill(ref slot);
			default: throw new ArgumentException("Index out of bounds");
		}
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 3; } }

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

	#endregion Language specific node interface

	#region Pg Factory

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static Factory<PgReturningClause, Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}

	#region Pg Copy
	/// <summary>
	/// Copies this PgReturningClause replacing the given members
	/// </summary>
	[ExcludeFromCodeCoverage]
	public PgReturningClause Copy(
		Choice<SqlOperator, PgOutputExpression> outputExpr = default,
		Option<SqlInto>? intoClause = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A Kind equal to default means the caller passed no output expression, so the current one
		// is kept. For intoClause, a null Nullable keeps the current member, while any passed
		// Option, even an empty one, replaces it.
		var result = PgEmit.Instance.CreateReturningClause(
			Returning,
			(outputExpr.Kind == default) ? OutputExpr : outputExpr,
			intoClause != null ? intoClause.Value : IntoClause);
		// The copy is registered with the tracker so later passes can relate the new node to this
		// one. It happens after creation, so a failed creation records nothing.
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return PgEmit.Instance.CreateReturningClause(
			ctx.Apply(this.Returning),
			ctx.Apply(this.OutputExpr),
			ctx.Apply(this.IntoClause));
	}


	#endregion

	#endregion Pg Factory

	#region Node Factory class
	[ExcludeFromCodeCoverage]
	class NodeFactory : Factory<PgReturningClause, Builder>
	{
		protected override PgReturningClause CreateErrorNode(ref LocationInfo location)
			{ return new PgReturningClause(ref location); }
		protected override PgReturningClause CreateErrorNode(Sequence<PlainAtom> text)
			{ return new PgReturningClause(text); }

		public override Builder CreateBuilder(PgReturningClause node)
			{ return new Builder(node); }
	}
	#endregion Node Factory class

	#region Serializer class
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<PgReturningClause>
	{
		/// <summary>
		/// This key picks this serializer among the exported ISerializerDelegate parts. It must
		/// stay unique and unchanged, or stored data cannot be matched back to this type.
		/// </summary>
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(PgReturningClause node, SerializerContext ctx)
		{
			ctx.Write(node.Returning);
			node.OutputExpr.Serialize(ctx);
			node.IntoClause.Serialize(ctx);
		}

		protected override PgReturningClause CreateObject(SerializerContext ctx)
		{
			// Members are read in the order WriteChildren writes them: keyword, choice, then
			// option. Changing the order on either side without the other breaks round-tripping of
			// stored trees.
			return new PgReturningClause(
				(SqlKeyword)ctx.Read(),
				Choice<SqlOperator, PgOutputExpression>.Read(ctx),
				Option<SqlInto>.Read(ctx),
				0
			);
		}
	}
	#endregion Serializer class

	#region Builder class

	/// <summary>
	/// Builder for the PgReturningClause compound node
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<PgReturningClause>
	{
		Choice<SqlOperator, PgOutputExpression> outputExpr;
		ChoiceBuilder<SqlOperator, PgOutputExpression> outputExprBuilder;
		Member<SqlInto> intoClause;

		#region Creation

		public Builder(PgReturningClause origin=null) : base(origin)
		{
			if (origin != null)
			{
				// Into is only copied when present, so a builder made from a node without INTO
				// keeps an empty member.
				this.outputExpr = origin.OutputExpr;
				if (origin.IntoClause.HasValue)
					this.intoClause.Value = origin.IntoClause.Value;

			}
		}
		#endregion

		#region IBuilder MustImplements
		/// <summary>
		/// [T:PgConstants.ReturningClause]
		/// </summary>
		public override int TypeId { get { return PgConstants.ReturningClause; } }

		/// <summary>
		/// Gets the configured builder associated with the OutputExpr member.
		/// </summary>
		public ChoiceBuilder<SqlOperator, PgOutputExpression> OutputExprBuilder
			{ get {
				return outputExprBuilder ?? (outputExprBuilder = this.CreateChoiceBuilder(outputExpr));
			} }

		#endregion





		/// <summary>
		/// Gets or sets the OutputExpr member directly.
		/// </summary>
		public Choice<SqlOperator, PgOutputExpression> OutputExpr {
			get { return outputExpr; }
			set {
				// A null value is only rejected for a builder with no origin. With an origin,
				// BuildImpl copies from it instead of validating.
				if (Origin == null && value.Value == null)
					throw new ArgumentNullException("value", "OutputExpr value can't be null.");

				this.outputExpr = value;
				this.SetModified();
				// The cached choice builder is dropped so that BuildImpl uses the value just set
				// rather than a stale builder.
				this.outputExprBuilder = null;
			}
		}

		/// <summary>
		/// Gets or sets the IntoClause member directly.
		/// </summary>
		public SqlInto IntoClause {
			get { return intoClause.Value; }
			set { this.intoClause.SetValue(value, this); }
		}

		/// <summary>
		/// Gets the builder associated with the IntoClause member when it has a node type.
		/// </summary>
		public TBuilder GetIntoClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : SqlInto
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
				{ return GetBuilder<SqlInto, TNode, TBuilder>(factory, ref intoClause); }
		/// <summary>
		/// Gets the builder associated with the IntoClause member when it has a node type.
		/// </summary>
		public SqlInto.Builder GetIntoClauseBuilder()
			{ return GetIntoClauseBuilder(SqlInto.Factory); }
		/// <summary>
		/// Associates the IntoClause member with the given 'builder' when the member has node type.
		/// </summary>
		public void SetIntoClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlInto
			{ intoClause.SetBuilder(builder, this); }
		/// <summary>
		/// Gets a member slot associated with the IntoClause member. (Getter checks Kind not null before delegation. Only works if the member has node type.)
		/// </summary>
		public MemberProxy<SqlInto> GetIntoClauseSlot()
			{ return CreateMemberProxy(this, (b) => ref b.intoClause); }

		/// <summary>
		/// Builds a PgReturningClause node
		/// </summary>
		/// <exception cref="MissingMemberException">The OutputExpr member has no value set.</exception>
		protected override PgReturningClause BuildImpl()
		{
			// With an origin, the node is copied so the unchanged Returning keyword and the copy
			// tracking are kept. A pending sub-builder is built and its result is stored back into
			// outputExpr.
			if (Origin != null)
				return Origin.Copy(
					outputExprBuilder == null ? outputExpr : this.outputExpr = outputExprBuilder.Build(),
					Option.New(((IBuilder<SqlInto>)this.intoClause.Builder)?.Build() ?? this.intoClause.Value),
					CopyTrackerToken
				);

			// ArgumentNullException from node validation is turned into MissingMemberException,
			// which names the member left unset. For example, an unset OutputExpr leads to this
			// path.
			try {
				return PgEmit.Instance.ReturningClause(
					outputExprBuilder == null ? outputExpr : this.outputExpr = outputExprBuilder.Build(),
					((IBuilder<SqlInto>)this.intoClause.Builder)?.Build() ?? this.intoClause.Value,
					Comments
				);
			}
			catch(ArgumentNullException e)
				{ throw GetMissingMemberException(e); }
		}
	}
	#endregion Builder class
}
