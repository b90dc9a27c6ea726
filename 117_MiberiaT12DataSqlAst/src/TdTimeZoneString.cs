/*
 * Models a time zone value made of an optional sign and a required expression; it is the concrete
 * TdTimeZoneValues node that the time zone option can hold. Only the expression is validated,
 * while the sign travels as an Option that may be empty. GetSlot, the Serializer and Copy all
 * handle the sign first and the expression second. The nested Builder holds each child either as a
 * value or as a child builder and resolves them at build time.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
public class TdTimeZoneString : TdTimeZoneValues {
	/// <summary>
	/// The OPTION &lt;SQLSignNode&gt;{SIGN}
	/// </summary>
	public readonly Option<SqlSign> Sign;
	/// <summary>
	/// The time zone expression; non-null on every node except error nodes, where it stays unset.
	/// </summary>
	public readonly SqlExpr TimeZoneString;
	
	public const string NodeName = "TimeZoneString";
	
	private static NodeFactory factory;
	
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlExpr timeZoneString) {
		string nodeName =
			timeZoneString == null ? TdTimeZoneString.NodeName :
			null;
		if (nodeName != null)
			throw new ArgumentNullException(nodeName, "TdTimeZoneString must not contain null members.");
		return true;
	}
	
	[ExcludeFromCodeCoverage]
	internal TdTimeZoneString(Option<SqlSign> sign, SqlExpr timeZoneString) : this(MemberValidation(timeZoneString) ? sign : default, timeZoneString, 0) { }

	[ExcludeFromCodeCoverage]
	internal TdTimeZoneString(Option<SqlSign> sign, SqlExpr timeZoneString, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(timeZoneString) ? sign : default, timeZoneString) { }

	/// <summary>
	/// The int parameter only separates this overload from the internal two-argument constructor.
	/// It stores members unchecked, and CreateObject calls it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneString(Option<SqlSign> sign, SqlExpr timeZoneString, int __filler)
			: base(0) {
		this.Sign = sign;
		this.TimeZoneString = timeZoneString;
	}

	[ExcludeFromCodeCoverage]
	protected TdTimeZoneString(ref LocationInfo locationInfo, Option<SqlSign> sign, SqlExpr timeZoneString)
			: base(ref locationInfo, false) {
		this.Sign = sign;
		this.TimeZoneString = timeZoneString;
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneString(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
	}
	
	[ExcludeFromCodeCoverage]
	protected internal TdTimeZoneString(Sequence<PlainAtom> text)
			: base(text) {
	}
	
	/// <summary>
	/// Error node at a location; Sign keeps its default value, and TimeZoneString stays null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal TdTimeZoneString(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true) {
	}
	
	[ExcludeFromCodeCoverage]
	protected TdTimeZoneString(PlainAtom node)
			: base(node) {
	}

	[ExcludeFromCodeCoverage]
	protected override int AstType {
		get { return TdConstants.TimeZoneString; }
	}
	
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot) {
		switch (index) {
			// The sign fills its slot through the Option itself, so the Option decides how an
			// absent sign is presented at index 0.
			case 0: return Sign.Fill(ref slot);
			case 1: return slot.Fill(TimeZoneString);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	
	[ExcludeFromCodeCoverage]
	protected override int SlotCount {
		get { return 2; }
	}

	[ExcludeFromCodeCoverage]
	public static Factory<TdTimeZoneString, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdTimeZoneString, Builder> {
		protected override TdTimeZoneString CreateErrorNode(ref LocationInfo location) {
			return new TdTimeZoneString(ref location);
		}

		protected override TdTimeZoneString CreateErrorNode(Sequence<PlainAtom> text) {
			return new TdTimeZoneString(text);
		}

		public override Builder CreateBuilder(TdTimeZoneString node) {
			return new Builder(node);
		}
	}

	[Export(typeof(ISerializerDelegate))]
	[ExcludeFromCodeCoverage]
	internal class Serializer : CompoundSerializer<TdTimeZoneString> {
		public override long Key {
			get { return uniqueKey; }
		}

		protected override void WriteChildren(TdTimeZoneString node, SerializerContext ctx) {
			node.Sign.Serialize(ctx);
			ctx.Write(node.TimeZoneString);
		}

		protected override TdTimeZoneString CreateObject(SerializerContext ctx) {
			// Option<SqlSign>.Read must come first because WriteChildren serialized the sign
			// before the expression, and arguments are evaluated left to right.
			return new TdTimeZoneString(Option<SqlSign>.Read(ctx), (SqlExpr)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Builder For {TimeZoneString}
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdTimeZoneString> {
		/// <summary>
		/// Each member holds a plain value or a child builder; at build time a sign builder takes
		/// precedence over the stored sign.
		/// </summary>
		Member<SqlSign> sign;
		Member<SqlExpr> timeZoneString;

		public Builder(TdTimeZoneString origin = null)
				: base(origin) {
			if (origin != null) {
				// An absent sign leaves the member unset instead of storing anything.
				if (origin.Sign.HasValue) this.sign.Value = origin.Sign.Value;
				this.timeZoneString.Value = origin.TimeZoneString;
			}
		}

		public override int TypeId {
			get { return TdConstants.TimeZoneString; }
		}

		public SqlSign Sign {
			get { return this.sign.Value; }
			// Unlike the TimeZoneString setter, this one has no null check.
			set { this.sign.SetValue(value, this); }
		}

		public TBuilder GetSignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlSign
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref this.sign);
		}

		public void SetSignBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlSign {
			this.sign.SetBuilder(builder, this);
		}

		public MemberProxy<SqlSign> GetSignSlot() {
			return CreateMemberProxy(this, builder => ref builder.sign);
		}

		public SqlExpr TimeZoneString {
			get { return this.timeZoneString.Value; }
			set { this.timeZoneString.SetValue(value ?? throw new ArgumentNullException("value", "TimeZoneString value can't be null."), this); }
		}

		public TBuilder GetTimeZoneStringBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode> {
			return GetBuilder(factory, ref this.timeZoneString);
		}

		public void SetTimeZoneStringBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlExpr {
			this.timeZoneString.SetBuilder(builder, this);
		}

		public MemberProxy<SqlExpr> GetTimeZoneStringSlot() {
			return CreateMemberProxy(this, builder => ref builder.timeZoneString);
		}

		/// <summary>
		/// The sign is resolved first, with a child builder's result winning over the stored value.
		/// With an origin, it is wrapped by Option.New and passed to Copy; otherwise TdEmit
		/// receives it directly. A missing expression raises ArgumentNullException, which is
		/// rethrown as the builder's missing-member exception.
		/// </summary>
		protected override TdTimeZoneString BuildImpl() {
			if (this.Origin != null)
				return this.Origin.Copy(
					sign: Option.New(this.sign.Builder?.Build() ?? this.sign.Value),
					timeZoneString: this.timeZoneString.GetValue(),
					trackerTokenSource:	this.CopyTrackerToken);
			try {
				return TdEmit.Instance.TimeZoneString(
					timeZoneString: this.timeZoneString.GetValue(),
					sign: this.sign.Builder?.Build() ?? this.sign.Value);
			}
			catch (ArgumentNullException e) {
				throw GetMissingMemberException(e);
			}
		}
	}
	
	/// <summary>
	/// Copies the current instance with optionally provided new set of members
	/// </summary>
	[ExcludeFromCodeCoverage]
	public TdTimeZoneString Copy(Option<SqlSign>? sign = default(Option<SqlSign>?), SqlExpr timeZoneString = default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource)) {
		// A null sign argument keeps the current Sign, while any supplied Option, even an empty
		// one, replaces it; a null timeZoneString keeps the current expression.
		TdTimeZoneString newNode = TdEmit.Instance.CreateTimeZoneString((sign != null) ? sign.Value : this.Sign, timeZoneString ?? this.TimeZoneString);
		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) {
		// Both children, the sign as an Option, go through ctx.Apply before TdEmit builds the
		// replacement.
		return TdEmit.Instance.CreateTimeZoneString(ctx.Apply(Sign), ctx.Apply(TimeZoneString));
	}

	private const long uniqueKey = 639276723624444402;
	}
}
