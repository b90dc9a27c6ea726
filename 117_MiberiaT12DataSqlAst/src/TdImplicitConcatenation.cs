namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Represents a sequence of expressions that are concatenated implicitly.
/// </summary>
public class TdImplicitConcatenation : SqlExpr
{
	/// <summary>
	/// The ordered collection of consecutive expression elements that
	/// constitute the concatenation.
	/// </summary>
	public readonly Sequence<SqlExpr> Values;

	/// <summary>
	/// Gets the <see cref="Node.NodeName" /> of <see cref="TdImplicitConcatenation" />.
	/// </summary>
	public new const string NodeName = "ImplicitConcatenation";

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
	/// Unique serialization key of <see cref="TdImplicitConcatenation" />.
	/// </summary>
	private const long uniqueKey = 639276723624068106L;

	/// <inherit />
	protected override Precedence Precedence => Precedence.Additive;

	/// <summary>
	/// Initializes a new instance of the <see cref="TdImplicitConcatenation" /> class.
	/// </summary>
	/// <param name="values">The value for the <see cref="Values" /> member.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="values" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	internal TdImplicitConcatenation(Sequence<SqlExpr> values)
	: this(MemberValidation(values) ? values : null!, 0)
	{
	}

	/// <summary>
	/// <paramref name="values" /> validation and assertions.
	/// </summary>
	/// <exception cref="ArgumentNullException">If <paramref name="values" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(Sequence<SqlExpr> values)
	{
		// This runs inside the constructor initializer, so a null sequence throws before the base
		// constructor runs. An empty sequence passes.
		if (values is null) { throw new ArgumentNullException(nameof(Values), "TdImplicitConcatenation must not contain null members."); }

		return true;
	}

	/// <summary>
	/// Special constructor meant for adding semantics to an already existing node.
	/// </summary>
	/// <param name="values">The value for the <see cref="Values" /> member.</param>
	/// <param name="__filler">A dummy parameter to avoid overload clash.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="values" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdImplicitConcatenation(Sequence<SqlExpr> values, int __filler)
	: base(0)
	{
		// Reading InitToken forces the static field initializer, so TdLanguageServices is
		// statically set up before this node is used.
		_ = InitToken;
		Values = values;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TdImplicitConcatenation" /> class.
	/// </summary>
	/// <param name="values">The value for the <see cref="Values" /> member.</param>
	/// <param name="locationInfo">The source information to include in the node.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="values" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	internal TdImplicitConcatenation(Sequence<SqlExpr> values, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(values) ? values : null!)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TdImplicitConcatenation" /> class.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	/// <param name="values">The value for the <see cref="Values" /> member.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="values" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdImplicitConcatenation(ref LocationInfo locationInfo, Sequence<SqlExpr> values)
	: base(ref locationInfo, false)
	{
		_ = InitToken;
		Values = values;
	}

	/// <summary>
	/// Special constructor for handling error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to add to the error.</param>
	/// <param name="isError">Must be true. Unused.</param>
	[ExcludeFromCodeCoverage]
	protected TdImplicitConcatenation(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for gluing source text to error nodes.
	/// </summary>
	/// <param name="text">The tokens to wrap for adding context on an error.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdImplicitConcatenation(Sequence<PlainAtom> text)
	: base(text)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for creating standalone error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdImplicitConcatenation(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Special constructor for wrapping a single stand-alone token.
	/// </summary>
	/// <param name="node">The token to wrap.</param>
	[ExcludeFromCodeCoverage]
	protected TdImplicitConcatenation(PlainAtom node)
	: base(node)
	{
		_ = InitToken;
	}

	/// <summary>
	/// Gets the AST type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.ImplicitConcatenation;

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Index 0 is the only slot and matches SlotCount 1. Any other index throws.
		return index switch
		{
			0 => Values.Fill(ref slot),
			_ => throw new ArgumentException("Index out of bounds"),
		};
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 1;

	/// <summary>
	/// Obtains the factory object that contains methods to create or accept instances of this class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public static Factory<TdImplicitConcatenation, Builder> Factory
	{
		get
		{
			// This is created lazily on first access. Concurrent first reads may each create a
			// factory, and the last write wins.
			return factory ??= new NodeFactory();
		}
	}

	/// <summary>
	/// Creates an deep copy of the current  <see cref="TdImplicitConcatenation" /> instance.
	/// </summary>
	/// <param name="values">
	/// Optional. A replacement value for the <see cref="Values" /> member.
	/// When omitted the original value in the <see langword="this" /> instance is passed instead.
	/// </param>
	/// <param name="trackerTokenSource">
	/// Optional. A source of token to attach to the resulting instance to monitor copy operations. When omitted, copy operations over the resulting instance are not monitored.
	/// </param>
	/// <returns>
	/// A deep copy of <see langword="this" /> instance.
	/// </returns>
	[ExcludeFromCodeCoverage]
	public TdImplicitConcatenation Copy(
		Sequence<SqlExpr>? values = null,
		ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		return CopyImplicitConcatenation(values, trackerTokenSource);
	}

	/// <summary>
	/// Creates an deep copy of the current  <see cref="TdImplicitConcatenation" /> instance .
	/// </summary>
	/// <param name="values">The new value for the <see cref="Values" /> property on the copied node.</param>
	/// <param name="trackerTokenSource">A source of token to attach to the new instance.</param>
	/// <returns>
	/// A deep copy of <see langword="this" /> instance.
	/// </returns>
	[ExcludeFromCodeCoverage]
	protected virtual TdImplicitConcatenation CopyImplicitConcatenation(Sequence<SqlExpr>? values, ICopyTrackerTokenSource? trackerTokenSource)
	{
		// A null values argument means the current Values is kept. An empty sequence is not null,
		// so it replaces the current one.
		var result = TdEmit.Instance.CreateImplicitConcatenation(values ?? Values);
		// This links the copy to its source so that copy operations can be monitored through the
		// token source.
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Defines the <see cref="Compound.Replace(ReplacerContext)" /> behavior for the <see cref="TdImplicitConcatenation" /> class.
	/// </summary>
	/// <param name="ctx">The replacement context.</param>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Apply rewrites the children and a new node is returned. Values is readonly, so the
		// original node is never changed.
		return TdEmit.Instance.CreateImplicitConcatenation(ctx.Apply(Values));
	}

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => TdLanguageServices.Instance;

	/// <summary>
	/// Node factory class for <see cref="TdImplicitConcatenation" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory(): Factory<TdImplicitConcatenation, Builder>()
	{
		/// <inheritdoc />
		protected override TdImplicitConcatenation CreateErrorNode(ref LocationInfo location)
		{
			return new TdImplicitConcatenation(ref location);
		}

		/// <inheritdoc />
		protected override TdImplicitConcatenation CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdImplicitConcatenation(text);
		}

		/// <inheritdoc />
		public override Builder CreateBuilder(TdImplicitConcatenation node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Serializer class for <see cref="TdImplicitConcatenation" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdImplicitConcatenation>
	{
		/// <inheritdoc />
		public override long Key => uniqueKey;

		/// <inheritdoc />
		protected override void WriteChildren(TdImplicitConcatenation node, SerializerContext ctx)
		{
			// Write order must match CreateObject, which reads a single sequence.
			node.Values.Serialize(ctx);
		}

		/// <inheritdoc />
		protected override TdImplicitConcatenation CreateObject(SerializerContext ctx)
		{
			// The filler constructor is used here, so no null check or location info is applied to
			// deserialized values.
			return new TdImplicitConcatenation(Sequence<SqlExpr>.Read(ctx), 0);
		}
	}

	/// <summary>
	/// Represents a builder for <see cref="TdImplicitConcatenation" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder(TdImplicitConcatenation? origin = null) : CompoundBuilder<TdImplicitConcatenation>(origin)
	{
		/// <summary>
		/// Backing field for <see cref="Values" /> property.
		/// </summary>
		private Sequence<SqlExpr> values = origin?.Values!;

		/// <summary>
		/// Builder accessor for the <see cref="Values" /> member.
		/// </summary>
		private SequenceBuilder<SqlExpr>? valuesBuilder;

		/// <summary>
		/// Gets the local type ID value of <see cref="TdImplicitConcatenation" />.
		/// </summary>
		public override int TypeId => TdConstants.ImplicitConcatenation;

		/// <summary>
		/// Accesses builder.
		/// </summary>
		public SequenceBuilder<SqlExpr> ValuesBuilder => valuesBuilder ??= CreateSequenceBuilder(values);

		/// <summary>
		/// Gets or sets the The ordered collection of consecutive expression elements that
		/// constitute the concatenation..
		/// </summary>
		public Sequence<SqlExpr> Values
		{
			get => values;
			set
			{
				// Changing Values discards any pending sequence builder, so the next Build uses
				// the assigned sequence.
				values = value;
				SetModified();
				valuesBuilder = null;
			}
		}

		/// <inherit />
		protected override TdImplicitConcatenation BuildImpl()
		{
			if (Origin is not null)
			{
				// Edits in a live sequence builder take precedence over the stored values.
				return Origin.Copy(valuesBuilder?.Build() ?? values, CopyTrackerToken);
			}
			else
			{
				try
				{
					// A null member reported by the emitter is rethrown as a missing-member error
					// for this builder.
					return TdEmit.Instance.ImplicitConcatenation(valuesBuilder?.Build() ?? values);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
