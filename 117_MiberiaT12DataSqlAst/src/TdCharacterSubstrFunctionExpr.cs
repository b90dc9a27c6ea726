namespace Miberia.T12Data.Sql.Ast;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Node for a character substring call with eight slots in source order: keyword, "(", string
/// expression, first separator, N1, optional second separator, optional N2, ")". All members except
/// SecondSeparator and N2 must be non-null when the node is built through the validating
/// constructors.
/// </summary>
public class TdCharacterSubstrFunctionExpr : SqlStringValueFunctionExpr, IT12DataAst
{
	public readonly TdSubstrSubstringKeyword Keyword;
	public readonly SqlPunctuator Lpar;
	public readonly SqlExpr StringExpression;
	public readonly TdSubstrFunctionSeparator FirstSeparator;
	public readonly SqlExpr N1;
	public readonly Option<TdSubstrFunctionSeparator> SecondSeparator;
	public readonly Option<SqlExpr> N2;
	public readonly SqlPunctuator Rpar;

	/// <summary>
	/// node name
	/// </summary>
	public const string NodeName = "CharacterSubstrFunctionExpr";

	private static readonly Nil InitToken;

	/// <summary>
	/// Serializer key for this node type. Changing it stops previously serialized nodes of this
	/// type from being matched to this serializer.
	/// </summary>
	private const long uniqueKey = 639276723623595358L;

	protected override Precedence Precedence
	{
		get { return Precedence.Primary; }
	}

	static TdCharacterSubstrFunctionExpr()
	{
		// Every instance constructor reads InitToken, which makes this static constructor run, and
		// so reads TdLanguageServices.InitToken, before any node of this type exists.
		InitToken = TdLanguageServices.InitToken;
	}

	#region Class Construction

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr node
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdCharacterSubstrFunctionExpr(TdSubstrSubstringKeyword keyword, SqlPunctuator lpar, SqlExpr stringExpression, TdSubstrFunctionSeparator firstSeparator, SqlExpr n1, Option<TdSubstrFunctionSeparator> secondSeparator, Option<SqlExpr> n2, SqlPunctuator rpar)
				: this((MemberValidation(keyword, lpar, stringExpression, firstSeparator, n1, rpar)) 
			? keyword
			: null, lpar, stringExpression, firstSeparator, n1, secondSeparator, n2, rpar, 0 )
	{ }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdSubstrSubstringKeyword keyword, SqlPunctuator lpar, SqlExpr stringExpression, TdSubstrFunctionSeparator firstSeparator, SqlExpr n1, SqlPunctuator rpar)
	{
		// The checks run in member order, so when several members are null, only the first one in
		// this list is named in the exception.
		string missingMember = keyword == null ? "Keyword" 
			: lpar == null ? "Lpar" 
			: stringExpression == null ? "StringExpression" 
			: firstSeparator == null ? "FirstSeparator" 
			: n1 == null ? "N1" 
			: rpar == null ? "Rpar" 
			: null;
		// Validation throws instead of returning false. That means the null branch of the
		// conditional in the calling constructor is never reached, and a constructed node always
		// keeps its keyword.
		if (missingMember != null) throw new System.ArgumentNullException(missingMember, "TdCharacterSubstrFunctionExpr must not contain null members.");
		// Returns true only so the check can sit inside a constructor-initializer expression,
		// which runs before the chained constructor.
		return true;
	}

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdCharacterSubstrFunctionExpr(TdSubstrSubstringKeyword keyword, SqlPunctuator lpar, SqlExpr stringExpression, TdSubstrFunctionSeparator firstSeparator, SqlExpr n1, Option<TdSubstrFunctionSeparator> secondSeparator, Option<SqlExpr> n2, SqlPunctuator rpar, int __filler)	: base(0)
	{ _ = InitToken;

		this.Keyword = keyword;

		Lpar = lpar;
		StringExpression = stringExpression;
		FirstSeparator = firstSeparator;
		N1 = n1;
		SecondSeparator = secondSeparator;
		N2 = n2;
		Rpar = rpar;

	}

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr node
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdCharacterSubstrFunctionExpr(TdSubstrSubstringKeyword keyword, SqlPunctuator lpar, SqlExpr stringExpression, TdSubstrFunctionSeparator firstSeparator, SqlExpr n1, Option<TdSubstrFunctionSeparator> secondSeparator, Option<SqlExpr> n2, SqlPunctuator rpar, ref LocationInfo locationInfo)
				: this(ref locationInfo, (MemberValidation(keyword, lpar, stringExpression, firstSeparator, n1, rpar)) 
			? keyword
			: null, lpar, stringExpression, firstSeparator, n1, secondSeparator, n2, rpar )
	{ }

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdCharacterSubstrFunctionExpr(ref LocationInfo locationInfo, TdSubstrSubstringKeyword keyword, SqlPunctuator lpar, SqlExpr stringExpression, TdSubstrFunctionSeparator firstSeparator, SqlExpr n1, Option<TdSubstrFunctionSeparator> secondSeparator, Option<SqlExpr> n2, SqlPunctuator rpar)	: base(ref locationInfo, false)
	{ _ = InitToken;

		this.Keyword = keyword;

		Lpar = lpar;
		StringExpression = stringExpression;
		FirstSeparator = firstSeparator;
		N1 = n1;
		SecondSeparator = secondSeparator;
		N2 = n2;
		Rpar = rpar;

	}

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr error-node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdCharacterSubstrFunctionExpr(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
	{ _ = InitToken; }

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr error-node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdCharacterSubstrFunctionExpr(Sequence<PlainAtom> text)
			: base(text)
	{ _ = InitToken; }

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr error-node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdCharacterSubstrFunctionExpr(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
	{ _ = InitToken; }

	/// <summary>
	/// constructs a new TdCharacterSubstrFunctionExpr partial node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdCharacterSubstrFunctionExpr (PlainAtom node)
			: base(node)
	{ _ = InitToken; }
	#endregion

	#region AST node interface
	/// <summary>
	/// node type id
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdConstants.CharacterSubstrFunctionExpr; } }

	/// <summary>
	/// index to member-slot translator
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot indexes follow the field declaration and serialization order, 0 to 7, and must
		// agree with SlotCount.
		switch(index)
		{
			case 0:
				return slot.Fill(Keyword);

			case 1:
				return slot.Fill(Lpar);

			case 2:
				return slot.Fill(StringExpression);

			case 3:
				return slot.Fill(FirstSeparator);

			case 4:
				return slot.Fill(N1);

			case 5:
				// Optional members fill the slot through Option, so slots 5 and 6 may be empty.
				return SecondSeparator.Fill(ref slot);
			
			case 6:
				return N2.Fill(ref slot);

			case 7:
				return slot.Fill(Rpar);

			default:
				// Any index outside 0..7 is rejected.
				throw new System.ArgumentException("Index out of bounds");
		}
	}

	/// <summary>
	/// number of slots in this node
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 8; } }

	/// <summary>
	/// creates a copy of this node, replacing the given members
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdCharacterSubstrFunctionExpr Copy(TdSubstrSubstringKeyword keyword = null, SqlExpr stringExpression = null, TdSubstrFunctionSeparator firstSeparator = null, SqlExpr n1 = null, Option<TdSubstrFunctionSeparator>? secondSeparator = null, Option<SqlExpr>? n2 = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null argument keeps the current member. Lpar and Rpar are always carried over
		// unchanged. For the optional members, a null Option? keeps the current value, while an
		// Option with no value replaces it with an absent one. A null keyword therefore yields a
		// copy with the same keyword.
		TdCharacterSubstrFunctionExpr copy = TdEmit.Instance.CreateCharacterSubstrFunctionExpr(keyword ?? Keyword, Lpar, stringExpression ?? StringExpression, firstSeparator ?? FirstSeparator, n1 ?? N1, secondSeparator ?? SecondSeparator, n2 ?? N2, Rpar);
		// Links the copy to this node through the given tracker source.
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// creates a new node with the members replaced by the context
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Every member, including the parentheses and both optional members, is passed through the
		// context in slot order.
		return TdEmit.Instance.CreateCharacterSubstrFunctionExpr(ctx.Apply<TdSubstrSubstringKeyword>(Keyword), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlExpr>(StringExpression), ctx.Apply<TdSubstrFunctionSeparator>(FirstSeparator), ctx.Apply<SqlExpr>(N1), ctx.Apply<TdSubstrFunctionSeparator>(SecondSeparator), ctx.Apply<SqlExpr>(N2), ctx.Apply<SqlPunctuator>(Rpar));
	}

	/// <summary>
	/// language services of this node
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services
	{
		get { return TdLanguageServices.Instance; }
	}

	#endregion


	#region Node factory support
	static NodeFactory factory;


	/// <summary>
	/// accessor to node factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdCharacterSubstrFunctionExpr, TdCharacterSubstrFunctionExpr.Builder> Factory
	{
		// The factory is created on first access and reused afterwards.
		get { return factory ?? (factory = new NodeFactory()); }
	}

	/// <summary>
	/// node factory
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory: Factory<TdCharacterSubstrFunctionExpr, TdCharacterSubstrFunctionExpr.Builder>
	{

		/// <summary>
		/// constructs a new error TdCharacterSubstrFunctionExpr object node
		/// </summary>
		protected override TdCharacterSubstrFunctionExpr CreateErrorNode(ref LocationInfo location)
		{
			return new TdCharacterSubstrFunctionExpr(ref location);
		}

		/// <summary>
		/// constructs a new error TdCharacterSubstrFunctionExpr object node
		/// </summary>
		protected override TdCharacterSubstrFunctionExpr CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdCharacterSubstrFunctionExpr(text);
		}

		/// <summary>
		/// constructs a builder for the given node
		/// </summary>
		public override TdCharacterSubstrFunctionExpr.Builder CreateBuilder(TdCharacterSubstrFunctionExpr node)
		{
			return new TdCharacterSubstrFunctionExpr.Builder(node);
		}

	}
	#endregion

	#region Serialization
	/// <summary>
	/// sequential deserialization
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdCharacterSubstrFunctionExpr>
	{
		/// <summary>
		/// object unique key
		/// </summary>
		[ExcludeFromCodeCoverage]
		public override long Key{ get {return uniqueKey; }}

		/// <summary>
		/// serializes the compound children
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override void WriteChildren(TdCharacterSubstrFunctionExpr node, SerializerContext ctx)
		{
			// The write order must stay in step with the read order in CreateObject. Inserting,
			// removing or reordering a member here breaks reading of data written before the
			// change.
			ctx.Write(node.Keyword);
			ctx.Write(node.Lpar);
			ctx.Write(node.StringExpression);
			ctx.Write(node.FirstSeparator);
			ctx.Write(node.N1);
			// Optional members are written through Option, so an absent second separator or N2 is
			// recorded as absent rather than as a null node.
			node.SecondSeparator.Serialize(ctx);
			node.N2.Serialize(ctx);
			ctx.Write(node.Rpar);
		}

		/// <summary>
		/// create a new object for deserialization
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdCharacterSubstrFunctionExpr CreateObject(SerializerContext ctx)
		{
			// Reads must follow exactly the order of WriteChildren above. This uses the
			// constructor with the trailing 0 argument, which does not run MemberValidation, so
			// deserialized required members are not checked for null here.
			return new TdCharacterSubstrFunctionExpr((TdSubstrSubstringKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlExpr)ctx.Read(), (TdSubstrFunctionSeparator)ctx.Read(), (SqlExpr)ctx.Read(), Option<TdSubstrFunctionSeparator>.Read(ctx), Option<SqlExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
		}
	}
	#endregion

	#region Builder
	/// <summary>
	/// Node builder
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : Zenletia.Common.AST.CompoundBuilder<TdCharacterSubstrFunctionExpr>
	{
		/// <summary>
		/// holds the Keyword member
		/// </summary>
		private TdSubstrSubstringKeyword keyword;

		/// <summary>
		/// holds the StringExpression member
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> stringExpression;

		/// <summary>
		/// holds the FirstSeparator member
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<TdSubstrFunctionSeparator> firstSeparator;

		/// <summary>
		/// holds the N1 member
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> n1;

		/// <summary>
		/// holds the SecondSeparator member
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<TdSubstrFunctionSeparator> secondSeparator;

		/// <summary>
		/// holds the N2 member
		/// </summary>
		private Zenletia.Common.AST.BaseBuilder.Member<SqlExpr> n2;

		/// <summary>
		/// constructs a builder from an origin node
		/// </summary>
		public Builder(TdCharacterSubstrFunctionExpr origin = null)
				: base(origin)
		{
			// With no origin, every member stays unset until assigned. BuildImpl then reports any
			// required member that is still missing.
			if (origin != null)
			{
				this.keyword = origin.Keyword;
				this.stringExpression.Value = origin.StringExpression;
				this.firstSeparator.Value = origin.FirstSeparator;
				this.n1.Value = origin.N1;
				// Optional members are set only when present, so a builder over a node without N2
				// leaves n2 unset, and that absence is carried into the built node.
				if (origin.SecondSeparator.HasValue)
				{
					this.secondSeparator.Value = origin.SecondSeparator.Value;
				}
				if (origin.N2.HasValue)
				{
					this.n2.Value = origin.N2.Value;
				}
			}
		}

		/// <summary>
		/// builder type id
		/// </summary>
		public override int TypeId { get { return TdConstants.CharacterSubstrFunctionExpr; } }

		/// <summary>
		/// read write accessor to Keyword
		/// </summary>
		public TdSubstrSubstringKeyword Keyword
		{
			get { return keyword; }
			set 
			{
				// A null keyword is refused only when there is no origin. With an origin, null is
				// allowed and means the origin's keyword is kept, because Copy replaces a null
				// argument with the current member.
				if (Origin == null && value == null)
				{
					throw new System.ArgumentNullException("value", "Keyword value can't be null.");
				}
				
				keyword = value;
				// Marks the builder changed even when the same value is assigned again.
				SetModified();
			}
		}

		/// <summary>
		/// read write accessor to StringExpression
		/// </summary>
		public Miberia.AnsiSql.AST.SqlExpr StringExpression { 
			get { return this.stringExpression.Value; }
			// Required member: null is rejected at assignment, not deferred to build time.
			set { this.stringExpression.SetValue(value ?? throw new System.ArgumentNullException("value", "StringExpression value can't be null."), this); }
		}

		/// <summary>
		/// returns the StringExpression's builder
		/// </summary>
		public TBuilder GetStringExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			// Hands out or creates a nested builder for StringExpression. Its result is used when
			// the node is built.
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.stringExpression);
		}

		/// <summary>
		/// sets the StringExpression's builder
		/// </summary>
		public void SetStringExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
		{
			this.stringExpression.SetBuilder(builder, this);
		}

		/// <summary>
		/// returns the StringExpression's slot accessor
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetStringExpressionSlot()
		{
			// The proxy refers to the builder's own field by reference, so edits made through the
			// slot change this builder.
			return BaseBuilder.CreateMemberProxy<TdCharacterSubstrFunctionExpr.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.stringExpression);
		}

		/// <summary>
		/// read write accessor to FirstSeparator
		/// </summary>
		public TdSubstrFunctionSeparator FirstSeparator { 
			get { return this.firstSeparator.Value; }
			set { this.firstSeparator.SetValue(value ?? throw new System.ArgumentNullException("value", "FirstSeparator value can't be null."), this); }
		}

		/// <summary>
		/// returns the FirstSeparator's builder
		/// </summary>
		public TBuilder GetFirstSeparatorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: TdSubstrFunctionSeparator
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.firstSeparator);
		}

		/// <summary>
		/// sets the FirstSeparator's builder
		/// </summary>
		public void SetFirstSeparatorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode: TdSubstrFunctionSeparator
		{
			this.firstSeparator.SetBuilder(builder, this);
		}

		/// <summary>
		/// returns the FirstSeparator's slot accessor
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<TdSubstrFunctionSeparator> GetFirstSeparatorSlot()
		{
			return BaseBuilder.CreateMemberProxy<TdCharacterSubstrFunctionExpr.Builder, TdSubstrFunctionSeparator>(this, static builder => ref builder.firstSeparator);
		}

		/// <summary>
		/// read write accessor to N1
		/// </summary>
		public Miberia.AnsiSql.AST.SqlExpr N1 { 
			get { return this.n1.Value; }
			set { this.n1.SetValue(value ?? throw new System.ArgumentNullException("value", "N1 value can't be null."), this); }
		}

		/// <summary>
		/// returns the N1's builder
		/// </summary>
		public TBuilder GetN1Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.n1);
		}

		/// <summary>
		/// sets the N1's builder
		/// </summary>
		public void SetN1Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
		{
			this.n1.SetBuilder(builder, this);
		}

		/// <summary>
		/// returns the N1's slot accessor
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetN1Slot()
		{
			return BaseBuilder.CreateMemberProxy<TdCharacterSubstrFunctionExpr.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.n1);
		}

		/// <summary>
		/// read write accessor to SecondSeparator
		/// </summary>
		public TdSubstrFunctionSeparator SecondSeparator { 
			get { return this.secondSeparator.Value; }
			// Optional member: null is accepted and builds as an absent second separator.
			set { this.secondSeparator.SetValue(value, this); }
		}

		/// <summary>
		/// returns the SecondSeparator's builder
		/// </summary>
		public TBuilder GetSecondSeparatorBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: TdSubstrFunctionSeparator
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.secondSeparator);
		}

		/// <summary>
		/// sets the SecondSeparator's builder
		/// </summary>
		public void SetSecondSeparatorBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode: TdSubstrFunctionSeparator
		{
			this.secondSeparator.SetBuilder(builder, this);
		}

		/// <summary>
		/// returns the SecondSeparator's slot accessor
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<TdSubstrFunctionSeparator> GetSecondSeparatorSlot()
		{
			return BaseBuilder.CreateMemberProxy<TdCharacterSubstrFunctionExpr.Builder, TdSubstrFunctionSeparator>(this, static builder => ref builder.secondSeparator);
		}

		/// <summary>
		/// read write accessor to N2
		/// </summary>
		public Miberia.AnsiSql.AST.SqlExpr N2 { 
			get { return this.n2.Value; }
			// Optional member: null is accepted and builds as an absent length.
			set { this.n2.SetValue(value, this); }
		}

		/// <summary>
		/// returns the N2's builder
		/// </summary>
		public TBuilder GetN2Builder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
				where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
		{
			return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.n2);
		}

		/// <summary>
		/// sets the N2's builder
		/// </summary>
		public void SetN2Builder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
				where TNode: Miberia.AnsiSql.AST.SqlExpr
		{
			this.n2.SetBuilder(builder, this);
		}

		/// <summary>
		/// returns the N2's slot accessor
		/// </summary>
		public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetN2Slot()
		{
			return BaseBuilder.CreateMemberProxy<TdCharacterSubstrFunctionExpr.Builder, Miberia.AnsiSql.AST.SqlExpr>(this, static builder => ref builder.n2);
		}

		/// <summary>
		/// builds the node
		/// </summary>
		protected override TdCharacterSubstrFunctionExpr BuildImpl()
		{
			// Origin decides between copying an existing node and creating a new one.
			if (Origin != null)
			{
				// Editing an existing node goes through Copy, so unchanged members and both
				// parentheses come from the origin. For optional members, a nested builder's
				// result takes precedence over a plain value, and if both are null the Option
				// built here is absent.
				return Origin.Copy(keyword, @stringExpression.GetValue(), firstSeparator.GetValue(), n1.GetValue(), Option.New(secondSeparator.Builder?.Build() ?? secondSeparator.Value), Option.New(n2.Builder?.Build() ?? n2.Value), this.CopyTrackerToken);
			}
			else 
			{
				// Building from scratch goes through TdEmit, which attaches the builder's
				// Comments.
				try
				{
					return TdEmit.Instance.CharacterSubstrFunctionExpr(keyword, @stringExpression.GetValue(), firstSeparator.GetValue(), n1.GetValue(), secondSeparator.Builder?.Build() ?? secondSeparator.Value, n2.Builder?.Build() ?? n2.Value, Comments);
				}
				catch (System.ArgumentNullException ex)
				{
					// Turns the null-argument failure into the builder's missing-member exception,
					// so the caller learns which member was not set.
					throw base.GetMissingMemberException(ex);
				}
			}
		}
	}
	#endregion

}
