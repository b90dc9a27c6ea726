/*
 * Represents the [NO] INDENT [size] option of XMLSERIALIZE as an immutable syntax-tree node: an
 * optional NO keyword, the required INDENT keyword and an optional size assignment. Only Indent is
 * null-checked, and the two Option members may be empty. GetSlot exposes the children as 0 = No, 1
 * = Indent and 2 = SizeAssign, and the Serializer writes and reads them in that order. The Builder
 * tracks NO as a nullable flag instead of a keyword node, and Copy turns that flag back into a
 * keyword or an empty option.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast;

/// <summary>
/// Defines whether the resulting XMLType instance has indentation added to pretty-print the
/// result, and if present, how many spaces to indent the output for each level of the
/// hierarchy. You can specify NO INDENT to suppress indentation.
/// </summary>
/// <conceptualLink name="XMLSERIALIZE Syntax"> https://docs.oracle.com/en/database/oracle/oracle-database/19/adxdb/xmlserialize.html#GUID-47B9FE37-F4E3-4755-9A09-41912052CF98 </conceptualLink>
/// <nodeId name="OraXmlSerializeIndent.NodeName"/>
/// <hierarchy>| [ NO ] INDENT [ arg3 ]</hierarchy>
public class OraXmlSerializeIndent : SqlCompound, IOraAst
{
    public readonly Option<SqlKeyword> No;
    public readonly OraKeyword Indent;
    public readonly Option<OraXmlSerializeSizeAssign> SizeAssign;

	public const string NodeName = "XmlSerializeIndent";

	private static readonly Zenletia.Common.Nil InitToken;

	/// <summary>
	/// Reading OraLanguageServices.InitToken makes that type run its static initialization before
	/// any node of this class exists.
	/// </summary>
	static OraXmlSerializeIndent()
	{
		InitToken = OraLanguageServices.InitToken;
	}
	
	/// <summary>
	/// Only Indent is checked; No and SizeAssign are Options and pass through even when empty.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraKeyword indent)
	{
		string? error =
		indent is null ? "Indent"
		: default;
		if (error is not null)
			throw new ArgumentNullException(error, $"{nameof(OraXmlSerializeIndent)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Validation runs in the chaining expression before the unvalidated constructor sets any
	/// field; it throws or returns true, so no is always forwarded unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal OraXmlSerializeIndent(Option<SqlKeyword> no, OraKeyword indent, Option<OraXmlSerializeSizeAssign> sizeAssign) : this(MemberValidation(indent) ? no : default, indent, sizeAssign, 0) { }

	[ExcludeFromCodeCoverage]
	internal OraXmlSerializeIndent(Option<SqlKeyword> no, OraKeyword indent, Option<OraXmlSerializeSizeAssign> sizeAssign, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indent) ? no : default, indent, sizeAssign) { }

	/// <summary>
	/// This overload does no validation; the int parameter only tells it apart from the validating
	/// one, and the Serializer reaches it by passing default.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeIndent(
		Option<SqlKeyword> no, OraKeyword indent, Option<OraXmlSerializeSizeAssign> sizeAssign,
		int __filler
		)
		: base(0)
	{
		_ = InitToken;
		this.No = no;
		this.Indent = indent;
		this.SizeAssign = sizeAssign;
	}

	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeIndent(
		ref LocationInfo locationInfo,
		Option<SqlKeyword> no, OraKeyword indent, Option<OraXmlSerializeSizeAssign> sizeAssign
		)
		: base(ref locationInfo, false)
	{
		_ = InitToken;
		this.No = no;
		this.Indent = indent;
		this.SizeAssign = sizeAssign;
	}

	/// <summary>
	/// Error-node constructor: no members are assigned.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeIndent(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	[ExcludeFromCodeCoverage]
	protected internal OraXmlSerializeIndent(Sequence<PlainAtom> text)
		: base(text)
	{ _ = InitToken; }

	[ExcludeFromCodeCoverage]
	protected internal OraXmlSerializeIndent(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{ _ = InitToken; }

	[ExcludeFromCodeCoverage]
	protected OraXmlSerializeIndent(PlainAtom node) : base(node)
	{ _ = InitToken; }
	
	[ExcludeFromCodeCoverage]
	protected override int AstType => OraConstants.XmlSerializeIndent;
	/// <summary>
	/// The Options fill the slot themselves through Fill(ref slot), while Indent is filled
	/// directly; any index outside 0 to 2 throws.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch {
			0 => this.No.Fill(ref slot),
			1 => slot.Fill(this.Indent),
			2 => this.SizeAssign.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds"),
		};
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;
	
	private static Factory<OraXmlSerializeIndent, Builder>? factory = default;
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraXmlSerializeIndent, Builder>
	{
		protected override OraXmlSerializeIndent CreateErrorNode(ref LocationInfo location) =>
			new OraXmlSerializeIndent(ref location);
		protected override OraXmlSerializeIndent CreateErrorNode(Sequence<PlainAtom> text) => new OraXmlSerializeIndent(text);
		public override Builder CreateBuilder(OraXmlSerializeIndent node) => new Builder(node);
	}
	[ExcludeFromCodeCoverage]
	public static Factory<OraXmlSerializeIndent, Builder> Factory =>
		factory ?? (factory = new NodeFactory());

	/// <summary>
	/// Each argument left null keeps this node's value. For no, true inserts the NO keyword and
	/// false gives an empty option, so Copy(no: false) on a node with NO keeps Indent and
	/// SizeAssign but drops NO. Indent is always carried over.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public OraXmlSerializeIndent Copy(bool? no = default, Option<OraXmlSerializeSizeAssign>? sizeAssign = default, ICopyTrackerTokenSource? trackerTokenSource = default)
	{
		var copy = OraEmit.Instance.CreateXmlSerializeIndent(
			no.HasValue
				? no.Value
					 ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.No
					 : Option.Empty
				: this.No,
			this.Indent,
			sizeAssign.HasValue ?
				sizeAssign.Value :
				this.SizeAssign
			);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	/// <summary>
	/// The Serializer returns this as its Key; the child order in WriteChildren must match the
	/// reads in CreateObject.
	/// </summary>
	private const long uniqueKey = 639276723779859825L;
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<OraXmlSerializeIndent>
	{
		public override long Key => uniqueKey;
		protected override void WriteChildren(OraXmlSerializeIndent node, SerializerContext ctx)
		{
			// Options write themselves through Serialize and Indent goes through ctx.Write;
			// CreateObject reads them back with Option<T>.Read and ctx.Read in the same order.
			node.No.Serialize(ctx);
			ctx.Write<OraKeyword>(node.Indent);
			node.SizeAssign.Serialize(ctx);
		}

		/// <summary>
		/// Uses the unvalidated constructor, so Indent is not null-checked when read back.
		/// </summary>
		protected override OraXmlSerializeIndent CreateObject(SerializerContext ctx) =>
			new OraXmlSerializeIndent(
				Option<SqlKeyword>.Read(ctx),
				(OraKeyword)ctx.Read(),
				Option<OraXmlSerializeSizeAssign>.Read(ctx),
				default
				);
	}

	/// <summary>
	/// Each child goes through ctx.Apply before OraEmit rebuilds the node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) =>
		OraEmit.Instance.CreateXmlSerializeIndent(
			ctx.Apply<SqlKeyword>(this.No),
			ctx.Apply<OraKeyword>(this.Indent),
			ctx.Apply<OraXmlSerializeSizeAssign>(this.SizeAssign)
			);

	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => OraLanguageServices.Instance;

	/// <summary>
	/// Builder for <see cref="OraXmlSerializeIndent"/> that allows setting member values before
	/// constructing the node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraXmlSerializeIndent>
	{
        /// <summary>
        /// From an origin, no becomes true when NO is present and otherwise stays null, which Copy
        /// treats as keep; SizeAssign is seeded only when present, so a missing one leaves the
        /// member unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
		public Builder(OraXmlSerializeIndent? origin = default) : base(origin)
        {
			if (origin is not null)
			{
				if(origin.No.HasValue)
				{
					this.no = origin.No.HasValue;
				}
				if (origin.SizeAssign.HasValue)
				{
					this.sizeAssign.Value = origin.SizeAssign.Value;
				}
			}
		}

		public override int TypeId => OraConstants.XmlSerializeIndent;

        /// <summary>
        /// Three states: null keeps the origin's NO on Copy, true asks for NO and false removes it;
        /// the setter also marks the builder as modified.
        /// </summary>
        private bool? no;
		public bool? No { get => no; set { this.no = value; SetModified(); } }
        private Member<OraXmlSerializeSizeAssign> sizeAssign;
		public OraXmlSerializeSizeAssign SizeAssign { get => sizeAssign.Value; set => sizeAssign.SetValue(value, this); }
        public TBuilder GetSizeAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : OraXmlSerializeSizeAssign
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => GetBuilder(factory, ref this.sizeAssign);

        public void SetSizeAssignBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : OraXmlSerializeSizeAssign
            => this.sizeAssign.SetBuilder(builder, this);

        private static readonly BaseBuilder.MemberAccessor<OraXmlSerializeSizeAssign, Builder> sizeAssignAccessor = new BaseBuilder.MemberAccessor<OraXmlSerializeSizeAssign, Builder>(builder => ref builder.sizeAssign);
        /// <summary>
		/// A <see cref="MemberProxy{TMember}"/> for the value `SizeAssign`. Can be used
		/// by subclasses to set values regardless of whether a constructor argument
		/// or object initializer is used to set values.
		/// </summary>
        [ExcludeFromCodeCoverage]
        public MemberProxy<OraXmlSerializeSizeAssign> GetSizeAssignSlot() =>
			CreateMemberProxy(this, sizeAssignAccessor);

        [ExcludeFromCodeCoverage]
        protected override OraXmlSerializeIndent BuildImpl()
		{
			// With an origin, Copy always gets a SizeAssign option, so the builder's member
			// decides it, not the origin; a pending nested builder is built first and wins over a
			// value set directly.
			if (this.Origin is not null)
				return this.Origin.Copy(
					this.no,
					Option.New(this.sizeAssign.Builder?.Build()
						?? this.sizeAssign.Value),
					CopyTrackerToken
					);
			// Without an origin, the NO flag, the size assignment and the comments go to OraEmit,
			// and an ArgumentNullException from it is rethrown as a missing-member error.
			try
			{
				return OraEmit.Instance.XmlSerializeIndent(
						this.no,
					this.sizeAssign.Builder?.Build() ?? this.sizeAssign.Value,
					this.Comments
				);
			}
			catch (ArgumentNullException e)
			{
				throw this.GetMissingMemberException(e);
			}
		}
	}
}
