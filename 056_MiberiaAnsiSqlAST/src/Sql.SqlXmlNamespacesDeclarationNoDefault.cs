/*
 * Represents an XML namespaces declaration node made of two keyword nodes, No then Default, with
 * the usual means to create, inspect, copy, rewrite, serialize and build it. The validating
 * constructors refuse a null keyword, while the filler constructor stores them unchecked and is
 * what the serializer uses. The two keywords fill two slots in declaration order, and the
 * serializer follows that same order. Neither Copy nor the Builder lets a caller change either
 * keyword.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Runtime.CompilerServices;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.AnsiSql.AST
{
public class SqlXmlNamespacesDeclarationNoDefault : SqlXmlNamespacesValue
{
	/// <summary>
	/// Both keywords are assigned once in a constructor, and they are null only on error nodes or
	/// nodes built without validation.
	/// </summary>
	public readonly SqlKeyword No;
	public readonly SqlKeyword Default;

	/// <summary>
	/// Validation happens in the argument list and either throws or returns true, so no is always
	/// passed through unchanged.
	/// </summary>
	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationNoDefault(SqlKeyword no, SqlKeyword @default)
		: this(MemberValidation(no, @default) ? no : null, @default, 0)
	{}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(SqlKeyword no, SqlKeyword @default)
	{
		// The first null member in declaration order is reported. If both are null, the exception
		// names No.
		string error = null
		  ?? (no == null ? nameof(No) : null)
		  ?? (@default == null ? nameof(Default) : null);
		if (error != null)
			throw new System.ArgumentNullException(error, $"{nameof(SqlXmlNamespacesDeclarationNoDefault)} must not contain null members.");
		return true;
	}

	/// <summary>
	/// Stores both keywords with no null check. The int argument only selects this overload, and
	/// the serializer passes 0.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationNoDefault(SqlKeyword no, SqlKeyword @default, int __filler)
		: base(0)
	{
		No = no;
		Default = @default;
	}
	[ExcludeFromCodeCoverage]
	internal SqlXmlNamespacesDeclarationNoDefault(SqlKeyword no, SqlKeyword @default, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(no, @default) ? no : null, @default)
	{}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationNoDefault(ref LocationInfo locationInfo, SqlKeyword no, SqlKeyword @default)
		: base(ref locationInfo, false)
	{
		No = no;
		Default = @default;
	}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationNoDefault(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
	{}

	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationNoDefault(Sequence<PlainAtom> text) : base(text) {}

	/// <summary>
	/// Passes true to the base constructor, so the node is an error node whose keywords stay null.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected internal SqlXmlNamespacesDeclarationNoDefault(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}

	[ExcludeFromCodeCoverage]
	protected SqlXmlNamespacesDeclarationNoDefault(PlainAtom node) : base(node) {}


	[ExcludeFromCodeCoverage]
	protected override int AstType
	{
		get { return SqlConstants.XmlNamespacesDeclarationNoDefault; }
	}

	/// <summary>
	/// Slot 0 is No and slot 1 is Default, matching a SlotCount of 2. Any other index throws
	/// ArgumentException.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
			return slot.Fill(No);
		if (index == 1)
			return slot.Fill(Default);
		throw new System.ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount
	{
		get { return 2; }
	}

	public const string NodeName = "XmlNamespacesDeclarationNoDefault";

	private static NodeFactory factory;

	private const long uniqueKey = 639276723486448851L;

	[ExcludeFromCodeCoverage]
	public static Factory<SqlXmlNamespacesDeclarationNoDefault, Builder> Factory
	{
		get { return factory != null ? factory : factory = new NodeFactory(); }
	}

	/// <summary>
	/// Takes no member overrides, so the copy always has this node's No and Default. The new node
	/// is then registered through TrackCopy.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public SqlXmlNamespacesDeclarationNoDefault Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var newNode = SqlEmit.Instance.CreateXmlNamespacesDeclarationNoDefault(
			No,
			Default);

		TrackCopy(newNode, trackerTokenSource);
		return newNode;
	}

	/// <summary>
	/// Runs the replacer over both keywords in slot order and builds a new node from the results.
	/// </summary>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx) => SqlEmit.Instance.CreateXmlNamespacesDeclarationNoDefault(
		ctx.Apply(No), ctx.Apply(Default));

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<SqlXmlNamespacesDeclarationNoDefault, Builder>
	{
		protected override SqlXmlNamespacesDeclarationNoDefault CreateErrorNode(ref LocationInfo location)
		{
			return new SqlXmlNamespacesDeclarationNoDefault(ref location);
		}

		protected override SqlXmlNamespacesDeclarationNoDefault CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new SqlXmlNamespacesDeclarationNoDefault(text);
		}

		public override Builder CreateBuilder(SqlXmlNamespacesDeclarationNoDefault node)
		{
			return new Builder(node);
		}
	}
	
	[ExcludeFromCodeCoverage]
	[Export(typeof (Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<SqlXmlNamespacesDeclarationNoDefault>
	{
		public override long Key
		{
			get { return uniqueKey; }
		}

		/// <summary>
		/// Writes No then Default. CreateObject casts the values it reads in this same order, so
		/// both methods must change together.
		/// </summary>
		protected override void WriteChildren(SqlXmlNamespacesDeclarationNoDefault node, Zenletia.Common.Serialization.SerializerContext ctx)
		{
			ctx.Write(node.No);
			ctx.Write(node.Default);
		}

		protected override SqlXmlNamespacesDeclarationNoDefault CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
		{
			return new SqlXmlNamespacesDeclarationNoDefault((SqlKeyword)ctx.Read(),( SqlKeyword)ctx.Read(), 0);
		}
	}

	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<SqlXmlNamespacesDeclarationNoDefault>
	{
		/// <summary>
		/// The builder holds no members, and an origin is only kept for BuildImpl to copy.
		/// </summary>
		public Builder(SqlXmlNamespacesDeclarationNoDefault origin = null) : base(origin)
		{}

		public override int TypeId
		{
			get { return SqlConstants.XmlNamespacesDeclarationNoDefault; }
		}

		/// <summary>
		/// With an origin, the result is a plain copy of it. Without one, the emitter receives only
		/// the builder's comments and no keyword nodes.
		/// </summary>
		protected override SqlXmlNamespacesDeclarationNoDefault BuildImpl()
		{
			if (Origin != null)
			{
				return Origin.Copy(
				 CopyTrackerToken);
			}

			// An ArgumentNullException thrown while emitting becomes the builder's missing-member
			// exception.
			try
			{
				return SqlEmit.Instance.XmlNamespacesDeclarationNoDefault(
				 Comments);
			}
			catch (System.ArgumentNullException ex)
			{
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
