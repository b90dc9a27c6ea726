/*
 * Defines the syntax-tree node for an account-id element, which holds a comma punctuator followed
 * by a literal expression. Public construction goes through constructors that reject null
 * children. The serializer rebuilds the node through an unchecked constructor. The node exposes
 * its two children as ordered slots, copies itself through TdsEmit, and has a Builder that edits
 * only the literal. The Builder produces a new node either by copying an origin node or by
 * emitting a fresh one.
 */
namespace Miberia.T12Data.Script.Ast
{
	using System;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common.Visitor;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.AST;
	
	public class TdsAcctid: TdsCompound
	{
		public const string NodeName = "Acctid";
		public readonly TdsPunctuator Comma;
		public readonly TdsLiteralExpr AcctId;

		/// <summary>
		/// MemberValidation either returns true or throws, so the conditional always passes the
		/// given comma through; its only purpose is to run the null check before the real
		/// constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsAcctid(TdsPunctuator comma, TdsLiteralExpr acctId)
			 : this(MemberValidation(comma, acctId)? comma : null, acctId, 0)
		{
		}
		
		/// <summary>
		/// Reports the first null child by name, checking Comma before AcctId. With both null, the
		/// exception names "Comma".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsPunctuator comma, TdsLiteralExpr acctId)
		{
			string nullMember = 
				( comma == null ) ? "Comma" :
				( acctId == null ) ? "AcctId" :
				null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "TdsAcctid must not contain null members.");
			return true;
		}
		
		/// <summary>
		/// Assigns both children without any null check; the int argument only tells this overload
		/// apart from the internal one. The serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsAcctid(TdsPunctuator comma, TdsLiteralExpr acctId, int __filler)
			: base(0)
		{
			this.Comma = comma;
			this.AcctId = acctId;
		}


		/// <summary>
		/// Validates the children the same way as the first constructor, then also records the
		/// source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsAcctid(TdsPunctuator comma, TdsLiteralExpr acctId, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(comma, acctId)? comma : null, acctId)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsAcctid(ref LocationInfo locationInfo, TdsPunctuator comma, TdsLiteralExpr acctId)
			: base(ref locationInfo, false)
		{
			this.Comma = comma;
			this.AcctId = acctId;
		}

		[ExcludeFromCodeCoverage]
		protected TdsAcctid(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdsAcctid(Sequence<PlainAtom> text)
			: base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal TdsAcctid(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdsAcctid(PlainAtom node)
			: base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdsConstants.Acctid;
			}
		}
		
		/// <summary>
		/// Slot 0 is Comma and slot 1 is AcctId, matching SlotCount of 2; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(Comma);
				case 1:
					return slot.Fill(AcctId);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		private static NodeFactory factory;

		/// <summary>
		/// The factory is created on first access and the same instance is returned after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsAcctid, TdsAcctid.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Comma is always taken from this node; AcctId is replaced only when a non-null value is
		/// passed, so Copy() with no arguments duplicates both children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsAcctid Copy(TdsLiteralExpr acctId = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var res = TdsEmit.Instance.CreateAcctid(Comma, acctId ?? AcctId);
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		/// <summary>
		/// Passes each child through the replacer context before emitting a new node from the
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateAcctid(ctx.Apply<TdsPunctuator>(Comma), ctx.Apply<TdsLiteralExpr>(AcctId));
		}






		/// <summary>
		/// Returned as the serializer's Key for this node type.
		/// </summary>
		private const long uniqueKey = 639276723738911696L;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsAcctid, TdsAcctid.Builder>
		{
			protected override TdsAcctid CreateErrorNode(ref LocationInfo location)
			{
				return new TdsAcctid(ref location);
			}

			protected override TdsAcctid CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsAcctid(text);
			}

			public override Builder CreateBuilder(TdsAcctid node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsAcctid>
		{
			#region ISerializerDelegate interface

			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			#endregion ISerializerDelegate interface

			/// <summary>
			/// Children are written as Comma then AcctId, and CreateObject reads them back in that
			/// same order.
			/// </summary>
			protected override void WriteChildren(TdsAcctid node, SerializerContext ctx)
			{
				ctx.Write<TdsPunctuator>(node.Comma);
				ctx.Write<TdsLiteralExpr>(node.AcctId);
			}

			protected override TdsAcctid CreateObject(SerializerContext ctx)
			{
				return new TdsAcctid((TdsPunctuator)ctx.Read(), (TdsLiteralExpr)ctx.Read(), 0);
			}
		}




		[ExcludeFromCodeCoverage]
		public class Builder: CompoundBuilder<TdsAcctid>
		{
			/// <summary>
			/// The builder holds no comma. An origin's AcctId is loaded so that building without
			/// edits reproduces it.
			/// </summary>
			public Builder(TdsAcctid origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.acctId.Value = origin.AcctId;
				}
			}


			public override int TypeId
			{
				get
				{
					return TdsConstants.Acctid;
				}
			}


		
			private Member<TdsLiteralExpr> acctId;
			
			public TdsLiteralExpr AcctId
			{
				get
				{
					return this.acctId.Value;
				}
				set
				{
					// A null value is rejected here, before it is ever stored.
					this.acctId.SetValue(value ?? throw new ArgumentNullException("value", "AcctId value can't be null."), this);
				}
			}
			
			public TBuilder GetAcctIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsLiteralExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.acctId);
			}
			
			public void SetAcctIdBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsLiteralExpr
			{
				this.acctId.SetBuilder(builder, this);
			}
			
			
			public MemberProxy<TdsLiteralExpr> GetAcctIdSlot()
			{
				return BaseBuilder.CreateMemberProxy<Builder, TdsLiteralExpr>(this, 
					builder => ref builder.acctId);
			}

			/// <summary>
			/// With an origin, the origin's Comma is reused through Copy. Without one,
			/// TdsEmit.Acctid builds the node from the literal and any comments. A null-member
			/// exception raised there is turned into a missing-member exception.
			/// </summary>
			protected override TdsAcctid BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.acctId.GetValue(),
						trackerTokenSource: base.CopyTrackerToken
					);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.Acctid(
							this.acctId.GetValue(),
							this.Comments);
					}
					catch (ArgumentNullException e)
					{
						throw GetMissingMemberException(e);
					}
				}
			}
		}
	}

}
