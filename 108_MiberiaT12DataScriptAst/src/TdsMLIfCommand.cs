/*
 * Defines the syntax-tree node for the IF command line of a multi-load IF block: an optional point
 * operator, the IF keyword, a condition expression, an optional THEN keyword and a semicolon.
 * Constructors that are not protected check the three required members for null. The protected
 * constructors store the members, and the point goes to the base class. Copy, the Builder and
 * CopyStatWithPoint treat the point and THEN as on/off flags rather than as nodes, while the
 * keyword and semicolon tokens of an existing node are carried over unchanged.
 */
namespace Miberia.T12Data.Script.Ast;

using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

public class TdsMLIfCommand : TdsStatWithPoint, IMLoadAst, IAst, IVisitable<IAst>, ILocatable
{
	public readonly TdsKeyword If;
	public readonly TdsExpr ConditionalExpression;
	public readonly Option<TdsKeyword> Then;
	public readonly TdsPunctuator Semicolon;
	public const string NodeName = "MLIfCommand";
	/// <summary>
	/// The Serializer's Key for this node type in serialized data.
	/// </summary>
	private const long uniqueKey = 639276723738971958L;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	static bool MemberValidation(TdsKeyword @if, TdsExpr conditionalExpression, TdsPunctuator semicolon)
	{
		// Checks If, then ConditionalExpression, then Semicolon, and names only the first one
		// found null. Point and Then are options and are never checked.
		var nullMember = @if == null ? "If" :
		conditionalExpression == null ? "ConditionalExpression" :
		semicolon == null ? "Semicolon" :
		null;
		if(nullMember != null) throw new ArgumentNullException(nullMember, "TdsMLIfCommand must not contain null members.");
		return true;
	}
	/// <summary>
	/// Validation runs inside the chained argument before any field is set; it either throws or
	/// returns true, so point is always what gets passed on.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdsMLIfCommand(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditionalExpression, Option<TdsKeyword> then, TdsPunctuator semicolon) : this(MemberValidation(@if, conditionalExpression, semicolon) ? point : default, @if, conditionalExpression, then, semicolon, 0) { }

	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	internal TdsMLIfCommand(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditionalExpression, Option<TdsKeyword> then, TdsPunctuator semicolon, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@if, conditionalExpression, semicolon) ? point : default, @if, conditionalExpression, then, semicolon) { }

	/// <summary>
	/// This overload skips validation; Serializer.CreateObject uses it with the filler argument 0.
	/// </summary>
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIfCommand(Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditionalExpression, Option<TdsKeyword> then, TdsPunctuator semicolon, int __filler)
	: base(point, 0)
	{
		If = @if;
		ConditionalExpression = conditionalExpression;
		Then = then;
		Semicolon = semicolon;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIfCommand(ref LocationInfo locationInfo, Option<TdsOperator> point, TdsKeyword @if, TdsExpr conditionalExpression, Option<TdsKeyword> then, TdsPunctuator semicolon)
	: base(ref locationInfo, point)
	{
		If = @if;
		ConditionalExpression = conditionalExpression;
		Then = then;
		Semicolon = semicolon;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIfCommand(ref LocationInfo locationInfo, bool isError)
	: base(ref locationInfo, isError)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdsMLIfCommand(Sequence<PlainAtom> text)
	: base(text)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected internal TdsMLIfCommand(ref LocationInfo locationInfo)
	: base(ref locationInfo, isError: true)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected TdsMLIfCommand(PlainAtom node)
	: base(node)
	{
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int AstType { get { return TdsConstants.MLIfCommand; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int GetSlot(int index, ref Slot slot)
	{
		// Point comes first in slot order even though it is held by the base class; SlotCount (5)
		// must match these cases.
		switch(index)
		{
			case 0: return this.Point.Fill(ref slot);
			case 1: return slot.Fill(If);
			case 2: return slot.Fill(ConditionalExpression);
			case 3: return this.Then.Fill(ref slot);
			case 4: return slot.Fill(Semicolon);
			default: throw new ArgumentException("Index out of bounds");
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override int SlotCount { get { return 5; } }
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public static Factory<TdsMLIfCommand, TdsMLIfCommand.Builder> Factory
	{
		get { return factory ?? (factory = new NodeFactory()); }
	}
	private static NodeFactory factory;
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override TdsStatWithPoint CopyStatWithPoint(bool? point, ICopyTrackerTokenSource trackerTokenSource)
	{
		// Forwards the base class's copy request to Copy, so only the point and tracking can
		// change through this path.
		var point_cast = point;
		var trackerTokenSource_cast = trackerTokenSource;
		return this.Copy(point: point_cast, trackerTokenSource: trackerTokenSource_cast);
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public TdsMLIfCommand Copy(bool? point = default(bool?), TdsExpr conditionalExpression = null, bool? then = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
	{
		// Point and Then are tri-state: null keeps the current option, true inserts the Point
		// operator or the Then keyword, and false empties it. For example, Copy(then: false) on a
		// node with THEN gives a node without it, and Copy() keeps everything. If and Semicolon
		// are always taken from this node.
		var result = TdsEmit.Instance.CreateMLIfCommand(
			point.HasValue ? point.Value ? (Option<TdsOperator>)(TdsOperator)Operator.Point : (Option<TdsOperator>)Option.Empty : this.Point,
			this.If,
			conditionalExpression ?? this.ConditionalExpression,
			then.HasValue ? then.Value ? (Option<TdsKeyword>)(TdsKeyword)Keyword.Then : (Option<TdsKeyword>)Option.Empty : this.Then,
			this.Semicolon);
		TrackCopy(result, trackerTokenSource);
		return result;
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	protected override Compound Replace(ReplacerContext ctx)
	{
		// Rebuilds the node with every member, including the point, passed through the replacer
		// context.
		return TdsEmit.Instance.CreateMLIfCommand(
		ctx.Apply(this.Point),
		ctx.Apply(this.If),
		ctx.Apply(this.ConditionalExpression),
		ctx.Apply(this.Then),
		ctx.Apply(this.Semicolon));
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	private class NodeFactory : Factory<TdsMLIfCommand, TdsMLIfCommand.Builder>
	{
		protected override TdsMLIfCommand CreateErrorNode(ref LocationInfo location) { return new TdsMLIfCommand(ref location
		); }
		protected override TdsMLIfCommand CreateErrorNode(Sequence<PlainAtom> text) { return new TdsMLIfCommand(text); }
		public override TdsMLIfCommand.Builder CreateBuilder(TdsMLIfCommand node) { return new TdsMLIfCommand.Builder(node); }
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
	internal class Serializer : Compound.CompoundSerializer<TdsMLIfCommand>
	{
		public override long Key { get { return uniqueKey; } }
		/// <summary>
		/// The write order must match the read order in CreateObject, which starts with the point
		/// option.
		/// </summary>
		protected override void WriteChildren(TdsMLIfCommand node, SerializerContext ctx)
		{
			 node.Point.Serialize(ctx);
			ctx.Write(node.If);
			ctx.Write(node.ConditionalExpression);
			 node.Then.Serialize(ctx);
			ctx.Write(node.Semicolon);
		}
		protected override TdsMLIfCommand CreateObject(SerializerContext ctx)
		{
			return new TdsMLIfCommand(
			Option<TdsOperator>.Read(ctx),
			(TdsKeyword)ctx.Read(),
			(TdsExpr)ctx.Read(),
			Option<TdsKeyword>.Read(ctx),
			(TdsPunctuator)ctx.Read(),
			0);
		}
	}
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class Builder : CompoundBuilder<TdsMLIfCommand>
	{
		public Builder(TdsMLIfCommand origin = null)
		: base(origin)
		{
			if(origin == null)
				return;
			// The builder keeps only whether Point and Then are present. When the origin lacks
			// one, its flag stays null, which Copy treats as keeping the origin's empty option.
			if(origin.Point.HasValue)
				this.point = origin.Point.HasValue;
			this.conditionalExpression.Value = origin.ConditionalExpression;
			if(origin.Then.HasValue)
				this.then = origin.Then.HasValue;
		}
		public override int TypeId
		{
			get { return TdsConstants.MLIfCommand; }
		}
		/// <summary>
		/// Null leaves the point unchanged when building from an origin; true or false sets or
		/// removes it.
		/// </summary>
		public bool? Point
		{
			get { return this.point; }
			set
			{
				this.point = value;
				SetModified();
			}
		}
		private bool? point;
		public TdsExpr ConditionalExpression
		{
			get { return this.conditionalExpression.Value; }
			set { this.conditionalExpression.SetValue(value ?? throw new ArgumentNullException("value", "ConditionalExpression value can't be null."), this); }
		}
		public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
		where TNode : TdsExpr
		where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref conditionalExpression);
		}
		public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsExpr
		{
			this.conditionalExpression.SetBuilder((IAstBuilder<TdsExpr>)builder, this);
		}
		public MemberProxy<TdsExpr> GetConditionalExpressionSlot()
		{
			return CreateMemberProxy<TdsMLIfCommand.Builder, TdsExpr>(this, 
				static (builder) => ref builder.conditionalExpression);
		}
		private BaseBuilder.Member<TdsExpr> conditionalExpression;
		public bool? Then
		{
			get { return this.then; }
			set
			{
				this.then = value;
				SetModified();
			}
		}
		private bool? then;
		protected override TdsMLIfCommand BuildImpl()
		{
			// With an origin, the point and THEN flags and the condition are applied through Copy,
			// and the origin's If and Semicolon tokens are kept.
			if(this.Origin != null)
				return this.Origin.Copy(
					this.point,
					conditionalExpression.GetValue(),
					this.then,
					this.CopyTrackerToken);
			// Without an origin, the node is built from only the condition, the two flags and the
			// builder's Comments.
			try {
				return TdsEmit.Instance.MLIfCommand(
					conditionalExpression.GetValue(),
					this.point,
					this.then,
					this.Comments);
				} catch(System.ArgumentNullException exception) {
					// A missing condition surfaces as an ArgumentNullException and is turned into
					// the builder's missing-member exception.
					throw GetMissingMemberException(exception);
				}
		}
	}
}
