/*
 * Defines an immutable syntax node that holds a keyword and a condition expression, along with its
 * validated constructors, slot access, serializer, builder and copy and replace support. The
 * internal constructors run MemberValidation before they delegate to protected constructors that
 * only store the fields. The error-node constructors skip validation and leave both members null.
 * The serializer writes NullIf and then Condition, and reads them back in the same order through
 * the unvalidated filler constructor. The Builder edits only Condition: building either copies the
 * origin, keeping its NullIf, or hands the condition and comments to TdsEmit.
 */
using System;
using System.Linq;
using SnowFlake.Common.Script.Ast;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.T12Data.Script.Ast
{
	/// <summary>
	/// Represents a TdsMLNullIfExpression.
	/// </summary>
	public class TdsMLNullIfExpression : TdsStat, IMLoadAst
	{
		
		
		/// <summary>
		/// Represents the nullIf of this TdsMLNullIfExpression.
		/// </summary>
		public readonly TdsKeyword NullIf;
		/// <summary>
		/// Represents the condition of this TdsMLNullIfExpression.
		/// </summary>
		public readonly TdsExpr Condition;
		/// <summary>
		/// The name of the node.
		/// </summary>
		public new const string NodeName = @"MLNullIfExpression";
		
		/// <summary>
		/// MemberValidation runs inside the chaining argument, so a null member throws before any
		/// base constructor runs. The ternary always yields nullIf, because validation either
		/// returns true or throws. The 0 selects the filler overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLNullIfExpression(TdsKeyword nullIf, TdsExpr condition)
		    : this(MemberValidation(nullIf, condition) ? nullIf : null, condition, 0)
		{
			
		}
		
		/// <summary>
		/// Reports only the first null member, in field order. For example, if both arguments are
		/// null, the exception names "NullIf" and not "Condition". It returns true so it can sit
		/// inside a constructor-chaining expression.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword nullIf, TdsExpr condition)
		{
		    string invalidMemberName = null;
		    // The ?? keeps a name that was already found, so a later check cannot overwrite it.
		    invalidMemberName = invalidMemberName ?? ((nullIf == null) ? "NullIf" : null);
		    invalidMemberName = invalidMemberName ?? ((condition == null) ? "Condition" : null);
		    if (invalidMemberName != null)
		        throw new ArgumentNullException(invalidMemberName, "TdsMLNullIfExpression must not contain null members.");
		    return true;
		}
		
		/// <summary>
		/// The unused __filler argument only tells this overload apart from the validating one.
		/// Nothing is checked here, so callers such as the serializer must pass non-null children
		/// themselves.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLNullIfExpression(TdsKeyword nullIf, TdsExpr condition, int __filler)
		    : base(default(int))
		{
		    this.NullIf = nullIf;
		    this.Condition = condition;
		}
		
		/// <summary>
		/// Does the same validation as the plain constructor but records a source location. Putting
		/// locationInfo first selects the protected overload, which tells the base that this is not
		/// an error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsMLNullIfExpression(TdsKeyword nullIf, TdsExpr condition, ref LocationInfo locationInfo)
		    : this(ref locationInfo, 	MemberValidation(nullIf, condition) ? nullIf : null,
		    							condition)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsMLNullIfExpression(ref LocationInfo locationInfo, TdsKeyword nullIf, TdsExpr condition)
		    : base(ref locationInfo, false)
		{
		   this.NullIf = nullIf;
		   this.Condition = condition;
		}
		
		/// <summary>
		/// Passes isError through to the base and leaves NullIf and Condition null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsMLNullIfExpression(ref LocationInfo locationInfo, bool isError)
		    : base(ref locationInfo, isError)
		{
		    
		}
		
		/// <summary>
		/// Builds an error node from raw text atoms, and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLNullIfExpression(Sequence<PlainAtom> text)
		    : base(text)
		{
		    
		}
		
		/// <summary>
		/// Builds an error node that has only a location; it always passes true for isError.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsMLNullIfExpression(ref LocationInfo locationInfo)
		    : base(ref locationInfo, true) { }
		
		[ExcludeFromCodeCoverage]
		protected TdsMLNullIfExpression(PlainAtom node)
		    : base(node)
		{ }
		
		
		/// <summary>
		/// Uses the same constant as Builder.TypeId, which ties the node and its builder to one
		/// node kind.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return TdsConstants.MLNullIfExpression; } }
		
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
		    // Slot indices follow field order: 0 is NullIf and 1 is Condition. Any other index
		    // throws, which matches SlotCount of 2.
		    switch (index)
		    {
		        case 0: return slot.Fill(this.NullIf);
		        case 1: return slot.Fill(this.Condition);
		        default: throw new ArgumentException("Index out of bounds");
		
		    }
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		
		/// <summary>
		/// Created on the first read of Factory and reused after that; the new modifier hides the
		/// base class's static field.
		/// </summary>
		static new NodeFactory factory;
		
		[ExcludeFromCodeCoverage]
		public static new Factory<TdsMLNullIfExpression, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdsMLNullIfExpression, Builder>
		{
		    /// <summary>
		    /// Error nodes go through the unvalidated constructors, so they can exist without
		    /// members.
		    /// </summary>
		    protected override TdsMLNullIfExpression CreateErrorNode(ref LocationInfo location)
		    {
		        return new TdsMLNullIfExpression(ref location);
		    }
		
		    protected override TdsMLNullIfExpression CreateErrorNode(Sequence<PlainAtom> text)
		    {
		        return new TdsMLNullIfExpression(text);
		    }
		
		    public override Builder CreateBuilder(TdsMLNullIfExpression node)
		    {
		        return new Builder(node);
		    }
		}
		
		/// <summary>
		/// Returned by Serializer.Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723739035945L;
		
		/// <summary>
		/// The MEF Export attribute makes this serializer discoverable as an ISerializerDelegate
		/// through composition.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<TdsMLNullIfExpression>
		{
		    public override long Key { get { return uniqueKey; } }
		
		    protected override void WriteChildren(TdsMLNullIfExpression node, SerializerContext ctx)
		    {
		        // The write order must match the read order in CreateObject: NullIf first, then
		        // Condition.
		        ctx.Write(node.NullIf);
		        ctx.Write(node.Condition);
		    }
		
		    protected override TdsMLNullIfExpression CreateObject(SerializerContext ctx)
		    {
		        // C# evaluates arguments from left to right, so the first Read becomes NullIf and
		        // the second becomes Condition, mirroring WriteChildren.
		        return new TdsMLNullIfExpression((TdsKeyword) ctx.Read(),(TdsExpr) ctx.Read(), default(int));
		    }
		}
		
		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<TdsMLNullIfExpression>
		{
		    /// <summary>
		    /// Only Condition is tracked here. NullIf cannot be edited and is carried over from
		    /// Origin when the builder copies.
		    /// </summary>
		    Member<TdsExpr> condition;
		
		    public Builder(TdsMLNullIfExpression origin = null)
		        : base(origin)  
		    {
		        if (origin != null)
		        {
		            this.condition.Value 	= origin.Condition;
		        }
		    }
		
		    public override int TypeId { get { return TdsConstants.MLNullIfExpression; } }
		    
		    public TdsExpr Condition
		    {
		        get{ return this.condition.Value; }
		        // The throw expression rejects null before SetValue runs, so the member is left
		        // unchanged when the input is bad.
		        set{ this.condition.SetValue(value ?? throw new ArgumentNullException("value", @"Condition value can't be null."), this); }
		    }
		    /// <summary>
		    /// Provides a builder for the Condition. If the Condition is null, then a new builder will be
		    /// created by using the provided factory.
		    /// </summary>
		    public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		        where TNode : TdsExpr
		        where TBuilder : BaseBuilder, IAstBuilder<TNode>
		     {
		        // Passes the condition member by reference, so GetBuilder can create a child
		        // builder and store it in the field.
		        return GetBuilder(factory, ref condition);
		     }
		    /// <summary>
		    /// Sets a builder as the builder of specified slot..
		    /// </summary>
		    public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
		        where TNode : TdsExpr
		    {
		        condition.SetBuilder(builder, this);
		    }
		
		    /// <summary>
		    /// Provides a MemberProxy that it be assigned from nodes that have a base type of TdsExpr.
		    /// </summary>
		    public MemberProxy<TdsExpr> GetConditionSlot()
		    {
		        // The ref-returning lambda lets the proxy read and assign the builder's condition
		        // field in place.
		        return CreateMemberProxy(this, b => ref b.condition);
		    }
		
		    protected override TdsMLNullIfExpression BuildImpl()
		    {
		        // When an origin exists, Copy keeps the origin's NullIf and swaps in the current
		        // condition value. Otherwise TdsEmit receives only the condition and the comments.
		        if (Origin != null)
		            return Origin.Copy(condition.GetValue(), CopyTrackerToken);
		        try
		        {
		            return TdsEmit.Instance.MLNullIfExpression(condition.GetValue(), Comments);
		        }
		        catch (ArgumentNullException ex)
		        {
		            // An ArgumentNullException thrown during emission, for example when no
		            // condition was set, is rethrown as a missing-member error.
		            throw GetMissingMemberException(ex);
		        }
		    }
		}
		
		/// <summary>
		/// A null condition keeps the current one, and NullIf is always reused. TrackCopy records
		/// the link between this node and the copy, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsMLNullIfExpression Copy(TdsExpr condition = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
		    var copy = TdsEmit.Instance.CreateMLNullIfExpression(this.NullIf, condition ?? this.Condition);
		    this.TrackCopy(copy, trackerTokenSource);
		    return copy;
		}
		
		/// <summary>
		/// Applies the replacer context to each child in slot order and builds a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{   
		    return TdsEmit.Instance.CreateMLNullIfExpression(
		                      ctx.Apply(this.NullIf), ctx.Apply(this.Condition));
		}
	}

}
