/*
 * Represents the MAXSIZE item of a storage clause as an immutable node with one required child, an
 * OraMaxSizeClause. Internal constructors reject a null child before delegating to the protected
 * constructors that store it, and GetSlot/SlotCount expose that child as slot 0. The nested
 * Builder is the mutable counterpart: it collects the child and then produces a node through
 * OraEmit. Copy and Replace also rebuild nodes through OraEmit. The Serializer writes the single
 * child and recreates the node from it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Sql.Ast {
[ExcludeFromCodeCoverage()]
public class OraStorageMaxSize : OraStorageClauseItem
{
	public readonly OraMaxSizeClause SizeClause;
	public const string NodeName = "StorageMaxSize";
	private const long uniqueKey = 639276723778408640;
	internal OraStorageMaxSize(OraMaxSizeClause sizeClause)
		: this(OraStorageMaxSize.MemberValidation(sizeClause) ? sizeClause : null, 0) { }
	private static bool MemberValidation(OraMaxSizeClause sizeClause)
	{
		var param = sizeClause == null ? "SizeClause" : null;
		if(param != null)
			throw new System.ArgumentNullException(param, "OraStorageMaxSize must not contain null members.");
		return true;
	}
	
	/// <summary>
	/// The int argument only separates this overload from the validating internal one. Callers
	/// reaching it directly, such as the serializer, skip the null check.
	/// </summary>
	protected OraStorageMaxSize(OraMaxSizeClause sizeClause, int __filler)
		: base(0)
	{
		
		SizeClause = sizeClause;
	}
	
	internal OraStorageMaxSize(OraMaxSizeClause sizeClause, ref LocationInfo locationInfo)
		: this(ref locationInfo, OraStorageMaxSize.MemberValidation(sizeClause) ? sizeClause : null) { }
	/// <summary>
	/// Builds a non-error node at a known source location; it passes false as isError.
	/// </summary>
	protected OraStorageMaxSize(ref LocationInfo locationInfo, OraMaxSizeClause sizeClause)
		: base(ref locationInfo, false)
	{
		
		SizeClause = sizeClause;
	}
	
	protected OraStorageMaxSize (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
	protected internal OraStorageMaxSize(Sequence<PlainAtom> text) : base(text) { }
	protected internal OraStorageMaxSize(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
	protected OraStorageMaxSize(PlainAtom node) : base(node) { }
	protected override int AstType {
		get {
			return OraConstants.StorageMaxSize;
		}
	}
	/// <summary>
	/// Slot 0 is the only child, matching SlotCount of 1, and any other index throws
	/// ArgumentException.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0: return slot.Fill(SizeClause);
			default: throw new System.ArgumentException("Index out of bounds");
		}
	}
	protected override int SlotCount { get { return 1; } }
	private class NodeFactory : Factory<OraStorageMaxSize, OraStorageMaxSize.Builder>
	{
		protected override OraStorageMaxSize CreateErrorNode (ref LocationInfo location) { return new OraStorageMaxSize(ref location); }
		protected override OraStorageMaxSize CreateErrorNode (Sequence<PlainAtom> text) { return new OraStorageMaxSize(text); }
		public override OraStorageMaxSize.Builder CreateBuilder (OraStorageMaxSize node) { return new OraStorageMaxSize.Builder(node); }
	}
	private static NodeFactory factory;
	public static Factory<OraStorageMaxSize, OraStorageMaxSize.Builder> Factory
	{
		// The factory is created on the first access and then reused from the static field.
		get {	return factory ?? (factory = new OraStorageMaxSize.NodeFactory());}
	}
	public new class Builder : CompoundBuilder<OraStorageMaxSize>
	{
		private Member<OraMaxSizeClause> sizeClause;
		/// <summary>
		/// Seeding from an existing node lets a caller edit a copy of it instead of starting empty.
		/// </summary>
		public Builder(OraStorageMaxSize origin = null) : base(origin) { if(origin != null) {
			sizeClause.Value = origin.SizeClause;} }
		public override int TypeId {
			get {
				return OraConstants.StorageMaxSize;
			}
		}
		public OraMaxSizeClause SizeClause {
			get {
				return this.sizeClause.Value;}
			// Null is rejected at assignment, so a missing child can only come from never setting
			// the member.
			set {this.sizeClause.SetValue(value ?? throw new System.ArgumentNullException("value", "SizeClause value can't be null."), this);}}
		public TBuilder GetSizeClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraMaxSizeClause where TBuilder : BaseBuilder, IAstBuilder<TNode> { return this.GetBuilder<OraMaxSizeClause, TNode, TBuilder>(factory, ref sizeClause);}
		public OraMaxSizeClause.Builder GetSizeClauseBuilder() { return this.GetSizeClauseBuilder<OraMaxSizeClause, OraMaxSizeClause.Builder>(OraMaxSizeClause.Factory);}
		public void SetSizeClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraMaxSizeClause { this.sizeClause.SetBuilder(builder, this);}
		public MemberProxy<OraMaxSizeClause> GetSizeClauseSlot() { return CreateMemberProxy<OraStorageMaxSize.Builder, OraMaxSizeClause>(this, (b => ref b.sizeClause));}
		protected override OraStorageMaxSize BuildImpl()
		{
			try
			{
				return OraEmit.Instance.StorageMaxSize(sizeClause.GetValue());
			}
			catch(System.ArgumentNullException ex) { throw GetMissingMemberException(ex); }
		}
	}
	/// <summary>
	/// sizeOrKeyword and the tracker source are passed through to the child's own Copy. Once the
	/// new node exists, TrackCopy records it against the same tracker source.
	/// </summary>
	public OraStorageMaxSize Copy(Choice<OraSizeClause, OraKeyword> sizeOrKeyword = default(Choice<OraSizeClause, OraKeyword>), ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = OraEmit.Instance.CreateStorageMaxSize(this.SizeClause.Copy(sizeOrKeyword, trackerTokenSource));
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}
	
	protected override Compound Replace(ReplacerContext ctx)
	{
		// The context is applied to the child, and a new node is created from its result.
		return OraEmit.Instance.CreateStorageMaxSize(ctx.Apply(SizeClause));
	}
	
	[ExcludeFromCodeCoverage()]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<OraStorageMaxSize>
	{
		/// <summary>
		/// The constant key ties serialized data to this node type.
		/// </summary>
		public override long Key { get { return OraStorageMaxSize.uniqueKey; } }protected override void WriteChildren(OraStorageMaxSize node, SerializerContext ctx)
		{
			ctx.Write(node.SizeClause);
		}
		protected override OraStorageMaxSize CreateObject(SerializerContext ctx)
		{
			// Reads the one child written by WriteChildren and casts it back to OraMaxSizeClause.
			return new OraStorageMaxSize((OraMaxSizeClause)(object)ctx.Read(), 0);
		}
	}
}
}
