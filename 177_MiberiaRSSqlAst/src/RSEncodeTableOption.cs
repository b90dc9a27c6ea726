/*
 * Models a create-table option made of two keywords, held in the Encode and Auto fields, as an
 * immutable node whose children the tree reaches through numbered slots. The internal constructors
 * reject null children before anything is stored. The protected overloads that take a location, an
 * error flag, raw text or a plain atom store what they receive, and the location-only one marks
 * the node as an error. Copies, replacements and builder output are all produced through
 * RSEmit.Instance rather than by calling these constructors. The nested Serializer writes and
 * reads the two children in slot order, and the Builder either copies its origin or asks RSEmit
 * for a node built from its comments.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Pg.Sql.Ast;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
///  Represents a EncodeTableOption object.
/// </summary>
public partial class RSEncodeTableOption : SqlCompound, ISqlCreateTableOption
{
	/// <summary>
	/// Set from RSLanguageServices.InitToken by the static constructor, so RSLanguageServices is
	/// initialized before the first instance constructor runs; each constructor reads it with a
	/// discard.
	/// </summary>
	private static readonly Nil InitToken;
	/// <summary>
	/// Cached factory, created on the first read of the Factory property.
	/// </summary>
	private static RSEncodeTableOption.NodeFactory factory;
	#region Constructors and factories.
	/// <summary>
	///  Initializes a new instance of the <see cref="RSEncodeTableOption"/> class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSEncodeTableOption(RSKeyword encode, RSKeyword auto) : this(MemberValidation(encode, auto) ? encode : null, auto, 0)
	{
	}
	/// <summary>
	/// Throws ArgumentNullException naming the first null child, checking Encode before Auto, and
	/// otherwise returns true, so the conditional in the calling constructor always forwards
	/// encode. Because it runs inside the this(...) argument list, the check happens before any
	/// base constructor runs. Example: a non-null encode with a null auto throws with parameter
	/// name "Auto".
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(RSKeyword encode, RSKeyword auto)
	{
		var argName = encode == null ? nameof(Encode) : auto == null ? nameof(Auto) : null;
		if(argName != null)
		{
			throw new ArgumentNullException(argName, "RSEncodeTableOption must not contain null members.");
		}
		else
		{
			return true;
		}
	}
	/// <summary>
	/// Constructor that does no checking. The int argument only separates this overload from the
	/// validating one with the same keyword parameters, and the serializer uses it to rebuild
	/// nodes.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSEncodeTableOption(RSKeyword encode, RSKeyword auto, int __filler) : base(0)
	{
		_ = InitToken;
			Encode = encode;
			Auto = auto;
	}
	[ExcludeFromCodeCoverage]
	internal RSEncodeTableOption(RSKeyword encode, RSKeyword auto, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(encode, auto) ? encode : null, auto)
	{
	}
	/// <summary>
	/// Location-carrying counterpart of the unchecked constructor, reached from the validating
	/// overload; it passes false as the base error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSEncodeTableOption(ref LocationInfo locationInfo, RSKeyword encode, RSKeyword auto) : base(ref locationInfo, false)
	{
		_ = InitToken;
			Encode = encode;
			Auto = auto;
	}
	[ExcludeFromCodeCoverage]
	protected RSEncodeTableOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal RSEncodeTableOption(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Error-node constructor used by NodeFactory for a location: both children stay null and the
	/// base error flag is true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSEncodeTableOption(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected RSEncodeTableOption(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected override int AstType => RSConstants.EncodeTableOption;
	/// <summary>
	/// Maps slot 0 to Encode and slot 1 to Auto, matching SlotCount; any other index, negative ones
	/// included, throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch
		{
			0 => slot.Fill(Encode),
			1 => slot.Fill(Auto),
			_ => throw new ArgumentException("Index out of bounds")
		};
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 2;
	[ExcludeFromCodeCoverage]
	public static new Factory<RSEncodeTableOption, Builder> Factory => factory ?? (factory = new NodeFactory());
	/// <summary>
	/// Emits a new node with the same Encode and Auto through RSEmit.Instance, then records the
	/// pairing with TrackCopy using the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public RSEncodeTableOption Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = RSEmit.Instance.CreateEncodeTableOption(this.Encode, this.Auto);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	#endregion Constructors and factories.
	#region Replacer.
	/// <summary>
	/// Passes each child through ctx.Apply and emits a new node from the results, leaving this node
	/// unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		var result = RSEmit.Instance.CreateEncodeTableOption(ctx.Apply(this.Encode), ctx.Apply(this.Auto));
		return result;
	}
	#endregion Replacer.
	#region Services.
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => RSLanguageServices.Instance;
	/// <summary>
	///  Represents a RSEncodeTableOption on the navigation structure.
	/// </summary>
	public const string NodeName = "EncodeTableOption";
	#endregion Services.
	static RSEncodeTableOption()
	{
		InitToken = RSLanguageServices.InitToken;
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<RSEncodeTableOption, Builder>
	{
		protected override RSEncodeTableOption CreateErrorNode(ref LocationInfo location)
		{
			return new RSEncodeTableOption(ref location);
		}

		protected override RSEncodeTableOption CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new RSEncodeTableOption(text);
		}

		public override Builder CreateBuilder(RSEncodeTableOption node)
		{
			return new Builder(node);
		}
	}
	#region Serialization.
	/// <summary>
	///  Performs the write operation for the RSEncodeTableOption type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<RSEncodeTableOption>
	{
		public override long Key => uniqueKey;
		/// <summary>
		/// Children are written in slot order; CreateObject reads them back positionally, so the
		/// two methods must keep the same order.
		/// </summary>
		protected override void WriteChildren(RSEncodeTableOption node, SerializerContext ctx)
		{
			ctx.Write(node.Encode);
			ctx.Write(node.Auto);
		}

		/// <summary>
		/// Rebuilds through the unchecked constructor, so MemberValidation is not applied to
		/// deserialized children.
		/// </summary>
		protected override RSEncodeTableOption CreateObject(SerializerContext ctx)
		{
			var a0 = (RSKeyword)ctx.Read();
			var a1 = (RSKeyword)ctx.Read();
			return new RSEncodeTableOption(a0, a1, 0);
		}
	}
	#endregion Serialization.
	#region Builder.
	/// <summary>
	///  Builder class for the <see cref="RSEncodeTableOption"/> compound node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<RSEncodeTableOption>
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="RSEncodeTableOption.Builder"/> class.
		/// </summary>
		public Builder(RSEncodeTableOption origin = null) : base(origin)
		{
		}
		public override int TypeId => RSConstants.EncodeTableOption;
		/// <summary>
		/// With an origin, the builder returns a tracked copy of it, since it exposes no child
		/// setters. Otherwise RSEmit.Instance.EncodeTableOption makes a node from Comments alone,
		/// and any ArgumentNullException it raises is rethrown as the exception
		/// GetMissingMemberException returns.
		/// </summary>
		protected override RSEncodeTableOption BuildImpl()
		{
			if(this.Origin != null)
			{
				return this.Origin.Copy(CopyTrackerToken);
			}
			try
			{
				var result = RSEmit.Instance.EncodeTableOption(Comments);
				return result;
			}
			catch(ArgumentNullException argNull)
			{
				throw GetMissingMemberException(argNull);
			}
		}
	}
	#endregion Builder.
	/// <summary>
	/// Returned by Serializer.Key to identify this node type's serializer.
	/// </summary>
	private const long uniqueKey = 639276723832837640L;
}
