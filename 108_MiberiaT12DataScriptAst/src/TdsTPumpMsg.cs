/*
 * Defines a syntax tree node holding a Msg keyword and a Message literal expression, together with
 * its construction, slot access, copying, replacement, serialization and a mutable builder. The
 * internal constructors run MemberValidation and then chain to protected constructors that only
 * store the fields. The error constructors and the protected filler overload skip that check.
 * Generic traversal reaches both children through GetSlot with SlotCount 2. The Serializer writes
 * and reads them in the same order. The Builder edits only Message, and Msg reaches a built node
 * from an origin through Copy.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsTPumpMsg : TdsCompound, ITPump
	{
		public readonly TdsKeyword Msg;
		public readonly TdsLiteralExpr Message;
		public const string NodeName = "TPumpMsg";
		static NodeFactory? factory;
		const long uniqueKey = 639276723739318296L;
		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null member throws before
		/// the chained constructor stores anything. It either returns true or throws, so the
		/// default! branch of the conditional is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsTPumpMsg(TdsKeyword msg, TdsLiteralExpr message) : this(MemberValidation(msg, message) ? msg : default!, message, 0) {}
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(TdsKeyword msg, TdsLiteralExpr message)
		{
			// msg is checked before message, so when both are null the exception names Msg.
			if(msg is null)
				throw new ArgumentNullException("Msg", "TdsTPumpMsg must not contain null members.");
			if(message is null)
				throw new ArgumentNullException("Message", "TdsTPumpMsg must not contain null members.");
			return true;
		}
		/// <summary>
		/// The int parameter only separates this non-validating overload from the validating one.
		/// The Serializer's CreateObject uses it to rebuild a node from its stream.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsTPumpMsg(TdsKeyword msg, TdsLiteralExpr message, int __filler) : base(0)
		{
			this.Msg = msg;
			this.Message = message;
		}
		[ExcludeFromCodeCoverage]
		internal TdsTPumpMsg(TdsKeyword msg, TdsLiteralExpr message, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(msg, message) ? msg : default!, message) {}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpMsg(ref LocationInfo locationInfo, TdsKeyword msg, TdsLiteralExpr message) : base(ref locationInfo, false)
		{
			this.Msg = msg;
			this.Message = message;
		}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpMsg(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpMsg(Sequence<PlainAtom> text) : base(text) {}
		[ExcludeFromCodeCoverage]
		protected internal TdsTPumpMsg(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
		[ExcludeFromCodeCoverage]
		protected TdsTPumpMsg(PlainAtom node) : base(node) {}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return TdsConstants.TPumpMsg; }
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 yields Msg and 1 yields Message, matching SlotCount 2; any other index
			// throws ArgumentException.
			return index switch
			{
				0 => slot.Fill(Msg) ,
				1 => slot.Fill(Message) ,
				_ => throw new ArgumentException("Index out of bounds"),
			};
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 2; }
		}
		[ExcludeFromCodeCoverage]
		public static Factory<TdsTPumpMsg, Builder> Factory 
		{ 
			// The factory is created on the first read and reused on every later read.
			get { return factory ?? (factory = new NodeFactory()); }
		}
		/// <summary>
		/// Only Message can be swapped here, and Msg is reused from this node. A null message
		/// argument keeps the current Message. The new node is registered through TrackCopy with
		/// the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsTPumpMsg Copy(TdsLiteralExpr? message = default, ICopyTrackerTokenSource? trackerTokenSource = default)
		{
			var ret = TdsEmit.Instance.CreateTPumpMsg(this.Msg, message ?? this.Message);
			this.TrackCopy(ret, trackerTokenSource);
			return ret;
		}
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Unlike Copy, this applies the replacer context to both children, so Msg can change
			// here as well.
			return TdsEmit.Instance.CreateTPumpMsg(ctx.Apply(this.Msg), ctx.Apply(this.Message));
		}
		[ExcludeFromCodeCoverage]
		sealed class NodeFactory : Factory<TdsTPumpMsg, Builder>
		{
			protected override TdsTPumpMsg CreateErrorNode(ref LocationInfo location) {
				return new TdsTPumpMsg(ref location);
			}
			protected override TdsTPumpMsg CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdsTPumpMsg(text);
			}
			public override Builder CreateBuilder(TdsTPumpMsg node) {
				return new Builder(node);
			}		
		}
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal sealed class Serializer : CompoundSerializer<TdsTPumpMsg>
		{
			public override long Key {
				get { return uniqueKey;	}
			}
			/// <summary>
			/// The write order must match CreateObject, whose arguments are evaluated left to right
			/// and so read Msg first and then Message.
			/// </summary>
			protected override void WriteChildren(TdsTPumpMsg node, SerializerContext ctx)
			{
				ctx.Write(node.Msg);
				ctx.Write(node.Message);
			}
			protected override TdsTPumpMsg CreateObject(SerializerContext ctx)
			{
				return new TdsTPumpMsg((TdsKeyword)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
			}
		}
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsTPumpMsg>
		{
			public Builder(TdsTPumpMsg? origin = default)
				: base(origin)
			{
				if(!(origin is null))
				{
					// The builder holds only Message; it has no member for Msg, which BuildImpl
					// takes from the origin by copying it.
					this.message.Value = origin.Message;
				}
			}
			public override int TypeId 
			{
				get
				{ 
					return TdsConstants.TPumpMsg;
				}
			}
			Member<TdsLiteralExpr> message;
			public TdsLiteralExpr Message 
			{
				get { return this.message.Value; }
				set 
				{
					// A null value is rejected at assignment time with ArgumentNullException.
					this.message.SetValue(value ?? throw new ArgumentNullException("value", "Message value can't be null."), this);
				}
			}
			public TBuilder GetMessageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) 
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.message);
			}
			public void SetMessageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr { this.message.SetBuilder(builder, this); }
			public MemberProxy<TdsLiteralExpr> GetMessageSlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.message);
			}
			protected override TdsTPumpMsg BuildImpl()
			{
				// With an origin, the node is produced by Copy, so the origin's Msg keyword is
				// kept and the copy is tracked. The builder's Comments are passed only on the path
				// without an origin.
				if(!(this.Origin is null))
					return this.Origin.Copy(message: this.message.GetValue(), trackerTokenSource: this.CopyTrackerToken);
				try 
				{
					// Any ArgumentNullException raised while emitting the node is rethrown as the
					// builder's missing-member exception.
					return TdsEmit.Instance.TPumpMsg(
						message: this.message.GetValue(),
						this.Comments
					);
				}
				catch(ArgumentNullException e) { throw this.GetMissingMemberException(e); }
			}
		}
	}
}
