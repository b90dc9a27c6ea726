/*
 * Defines an immutable SQL syntax-tree node that holds a Vt keyword and a signed numeric literal,
 * usable as an order-sensitive column-definition option. The internal validating constructors
 * reject either child being null, while the error-node constructors keep only a location or raw
 * text and leave both children null. GetSlot, SlotCount, the serializer and Replace all visit the
 * keyword first and then the literal. Copy, Replace and the nested Builder never change an
 * existing node; each one builds a new node through VtEmit.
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
public class VtAccessrankClause: VtCompound, ISqlColumnDefinitionOption, ISqlOrderSensitiveOption
{
	public readonly VtKeyword Accessrank;
	public readonly SqlSignedNumericLiteral NumericConstant;
	/// <summary>
	/// MemberValidation runs inside the this(...) argument list, so the null check happens before
	/// the base constructor. It either throws or returns true, so the ternary always passes
	/// accessrank on unchanged.
	/// </summary>
	internal VtAccessrankClause(VtKeyword accessrank, SqlSignedNumericLiteral numericConstant): this(MemberValidation(accessrank, numericConstant)? accessrank: default(VtKeyword), numericConstant, 0)
	{}
	private static bool MemberValidation(VtKeyword accessrank, SqlSignedNumericLiteral numericConstant)
	{
		// The keyword is checked first, so if both children are null the exception names
		// Accessrank.
		var ex = accessrank == null? "Accessrank": numericConstant == null? "NumericConstant": null;
		if (ex != null)
			throw new ArgumentNullException (ex, "VtAccessrankClause must not contain null members.");
		return true;
	}
	/// <summary>
	/// The unused int only tells this non-validating overload apart from the validating one, and
	/// the serializer rebuilds nodes through it.
	/// </summary>
	protected VtAccessrankClause(VtKeyword accessrank, SqlSignedNumericLiteral numericConstant, int __filler): base(0)
	{
		this.Accessrank = accessrank;
		this.NumericConstant = numericConstant;
	}
	internal VtAccessrankClause(VtKeyword accessrank, SqlSignedNumericLiteral numericConstant, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(accessrank, numericConstant)? accessrank: default(VtKeyword), numericConstant)
	{}
	/// <summary>
	/// Passing false marks a well-formed node at this location, whereas the error-node constructors
	/// below pass true.
	/// </summary>
	protected VtAccessrankClause(ref LocationInfo locationInfo, VtKeyword accessrank, SqlSignedNumericLiteral numericConstant): base(ref locationInfo, false)
	{
		this.Accessrank = accessrank;
		this.NumericConstant = numericConstant;
	}
	protected VtAccessrankClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
	{
	}
	protected internal VtAccessrankClause(Sequence<PlainAtom> text): base(text)
	{
	}
	protected internal VtAccessrankClause(ref LocationInfo locationInfo): base(ref locationInfo, true)
	{
	}
	protected VtAccessrankClause(PlainAtom node): base(node)
	{
	}
	protected override int AstType { get { return VtConstants.AccessrankClause; } }
	/// <summary>
	/// Index 0 is the keyword, filled as an Atom, and index 1 is the literal, filled as a compound.
	/// This matches SlotCount of 2, and any other index throws.
	/// </summary>
	protected override int GetSlot(int index, ref Slot slot)
	{
		if (index == 0) return slot.Fill((Atom)this.Accessrank);
		if (index == 1) return slot.Fill((ICompound)this.NumericConstant);
		throw new ArgumentException("Index out of bounds");
	}
	protected override int SlotCount { get { return 2;  } }
	private static NodeFactory factory;
	/// <summary>
	/// The factory is created on first access and reused after that; it makes error nodes and
	/// builders for this type.
	/// </summary>
	public static Factory<VtAccessrankClause, Builder> Factory {
		get{ return factory??(factory= new NodeFactory()); }
	}
	/// <summary>
	/// This is the key the serializer reports for this node type.
	/// </summary>
	private const long uniqueKey = 639276723730759087L;
	private class NodeFactory : Factory<VtAccessrankClause, Builder>
	{
		protected override VtAccessrankClause CreateErrorNode(ref LocationInfo location)
		{
			return new VtAccessrankClause(ref location);
		}
		protected override VtAccessrankClause CreateErrorNode(Sequence<PlainAtom> text)
		{
			return new VtAccessrankClause(text);
		}
		public override Builder CreateBuilder(VtAccessrankClause node)
		{
			return new VtAccessrankClause.Builder(node);
		}
	}
	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer: Compound.CompoundSerializer<VtAccessrankClause>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// Children are written keyword first and literal second, and CreateObject reads them back
		/// in that same order.
		/// </summary>
		protected override void WriteChildren(VtAccessrankClause node, SerializerContext ctx)
		{
			ctx.Write<VtKeyword>(node.Accessrank);
			ctx.Write<SqlSignedNumericLiteral>(node.NumericConstant);
		}
		protected override VtAccessrankClause CreateObject(SerializerContext ctx)
		{
			return new VtAccessrankClause((VtKeyword)ctx.Read(), (SqlSignedNumericLiteral)ctx.Read(), 0);
		}
	}
	[ExcludeFromCodeCoverage]
	public VtAccessrankClause Copy(SqlSignedNumericLiteral numericConstant = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// A null numericConstant keeps the current literal, so Copy can replace the literal but
		// cannot clear it, and the keyword is always carried over.
		VtAccessrankClause node = VtEmit.Instance.CreateAccessrankClause(Accessrank, numericConstant??NumericConstant);
		TrackCopy(node, trackerTokenSource);
		return node;
	}
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Each child is passed through the replacer context before the node is created again.
		return VtEmit.Instance.CreateAccessrankClause(ctx.Apply<VtKeyword>(Accessrank), ctx.Apply<SqlSignedNumericLiteral>(NumericConstant));
	}
	public const string NodeName = "AccessrankClause";
	[ExcludeFromCodeCoverage]
	public class Builder: CompoundBuilder<VtAccessrankClause>
	{
		/// <summary>
		/// The builder holds only the literal. With an origin, Copy keeps the origin's keyword;
		/// without one, only the literal and Comments are passed to VtEmit.AccessrankClause.
		/// </summary>
		private BaseBuilder.Member<SqlSignedNumericLiteral> numericConstant;
		public Builder (VtAccessrankClause origin = null): base(origin)
		{
			if (origin!=null) {
				this.numericConstant.Value = origin.NumericConstant;
			}
		}
		public override int TypeId { get { return VtConstants.AccessrankClause; } }
		public SqlSignedNumericLiteral NumericConstant {
			get {return this.numericConstant.Value;}
			set {this.numericConstant.SetValue(value??throw new ArgumentNullException("value", "NumericConstant value can't be null."), this);}
		}
		public TBuilder GetNumericConstantBuilder<TNode,TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode: SqlSignedNumericLiteral where TBuilder: BaseBuilder, IAstBuilder<TNode>
		{
			return this.GetBuilder(factory, ref this.numericConstant);
		}
		public void SetNumericConstantBuilder<TNode>(IAstBuilder<TNode> builder) where TNode: SqlSignedNumericLiteral
		{
			this.numericConstant.SetBuilder(builder, this);
		}
		public MemberProxy<SqlSignedNumericLiteral> GetNumericConstantSlot()
		{
			// The lambda returns the field by reference, so the proxy reads and writes this
			// builder's own member.
			return CreateMemberProxy<Builder, SqlSignedNumericLiteral>(this, builder => ref builder.numericConstant);
		}
		protected override VtAccessrankClause BuildImpl()
		{
			// With an origin, the node is copied, and if GetValue yields null, Copy falls back to
			// the origin's literal.
			if (this.Origin!=null)
				return this.Origin.Copy(numericConstant.GetValue(), this.CopyTrackerToken);
			try {
				return VtEmit.Instance.AccessrankClause(numericConstant.GetValue(), Comments);
			} catch(ArgumentNullException ex) {
				throw GetMissingMemberException(ex);
			}
		}
	}
}
}
