/*
 * An immutable syntax-tree column-option node with two children: a keyword stored as Old_Value and
 * a literal expression stored as Variable. The internal constructors check both children for null
 * and then hand off to protected constructors that only assign fields. The error constructors
 * leave both children null. GetSlot, SlotCount and the Serializer all visit the children in the
 * same order, Old_Value then Variable. The nested Builder lets only Variable change: built from an
 * existing node it copies that node, otherwise it asks OrasEmit.Instance for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
namespace Miberia.Ora.Script.Ast
{
	public class OrasOldValueClause : OrasColumnOption
	{
		public readonly OrasKeyword Old_Value;
		public readonly OrasLiteralExpr Variable;
		/// <summary>
		/// Name of Abstract Syntax Tree node OrasOldValueClause
		/// </summary>
		public new const string NodeName = "OldValueClause";
		/// <summary>
		/// Created on the first read of Factory and reused after that.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// The Serializer returns this as its Key to tell this node type apart from others.
		/// </summary>
		const long uniqueKey = 639276724017975885L;
		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null child throws before
		/// any base constructor runs; when it returns, the ternary always passes old_Value through
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OrasOldValueClause(OrasKeyword old_Value, OrasLiteralExpr variable) : this(MemberValidation(old_Value, variable) ? old_Value : null, variable, 0)
		{
		}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(OrasKeyword old_Value, OrasLiteralExpr variable)
		{
    		// Old_Value is checked first, so if both children are null the exception names
    		// "Old_Value".
    		var errorMember = old_Value == null ? "Old_Value" : variable == null ? "Variable" : null;
    		if (errorMember != null) {
    			throw new ArgumentNullException(errorMember, "OrasOldValueClause must not contain null members.");
    		}
    		// The bool result exists only so the check can be used inside a constructor
    		// initializer.
    		return true;
		}
		/// <summary>
		/// This constructor does not check for null, and the int parameter only picks the overload;
		/// Serializer.CreateObject uses it, so deserialized nodes skip MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OrasOldValueClause(OrasKeyword old_Value, OrasLiteralExpr variable, int __filler) : base(0)
		{
			Old_Value = old_Value;
			Variable = variable;
		}
		[ExcludeFromCodeCoverage]
		internal OrasOldValueClause(OrasKeyword old_Value, OrasLiteralExpr variable, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(old_Value, variable) ? old_Value : null, variable)
		{
		}
		[ExcludeFromCodeCoverage]
		protected OrasOldValueClause(ref LocationInfo locationInfo, OrasKeyword old_Value, OrasLiteralExpr variable) : base(ref locationInfo, false)
		{
			Old_Value = old_Value;
			Variable = variable;
		}
		[ExcludeFromCodeCoverage]
		protected OrasOldValueClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
		}
		[ExcludeFromCodeCoverage]
		protected internal OrasOldValueClause(Sequence<PlainAtom> text) : base(text)
        {
		}
		/// <summary>
		/// This builds an error node with no children, so Old_Value and Variable stay null;
		/// NodeFactory uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OrasOldValueClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
		}
		[ExcludeFromCodeCoverage]
		protected OrasOldValueClause(PlainAtom node) : base(node)
		{
		}
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OrasConstants.OldValueClause; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// The index order here must match SlotCount (2) and the Serializer's write order.
			switch (index) {
				case 0: return slot.Fill(Old_Value);
				case 1: return slot.Fill(Variable);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		/// <summary>
		/// Provides access to the Factory for node OrasOldValueClause
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<OrasOldValueClause, Builder> Factory
		{
    		get {
    			return factory ?? (factory = new NodeFactory());
    		}
		}
		[ExcludeFromCodeCoverage]
		public OrasOldValueClause Copy(OrasLiteralExpr variable = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Old_Value is always kept, and a null variable means "keep the current Variable", so
			// Copy cannot clear it.
			var copy = OrasEmit.Instance.CreateOldValueClause(Old_Value, variable ?? Variable);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// This rebuilds the node with each child passed through the replacer context.
			return OrasEmit.Instance.CreateOldValueClause(ctx.Apply(Old_Value), ctx.Apply(Variable));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<OrasOldValueClause, Builder>
		{
			protected override OrasOldValueClause CreateErrorNode(ref LocationInfo location)
			{
				return new OrasOldValueClause(ref location);
			}
			protected override OrasOldValueClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OrasOldValueClause(text);
			}
			public override Builder CreateBuilder(OrasOldValueClause node)
			{
				return new Builder(node);
			}
		}
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<OrasOldValueClause>
		{
			public override long Key { get { return uniqueKey; } }
			protected override void WriteChildren(OrasOldValueClause node, SerializerContext ctx)
			{
				// CreateObject reads in this same order; C# evaluates its two ctx.Read() casts
				// left to right, so the first value read becomes Old_Value.
				ctx.Write(node.Old_Value);
				ctx.Write(node.Variable);
			}
			protected override OrasOldValueClause CreateObject(SerializerContext ctx)
			{
				return new OrasOldValueClause((OrasKeyword) ctx.Read(), (OrasLiteralExpr) ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OrasOldValueClause>
		{
			/// <summary>
			/// Only Variable is editable, and Old_Value has no builder member.
			/// </summary>
			BaseBuilder.Member<OrasLiteralExpr> variable;
			public Builder(OrasOldValueClause origin = null) : base(origin)
            {
            	if (origin != null) {
					variable.Value = origin.Variable;
            	}
			}
			public override int TypeId
			{
				get {
					return OrasConstants.OldValueClause;
				}
			}
			public OrasLiteralExpr Variable
			{
	    		get {
	    			return variable.Value;
	    		}
	    		set {
	    			// Null is rejected whether or not the builder has an origin.
	    			variable.SetValue(value ?? throw new ArgumentNullException("value", "Variable value can't be null."), this);
	    		}
			}
	    	public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			  where TNode : OrasLiteralExpr
			  where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
	    		return GetBuilder(factory, ref variable);
			}
			public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
			{
				variable.SetBuilder(builder, this);
			}
	    	public MemberProxy<OrasLiteralExpr> GetVariableSlot()
	    		=> CreateMemberProxy(this, builder => ref builder.variable);
			protected override OrasOldValueClause BuildImpl()
			{
	
			  // With an origin, the result is a copy of that node with its Old_Value; builder
			  // Comments are passed only on the branch below.
			  if (Origin != null) { return Origin.Copy(variable.GetValue(), CopyTrackerToken); }
	
	    		try {
	    			// An ArgumentNullException from a missing member is turned into the builder's
	    			// missing-member exception.
	    			return OrasEmit.Instance.OldValueClause(variable.GetValue(), Comments);
	    		} catch (ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
