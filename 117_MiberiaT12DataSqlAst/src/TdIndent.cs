namespace Miberia.T12Data.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Represents a size assertion expression.
/// </summary>
public class TdIndent : SqlCompound, IT12DataAst, ISqlPostArgument
{
	/// <summary>
	/// Optional "NO" keyword.
	/// </summary>
	public readonly Option<SqlKeyword> No;

	/// <summary>
	/// The INDENT keyword.
	/// </summary>
	public readonly TdKeyword Indent;

	/// <summary>
	/// Optional <see cref="TdSizeAssign" /> instance.
	/// </summary>
	public readonly Option<TdSizeAssign> SizeAssign;

	/// <summary>
	/// Gets the <see cref="Node.NodeName" /> of <see cref="TdIndent" />.
	/// </summary>
	public new const string NodeName = "Indent";

	/// <summary>
	/// Static ctor. Dummy reference to ensure that type-static initialization in
	/// <see cref="TdLanguageServices" /> occurs before use.
	/// </summary>
	private static readonly Nil InitToken = TdLanguageServices.InitToken;

	/// <summary>
	/// Cached factory instance.
	/// </summary>
	private static NodeFactory? factory;

	/// <summary>
	/// Unique serialization key of <see cref="TdIndent" />.
	/// </summary>
	private const long uniqueKey = 639276723624070529L;

	/// <summary>
	/// <paramref name="indent" /> validation and assertions.
	/// </summary>
	/// <exception cref="ArgumentNullException">If <paramref name="indent" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdKeyword indent)
	{
		// This is not called by any constructor shown here. The parameter name given to the
		// exception is the node name, not the member name.
		if (indent is null) { throw new ArgumentNullException(NodeName, "TdIndent must not contain null members."); }

		return true;
	}

	/// <summary>
	/// Special constructor meant for adding semantics to an already existing node.
	/// </summary>
	/// <param name="no">The value for the <see cref="No" /> member.</param>
	/// <param name="indent">The value for the <see cref="Indent" /> member.</param>
	/// <param name="sizeAssign">The value for the <see cref="SizeAssign" /> member.</param>
	/// <param name="__filler">A dummy parameter to avoid overload clash.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="indent" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	internal TdIndent(Option<SqlKeyword> no, TdKeyword indent, Option<TdSizeAssign> sizeAssign) : this(MemberValidation(indent) ? no : default, indent, sizeAssign, 0) { }

	[ExcludeFromCodeCoverage]
	internal TdIndent(Option<SqlKeyword> no, TdKeyword indent, Option<TdSizeAssign> sizeAssign, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(indent) ? no : default, indent, sizeAssign) { }

	[ExcludeFromCodeCoverage]
	protected TdIndent(Option<SqlKeyword> no, TdKeyword indent, Option<TdSizeAssign> sizeAssign, int __filler)
	: base(0)
	{
		// Reading InitToken forces the static initializer, and with it TdLanguageServices' static
		// setup, to run before any member is set.
		_ = InitToken;
		No = no;
		Indent = indent;
		SizeAssign = sizeAssign;
	}

	/// <summary>
	/// Special constructor for handling error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to add to the error.</param>
	/// <param name="no">The value for the <see cref="No" /> member.</param>
	/// <param name="indent">The value for the <see cref="Indent" /> member.</param>
	/// <param name="sizeAssign">The value for the <see cref="SizeAssign" /> member.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="indent" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdIndent(ref LocationInfo locationInfo, Option<SqlKeyword> no, TdKeyword indent, Option<TdSizeAssign> sizeAssign)
	: base(ref locationInfo, false)
	{
		_ = InitToken;
		No = no;
		Indent = indent;
		SizeAssign = sizeAssign;
	}

	/// <summary>
	/// Special constructor for handling error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to add to the error.</param>
	/// <param name="isError">Must be true. Unused.</param>
	[ExcludeFromCodeCoverage]
	protected TdIndent(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for gluing source text to error nodes.
	/// </summary>
	/// <param name="text">The tokens to wrap for adding context on an error.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdIndent(Sequence<PlainAtom> text)
	: base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for creating standalone error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdIndent(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for wrapping a single stand-alone token.
	/// </summary>
	/// <param name="node">The token to wrap.</param>
	[ExcludeFromCodeCoverage]
	protected TdIndent(PlainAtom node)
	: base(node)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Gets the AST type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.Indent;

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slots are No, Indent, SizeAssign in source order. SlotCount must stay 3 and match this
		// switch.
		return index switch
		{
			0 => No.Fill(ref slot),
			1 => slot.Fill(Indent),
			2 => SizeAssign.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds"),
		};
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 3;

	/// <summary>
	/// Obtains the factory object that contains methods to create or accept instances of this class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdIndent, Builder> Factory
	{
		get
		{
			// This is created lazily on first access. Concurrent first reads may each create a
			// factory, and the last write wins.
			return factory ??= new NodeFactory();
		}
	}

	/// <summary>
	/// Creates an deep copy of the current  <see cref="TdIndent" /> instance.
	/// </summary>
	/// <param name="no">
	/// Optional. A replacement value for the <see cref="No" /> member.
	/// When omitted the original value in the <see langword="this" /> instance is passed instead.
	/// </param>
	/// <param name="sizeAssign">
	/// Optional. A replacement value for the <see cref="SizeAssign" /> member.
	/// When omitted the original value in the <see langword="this" /> instance is passed instead.
	/// </param>
	/// <param name="trackerTokenSource">
	/// Optional. A source of token to attach to the resulting instance to monitor copy operations. When omitted, copy operations over the resulting instance are not monitored.
	/// </param>
	/// <returns>
	/// A deep copy of <see langword="this" /> instance.
	/// </returns>
	[ExcludeFromCodeCoverage]
	public TdIndent Copy(
		bool? no = default,
		Option<TdSizeAssign>? sizeAssign = default,
		ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		// The no argument has three states: null keeps the current No, true puts in a fresh NO
		// keyword, and false drops it. A null sizeAssign keeps the current SizeAssign, while a
		// supplied empty Option removes it.
		var result = TdEmit.Instance.CreateIndent((no.HasValue ? (no.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.No : Zenletia.Common.AST.Option.Empty) : No), Indent, (sizeAssign is not null ? sizeAssign.Value : SizeAssign));
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Defines the <see cref="Compound.Replace(ReplacerContext)" /> behavior for the <see cref="TdIndent" /> class.
	/// </summary>
	/// <param name="ctx">The replacement context.</param>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// This builds a new node from the replaced children. The original node's readonly members
		// stay unchanged.
		return TdEmit.Instance.CreateIndent(ctx.Apply(No), ctx.Apply(Indent), ctx.Apply(SizeAssign));
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;

	/// <summary>
	/// Node factory class for <see cref="TdIndent" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory(): Factory<TdIndent, Builder>()
	{
		/// <inheritdoc />
		protected override TdIndent CreateErrorNode(ref LocationInfo location)
		{
			return new TdIndent(ref location);
		}

		/// <inheritdoc />
		protected override TdIndent CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdIndent(text);
		}

		/// <inheritdoc />
		public override Builder CreateBuilder(TdIndent node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Serializer class for <see cref="TdIndent" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdIndent>
	{
		/// <inheritdoc />
		public override long Key => uniqueKey;

		/// <inheritdoc />
		protected override void WriteChildren(TdIndent node, SerializerContext ctx)
		{
			// Write order must be the same as the read order in CreateObject: No, then Indent,
			// then SizeAssign.
			node.No.Serialize(ctx);
			ctx.Write(node.Indent);
			node.SizeAssign.Serialize(ctx);
		}

		/// <inheritdoc />
		protected override TdIndent CreateObject(SerializerContext ctx)
		{
			// The filler constructor skips validation and location info, so a null Indent read
			// from the stream is stored as is.
			return new TdIndent(Option<SqlKeyword>.Read(ctx), (TdKeyword)ctx.Read(), Option<TdSizeAssign>.Read(ctx), 0);
		}
	}

	/// <summary>
	/// Represents a builder for <see cref="TdIndent" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder : CompoundBuilder<TdIndent>
	{
		/// <summary>
		/// Backing field for <see cref="No" /> property.
		/// </summary>
		private bool? no;

		/// <summary>
		/// Backing field for <see cref="SizeAssign" /> property.
		/// </summary>
		private Member<TdSizeAssign> sizeAssign;

		/// <summary>
		/// Initializes a new instance of the <see cref="Builder" /> class.
		/// </summary>
		/// <param name="origin">The node to take the initial member values from.</param>
		public Builder(TdIndent? origin = null)
		: base(origin)
		{
			if (origin is not null)
			{
				// When origin has no NO keyword, no stays null, so Copy keeps origin.No, which is
				// also empty.
				if (origin.No.HasValue)
				{
					// The builder stores only whether NO is present, not the original token. When
					// this is true, the copy in BuildImpl gets a newly created NO keyword rather
					// than the source token.
					no = origin.No.HasValue;
				}

				// An empty SizeAssign leaves the member at its default, which BuildImpl reads when
				// no builder is set.
				if (origin.SizeAssign.HasValue)
				{
					sizeAssign.Value = origin.SizeAssign.Value;
				}
			}
		}

		/// <summary>
		/// Gets the local type ID value of <see cref="TdIndent" />.
		/// </summary>
		public override int TypeId => TdConstants.Indent;

		/// <summary>
		/// Gets or sets the Optional "NO" keyword..
		/// </summary>
		public bool? No
		{
			get => no;
			set
			{
				no = value;
				SetModified();
			}
		}

		/// <summary>
		/// Gets or sets the Optional <see cref="TdSizeAssign" /> instance..
		/// </summary>
		public TdSizeAssign SizeAssign
		{
			get => sizeAssign.Value;
			set
			{
				sizeAssign.SetValue(value, this);
			}
		}

		/// <summary>
		/// Accesses builder stored in the <see cref="SizeAssign" /> member.
		/// </summary>
		/// <typeparam name="TNode">
		/// The node type to get the builder from.
		/// </typeparam>
		/// <typeparam name="TBuilder">
		/// The builder type for <typeparamref name="TNode" />.
		/// </typeparam>
		/// <param name="factory">
		/// A factory object for instantiating new builders when one is not defined for the requested member.
		/// </param>
		/// <returns>
		/// If the value of <see cref="SizeAssign" /> is undefined, or does not have a corresponding builder, returns a new <typeparamref name="TBuilder" /> from <paramref name="factory" />.
		/// Otherwise retrieves the builder for the current <see cref="SizeAssign" /> member.
		/// Either way, the <see cref="SizeAssign" /> value is modified to point to the builder content.
		/// </returns>
		public TBuilder GetSizeAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : TdSizeAssign
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((IBaseBuilder)this).GetBuilder<TdSizeAssign, TNode, TBuilder>(factory, ref sizeAssign);
		}

		/// <summary>
		/// Sets the member referenced by the <see cref="SizeAssign" /> member to the given builder.
		/// </summary>
		/// <param name="builder">
		/// The builder to store in the <see cref="SizeAssign" /> member.
		/// </param>
		public void SetSizeAssignBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : TdSizeAssign
		{
			sizeAssign.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a special slot object used for initialization of the <see cref="SizeAssign" /> member.
		/// </summary>
		/// <returns>
		/// A new member slot that can be used to set the value for the <see cref="SizeAssign" /> member.
		/// </returns>
		public MemberProxy<TdSizeAssign> GetSizeAssignSlot() =>
			CreateMemberProxy<Builder, TdSizeAssign>(this, static (builder) => ref builder.sizeAssign);

		/// <inherit />
		protected override TdIndent BuildImpl()
		{
			if (Origin is not null)
			{
				// Pending edits in a SizeAssign builder take precedence over the stored value. The
				// no field goes through Copy's three-way rule, and Indent is always taken from
				// Origin.
				return Origin.Copy(no, Zenletia.Common.AST.Option.New(sizeAssign.Builder?.Build() ?? sizeAssign.Value), CopyTrackerToken);
			}
			else
			{
				try
				{
					// A null member raised by the emitter is turned into a missing-member error
					// for this builder.
					return TdEmit.Instance.Indent(no, sizeAssign.Builder?.Build() ?? sizeAssign.Value, Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
