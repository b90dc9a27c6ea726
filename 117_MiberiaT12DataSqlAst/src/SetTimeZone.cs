/*
 * Defines three syntax-tree node kinds that derive from TdSetTimeZoneValue and hold the operand of
 * a time-zone setting: a SQL expression, a keyword, or a string literal with an optional sign.
 * Each type follows the same pattern. Internal constructors check required children for null, then
 * chain to protected constructors that store them. GetSlot and SlotCount expose children by index,
 * and Copy and Replace rebuild nodes through TdEmit.Instance. A cached NodeFactory makes error
 * nodes and builders, a MEF-exported Serializer writes and reads children in a fixed order, and a
 * nested Builder assembles new nodes or modified copies of an origin.
 */
namespace Miberia.T12Data.Sql.Ast;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using ISy = Miberia.AnsiSql.AST;

/// <summary>
/// Node for a time-zone value given as a SQL expression; its one child slot is Expression.
/// </summary>
public class TdSetTimeZoneExpr : TdSetTimeZoneValue
{
	public const string NodeName = "SetTimeZoneExpr";
	public readonly ISy.SqlExpr Expression;

	/// <summary>
	/// Cached factory, created on the first read of the Factory property and reused after that.
	/// </summary>
	static NodeFactory? factory;

	/// <summary>
	/// Returned as the Serializer's Key, so it tags this node kind to the serialization layer; each
	/// node type in this file has its own value.
	/// </summary>
	const long uniqueKey = 639276723623893068;

	/// <summary>
	/// The null check runs inside the constructor initializer, before chaining. MemberValidation
	/// either throws or returns true, so the conditional always passes expression through
	/// unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneExpr(ISy.SqlExpr expression)
		: this(MemberValidation(expression) ? expression : default, 0) { }

	/// <summary>
	/// Throws ArgumentNullException naming the Expression member when the child is null; the bool
	/// result exists only so the call can sit in an initializer expression.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(ISy.SqlExpr? expression)
	{
		var missingNode =
			expression is null ? nameof(Expression) : null;
		if (missingNode is not null)
		{
			throw new ArgumentNullException(missingNode, $"{nameof(TdSetTimeZoneExpr)} must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// The unused int parameter gives this storing constructor a signature distinct from the
	/// validating internal one, so the serializer can construct a node without the null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneExpr(ISy.SqlExpr expression, int __filler)
		: base(0)
	{
		this.Expression = expression;
	}

	/// <summary>
	/// Same validation as above, but keeps a source location; the swapped argument order on the
	/// target selects the protected overload.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneExpr(ISy.SqlExpr expression, scoped ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(expression) ? expression : default) { }

	/// <summary>
	/// Passes isError false to the base, marking a well-formed node that carries a location.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneExpr(scoped ref LocationInfo locationInfo, ISy.SqlExpr expression)
		: base(ref locationInfo, false)
	{
		this.Expression = expression;
	}

	/// <summary>
	/// Lets derived types set the error flag themselves; no child is stored, so Expression stays
	/// unset.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneExpr(scoped ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	/// <summary>
	/// Used by NodeFactory to make an error node from raw text, with Expression left unset.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneExpr(Sequence<PlainAtom> text)
		: base(text) { }

	/// <summary>
	/// Error-node constructor used by NodeFactory: passes isError true and leaves Expression unset.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneExpr(scoped ref LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneExpr(PlainAtom node)
		: base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType { [ExcludeFromCodeCoverage] get { return TdConstants.SetTimeZoneExpr; } }

	/// <summary>
	/// Index 0 is the only valid slot, matching the SlotCount of 1; any other index throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, scoped ref Slot slot)
	{
		if (index == 0) { return slot.Fill(this.Expression); }
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { [ExcludeFromCodeCoverage] get { return 1; } }

	[ExcludeFromCodeCoverage]
	public static Factory<TdSetTimeZoneExpr, TdSetTimeZoneExpr.Builder> Factory { [ExcludeFromCodeCoverage] get { return TdSetTimeZoneExpr.factory ?? (TdSetTimeZoneExpr.factory = new NodeFactory()); } }

	/// <summary>
	/// A null argument keeps the current child, so Copy() with no arguments builds an equal node
	/// through TdEmit. The copy is then registered by TrackCopy with the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdSetTimeZoneExpr Copy(ISy.SqlExpr? expression = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		var copy = TdEmit.Instance.CreateSetTimeZoneExpr(expression ?? this.Expression);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Rebuilds the node from the child after the replacer has been applied; Expression is
	/// readonly, so a change inside it yields a new parent.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => TdEmit.Instance.CreateSetTimeZoneExpr(ctx.Apply(this.Expression));

	/// <summary>
	/// Supplies error nodes through the error constructors, and builders seeded from an existing
	/// node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdSetTimeZoneExpr, TdSetTimeZoneExpr.Builder>
	{
		protected override TdSetTimeZoneExpr CreateErrorNode(scoped ref LocationInfo location) => new(ref location);

		protected override TdSetTimeZoneExpr CreateErrorNode(Sequence<PlainAtom> text) => new(text);

		public override TdSetTimeZoneExpr.Builder CreateBuilder(TdSetTimeZoneExpr node) => new(node);
	}

	/// <summary>
	/// Exported as an ISerializerDelegate; WriteChildren and CreateObject must handle the children
	/// in the same order.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdSetTimeZoneExpr>
	{
		public override long Key => TdSetTimeZoneExpr.uniqueKey;

		protected override void WriteChildren(TdSetTimeZoneExpr node, SerializerContext ctx)
		{
			ctx.Write(node.Expression);
		}
		protected override TdSetTimeZoneExpr CreateObject(SerializerContext ctx)
		{
			// Goes through the filler constructor, so the deserialized child gets no null check
			// here.
			return new TdSetTimeZoneExpr((ISy.SqlExpr)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Mutable staging object that starts empty or from an origin node and yields a node from
	/// BuildImpl.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdSetTimeZoneExpr>
	{
		/// <summary>
		/// Holds either a value or a child builder for Expression, seeded from the origin when one
		/// is given.
		/// </summary>
		private BaseBuilder.Member<ISy.SqlExpr> expression;

		[ExcludeFromCodeCoverage]
		public Builder(TdSetTimeZoneExpr? origin = default(TdSetTimeZoneExpr))
			: base(origin)
		{
			if (origin is not null)
			{
				this.expression.Value = origin.Expression;
			}
		}

		public override int TypeId => TdConstants.SetTimeZoneExpr;
		[ExcludeFromCodeCoverage]
		public ISy.SqlExpr Expression
		{
			[ExcludeFromCodeCoverage]
			get { return this.expression.Value; }
			// Null is refused here, so a missing Expression at build time can only mean it was
			// never set.
			[ExcludeFromCodeCoverage]
			set { this.expression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expression value can't be null."), this); }
		}
		/// <summary>
		/// Delegates to GetBuilder with a reference to the expression member, so the returned
		/// builder is tied to this slot.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : ISy.SqlExpr
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.expression);
		[ExcludeFromCodeCoverage]
		public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : ISy.SqlExpr => this.expression.SetBuilder(builder, this);
		/// <summary>
		/// The static lambda returns the field by reference, so the proxy reads and writes this
		/// builder's member directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public MemberProxy<ISy.SqlExpr> GetExpressionSlot() =>
			BaseBuilder.CreateMemberProxy(this, static builder => ref builder.expression);
		/// <summary>
		/// With an origin, returns a copy that takes the current Expression. Without one, it
		/// creates the node from scratch, and an unset child surfaces as ArgumentNullException,
		/// which GetMissingMemberException rewraps.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdSetTimeZoneExpr BuildImpl()
		{
			if (this.Origin is not null)
			{
				return this.Origin.Copy(
					this.expression.GetValue(),
					this.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.SetTimeZoneExpr(
					this.expression.GetValue());
			}
			catch (ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
}
/// <summary>
/// Node for a time-zone value given by a keyword, held in Local.
/// </summary>
public class TdSetTimeZoneLocal : TdSetTimeZoneValue
{
	public const string NodeName = "SetTimeZoneLocal";
	public readonly ISy.SqlKeyword Local;

	static NodeFactory? factory;

	const long uniqueKey = 639276723623894025;

	/// <summary>
	/// Rejects a null keyword before chaining to the storing constructor, as TdSetTimeZoneExpr
	/// does.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneLocal(ISy.SqlKeyword local)
		: this(MemberValidation(local) ? local : default, 0) { }

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(ISy.SqlKeyword? local)
	{
		var missingNode =
			local is null ? nameof(Local) : null;
		if (missingNode is not null)
		{
			throw new ArgumentNullException(missingNode, $"{nameof(TdSetTimeZoneLocal)} must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Storing constructor without validation; the serializer uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneLocal(ISy.SqlKeyword local, int __filler)
		: base(0)
	{
		this.Local = local;
	}

	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneLocal(ISy.SqlKeyword local, scoped ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(local) ? local : default) { }

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneLocal(scoped ref LocationInfo locationInfo, ISy.SqlKeyword local)
		: base(ref locationInfo, false)
	{
		this.Local = local;
	}

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneLocal(scoped ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneLocal(Sequence<PlainAtom> text)
		: base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneLocal(scoped ref LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneLocal(PlainAtom node)
		: base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType { [ExcludeFromCodeCoverage] get { return TdConstants.SetTimeZoneLocal; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, scoped ref Slot slot)
	{
		// Slot 0 is the keyword and the only valid index, matching SlotCount of 1.
		if (index == 0) { return slot.Fill(this.Local); }
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { [ExcludeFromCodeCoverage] get { return 1; } }

	[ExcludeFromCodeCoverage]
	public static Factory<TdSetTimeZoneLocal, TdSetTimeZoneLocal.Builder> Factory { [ExcludeFromCodeCoverage] get { return TdSetTimeZoneLocal.factory ?? (TdSetTimeZoneLocal.factory = new NodeFactory()); } }

	/// <summary>
	/// No child can be swapped here: the new node always reuses this.Local, and only the copy
	/// tracking differs.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdSetTimeZoneLocal Copy(global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		var copy = TdEmit.Instance.CreateSetTimeZoneLocal(this.Local);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Applies the replacer to the keyword and builds a fresh node from the result.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => TdEmit.Instance.CreateSetTimeZoneLocal(ctx.Apply(this.Local));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdSetTimeZoneLocal, TdSetTimeZoneLocal.Builder>
	{
		protected override TdSetTimeZoneLocal CreateErrorNode(scoped ref LocationInfo location) => new(ref location);

		protected override TdSetTimeZoneLocal CreateErrorNode(Sequence<PlainAtom> text) => new(text);

		public override TdSetTimeZoneLocal.Builder CreateBuilder(TdSetTimeZoneLocal node) => new(node);
	}

	/// <summary>
	/// Writes and reads only the keyword child, through the unchecked storing constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdSetTimeZoneLocal>
	{
		public override long Key => TdSetTimeZoneLocal.uniqueKey;

		protected override void WriteChildren(TdSetTimeZoneLocal node, SerializerContext ctx)
		{
			ctx.Write(node.Local);
		}
		protected override TdSetTimeZoneLocal CreateObject(SerializerContext ctx)
		{
			return new TdSetTimeZoneLocal((ISy.SqlKeyword)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Holds no child member of its own, only the origin and whatever the base builder carries.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdSetTimeZoneLocal>
	{
		[ExcludeFromCodeCoverage]
		public Builder(TdSetTimeZoneLocal? origin = default(TdSetTimeZoneLocal))
			: base(origin) { }

		public override int TypeId => TdConstants.SetTimeZoneLocal;

		/// <summary>
		/// With an origin, copies it unchanged apart from the copy-tracker token. Otherwise it
		/// creates the node from the builder's Comments and turns ArgumentNullException into the
		/// missing-member exception.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdSetTimeZoneLocal BuildImpl()
		{
			if (this.Origin is not null)
			{
				return this.Origin.Copy(
					this.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.SetTimeZoneLocal(
					this.Comments);
			}
			catch (ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
}
/// <summary>
/// Node for a time-zone value given as a string literal, optionally preceded by a sign.
/// </summary>
public class TdSetTimeZoneString : TdSetTimeZoneValue
{
	public const string NodeName = "SetTimeZoneString";
	/// <summary>
	/// Optional child: an empty Option is valid and is not checked by MemberValidation.
	/// </summary>
	public readonly Option<ISy.SqlSign> Sign;
	public readonly ISy.SqlLiteral TimeZoneString;

	static NodeFactory? factory;

	const long uniqueKey = 639276723623895130;

	/// <summary>
	/// Checks only TimeZoneString; Sign is an Option and gets no null check.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(ISy.SqlLiteral? timeZoneString)
	{
		var missingNode =
			timeZoneString is null ? nameof(TimeZoneString) : null;
		if (missingNode is not null)
		{
			throw new ArgumentNullException(missingNode, $"{nameof(TdSetTimeZoneString)} must not contain null members.");
		}
		return true;
	}

	/// <summary>
	/// Validation runs first. Because MemberValidation throws rather than returning false, the
	/// conditional always yields sign, and both children reach the storing constructor.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneString(Option<ISy.SqlSign> sign, ISy.SqlLiteral timeZoneString) : this(MemberValidation(timeZoneString) ? sign : default, timeZoneString, 0) { }

	[ExcludeFromCodeCoverage]
	internal TdSetTimeZoneString(Option<ISy.SqlSign> sign, ISy.SqlLiteral timeZoneString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timeZoneString) ? sign : default, timeZoneString) { }

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneString(Option<ISy.SqlSign> sign, ISy.SqlLiteral timeZoneString, int __filler)
		: base(0)
	{
		this.Sign = sign;
		this.TimeZoneString = timeZoneString;
	}

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneString(scoped ref LocationInfo locationInfo, Option<ISy.SqlSign> sign, ISy.SqlLiteral timeZoneString)
		: base(ref locationInfo, false)
	{
		this.Sign = sign;
		this.TimeZoneString = timeZoneString;
	}

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneString(scoped ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError) { }

	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneString(Sequence<PlainAtom> text)
		: base(text) { }

	[ExcludeFromCodeCoverage]
	protected internal TdSetTimeZoneString(scoped ref LocationInfo locationInfo)
		: base(ref locationInfo, true) { }

	[ExcludeFromCodeCoverage]
	protected TdSetTimeZoneString(PlainAtom node)
		: base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType { [ExcludeFromCodeCoverage] get { return TdConstants.SetTimeZoneString; } }

	/// <summary>
	/// Slot 0 is filled by the Option itself, which handles an absent sign; slot 1 is the literal,
	/// and SlotCount is 2 to match.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, scoped ref Slot slot)
	{
		return index switch
		{
			0 => this.Sign.Fill(ref slot),
			1 => slot.Fill(this.TimeZoneString),
			_ => throw new ArgumentException("Index out of bounds"),
		};
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { [ExcludeFromCodeCoverage] get { return 2; } }

	[ExcludeFromCodeCoverage]
	public static Factory<TdSetTimeZoneString, TdSetTimeZoneString.Builder> Factory { [ExcludeFromCodeCoverage] get { return TdSetTimeZoneString.factory ?? (TdSetTimeZoneString.factory = new NodeFactory()); } }

	/// <summary>
	/// Each null argument keeps the current child. For example, Copy(timeZoneString: lit) keeps
	/// Sign and swaps only the literal, while passing an empty Option for sign, which is not null,
	/// replaces the sign with none.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdSetTimeZoneString Copy(Option<ISy.SqlSign>? sign = default, ISy.SqlLiteral? timeZoneString = default, global::Zenletia.Common.Tools.ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		var copy = TdEmit.Instance.CreateSetTimeZoneString(sign ?? this.Sign, timeZoneString ?? this.TimeZoneString);
		this.TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// Both children pass through the replacer, including the optional sign.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx) => TdEmit.Instance.CreateSetTimeZoneString(ctx.Apply(this.Sign), ctx.Apply(this.TimeZoneString));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdSetTimeZoneString, TdSetTimeZoneString.Builder>
	{
		protected override TdSetTimeZoneString CreateErrorNode(scoped ref LocationInfo location) => new(ref location);

		protected override TdSetTimeZoneString CreateErrorNode(Sequence<PlainAtom> text) => new(text);

		public override TdSetTimeZoneString.Builder CreateBuilder(TdSetTimeZoneString node) => new(node);
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdSetTimeZoneString>
	{
		public override long Key => TdSetTimeZoneString.uniqueKey;

		/// <summary>
		/// Sign is written first, and CreateObject reads the Option before the literal; the two
		/// orders must stay in step.
		/// </summary>
		protected override void WriteChildren(TdSetTimeZoneString node, SerializerContext ctx)
		{
			node.Sign.Serialize(ctx);
			ctx.Write(node.TimeZoneString);
		}
		protected override TdSetTimeZoneString CreateObject(SerializerContext ctx)
		{
			return new TdSetTimeZoneString(Option<ISy.SqlSign>.Read(ctx), (ISy.SqlLiteral)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdSetTimeZoneString>
	{
		/// <summary>
		/// Set from the origin only when the origin has a sign, so an absent sign leaves the member
		/// at its default.
		/// </summary>
		private BaseBuilder.Member<ISy.SqlSign> sign;
		/// <summary>
		/// Plain field rather than a Member, so it has no child builder; the getter's
		/// null-forgiving operator lets it return null until a value is set.
		/// </summary>
		private ISy.SqlLiteral? timeZoneString;

		[ExcludeFromCodeCoverage]
		public Builder(TdSetTimeZoneString? origin = default(TdSetTimeZoneString))
			: base(origin)
		{
			if (origin is not null)
			{
				if (origin.Sign.HasValue) { this.sign.Value = origin.Sign.Value; }
				this.timeZoneString = origin.TimeZoneString;
			}
		}

		public override int TypeId => TdConstants.SetTimeZoneString;
		[ExcludeFromCodeCoverage]
		public ISy.SqlSign Sign
		{
			[ExcludeFromCodeCoverage]
			get { return this.sign.Value; }
			[ExcludeFromCodeCoverage]
			set { this.sign.SetValue(value, this); }
		}
		[ExcludeFromCodeCoverage]
		public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : ISy.SqlSign
			where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref this.sign);
		[ExcludeFromCodeCoverage]
		public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : ISy.SqlSign => this.sign.SetBuilder(builder, this);
		[ExcludeFromCodeCoverage]
		public MemberProxy<ISy.SqlSign> GetSignSlot() =>
			BaseBuilder.CreateMemberProxy(this, static builder => ref builder.sign);
		[ExcludeFromCodeCoverage]
		public ISy.SqlLiteral TimeZoneString
		{
			[ExcludeFromCodeCoverage]
			get { return this.timeZoneString!; }
			[ExcludeFromCodeCoverage]
			set
			{
				// Null is refused only when there is no origin. With an origin, null is stored,
				// BuildImpl passes it to Copy, and Copy's ?? falls back to the origin's literal.
				if (this.Origin is null && value is null)
				{
					throw new ArgumentNullException(nameof(value), "TimeZoneString value can't be null.");
				}
				this.timeZoneString = value;
				this.SetModified();
			}
		}
		/// <summary>
		/// Both paths take the sign from its child builder when one exists, else from the stored
		/// value. The origin path wraps it in an Option for Copy, and the fresh path hands literal
		/// and sign to TdEmit, rewrapping ArgumentNullException as a missing-member error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override TdSetTimeZoneString BuildImpl()
		{
			if (this.Origin is not null)
			{
				return this.Origin.Copy(
					Option.New(this.sign.Builder?.Build() ?? this.sign.Value),
					this.timeZoneString!,
					this.CopyTrackerToken);
			}

			try
			{
				return TdEmit.Instance.SetTimeZoneString(
					this.timeZoneString,
					this.sign.Builder?.Build() ?? this.sign.Value);
			}
			catch (ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
}
