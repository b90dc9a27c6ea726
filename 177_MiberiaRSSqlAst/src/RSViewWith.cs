/*
 * Models a view option made of four keywords, stored in With, No, Schema and Binding, as an
 * immutable SqlViewOption node. RSCreateViewExtensions.ViewWithClause returns the first such
 * option found in a SqlCreateView's ViewOptions. The validating internal constructors reject any
 * null keyword before storing, while the protected overloads used by the serializer and for error
 * nodes store what they receive. Slots expose the keywords in declaration order, and the nested
 * Serializer writes and reads them in that same order. Copies, replacements and builder output
 * come from RSEmit.Instance; the Builder has no child setters, so it copies its origin or builds
 * from comments.
 */
namespace Miberia.RS.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/// <summary>
///  Represents a ViewWith object.
/// </summary>
public partial class RSViewWith : SqlViewOption
{
	/// <summary>
	/// Set from RSLanguageServices.InitToken by the static constructor, so RSLanguageServices is
	/// initialized before any RSViewWith is constructed; each constructor reads it with a discard.
	/// </summary>
	private static readonly Nil InitToken;
	private static RSViewWith.NodeFactory factory;

	#region Constructors and factories.
	/// <summary>
	///  Initializes a new instance of the <see cref="RSViewWith"/> class.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal RSViewWith(SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding) : this(MemberValidation(with, no, schema, binding) ? with : null, no, schema, binding, 0)
	{
	}
	/// <summary>
	/// Tests With, No, Schema and Binding in that order and throws ArgumentNullException naming
	/// only the first null one; otherwise it returns true, so the calling constructor always
	/// forwards with. Example: non-null With and No with null Schema and Binding throws naming
	/// "Schema".
	/// </summary>
	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding)
	{
		var argName = with == null ? nameof(With) : no == null ? nameof(No) : schema == null ? nameof(Schema) : binding == null ? nameof(Binding) : null;
		if(argName != null)
		{
			throw new ArgumentNullException(argName, "RSViewWith must not contain null members.");
		}
		else
		{
			return true;
		}
	}
	/// <summary>
	/// Constructor that does no checking. The int argument separates it from the validating
	/// overload with the same keyword types, and the serializer uses it.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSViewWith(SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding, int __filler) : base(0)
	{
		_ = InitToken;
			this.With = with;
			this.No = no;
			this.Schema = schema;
			this.Binding = binding;
	}
	[ExcludeFromCodeCoverage]
	internal RSViewWith(SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(with, no, schema, binding) ? with : null, no, schema, binding)
	{
	}
	/// <summary>
	/// Location-carrying unchecked constructor reached from the validating overload; it passes
	/// false as the base error flag.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected RSViewWith(ref LocationInfo locationInfo, SqlKeyword with, SqlKeyword no, SqlKeyword schema, RSKeyword binding) : base(ref locationInfo, false)
	{
		_ = InitToken;
			this.With = with;
			this.No = no;
			this.Schema = schema;
			this.Binding = binding;
	}
	[ExcludeFromCodeCoverage]
	protected RSViewWith(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected internal RSViewWith(Sequence<PlainAtom> text) : base(text)
	{
		_ = InitToken;
	}
	/// <summary>
	/// Error-node constructor used by NodeFactory for a location; the keywords stay null and the
	/// base error flag is true.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal RSViewWith(ref LocationInfo locationInfo) : base(ref locationInfo, true)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected RSViewWith(PlainAtom node) : base(node)
	{
		_ = InitToken;
	}
	[ExcludeFromCodeCoverage]
	protected override int AstType => RSConstants.ViewWith;
	/// <summary>
	/// Indexes 0 to 3 map to With, No, Schema and Binding, matching the SlotCount of 4; any other
	/// index throws ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		return index switch
		{
			0 => slot.Fill(With),
			1 => slot.Fill(No),
			2 => slot.Fill(Schema),
			3 => slot.Fill(Binding),
			_ => throw new ArgumentException("Index out of bounds")
		};
	}
	[ExcludeFromCodeCoverage]
	protected override int SlotCount => 4;
	[ExcludeFromCodeCoverage]
	public static new Factory<RSViewWith, RSViewWith.Builder> Factory => factory ?? (factory = new NodeFactory());
	/// <summary>
	/// Emits a node with the same four keywords through RSEmit.Instance and registers it with
	/// TrackCopy using the optional token source.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public RSViewWith Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var result = RSEmit.Instance.CreateViewWith(this.With, this.No, this.Schema, this.Binding);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	#endregion Constructors and factories.
	#region Replacer.
	/// <summary>
	/// Each keyword passes through ctx.Apply separately before a new node is emitted, leaving this
	/// node unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		var result = RSEmit.Instance.CreateViewWith(ctx.Apply(this.With), ctx.Apply(this.No), ctx.Apply(this.Schema), ctx.Apply(this.Binding));
		return result;
	}
	#endregion Replacer.
	#region Services.
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services => RSLanguageServices.Instance;
	/// <summary>
	///  Represents a RSViewWith on the navigation structure.
	/// </summary>
	public const string NodeName = "ViewWith";
	#endregion Services.
	/// <summary>
	/// Explicit static constructor: it runs before the first instance is created or a static member
	/// is referenced, and it pulls in RSLanguageServices.InitToken.
	/// </summary>
	static RSViewWith()
	{
		InitToken = RSLanguageServices.InitToken;
	}
	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<RSViewWith, RSViewWith.Builder>
	{
		protected override RSViewWith CreateErrorNode(ref LocationInfo location)
		{
			return new RSViewWith(ref location);
		}

		protected override RSViewWith CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new RSViewWith(text);
		}

		public override RSViewWith.Builder CreateBuilder(RSViewWith node)
		{
			return new RSViewWith.Builder(node);
		}
	}
	#region Serialization.
	/// <summary>
	///  Performs the write operation for the RSViewWith type.
	/// </summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<RSViewWith>
	{
		public override long Key => uniqueKey;
		/// <summary>
		/// Writes the keywords in slot order; CreateObject reads four values back in that order and
		/// casts them, so the two methods must change together.
		/// </summary>
		protected override void WriteChildren(RSViewWith node, SerializerContext ctx)
		{
			ctx.Write(node.With);
			ctx.Write(node.No);
			ctx.Write(node.Schema);
			ctx.Write(node.Binding);
		}

		/// <summary>
		/// Rebuilds through the unchecked constructor, so MemberValidation is not applied to
		/// deserialized keywords.
		/// </summary>
		protected override RSViewWith CreateObject(SerializerContext ctx)
		{
			var a0 = (SqlKeyword)ctx.Read();
			var a1 = (SqlKeyword)ctx.Read();
			var a2 = (SqlKeyword)ctx.Read();
			var a3 = (RSKeyword)ctx.Read();
			return new RSViewWith(a0, a1, a2, a3, 0);
		}
	}
	#endregion Serialization.
	#region Builder.
	/// <summary>
	///  Builder class for the <see cref="RSViewWith"/> compound node.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<RSViewWith>
	{
		/// <summary>
		///  Initializes a new instance of the <see cref="RSViewWith.Builder"/> class.
		/// </summary>
		public Builder(RSViewWith origin = null) : base(origin)
		{
		}
		public override int TypeId => RSConstants.ViewWith;
		/// <summary>
		/// With an origin, returns a tracked copy of it. Otherwise it asks RSEmit.Instance.ViewWith
		/// for a node built from Comments and rethrows any ArgumentNullException as the exception
		/// GetMissingMemberException returns.
		/// </summary>
		protected override RSViewWith BuildImpl()
		{
			if(this.Origin != null)
			{
				return this.Origin.Copy(CopyTrackerToken);
			}
			try
			{
				var result = RSEmit.Instance.ViewWith(Comments);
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
	private const long uniqueKey = 639276723832841675L;
}
