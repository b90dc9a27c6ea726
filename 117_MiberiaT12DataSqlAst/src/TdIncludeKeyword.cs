namespace Miberia.T12Data.Sql.Ast;

using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

/// <summary>
/// Represents an INCLUDE restriction expression.
/// </summary>
public class TdIncludeKeyword : TdIncludeOrExcludeKeyword
{
	/// <summary>
	/// The include restriction keyword.
	/// </summary>
	public readonly TdKeyword Include;

	/// <summary>
	/// Gets the <see cref="Node.NodeName" /> of <see cref="TdIncludeKeyword" />.
	/// </summary>
	public new const string NodeName = "IncludeKeyword";

	/// <summary>
	/// Cached factory instance.
	/// </summary>
	private static NodeFactory? factory;

	/// <summary>
	/// Unique serialization key of <see cref="TdIncludeKeyword" />.
	/// </summary>
	private const long uniqueKey = 639276723624069077L;

	/// <summary>
	/// Initializes a new instance of the <see cref="TdIncludeKeyword" /> class.
	/// </summary>
	/// <param name="include">The value for the <see cref="Include" /> member.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="include" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	internal TdIncludeKeyword(TdKeyword include)
	: this(MemberValidation(include) ? include : null!, 0)
	{
	}

	/// <summary>
	/// <paramref name="include" /> validation and assertions.
	/// </summary>
	/// <exception cref="ArgumentNullException">If <paramref name="include" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(TdKeyword include)
	{
		// This runs inside the constructor initializer, so a null keyword throws before the base
		// constructor runs.
		if (include is null) { throw new ArgumentNullException(nameof(Include), "TdIncludeKeyword must not contain null members."); }

		return true;
	}

	/// <summary>
	/// Special constructor meant for adding semantics to an already existing node.
	/// </summary>
	/// <param name="include">The value for the <see cref="Include" /> member.</param>
	/// <param name="__filler">A dummy parameter to avoid overload clash.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="include" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdIncludeKeyword(TdKeyword include, int __filler)
	: base(0)
	{
		// This path is used by deserialization and does no null check on include.
		Include = include;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TdIncludeKeyword" /> class.
	/// </summary>
	/// <param name="include">The value for the <see cref="Include" /> member.</param>
	/// <param name="locationInfo">The source information to include in the node.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="include" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	internal TdIncludeKeyword(TdKeyword include, ref LocationInfo locationInfo)
	: this(ref locationInfo, MemberValidation(include) ? include : null!)
	{
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="TdIncludeKeyword" /> class.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	/// <param name="include">The value for the <see cref="Include" /> member.</param>
	/// <exception cref="ArgumentNullException">If <paramref name="include" /> is null.</exception>
	[ExcludeFromCodeCoverage]
	protected TdIncludeKeyword(ref LocationInfo locationInfo, TdKeyword include)
	: base(ref locationInfo, false)
	{
		Include = include;
	}

	/// <summary>
	/// Special constructor for handling error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to add to the error.</param>
	/// <param name="isError">Must be true. Unused.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeKeyword(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}

	/// <summary>
	/// Special constructor for gluing source text to error nodes.
	/// </summary>
	/// <param name="text">The tokens to wrap for adding context on an error.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdIncludeKeyword(Sequence<PlainAtom> text)
	: base(text)
	{
	}

	/// <summary>
	/// Special constructor for creating standalone error nodes.
	/// </summary>
	/// <param name="locationInfo">The source information to include in the node.</param>
	[ExcludeFromCodeCoverage]
	protected internal TdIncludeKeyword(ref LocationInfo locationInfo)
	: base(ref locationInfo, true)
	{
	}

	/// <summary>
	/// Special constructor for wrapping a single stand-alone token.
	/// </summary>
	/// <param name="node">The token to wrap.</param>
	[ExcludeFromCodeCoverage]
	protected TdIncludeKeyword(PlainAtom node)
	: base(node)
	{
	}

	/// <summary>
	/// Gets the AST type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int AstType => TdConstants.IncludeKeyword;

	/// <inheritdoc />
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Slot 0 holds the INCLUDE keyword, and SlotCount is 1. Any other index throws.
		return index switch
		{
			0 => slot.Fill(Include),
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
	public static Factory<TdIncludeKeyword, Builder> Factory
	{
		get
		{
			// This is created lazily on first access. Concurrent first reads may each create a
			// factory, and the last write wins.
			return factory ??= new NodeFactory();
		}
	}

	/// <summary>
	/// Creates an deep copy of the current  <see cref="TdIncludeKeyword" /> instance.
	/// </summary>
	/// <param name="trackerTokenSource">
	/// Optional. A source of token to attach to the resulting instance to monitor copy operations. When omitted, copy operations over the resulting instance are not monitored.
	/// </param>
	/// <returns>
	/// A deep copy of <see langword="this" /> instance.
	/// </returns>
	[ExcludeFromCodeCoverage]
	public TdIncludeKeyword Copy(
		ICopyTrackerTokenSource? trackerTokenSource = null)
	{
		// Copy takes no replacement members. The new node is emitted from the same Include
		// keyword.
		var result = TdEmit.Instance.CreateIncludeKeyword(Include);
		this.TrackCopy(result, trackerTokenSource);
		return result;
	}

	/// <summary>
	/// Defines the <see cref="Compound.Replace(ReplacerContext)" /> behavior for the <see cref="TdIncludeKeyword" /> class.
	/// </summary>
	/// <param name="ctx">The replacement context.</param>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Only the keyword child is passed through the replacer. The result is always a new node.
		return TdEmit.Instance.CreateIncludeKeyword(ctx.Apply(Include));
	}

	/// <summary>
	/// Node factory class for <see cref="TdIncludeKeyword" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	private class NodeFactory(): Factory<TdIncludeKeyword, Builder>()
	{
		/// <inheritdoc />
		protected override TdIncludeKeyword CreateErrorNode(ref LocationInfo location)
		{
			return new TdIncludeKeyword(ref location);
		}

		/// <inheritdoc />
		protected override TdIncludeKeyword CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new TdIncludeKeyword(text);
		}

		/// <inheritdoc />
		public override Builder CreateBuilder(TdIncludeKeyword node)
		{
			return new Builder(node);
		}
	}

	/// <summary>
	/// Serializer class for <see cref="TdIncludeKeyword" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: CompoundSerializer<TdIncludeKeyword>
	{
		/// <inheritdoc />
		public override long Key => uniqueKey;

		/// <inheritdoc />
		protected override void WriteChildren(TdIncludeKeyword node, SerializerContext ctx)
		{
			// Write order must match CreateObject, which reads back one keyword.
			ctx.Write(node.Include);
		}

		/// <inheritdoc />
		protected override TdIncludeKeyword CreateObject(SerializerContext ctx)
		{
			// The cast throws if the stream holds a different node type at this position.
			return new TdIncludeKeyword((TdKeyword)ctx.Read(), 0);
		}
	}

	/// <summary>
	/// Represents a builder for <see cref="TdIncludeKeyword" /> instances.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new class Builder(TdIncludeKeyword? origin = null) : CompoundBuilder<TdIncludeKeyword>(origin)
	{
		/// <summary>
		/// Gets the local type ID value of <see cref="TdIncludeKeyword" />.
		/// </summary>
		public override int TypeId => TdConstants.IncludeKeyword;

		/// <inherit />
		protected override TdIncludeKeyword BuildImpl()
		{
			// The builder has no editable members, so with an origin the build is a plain tracked
			// copy.
			if (Origin is not null)
			{
				return Origin.Copy(CopyTrackerToken);
			}
			else
			{
				try
				{
					// Without an origin, only the accumulated comments are passed to the emitter.
					return TdEmit.Instance.IncludeKeyword(Comments);
				}
				catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
			}
		}
	}
}
