/*
 * Builds, checks, walks, copies, rewrites and serializes the annotated-right-side assignment node.
 * Internal constructors run MemberValidation inside the constructor chain, then hand the checked
 * children to protected constructors that only store them; error-node constructors set no
 * children. GetSlot exposes the children as 0 for Assign and 1 for AnnottatedRhs, and the
 * serializer uses that same order. Copy, Replace and the Builder each make a new node through
 * PyEmit.Instance instead of changing this one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public partial class PyAssignAnnotatedRhs : PyCompound
	{
		public const string NodeName = "AssignAnnotatedRhs";
		
		/// <summary>
		/// The ternary makes MemberValidation run before the storing constructor; it either throws
		/// or returns true, so assign passes through unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs) :
			this(MemberValidation(assign, annottatedRhs) ? assign : null, annottatedRhs, 0)
		{
		}
		
		/// <summary>
		/// Reports the first null child, checked as Assign then AnnottatedRhs; if both are null the
		/// exception names Assign.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyOperator assign, PyAnnotatedRhs annottatedRhs)
		{
			var nullMember = assign == null ? "Assign" : annottatedRhs == null ? "AnnottatedRhs" : null;
			
			if (nullMember != null)
			{
				throw new ArgumentNullException(nullMember, $"PyAssignAnnotatedRhs must not contain null members.");
			}
			
			return true;
		}
			
		/// <summary>
		/// The int argument only tells this storing constructor apart from the validating one with
		/// the same child types; it does no null check, and the serializer's CreateObject calls it
		/// directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs, int __filler) : base(0) 
		{
			this.Assign = assign;
			this.AnnottatedRhs = annottatedRhs;
		}
		
		[ExcludeFromCodeCoverage]
		internal PyAssignAnnotatedRhs(PyOperator assign, PyAnnotatedRhs annottatedRhs, ref LocationInfo locationInfo) : 
			this(ref locationInfo, MemberValidation(assign, annottatedRhs) ? assign : null, annottatedRhs)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(ref LocationInfo locationInfo, PyOperator assign, PyAnnotatedRhs annottatedRhs) : base(ref locationInfo, false)
		{
			this.Assign = assign;
			this.AnnottatedRhs = annottatedRhs;
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
		{
		}
		
		/// <summary>
		/// Used by the factory for an error node made from raw text; both children stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyAssignAnnotatedRhs(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		/// <summary>
		/// Passes isError as true, giving an error node at the location with no children.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyAssignAnnotatedRhs(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected PyAssignAnnotatedRhs(PlainAtom node) : base(node)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType => PyConstants.AssignAnnotatedRhs;
		
		/// <summary>
		/// Index 0 gives Assign, 1 gives AnnottatedRhs, and any other index, negatives included,
		/// throws; SlotCount must stay at the number of indexes handled here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(Assign);
			}
			
			if (index == 1)
			{
				return slot.Fill(AnnottatedRhs);
			}
			
			throw new ArgumentException("Index out of bounds");
		}
			
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;
		
		private static Factory478 factory;
		
		[ExcludeFromCodeCoverage]
		public static Factory<PyAssignAnnotatedRhs, Builder> Factory => factory ?? (factory = new Factory478());
		
		[ExcludeFromCodeCoverage]
		private class Factory478 : Factory<PyAssignAnnotatedRhs, Builder>
		{
			protected override PyAssignAnnotatedRhs CreateErrorNode(ref LocationInfo location) 
			{
				return new PyAssignAnnotatedRhs(ref location);
			}
			
			protected override PyAssignAnnotatedRhs CreateErrorNode(Sequence<PlainAtom> text) 
			{
				return new PyAssignAnnotatedRhs(text);
			}
			
			public override Builder CreateBuilder(PyAssignAnnotatedRhs node) 
			{
				return new Builder(node);
			}
		}
		
		private const long uniqueKey = 638309936253348560L;
		
		/// <summary>
		/// Only the right side can be swapped; Assign always comes from this node. A null argument
		/// keeps the current right side, so Copy() rebuilds with the same children, and TrackCopy
		/// then links the result to this node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyAssignAnnotatedRhs Copy ( PyAnnotatedRhs annottatedRhs = null, ICopyTrackerTokenSource trackerTokenSource = null )
		{
			var result = PyEmit.Instance.CreateAssignAnnotatedRhs
				( Assign, annottatedRhs ?? AnnottatedRhs
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}
		
		[ExcludeFromCodeCoverage]
		protected override Compound Replace ( ReplacerContext ctx )
		{
			return PyEmit.Instance.CreateAssignAnnotatedRhs
				( ctx.Apply(Assign), ctx.Apply(AnnottatedRhs)
				);
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyAssignAnnotatedRhs>
		{
			public override long Key => uniqueKey;
			
			/// <summary>
			/// CreateObject reads children back in the order written here, so both methods must
			/// change together.
			/// </summary>
			protected override void WriteChildren(PyAssignAnnotatedRhs node, SerializerContext ctx)
			{
				ctx.Write(node.Assign);
				ctx.Write(node.AnnottatedRhs);
			}
			
			protected override PyAssignAnnotatedRhs CreateObject(SerializerContext ctx)
			{
				return new PyAssignAnnotatedRhs((PyOperator)ctx.Read(), (PyAnnotatedRhs)ctx.Read(), 0);
			}
		}
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyAssignAnnotatedRhs>
		{
			/// <summary>
			/// The builder keeps no member for Assign, so without an Origin no operator is handed
			/// to PyEmit.
			/// </summary>
			private Member<PyAnnotatedRhs> annottatedRhs;
			
			public Builder(PyAssignAnnotatedRhs origin = null) : base(origin)
			{
				if (origin != null)
				{
					this.annottatedRhs.Value = origin.AnnottatedRhs;
				}
			}
			
			public override int TypeId => PyConstants.AssignAnnotatedRhs;
			
			public PyAnnotatedRhs AnnottatedRhs
			{
				get => annottatedRhs.Value;
				set => annottatedRhs.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"AnnottatedRhs value can't be null."), this);
			}
			
			public TBuilder GetAnnottatedRhsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TBuilder : BaseBuilder, IAstBuilder<TNode> where TNode : PyAnnotatedRhs
				=> ((IBaseBuilder)this).GetBuilder(factory, ref annottatedRhs);
			
			public void SetAnnottatedRhsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyAnnotatedRhs
				=> this.annottatedRhs.SetBuilder(builder, this);
			
			public MemberProxy<PyAnnotatedRhs> GetAnnottatedRhsSlot()
				=> CreateMemberProxy(this, member0);
			
			private static MemberAccessor<PyAnnotatedRhs, Builder> member0 = new MemberAccessor<PyAnnotatedRhs, Builder>(builder => ref builder.annottatedRhs);
			
			/// <summary>
			/// With an Origin, Copy keeps Origin's Assign and uses the builder's right side;
			/// otherwise PyEmit gets the right side and Comments, and an ArgumentNullException for
			/// a missing member becomes the builder's missing-member exception.
			/// </summary>
			protected override PyAssignAnnotatedRhs BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(annottatedRhs.GetValue(), CopyTrackerToken);
				}
				
				try
				{
					return PyEmit.Instance.AssignAnnotatedRhs
						( annottatedRhs.GetValue(), Comments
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
