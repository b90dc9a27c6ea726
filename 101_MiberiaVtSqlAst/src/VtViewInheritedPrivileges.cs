/*
 * Defines a view-specification node that wraps one VtInheritedPrivileges child. It derives from
 * the ANSI SqlViewSpecification rather than VtCompound, so it repeats VtCompound's InitToken
 * reads, static constructor and Services override itself. The single child is slot 0, is written
 * and read back by the serializer, and is passed through the replacer in Replace. Copy forwards
 * its include/exclude and schema arguments to the child's own Copy, and the nested Builder always
 * creates a new node from its include member.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Zenletia.Common;
#pragma warning disable 109

namespace Miberia.Vt.Sql.Ast
{
[ExcludeFromCodeCoverage]
public class VtViewInheritedPrivileges : AnsiSql.AST.SqlViewSpecification
{
	public readonly VtInheritedPrivileges Include;
	public const string NodeName = "ViewInheritedPrivileges";
	/// <summary>
	/// The static constructor sets this from VtLanguageServices.InitToken, and every constructor
	/// reads it, as in VtCompound.
	/// </summary>
	private static readonly Nil InitToken;
	/// <summary>
	/// Validation runs inside the this(...) arguments, so a null include throws before the base
	/// constructor; otherwise the ternary yields include unchanged.
	/// </summary>
	internal VtViewInheritedPrivileges(VtInheritedPrivileges include): this(MemberValidation(include)? include: default(VtInheritedPrivileges), 0)
	{}
	private static bool MemberValidation(VtInheritedPrivileges include)
	{
		var ex = include == null? "Include": null;
		if (ex != null)
			throw new ArgumentNullException (ex, "VtViewInheritedPrivileges must not contain null members.");
		return true;
	}
	/// <summary>
	/// The int only selects this non-validating overload, which the serializer uses to rebuild from
	/// the child it has read.
	/// </summary>
	protected VtViewInheritedPrivileges(VtInheritedPrivileges include, int __filler): base(0)
	{
		var _ =InitToken;
		this.Include = include;
	}
	internal VtViewInheritedPrivileges(VtInheritedPrivileges include, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(include)? include: default(VtInheritedPrivileges))
	{}
	/// <summary>
	/// Passing false marks a well-formed node, while the error-node constructors below pass true
	/// and leave Include null.
	/// </summary>
	protected VtViewInheritedPrivileges(ref LocationInfo locationInfo, VtInheritedPrivileges include): base(ref locationInfo, false)
	{
		var _ = InitToken;
		this.Include = include;
	}
	protected VtViewInheritedPrivileges(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
		var _ =InitToken;
	}
	protected internal VtViewInheritedPrivileges(Sequence<PlainAtom> text): base(text)
	{
		var _ =InitToken;
	}
	protected internal VtViewInheritedPrivileges(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
		var _ =InitToken;
	}
	protected VtViewInheritedPrivileges(PlainAtom node): base(node)
	{
		var _ =InitToken;
	}
	protected override int AstType { get { return VtConstants.ViewInheritedPrivileges; } }
	/// <summary>
	/// Only index 0 is valid, matching SlotCount of 1, and it is filled as a compound.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0) return slot.Fill((ICompound)this.Include);
		throw new ArgumentException("Index out of bounds");
	}
	protected override int SlotCount { get { return 1;  } }
	private static NodeFactory factory;
	public static Factory<VtViewInheritedPrivileges, Builder> Factory {
		get{ return factory??(factory= new NodeFactory()); }
	}
	private const long uniqueKey = 639276723730756889L;
	private class NodeFactory : Factory<VtViewInheritedPrivileges, Builder>
	{
		protected override VtViewInheritedPrivileges CreateErrorNode(ref LocationInfo location)
		{
			return new VtViewInheritedPrivileges(ref location);
		}
		protected override VtViewInheritedPrivileges CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new VtViewInheritedPrivileges(text);
		}
		public override Builder CreateBuilder(VtViewInheritedPrivileges node)
		{
			return new VtViewInheritedPrivileges.Builder(node);
		}
	}
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: Compound.CompoundSerializer<VtViewInheritedPrivileges>
	{
		public override long Key { get { return uniqueKey; } }
		protected override void WriteChildren(VtViewInheritedPrivileges node, SerializerContext ctx)
		{
			ctx.Write<VtInheritedPrivileges>(node.Include);
		}
		protected override VtViewInheritedPrivileges CreateObject(SerializerContext ctx)
		{
			return new VtViewInheritedPrivileges((VtInheritedPrivileges)ctx.Read(), 0);
		}
	}
	/// <summary>
	/// This Copy hides the base Copy. includeExclude and schema, null by default, are handed to
	/// Include.Copy, and the same token source goes both to that call and to TrackCopy for the new
	/// wrapper.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public new VtViewInheritedPrivileges Copy(SqlIncludeExcludeKeyword includeExclude = null, bool? schema = null, 
		ICopyTrackerTokenSource trackerTokenSource = null)
	{
		VtViewInheritedPrivileges node = VtEmit.Instance.CreateViewInheritedPrivileges(Include.Copy(includeExclude, schema, trackerTokenSource));
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	protected override Compound Replace(ReplacerContext ctx)
	{
		// The child passes through the replacer context and the wrapper is created again around
		// the result.
		return VtEmit.Instance.CreateViewInheritedPrivileges(ctx.Apply<VtInheritedPrivileges>(Include));
	}
	/// <summary>
	/// Needed here because this class does not inherit VtCompound's override.
	/// </summary>
	[ExcludeFromCodeCoverage]
	public override LanguageServices Services { get { return VtLanguageServices.Instance; } }
	/// <summary>
	/// Reading VtLanguageServices.InitToken makes its static initialization run before the first
	/// instance of this class is built.
	/// </summary>
	static VtViewInheritedPrivileges()
	{
		InitToken = VtLanguageServices.InitToken;
	}
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<VtViewInheritedPrivileges>
	{
		private BaseBuilder.Member<VtInheritedPrivileges> include;
		public Builder (VtViewInheritedPrivileges origin = null): base(origin)
		{
			if (origin!=null) {
				// With an origin, its child is preloaded, so building without changes yields a new
				// node around that same child.
				this.include.Value = origin.Include;
			}
		}
		public override int TypeId { get { return VtConstants.ViewInheritedPrivileges; } }
		public VtInheritedPrivileges Include {
			get {return this.include.Value;}
			set {this.include.SetValue(value??throw new ArgumentNullException("value", "Include value can't be null."), this);}
		}
		public TBuilder GetIncludeBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: VtInheritedPrivileges where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.include);
		}
		public void SetIncludeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: VtInheritedPrivileges
		{
			this.include.SetBuilder(builder, this);
		}
		public MemberProxy<VtInheritedPrivileges> GetIncludeSlot()
		{
			return CreateMemberProxy<Builder, VtInheritedPrivileges>(this, builder => ref builder.include);
		}
		/// <summary>
		/// Origin is not consulted here; every build goes through VtEmit.ViewInheritedPrivileges,
		/// and an ArgumentNullException is rethrown as the missing-member exception.
		/// </summary>
		protected override VtViewInheritedPrivileges BuildImpl()
		{
			try {
				return VtEmit.Instance.ViewInheritedPrivileges(include.GetValue());
			} catch(ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
