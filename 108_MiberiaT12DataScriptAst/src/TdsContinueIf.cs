/*
 * Models a syntax-tree node with two children, a keyword and a condition expression, and gives the
 * ways to create, copy, rewrite, serialize and rebuild it. The internal constructors run
 * MemberValidation first and then chain to a protected constructor that stores both children.
 * Error nodes skip validation and keep only a location or raw text. Tree walkers read the children
 * by index through GetSlot, Replace rebuilds the node through the shared emitter after the
 * replacer has been applied to each child, and the Serializer writes and reads the children in one
 * fixed order. The nested Builder exposes only the condition: the keyword is either reused from
 * the origin through Copy or not passed to the emitter at all.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
	public class TdsContinueIf : TdsCompound
	{
		
		/// <summary>
		/// Child at slot index 0. It is set only by the constructors, and Copy carries it over
		/// unchanged.
		/// </summary>
		public readonly TdsKeyword ContinueIf;
		
		
		/// <summary>
		/// Child at slot index 1, and the only child that Copy or the Builder can substitute.
		/// </summary>
		public readonly TdsExpr Condition;
		
		

		public const string NodeName = "ContinueIf";
		
		private static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 639276723738869230L;

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes
		/// continueIf through unchanged. It lets validation run before the chained constructor. The
		/// trailing 0 selects the overload without a location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdsContinueIf(TdsKeyword continueIf, TdsExpr condition)
			: this(MemberValidation(continueIf, condition) ? continueIf : null, condition, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdsKeyword continueIf, TdsExpr condition)
		{
			// Reports the first null argument, checking the keyword before the condition. For
			// example, if both are null, the exception names NodeName, which is "ContinueIf".
			string nullArgumentName =
				(continueIf == null)
					? NodeName
				: (condition == null)
					? "Condition"

				: null;
			if (nullArgumentName != null) throw new ArgumentNullException(nullArgumentName, "TdsContinueIf must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one that takes the
		/// same two nodes. It performs no checks, and the Serializer uses it to rebuild a node from
		/// stored children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsContinueIf(TdsKeyword continueIf, TdsExpr condition, int __filler)
			: base(0)
		{
			ContinueIf = continueIf;
			Condition = condition;

		}

		
		[ExcludeFromCodeCoverage]
		internal TdsContinueIf(TdsKeyword continueIf, TdsExpr condition, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(continueIf, condition) ? continueIf : null, condition) { }

		/// <summary>
		/// Passing false to the base marks the node as a non-error node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdsContinueIf(ref LocationInfo locationInfo, TdsKeyword continueIf, TdsExpr condition)
			: base(ref locationInfo, false) 
		{
			ContinueIf = continueIf;
			Condition = condition;
		}
		
		[ExcludeFromCodeCoverage]
		protected TdsContinueIf(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdsContinueIf(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error node at a location: the base receives true for isError, and both child fields stay
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdsContinueIf(ref LocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdsContinueIf(PlainAtom node)
			: base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return TdsConstants.ContinueIf; }
		}

		/// <summary>
		/// Index 0 yields the keyword and index 1 the condition, matching a SlotCount of 2. Any
		/// other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0: return slot.Fill(ContinueIf);
				case 1: return slot.Fill(Condition);
			}
			throw new ArgumentException("Index out of bounds");
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }
		
		/// <summary>
		/// The NodeFactory is created on first access and cached in the static field for later
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdsContinueIf, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

		/// <summary>
		/// Lets the generic factory create error nodes and builders of this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdsContinueIf, Builder>
		{
			protected override TdsContinueIf CreateErrorNode(ref LocationInfo location) { return new TdsContinueIf(ref location); }
			protected override TdsContinueIf CreateErrorNode(Sequence<PlainAtom> text) { return new TdsContinueIf(text); }
			public override Builder CreateBuilder(TdsContinueIf node) { return new Builder(node); }
		}
		
		/// <summary>
		/// Goes through the emitter, reusing this keyword and taking condition when it is non-null,
		/// otherwise this node's condition. For example, Copy() produces a node with the same two
		/// children. TrackCopy then receives the new node and the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdsContinueIf Copy(
			TdsExpr condition = null, 
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdsContinueIf tdsContinueIf = TdsEmit.Instance.CreateContinueIf(
				continueIf:ContinueIf, 
				condition:condition ?? this.Condition);
			TrackCopy(tdsContinueIf, trackerTokenSource);
			return tdsContinueIf;
		}
		
		/// <summary>
		/// Each child is passed through the replacer separately, and the results are combined into
		/// a fresh node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdsEmit.Instance.CreateContinueIf(
				continueIf:ctx.Apply<TdsKeyword>(this.ContinueIf),
				condition:ctx.Apply<TdsExpr>(this.Condition));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdsContinueIf>
		{
			public override long Key { get { return TdsContinueIf.uniqueKey; } }
			/// <summary>
			/// Writes the keyword and then the condition. CreateObject reads them back in the same
			/// order, so the two methods must change together.
			/// </summary>
			protected override void WriteChildren(TdsContinueIf node, SerializerContext ctx)
			{
				ctx.Write(node.ContinueIf);
				ctx.Write(node.Condition);
			}
			protected override TdsContinueIf CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the keyword is read before the
				// condition. The 0 selects the non-validating constructor.
				return new TdsContinueIf(continueIf:(TdsKeyword)ctx.Read(), condition:(TdsExpr)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdsContinueIf>
		{
			/// <summary>
			/// Static, so every builder shares one accessor delegate. It is created on the first
			/// GetConditionSlot call.
			/// </summary>
			private static MemberAccessor<TdsExpr, Builder> conditionAccessor;

			/// <summary>
			/// Tracks the condition, which can be given as a value through Condition or as a nested
			/// builder through SetConditionBuilder.
			/// </summary>
			private Member<TdsExpr> condition;

			public Builder(
				TdsContinueIf origin = null)
				: base(origin)
			{
				// Only the condition is seeded from the origin. The keyword is not stored here
				// because Copy reuses the origin's keyword.
				if (origin != null)
				{
					this.condition.Value = origin.Condition;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdsConstants.ContinueIf;
				}
			}
			
			
			public TdsExpr Condition
			{
				get
				{
					return this.condition.Value;
				}
				set
				{
					// Null is rejected before the member is touched, and the builder passes itself
					// to SetValue.
					this.condition.SetValue(value ?? throw new ArgumentNullException("value", "Condition value can't be null."), this);
				}
			}

			public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : TdsExpr
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder<TdsExpr, TNode, TBuilder>(factory, ref this.condition);
			}
			
			public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : TdsExpr
			{
				this.condition.SetBuilder(builder, this);
			}
			
			public MemberProxy<TdsExpr> GetConditionSlot()
			{
				return CreateMemberProxy<Builder, TdsExpr>(this, conditionAccessor ?? (conditionAccessor = (Builder builder) => ref builder.condition));
			}

			/// <summary>
			/// With an origin, Copy keeps the origin's keyword and takes the condition's current
			/// value. Without an origin, an ArgumentNullException from the emitter, for example
			/// when no condition was ever set, is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override TdsContinueIf BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						condition:this.condition.GetValue(), 
						trackerTokenSource:CopyTrackerToken);
				}

				try
				{
					return TdsEmit.Instance.ContinueIf(
						condition:this.condition.GetValue(), 
						comments:Comments);
				}
				catch (ArgumentNullException ex)
				{
					throw GetMissingMemberException(ex);
				}
			}
		}
	}
}
