/*
 * Defines an immutable SQL syntax-tree node for a projections option made of two keywords, an ANSI
 * All keyword followed by a Vt Projections keyword. The validating constructors reject a null
 * keyword, while the error-node constructors keep only a location or raw text. Both children are
 * plain keywords, so Copy takes no replacement values and the nested Builder stores no members. A
 * fresh build passes only the builder's comments to VtEmit.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
#pragma warning disable 109

namespace Miberia.Vt.Sql.Ast
{
[ExcludeFromCodeCoverage]
public class VtAllProjections: VtProjectionsOption
{
	public readonly SqlKeyword All;
	public readonly VtKeyword Projections;
	/// <summary>
	/// The validation call sits in the this(...) arguments so it runs before the base constructor;
	/// because it returns true or throws, the ternary always yields all.
	/// </summary>
	internal VtAllProjections(SqlKeyword all, VtKeyword projections): this(MemberValidation(all, projections)? all: default(SqlKeyword), projections, 0)
	{}
	private static bool MemberValidation(SqlKeyword all, VtKeyword projections)
	{
		// All is tested first, so if both keywords are null the exception names All.
		var ex = all == null? "All": projections == null? "Projections": null;
		if (ex != null)
			throw new ArgumentNullException (ex, "VtAllProjections must not contain null members.");
		return true;
	}
	/// <summary>
	/// The int only selects this non-validating overload, which the serializer uses.
	/// </summary>
	protected VtAllProjections(SqlKeyword all, VtKeyword projections, int __filler): base(0)
	{
		this.All = all;
		this.Projections = projections;
	}
	internal VtAllProjections(SqlKeyword all, VtKeyword projections, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(all, projections)? all: default(SqlKeyword), projections)
	{}
	/// <summary>
	/// Passing false marks a well-formed node, while the error-node constructors below pass true
	/// and leave both keywords null.
	/// </summary>
	protected VtAllProjections(ref LocationInfo locationInfo, SqlKeyword all, VtKeyword projections): base(ref locationInfo, false)
	{
		this.All = all;
		this.Projections = projections;
	}
	protected VtAllProjections(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}
	protected internal VtAllProjections(Sequence<PlainAtom> text): base(text)
	{
	}
	protected internal VtAllProjections(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
	}
	protected VtAllProjections(PlainAtom node): base(node)
	{
	}
	protected override int AstType { get { return VtConstants.AllProjections; } }
	/// <summary>
	/// Both children are keywords, so each one is filled as an Atom: slot 0 is All and slot 1 is
	/// Projections, matching SlotCount.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0) return slot.Fill((Atom)this.All);
		if (index == 1) return slot.Fill((Atom)this.Projections);
		throw new ArgumentException("Index out of bounds");
	}
	protected override int SlotCount { get { return 2;  } }
	private static NodeFactory factory;
	public static Factory<VtAllProjections, Builder> Factory {
		get{ return factory??(factory= new NodeFactory()); }
	}
	private const long uniqueKey = 639276723730761325L;
	private class NodeFactory : Factory<VtAllProjections, Builder>
	{
		protected override VtAllProjections CreateErrorNode(ref LocationInfo location)
		{
			return new VtAllProjections(ref location);
		}
		protected override VtAllProjections CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new VtAllProjections(text);
		}
		public override Builder CreateBuilder(VtAllProjections node)
		{
			return new VtAllProjections.Builder(node);
		}
	}
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: Compound.CompoundSerializer<VtAllProjections>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// CreateObject reads the keywords back in the order they are written here.
		/// </summary>
		protected override void WriteChildren(VtAllProjections node, SerializerContext ctx)
		{
			ctx.Write<SqlKeyword>(node.All);
			ctx.Write<VtKeyword>(node.Projections);
		}
		protected override VtAllProjections CreateObject(SerializerContext ctx)
		{
			return new VtAllProjections((SqlKeyword)ctx.Read(), (VtKeyword)ctx.Read(), 0);
		}
	}
	[ExcludeFromCodeCoverage]
	public VtAllProjections Copy(ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// The node is rebuilt from the same two keywords through VtEmit, and TrackCopy then
		// receives the new node and the optional token source.
		VtAllProjections node = VtEmit.Instance.CreateAllProjections(All, Projections);
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each keyword passes through the replacer context, so a replaced keyword produces a new
		// node.
		return VtEmit.Instance.CreateAllProjections(ctx.Apply<SqlKeyword>(All), ctx.Apply<VtKeyword>(Projections));
	}
	public const string NodeName = "AllProjections";
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<VtAllProjections>
	{
		/// <summary>
		/// No members are kept; the origin, if any, is what BuildImpl copies.
		/// </summary>
		public Builder (VtAllProjections origin = null): base(origin)
		{
		}
		public override int TypeId { get { return VtConstants.AllProjections; } }
		protected override VtAllProjections BuildImpl()
		{
			// With an origin, the build is a plain copy. Otherwise only Comments reach
			// VtEmit.AllProjections, and an ArgumentNullException is turned into the
			// missing-member exception.
			if (this.Origin!=null)
				return this.Origin.Copy(this.CopyTrackerToken);
			try {
				return VtEmit.Instance.AllProjections(Comments);
			} catch(ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
