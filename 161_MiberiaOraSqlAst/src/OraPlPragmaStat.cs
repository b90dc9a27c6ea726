using System;
using System.Collections.Immutable;

using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;

using Sequence = Zenletia.Common.AST.Sequence;
using Border = Zenletia.Common.AST.LocationInfo;

namespace Miberia.Ora.Sql.Ast
{
/// <summary>
/// Represents a compound AST object of type PlPragmaStat
/// </summary>
/// <remarks>
/// It corresponds to the following EBNF snippet:
/// <code>
/// PlPragmaStat: OraNodeType.PlPragmaStat
///   PlPragma ;
/// </code>
/// </remarks>
public class OraPlPragmaStat : SqlStat
{
	/// <summary>General category for PlPragmaStat nodes</summary>
	public const string NodeName = "PlPragmaStat";

	private static readonly Nil InitToken;

	/// <summary>Member Pragma</summary>
	public readonly OraPlPragma Pragma;
	[ExcludeFromCodeCoverage]
	internal OraPlPragmaStat(OraPlPragma pragma) : this(MemberValidation(pragma) ? pragma : null, 0 /*dummy*/) {}

	[ExcludeFromCodeCoverage]
	private static bool MemberValidation(OraPlPragma pragma)
	{
		if (pragma == null) throw new ArgumentNullException("Pragma", "OraPlPragmaStat must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected OraPlPragmaStat(OraPlPragma pragma, int __filler) : base(0)
	{
		Pragma = pragma;
	}
	[ExcludeFromCodeCoverage]
	internal OraPlPragmaStat(OraPlPragma pragma, ref Border locationInfo) : this(ref locationInfo, MemberValidation(pragma) ? pragma : null) {}
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaStat(ref Border locationInfo, OraPlPragma pragma) : base(ref locationInfo, false)
	{
		Pragma = pragma;
	}
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaStat(ref Border locationInfo, bool isError) : base(ref locationInfo, isError) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaStat(Sequence<PlainAtom> text) : base(text) {}
	[ExcludeFromCodeCoverage]
	protected internal OraPlPragmaStat(ref Border locationInfo) : base(ref locationInfo, true) {}
	[ExcludeFromCodeCoverage]
	protected OraPlPragmaStat(PlainAtom node) : base(node) {}

	///<inheritdoc/>
	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return OraConstants.PlPragmaStat; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0)
		{
			return slot.Fill(Pragma);
		}
		throw new ArgumentException("Index out of bounds");
	}

	[ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 1; } }

	[ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<OraPlPragmaStat, OraPlPragmaStat.Builder>
	{
		protected override OraPlPragmaStat CreateErrorNode(ref LocationInfo location)
		{
			return new OraPlPragmaStat(ref location);
		}

		protected override OraPlPragmaStat CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new OraPlPragmaStat(text);
		}
		public override Builder CreateBuilder(OraPlPragmaStat node)
		{
			return new OraPlPragmaStat.Builder(node);
		}
	}
	private static OraPlPragmaStat.NodeFactory factory;
	/// <summary>Factory instance for OraPlPragmaStat AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public static Factory<OraPlPragmaStat, Builder> Factory
	{
		get
		{
			// Lazy creation is not locked, so two threads may each create a factory. Both are
			// equivalent, and the last one written is kept.
			return (OraPlPragmaStat.factory == null) ?
			OraPlPragmaStat.factory = new NodeFactory() :
			OraPlPragmaStat.factory;
		}
	}

	/// <summary>
	/// Copy factory method for AST node OraPlPragmaStat
	/// </summary>
	/// <param name="pragma">Copy value for member Pragma. If null, original value is used instead.</param>
	/// <param name="trackerTokenSource">Token used to track the copy lifecycle</param>
	/// <returns>A copy of the given node.</returns>
	[ExcludeFromCodeCoverage]
	public OraPlPragmaStat Copy(
		OraPlPragma pragma = null,
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		OraPlPragmaStat node =
			OraEmit.Instance.CreatePlPragmaStat(
			pragma ?? this.Pragma);
		TrackCopy(node, trackerTokenSource);
		return node;
	}

	/// <summary>
	/// Replace factory method for AST OraPlPragmaStat.
	/// Members will replace their values according to the given context.
	/// </summary>
	/// <param name="ctx">Object defining the current replacement context</param>
	[ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		return OraEmit.Instance.CreatePlPragmaStat(
		ctx.Apply(this.Pragma));
	}

	/// <summary>Language instance of OraPlPragmaStat AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

	/// <summary>
	/// InitToken is read once from the language services when the type is first used, and every
	/// node built without a location gets it.
	/// </summary>
	static OraPlPragmaStat()
	{
		InitToken = OraLanguageServices.InitToken;
	}

	/// <summary>Serializer class for OraPlPragmaStat AST nodes.</summary>
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraPlPragmaStat>
	{
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(
			OraPlPragmaStat node,
			SerializerContext ctx)
		{
			// Children are written in a fixed order, and CreateObject must read them back in the
			// same order.
			ctx.Write(node.Pragma);
		}

		protected override OraPlPragmaStat CreateObject(
			SerializerContext ctx)
		{
			return new OraPlPragmaStat(
				(OraPlPragma)ctx.Read(),
				0 /*dummy*/ );
		}
	}

	/// <summary>
	/// This key identifies the serializer for this node type. Changing it makes streams written
	/// earlier unreadable by this serializer.
	/// </summary>
	private const long uniqueKey = 639276723780432524L;

	/// <summary>Builder class for OraPlPragmaStat AST nodes</summary>
	[ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<OraPlPragmaStat>
	{
		private Member<OraPlPragma> pragma;

		public Builder(OraPlPragmaStat origin = null) : base(origin)
		{
			if (origin != null)
			{
				pragma.Value = origin.Pragma;
			}
		}

		/// <summary>Identifies the type of AST objects that are built by this class.</summary>
		/// <returns>One of the values defined in the language syntax</returns>
		///<inheritdoc/>
		[ExcludeFromCodeCoverage]
		public override int TypeId { get { return OraConstants.PlPragmaStat; } }

		/// <summary>
		/// Gets or sets the value for member Pragma.
		/// Throws if set to null.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Thrown when attempted to set a null value</exception>
		[ExcludeFromCodeCoverage]
		public OraPlPragma Pragma
		{
			get { return this.pragma.Value; }
			set
			{
				this.pragma.SetValue(value ?? throw new ArgumentNullException("value", "Pragma value can't be null."), this);
			}
		}

		/// <summary>
		/// Retrieves the builder associated to member Pragma, and takes care of creating one if one is not currently assigned.
		/// </summary>
		/// <param name="factory">Factory used to create one if there's no builder yet.</param>
		/// <returns>The builder for member Pragma</returns>
		[ExcludeFromCodeCoverage]
		public TBuilder GetPragmaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraPlPragma where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.pragma);
		}

		/// <summary>
		/// Sets a builder for member Pragma, adopting any of its future changes
		/// </summary>
		/// <param name="builder">The builder for member Pragma</param>
		[ExcludeFromCodeCoverage]
		public void SetPragmaBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlPragma
		{
			this.pragma.SetBuilder(builder, this);
		}

		/// <summary>
		/// Gets a proxy containing a reference to the member slot for Pragma.
		/// </summary>
		/// <returns>A proxy containing a reference to the member slot for Pragma</returns>
		[ExcludeFromCodeCoverage]
		public MemberProxy<OraPlPragma> GetPragmaSlot()
		{	
			return CreateMemberProxy(this, r => ref r.pragma);
		}

		[ExcludeFromCodeCoverage]
		protected override OraPlPragmaStat BuildImpl()
		{
			// A builder started from an existing node produces a tracked copy of that node, not a
			// freshly emitted one.
			if (this.Origin != null)
				return Origin.Copy(this.pragma.GetValue(), base.CopyTrackerToken);
			try
			{
				return OraEmit.Instance.PlPragmaStat(
					this.pragma.GetValue());	
			}
			catch (ArgumentNullException ex)
			{
				// A missing required member is reported through the builder's own missing-member
				// exception, not as a bare ArgumentNullException.
				throw base.GetMissingMemberException(ex);
			}
		}
	}
}
}
