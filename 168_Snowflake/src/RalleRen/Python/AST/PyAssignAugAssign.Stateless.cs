/*
 * Builds, checks, walks, copies, rewrites and serializes the augmented-assignment node with its
 * three children. Internal constructors validate all three through MemberValidation before
 * delegating to protected constructors that just store them, while error-node constructors leave
 * them null. Children are indexed 0 SingleTarget, 1 AugAssign, 2 Annotated, and GetSlot, Replace,
 * the serializer and the Builder all follow that order. New nodes come from PyEmit.Instance, and
 * the Builder can either edit a copy of an origin node or build one from scratch.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyAssignAugAssign : PyAssignment
	{
		public const string NodeName = "AssignAugAssign";
		
		/// <summary>
		/// MemberValidation runs in the ternary before delegation, so a null child throws before
		/// any field is stored; it returns true, so singleTarget passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated) :
			this(MemberValidation(singleTarget, augAssign, annotated) ? singleTarget : null, augAssign, annotated, 0)
		{
		}
		
		/// <summary>
		/// Checks in the order SingleTarget, AugAssign, Annotated and names only the first null
		/// one; for example with a target present but operator and right side both null, the
		/// exception names AugAssign.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated)
		{
			var nullMember = singleTarget == null ? "SingleTarget" : augAssign == null ? "AugAssign" : annotated == null ? "Annotated" : null;
			
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, $"PyAssignAugAssign must not contain null members.");
			}
			
			return true;
		}
			
		/// <summary>
		/// The unused int separates this storing constructor from the validating overload with the
		/// same child types; it skips the null check, and the serializer's CreateObject uses it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated, int __filler) : base(0) 
		{
			this.SingleTarget = singleTarget;
			this.AugAssign = augAssign;
			this.Annotated = annotated;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyAssignAugAssign(PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(singleTarget, augAssign, annotated) ? singleTarget : null, augAssign, annotated)
		{
		}
		
		/// <summary>
		/// Stores children with a location and passes isError as false; reached only after
		/// validation from the internal constructor above.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssignAugAssign(ref LocationInfo locationInfo, PySingleTarget singleTarget, PyAugAssign augAssign, PyAnnotatedRhs annotated) : base(ref locationInfo, false)
		{
			this.SingleTarget = singleTarget;
			this.AugAssign = augAssign;
			this.Annotated = annotated;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignAugAssign(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		/// <summary>
		/// Error-node constructors from here on set no children, so all three fields remain null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyAssignAugAssign(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected internal PyAssignAugAssign(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignAugAssign(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.AssignAugAssign;
		
		/// <summary>
		/// Index 0 is SingleTarget, 1 AugAssign and 2 Annotated; any other index throws, and
		/// SlotCount must match the three indexes handled.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(SingleTarget);
			}
			
			if (index == 1)
			{
				return slot.Fill(AugAssign);
			}
			
			if (index == 2)
			{
				return slot.Fill(Annotated);
			}
			
			throw new ArgumentException("Index out of bounds");
		}
			
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;
		
		private static Factory479 factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PyAssignAugAssign, Builder> Factory => factory ?? (factory = new Factory479());
		
		[ExcludeFromCodeCoverage]
		private class Factory479 : Factory<PyAssignAugAssign, Builder>
		{
			protected override PyAssignAugAssign CreateErrorNode(ref LocationInfo location) 
			{
				return new PyAssignAugAssign(ref location);
			}
			
			protected override PyAssignAugAssign CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new PyAssignAugAssign(text);
			}
			
			public override Builder CreateBuilder(PyAssignAugAssign node) 
			{
				return new Builder(node);
			}
		}
		
		private const long uniqueKey = 638309936253349670L;
		
		/// <summary>
		/// Each null argument keeps the current child, so Copy(annotated: x) replaces only the
		/// right side and reuses the target and operator; TrackCopy then links the new node to this
		/// one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyAssignAugAssign Copy ( PySingleTarget singleTarget = null, PyAugAssign augAssign = null, PyAnnotatedRhs annotated = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var result = PyEmit.Instance.CreateAssignAugAssign
				( singleTarget ?? SingleTarget, augAssign ?? AugAssign, annotated ?? Annotated
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		/// <summary>
		/// Applies the replacer to each child in slot order and builds a new node from the three
		/// results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( ReplacerContext ctx )
		{
			return PyEmit.Instance.CreateAssignAugAssign
				( ctx.Apply(SingleTarget), ctx.Apply(AugAssign), ctx.Apply(Annotated)
				);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyAssignAugAssign>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// Written in slot order; CreateObject reads three values back in this same order and
			/// casts each to its child type, so reordering either side breaks round-tripping.
			/// </summary>
			protected override void WriteChildren(PyAssignAugAssign node, SerializerContext ctx)
			{
				ctx.Write(node.SingleTarget);
				ctx.Write(node.AugAssign);
				ctx.Write(node.Annotated);
			}
			
			protected override PyAssignAugAssign CreateObject(SerializerContext ctx)
			{
				return new PyAssignAugAssign((PySingleTarget)ctx.Read(), (PyAugAssign)ctx.Read(), (PyAnnotatedRhs)ctx.Read(), 0);
			}
		}
		
		/// <summary>
		/// Unlike the annotated-right-side builder, this one holds all three children, including
		/// the operator.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyAssignAugAssign>
		{
			private Member<PySingleTarget> singleTarget;
			private Member<PyAugAssign> augAssign;
			private Member<PyAnnotatedRhs> annotated;
			
			/// <summary>
			/// Seeding from origin lets a caller change one child and build a copy that keeps the
			/// other two.
			/// </summary>
			public Builder(PyAssignAugAssign origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.singleTarget.Value = origin.SingleTarget;
					this.augAssign.Value = origin.AugAssign;
					this.annotated.Value = origin.Annotated;
				}
			}
			
			public override int TypeId => PyConstants.AssignAugAssign;
			
			/// <summary>
			/// Setters reject null at once, so a missing child shows up here rather than at build
			/// time.
			/// </summary>
			public PySingleTarget SingleTarget
			{
				get => singleTarget.Value;
				set => singleTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"SingleTarget value can't be null."), this);
			}
			
			public TBuilder GetSingleTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PySingleTarget
				=> ((IBaseBuilder)this).GetBuilder(factory, ref singleTarget);
			
			public void SetSingleTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PySingleTarget
				=> this.singleTarget.SetBuilder(builder, this);
			
			public MemberProxy<PySingleTarget> GetSingleTargetSlot()
				=> CreateMemberProxy(this, member0);
			
			public PyAugAssign AugAssign
			{
				get => augAssign.Value;
				set => augAssign.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"AugAssign value can't be null."), this);
			}
			
			public TBuilder GetAugAssignBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyAugAssign
				=> ((IBaseBuilder)this).GetBuilder(factory, ref augAssign);
			
			public void SetAugAssignBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAugAssign
				=> this.augAssign.SetBuilder(builder, this);
			
			public MemberProxy<PyAugAssign> GetAugAssignSlot()
				=> CreateMemberProxy(this, member1);
			
			public PyAnnotatedRhs Annotated
			{
				get => annotated.Value;
				set => annotated.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"Annotated value can't be null."), this);
			}
			
			public TBuilder GetAnnotatedBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyAnnotatedRhs
				=> ((IBaseBuilder)this).GetBuilder(factory, ref annotated);
			
			public void SetAnnotatedBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAnnotatedRhs
				=> this.annotated.SetBuilder(builder, this);
			
			public MemberProxy<PyAnnotatedRhs> GetAnnotatedSlot()
				=> CreateMemberProxy(this, member2);
			
			/// <summary>
			/// Each accessor returns a ref to one builder field, which is how the slot proxies read
			/// and write that field in place.
			/// </summary>
			private static MemberAccessor<PySingleTarget, Builder> member0 = new MemberAccessor<PySingleTarget, Builder>(builder => ref builder.singleTarget);
			
			private static MemberAccessor<PyAugAssign, Builder> member1 = new MemberAccessor<PyAugAssign, Builder>(builder => ref builder.augAssign);
			
			private static MemberAccessor<PyAnnotatedRhs, Builder> member2 = new MemberAccessor<PyAnnotatedRhs, Builder>(builder => ref builder.annotated);
			
			/// <summary>
			/// With an Origin, Copy fills any child the builder leaves null from Origin; otherwise
			/// PyEmit gets the three children, with no Comments, and an ArgumentNullException for a
			/// missing one becomes the builder's missing-member exception.
			/// </summary>
			protected override PyAssignAugAssign BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(singleTarget.GetValue(), augAssign.GetValue(), annotated.GetValue(), CopyTrackerToken);
				}
				
				try
				{
					return PyEmit.Instance.AssignAugAssign
						( singleTarget.GetValue(), augAssign.GetValue(), annotated.GetValue()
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
