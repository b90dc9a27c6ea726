using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using StreamCallback = System.Action<System.IO.Stream>;
namespace Zenletia.JavaScript.AST
{
#line 1 "AST/Operations.t4"
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.JavaScript.AST;
using Zenletia.Common.Text;
using Zenletia.Common.Serialization;
using StreamCallback = System.Action<System.IO.Stream>;
#line 22 "AST/Operations.g.cs"
	
public class JSBitOr : JSBinaryOperation
{

	public const string NodeName = "BitOr";
	
	public JSOperator BitOr { get { return Operator; } }
	
	public override Precedence Precedence
	{
		get
		{
#line 1 "AST/CSharp/CSharpExpr.tt"
return Zenletia.JavaScript.AST.Precedence.LogicalOr;
#line 55 "AST/Operations.g.cs"
		}
	}


	[ExcludeFromCodeCoverage]
	internal JSBitOr(JSExpr left, JSOperator @operator, JSExpr right): this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0){
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right){
		var memberName = (left == null ? "Left" : null)
		?? (@operator == null ? "Operator" : null)
		?? (right == null ? "Right" : null);
		if (memberName != null) throw new ArgumentNullException(memberName, "JSBitOr must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected JSBitOr(JSExpr left, JSOperator @operator, JSExpr right, int __filler): base(left, @operator, right, 0){
	}


	[ExcludeFromCodeCoverage]
	internal JSBitOr(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right){
	}

	[ExcludeFromCodeCoverage]
	protected JSBitOr(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right): base(ref locationInfo, left, @operator, right){
	}

	[ExcludeFromCodeCoverage]
	protected JSBitOr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){
	}

[ExcludeFromCodeCoverage]
	protected internal JSBitOr(Sequence<PlainAtom> text) : base(text) { }

[ExcludeFromCodeCoverage]
	protected internal JSBitOr(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

[ExcludeFromCodeCoverage]
	protected JSBitOr(PlainAtom node) : base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return JSConstants.BitOr; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(Left);
			case 1:
				return slot.Fill(this.Operator);
			case 2:
				return slot.Fill(Right);
			default: 
				throw new ArgumentException("Index out of bounds");
		}
	} 

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {get { return 3; }} 

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static new Factory<JSBitOr, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	sealed class NodeFactory : Factory<JSBitOr, Builder> 
	{
		protected override  JSBitOr CreateErrorNode (ref LocationInfo location) { return new JSBitOr(ref location); }
		protected override  JSBitOr CreateErrorNode(Sequence<PlainAtom> text) { return new JSBitOr(text); }
		public override  Builder CreateBuilder (JSBitOr node) { return new Builder(node); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<JSBitOr>
	{
		const long uniqueKey = 635931956084396152;
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(JSBitOr node, SerializerContext ctx)
		{
			ctx.Write(node.Left);
			ctx.Write(node.Operator);
			ctx.Write(node.Right);
		}

		protected override  JSBitOr CreateObject(SerializerContext ctx)
		{
			var result = new JSBitOr((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
			
			return result;
		}
	}
	[ExcludeFromCodeCoverage]
	protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	
	public  JSBitOr Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = JSEmit.Instance.CreateBitOr(left ?? this.Left, this.Operator, right ?? this.Right);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override  Compound Replace (ReplacerContext ctx) => JSEmit.Instance.CreateBitOr(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));

	[ExcludeFromCodeCoverage]
	
	public new class Builder : CompoundBuilder<JSBitOr>
	{
		public Builder(JSBitOr origin = null) : base(origin) {
			if (origin != null){
				left.Value = origin.Left;
				right.Value = origin.Right;
			}
		}
			public override int TypeId { get { return JSConstants.BitOr; } }

	Member<JSExpr> left;
	public JSExpr Left { 
		get { return left.Value; } 
		set { 
			left.SetValue(
				value ?? throw new ArgumentNullException("value", "Left value can't be null."), 
				this
			); 
		} 
	}

	public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref left); }
	public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { left.SetBuilder(builder, this); }

	public MemberProxy<JSExpr> GetLeftSlot() { return CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left); }
	Member<JSExpr> right;
	public JSExpr Right { 
		get { return right.Value; } 
		set { 
			right.SetValue(
				value ?? throw new ArgumentNullException("value", "Right value can't be null."), 
				this
			); 
		} 
	}

	public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref right); }
	public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { right.SetBuilder(builder, this); }

	public MemberProxy<JSExpr> GetRightSlot() { return CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right); }
		protected override JSBitOr BuildImpl ()
		{
			if (Origin != null)
				return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
			else{
				try{
					return JSEmit.Instance.BitOr(
						left.GetValue(), 
						right.GetValue(), 
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
#line 24 "AST/Operations.g.cs"
	
public class JSBitAnd : JSBinaryOperation
{

	public const string NodeName = "BitAnd";
	
	public JSOperator BitAnd { get { return Operator; } }
	
	public override Precedence Precedence
	{
		get
		{
#line 1 "AST/CSharp/CSharpExpr.tt"
return Zenletia.JavaScript.AST.Precedence.LogicalAnd;
#line 219 "AST/Operations.g.cs"
		}
	}


	[ExcludeFromCodeCoverage]
	internal JSBitAnd(JSExpr left, JSOperator @operator, JSExpr right): this(MemberValidation(left, @operator, right) ? left : null, @operator, right, 0){
	}

	[ExcludeFromCodeCoverage]
	static bool MemberValidation(JSExpr left, JSOperator @operator, JSExpr right){
		var memberName = (left == null ? "Left" : null)
		?? (@operator == null ? "Operator" : null)
		?? (right == null ? "Right" : null);
		if (memberName != null) throw new ArgumentNullException(memberName, "JSBitAnd must not contain null members.");
		return true;
	}

	[ExcludeFromCodeCoverage]
	protected JSBitAnd(JSExpr left, JSOperator @operator, JSExpr right, int __filler): base(left, @operator, right, 0){
	}


	[ExcludeFromCodeCoverage]
	internal JSBitAnd(JSExpr left, JSOperator @operator, JSExpr right, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(left, @operator, right) ? left : null, @operator, right){
	}

	[ExcludeFromCodeCoverage]
	protected JSBitAnd(ref LocationInfo locationInfo, JSExpr left, JSOperator @operator, JSExpr right): base(ref locationInfo, left, @operator, right){
	}

	[ExcludeFromCodeCoverage]
	protected JSBitAnd(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError){
	}

[ExcludeFromCodeCoverage]
	protected internal JSBitAnd(Sequence<PlainAtom> text) : base(text) { }

[ExcludeFromCodeCoverage]
	protected internal JSBitAnd(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

[ExcludeFromCodeCoverage]
	protected JSBitAnd(PlainAtom node) : base(node) { }

	[ExcludeFromCodeCoverage]
	protected override int AstType { get { return JSConstants.BitAnd; } }

	[ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		switch (index)
		{
			case 0:
				return slot.Fill(Left);
			case 1:
				return slot.Fill(this.Operator);
			case 2:
				return slot.Fill(Right);
			default: 
				throw new ArgumentException("Index out of bounds");
		}
	} 

	[ExcludeFromCodeCoverage]
	protected override int SlotCount {get { return 3; }} 

	static NodeFactory factory;
	[ExcludeFromCodeCoverage]
	public static new Factory<JSBitAnd, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

	[ExcludeFromCodeCoverage]
	sealed class NodeFactory : Factory<JSBitAnd, Builder> 
	{
		protected override  JSBitAnd CreateErrorNode (ref LocationInfo location) { return new JSBitAnd(ref location); }
		protected override  JSBitAnd CreateErrorNode(Sequence<PlainAtom> text) { return new JSBitAnd(text); }
		public override  Builder CreateBuilder (JSBitAnd node) { return new Builder(node); }
	}

	[ExcludeFromCodeCoverage]
	[Export(typeof(ISerializerDelegate))]
	internal class Serializer : CompoundSerializer<JSBitAnd>
	{
		const long uniqueKey = 635931956084406045;
		public override long Key { get { return uniqueKey; } }

		protected override void WriteChildren(JSBitAnd node, SerializerContext ctx)
		{
			ctx.Write(node.Left);
			ctx.Write(node.Operator);
			ctx.Write(node.Right);
		}

		protected override  JSBitAnd CreateObject(SerializerContext ctx)
		{
			var result = new JSBitAnd((JSExpr)ctx.Read(), (JSOperator)ctx.Read(), (JSExpr)ctx.Read(), 0);
			
			return result;
		}
	}
	[ExcludeFromCodeCoverage]
	protected override JSBinaryOperation CopyBinaryOperation(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	protected override JSBinaryOperation<JSOperator> CopyBinaryOperationʾ1(JSExpr left, JSExpr right, ICopyTrackerTokenSource trackerTokenSource) => Copy(left, right, trackerTokenSource);

	[ExcludeFromCodeCoverage]
	
	public  JSBitAnd Copy(JSExpr left = null, JSExpr right = null, ICopyTrackerTokenSource trackerTokenSource = null)
	{
		var copy = JSEmit.Instance.CreateBitAnd(left ?? this.Left, this.Operator, right ?? this.Right);
		TrackCopy(copy, trackerTokenSource);
		return copy;
	}

	[ExcludeFromCodeCoverage]
	protected override  Compound Replace (ReplacerContext ctx) => JSEmit.Instance.CreateBitAnd(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Right));

	[ExcludeFromCodeCoverage]
	
	public new class Builder : CompoundBuilder<JSBitAnd>
	{
		public Builder(JSBitAnd origin = null) : base(origin) {
			if (origin != null){
				left.Value = origin.Left;
				right.Value = origin.Right;
			}
		}
			public override int TypeId { get { return JSConstants.BitAnd; } }

	Member<JSExpr> left;
	public JSExpr Left { 
		get { return left.Value; } 
		set { 
			left.SetValue(
				value ?? throw new ArgumentNullException("value", "Left value can't be null."), 
				this
			); 
		} 
	}

	public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref left); }
	public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { left.SetBuilder(builder, this); }

	public MemberProxy<JSExpr> GetLeftSlot() { return CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.left); }
	Member<JSExpr> right;
	public JSExpr Right { 
		get { return right.Value; } 
		set { 
			right.SetValue(
				value ?? throw new ArgumentNullException("value", "Right value can't be null."), 
				this
			); 
		} 
	}

	public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : JSExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder(factory, ref right); }
	public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : JSExpr { right.SetBuilder(builder, this); }

	public MemberProxy<JSExpr> GetRightSlot() { return CreateMemberProxy<Builder, JSExpr>(this, builder => ref builder.right); }
		protected override JSBitAnd BuildImpl ()
		{
			if (Origin != null)
				return Origin.Copy(left.GetValue(), right.GetValue(), CopyTrackerToken);
			else{
				try{
					return JSEmit.Instance.BitAnd(
						left.GetValue(), 
						right.GetValue(), 
						Comments
					);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
#line 26 "AST/Operations.g.cs"
}
