/*
 * Holds a begin option made of the CHECKPOINT keyword and a literal rate. Internal constructors
 * validate before chaining to protected storing ones, GetSlot exposes two children in source
 * order, and Serializer writes and reads those two in the same order. The keyword is never edited:
 * Copy reuses it, and Builder offers only the rate, either set directly or through a nested
 * builder.
 */
using System;
using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsMLCheckpoint: TdsMLBeginOption
	{
	    #region Members
		public readonly TdsKeyword Checkpoint;
		public readonly TdsLiteralExpr Rate;
		#endregion
		
		/// <summary>
		/// MemberValidation either throws or returns true, so the null branch of the conditional is
		/// never taken; the call only forces the check to run before storing.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLCheckpoint(TdsKeyword checkpoint, TdsLiteralExpr rate):
		   this(MemberValidation(checkpoint, rate) ? checkpoint : null, rate, 0)
		{
			
		}
		/// <summary>
		/// Checkpoint is checked before rate, so when both are null the exception names Checkpoint.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword checkpoint, TdsLiteralExpr rate)
		{
			string nullName =
				checkpoint == null ? "Checkpoint" :
				rate == null ? "Rate" :
				null;
			if (nullName != null)
				throw new ArgumentNullException(nullName, "TdsMLCheckpoint must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores the members without validation; CreateObject reaches this overload through the
		/// trailing 0.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLCheckpoint(TdsKeyword checkpoint, TdsLiteralExpr rate, int __filler): base(0)
		{
			this.Checkpoint = checkpoint;
			this.Rate = rate;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal TdsMLCheckpoint(TdsKeyword checkpoint, TdsLiteralExpr rate, ref LocationInfo locationInfo):
		   this(ref locationInfo, MemberValidation(checkpoint, rate) ? checkpoint : null, rate)
		{
			
		}
		/// <summary>
		/// Passes false as the error flag, so the node is well-formed and carries a location.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLCheckpoint(ref LocationInfo locationInfo, TdsKeyword checkpoint, TdsLiteralExpr rate): base(ref locationInfo, false)
		{
			this.Checkpoint = checkpoint;
			this.Rate = rate;
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLCheckpoint(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLCheckpoint(Sequence<PlainAtom> text) : base(text)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal TdsMLCheckpoint(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
			
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected TdsMLCheckpoint(PlainAtom node) : base(node)
		{

		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType 
		{ 
			get { return TdsConstants.MLCheckpoint; } 
		}
		/// <summary>
		/// Slot 0 holds the keyword as an atom and slot 1 holds the rate as a compound child. Other
		/// indexes throw, and SlotCount returns 2 to match.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill((Atom)this.Checkpoint);
				case 1: return slot.Fill((ICompound)this.Rate);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount 
		{ 
			get { return 2; } 
		}
		private static NodeFactory factory;
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsMLCheckpoint, Builder>
		{
			protected override TdsMLCheckpoint CreateErrorNode(ref LocationInfo location)
			{
				return new TdsMLCheckpoint(ref location);
			}
			protected override TdsMLCheckpoint CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdsMLCheckpoint(text);
			}
			public override Builder CreateBuilder(TdsMLCheckpoint node)
			{
				return new Builder(node);
			}
		}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<TdsMLCheckpoint, Builder> Factory 
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}
		#region Copy / Builder support
		/// <summary>
		/// A null rate keeps the current one, so Copy cannot remove the rate, and the keyword
		/// always comes from this node.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public TdsMLCheckpoint Copy(
			TdsLiteralExpr rate = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var r = TdsEmit.Instance.CreateMLCheckpoint(
				this.Checkpoint,
				(rate ?? this.Rate)
			);
			TrackCopy(r, trackerTokenSource);
			return r;
		}
		/// <summary>
		/// Unlike Copy, this passes the keyword through the replacer context too.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateMLCheckpoint(
				ctx.Apply<TdsKeyword>(this.Checkpoint),
				ctx.Apply<TdsLiteralExpr>(this.Rate)
			);
			}
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsMLCheckpoint>
		{
			/// <summary>
			/// Only the rate is taken from the origin; the keyword comes back through Copy at build
			/// time.
			/// </summary>
			public Builder(TdsMLCheckpoint origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.rate.Value = origin.Rate;
				}
			}
			public override int TypeId
			{
				get { return TdsConstants.MLCheckpoint; } 
			}
			#region Members
			private Member<TdsLiteralExpr> rate;
			public TdsLiteralExpr Rate
			{
				get { return rate.Value; }
				// Null is rejected as soon as it is set, not at build time.
				set { rate.SetValue(value ?? throw new ArgumentNullException("value", "Rate value can't be null."), this); }
			}
			/// <summary>
			/// Returns a nested builder, typed by the factory, that works on the same rate member.
			/// </summary>
			public TBuilder GetRateBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			   where TNode : TdsLiteralExpr
			   where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsLiteralExpr, TNode, TBuilder>(factory, ref this.rate);
			}
			public void SetRateBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdsLiteralExpr
			{
				rate.SetBuilder(builder, this);
			}
			/// <summary>
			/// Wraps a by-reference accessor to the rate field in a MemberProxy.
			/// </summary>
			public MemberProxy<TdsLiteralExpr> GetRateSlot()
			{
				return CreateMemberProxy<Builder, TdsLiteralExpr>(this, (builder) => ref builder.rate);
			}
			#endregion
			#region IBuilder methods
			/// <summary>
			/// With an origin, the copy keeps the origin's keyword and is tracked with
			/// CopyTrackerToken. Without one, the emitter builds a new node from the rate and the
			/// collected comments.
			/// </summary>
			protected override TdsMLCheckpoint BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						rate: this.rate.GetValue(),
						trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdsEmit.Instance.MLCheckpoint(
							rate.GetValue(),
							Comments);
					}
					catch (ArgumentNullException ex)
					{
						// An ArgumentNullException from emitting is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
			#endregion
		}
		#endregion
		#region Serialization support
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TdsMLCheckpoint>
		{
			public override long Key
			{
				get
				{
					return TdsMLCheckpoint.uniqueKey;
				}
			}
			/// <summary>
			/// The keyword is written before the rate, and CreateObject must read them in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(TdsMLCheckpoint node, SerializerContext ctx)
			{
				ctx.Write(node.Checkpoint);
				ctx.Write(node.Rate);
			}
			protected override TdsMLCheckpoint CreateObject(SerializerContext ctx)
			{
				// The 0 selects the storing constructor, so deserialization skips the null checks.
				return new TdsMLCheckpoint(
					(TdsKeyword)ctx.Read(),
					(TdsLiteralExpr)ctx.Read(),
					0);
			}
		}
		private const long uniqueKey = 639276723738988815L;
		#endregion
		public const string NodeName = "MLCheckpoint";
	}
}
