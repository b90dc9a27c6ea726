/*
 * Defines an immutable syntax-tree node that holds two keyword tokens, a name, an expression and
 * an optional within/across part. It exposes these members through five indexed slots, rebuilds
 * itself through OraEmit for copies and replacements, and serializes its children in a fixed
 * order. The public constructors reject null required members before storing them. The protected
 * overloads store values unchecked, and the serializer uses one of them. The nested Builder either
 * copies an origin node, editing only the name, expression and optional part, or emits a new node
 * and turns missing members into its missing-member exception.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Node factory and serializer
	/// </summary>
	public class OraLeadLagClause : OraCompound
	{
		#region Private Fields
		
		private static NodeFactory factory;
		/// <summary>
		/// Constant returned by Serializer.Key; nothing else in this class reads it.
		/// </summary>
		private const long uniqueKey = 639276723780051508L;

		#endregion

		#region AST Members

		public const string NodeName = "LeadLagClause";
		/// <summary>
		/// Hierarchy and Offset are never parameters of Copy or the Builder, so they can change
		/// only through Replace or a new construction.
		/// </summary>
		public readonly SqlKeyword 		Hierarchy;
		public readonly SqlName 		HierarchyRef;
		public readonly SqlKeyword 		Offset;
		public readonly SqlExpr 		OffSetExpr;
		/// <summary>
		/// Held as an Option, so MemberValidation does not check it, and slot filling and
		/// serialization go through the Option itself.
		/// </summary>
		public readonly Option<OraLeadLagClauseWithinAcross> WithInAcross;

		#endregion
		
		#region Constructors

		// Complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLeadLagClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr, Option<OraLeadLagClauseWithinAcross> withInAcross)
			: this ( MemberValidation(hierarchy, hierarchyRef, offset, offSetExpr) ? hierarchy : null, hierarchyRef, offset, offSetExpr, withInAcross, 0) 
		{
		}

		/// <summary>
		/// Called inside the constructor initializers, so a null member throws before the base
		/// constructor runs or any field is set. It either throws or returns true, so the
		/// conditional there always passes hierarchy through unchanged.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr)
		{	
			// Checked in field order and only the first null is reported: with hierarchyRef and
			// offset both null, the exception names HierarchyRef.
			string failedNull = (hierarchy == null) ? nameof(Hierarchy) :
									(hierarchyRef == null) ? nameof(HierarchyRef) :
									(offset == null) ? nameof(Offset) :
									(offSetExpr == null) ? nameof(OffSetExpr) :
									null;
		
			if (failedNull != null)
			{
				throw new ArgumentNullException(failedNull, $"{nameof(OraLeadLagClause)} must not contain null members.");
			}
			
			return true;
		}
		
		// Complete constructor
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr, Option<OraLeadLagClauseWithinAcross> withInAcross, int __filler) : base(0)
		{
			// The unused int only gives this overload a different signature from the validating
			// one. Values are stored as given with no null check.
			Hierarchy = hierarchy;
			HierarchyRef = hierarchyRef;
			Offset = offset;
			OffSetExpr = offSetExpr;
			WithInAcross = withInAcross;
		}
		
		// Complete constructor with location
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal OraLeadLagClause(SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr, Option<OraLeadLagClauseWithinAcross> withInAcross, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(hierarchy, hierarchyRef, offset, offSetExpr) ? hierarchy : null, hierarchyRef, offset, offSetExpr, withInAcross)
		{
		}

		/// <summary>
		/// Target of the validating location constructor; it passes false so the base node is not
		/// flagged as an error.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClause(ref LocationInfo locationInfo, SqlKeyword hierarchy, SqlName hierarchyRef, SqlKeyword offset, SqlExpr offSetExpr, Option<OraLeadLagClauseWithinAcross> withInAcross) : base(ref locationInfo, false)
		{
			Hierarchy = hierarchy;
			HierarchyRef = hierarchyRef;
			Offset = offset;
			OffSetExpr = offSetExpr;
			WithInAcross = withInAcross;
		}
		
		/// <summary>
		/// Lets derived types choose the error flag themselves; no member is assigned, so all stay
		/// at their defaults.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}
		
		// For error nodes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLeadLagClause(Sequence<PlainAtom> text) : base(text)
		{
		}
		
		// For error nodes
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected internal OraLeadLagClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}
		
		/// <summary>
		/// Builds from a single PlainAtom and leaves every member at its default.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected OraLeadLagClause(PlainAtom node) : base(node)
		{
		}

		#endregion
		
		#region Accessor implementations
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.LeadLagClause;
			}
		}
		/// <summary>
		/// Slot indices follow member declaration order, 0 through 4, and must match SlotCount; any
		/// other index throws ArgumentException.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				// Token 
				case 0:
					return slot.Fill(Hierarchy);
				// Concept
				case 1:
					return slot.Fill(HierarchyRef);
				// Token 
				case 2:
					return slot.Fill(Offset);
				// Concept
				case 3:
					return slot.Fill(OffSetExpr);
				// Option<Concept>
				case 4:
					// The Option is handed the slot by reference and fills it itself, instead of
					// going through Slot.Fill.
					return WithInAcross.Fill(ref slot);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}
		
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 5;
			}
		}
		
		#endregion
		
		#region Factories
		
		/// <summary>
		/// Created on first access and kept in the static field for later calls.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public static Factory<OraLeadLagClause, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
		
		/// <summary>
		/// A null argument keeps the current member. Because withInAcross is a nullable Option,
		/// null keeps the existing value, while any Option passed in, including an empty one,
		/// replaces it. Hierarchy and Offset are always carried over, and TrackCopy then records
		/// the new node against trackerTokenSource.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public OraLeadLagClause Copy(SqlName hierarchyRef = null, SqlExpr offSetExpr = null, Option<OraLeadLagClauseWithinAcross>? withInAcross = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = OraEmit.Instance.CreateLeadLagClause(
				Hierarchy, hierarchyRef ?? HierarchyRef, Offset, offSetExpr ?? OffSetExpr, withInAcross ?? WithInAcross);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Unlike Copy, this runs every member through the context, the keyword tokens included.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLeadLagClause(
				ctx.Apply(Hierarchy), ctx.Apply(HierarchyRef), ctx.Apply(Offset), ctx.Apply(OffSetExpr), ctx.Apply(WithInAcross));
		}

		/// <summary>
		/// The location-based error node goes through the constructor that passes true as the base
		/// error flag. The text-based one keeps the raw atoms.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraLeadLagClause, Builder>
		{
			protected override OraLeadLagClause CreateErrorNode(ref LocationInfo location)
			{
				return new OraLeadLagClause(ref location);
			}

			protected override OraLeadLagClause CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLeadLagClause(text);
			}
			
			public override Builder CreateBuilder(OraLeadLagClause node)
			{
				return new Builder(node);
			}
		}
		
		[ExportAttribute(typeof(ISerializerDelegate)), System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraLeadLagClause>
		{
			public override long Key 
			{ 
				get
				{
					return uniqueKey;
				} 
			}
			
			/// <summary>
			/// The write order must match the read order in CreateObject: four plain members, then
			/// the Option writing itself.
			/// </summary>
			protected override void WriteChildren(OraLeadLagClause node, SerializerContext ctx)
			{
				ctx.Write(node.Hierarchy);
				ctx.Write(node.HierarchyRef);
				ctx.Write(node.Offset);
				ctx.Write(node.OffSetExpr);
				node.WithInAcross.Serialize(ctx);
			}
			
			protected override OraLeadLagClause CreateObject(SerializerContext ctx)
			{
				// Goes through the unchecked overload via the filler argument, so null members
				// read back are stored without an ArgumentNullException.
				return new OraLeadLagClause((SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlExpr)ctx.Read(), Option<OraLeadLagClauseWithinAcross>.Read(ctx), 0);
			}
		}
		
		#endregion
		
		#region AST Builder

		/// <summary>
		/// Holds only the three editable members; the two keyword tokens come from Origin when it
		/// is set.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLeadLagClause>
		{
			//Complete initialization
			public Builder(OraLeadLagClause origin = null) : base(origin)
			{
				if (origin != null)
				{
					hierarchyRef.Value = origin.HierarchyRef;
					offSetExpr.Value = origin.OffSetExpr;
					// Copied only when present, so an origin without the optional part leaves this
					// member unset.
					if (origin.WithInAcross.HasValue)
					{
						withInAcross.Value = origin.WithInAcross.Value;
					}
				}
			} 
			
			public override int TypeId 
			{ 
				get
				{
					return OraConstants.LeadLagClause;
				}
			}
			
			private Member<SqlName> hierarchyRef;
			public SqlName HierarchyRef
			{
				get
				{
					return hierarchyRef.Value;
				}
				set
				{
					// The throw expression rejects null before SetValue runs; the WithInAcross
					// setter below has no such check.
					hierarchyRef.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(HierarchyRef)} value can't be null."), this);
				}
			}
			
			/// <summary>
			/// Obtains a child builder for this member through the shared GetBuilder, which works
			/// on the field by reference.
			/// </summary>
			public TBuilder GetHierarchyRefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref hierarchyRef);
			}

			public void SetHierarchyRefBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				hierarchyRef.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// The static lambda returns a ref to the field, so the proxy works on this builder's
			/// storage rather than on a copy.
			/// </summary>
			public MemberProxy<SqlName> GetHierarchyRefSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.hierarchyRef);

			
			private Member<SqlExpr> offSetExpr;
			public SqlExpr OffSetExpr
			{
				get
				{
					return offSetExpr.Value;
				}
				set
				{
					offSetExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(OffSetExpr)} value can't be null."), this);
				}
			}
			
			public TBuilder GetOffSetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref offSetExpr);
			}

			public void SetOffSetExprBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
			{
				offSetExpr.SetBuilder(builder, this);
			}
			
			public MemberProxy<SqlExpr> GetOffSetExprSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.offSetExpr);

			private Member<OraLeadLagClauseWithinAcross> withInAcross;
			public OraLeadLagClauseWithinAcross WithInAcross
			{
				get
				{
					return withInAcross.Value;
				}
				set
				{
					// Null is accepted here, because the part is optional.
					withInAcross.SetValue(value, this);
				}
			}
			
			public TBuilder GetWithInAcrossBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraLeadLagClauseWithinAcross where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref withInAcross);
			}

			public void SetWithInAcrossBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLeadLagClauseWithinAcross
			{
				withInAcross.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraLeadLagClauseWithinAcross> GetWithInAcrossSlot() => CreateMemberProxy(this, static (Builder builder) => ref builder.withInAcross);

			protected override OraLeadLagClause BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the node is rebuilt through Copy, so the keyword tokens come
					// from the origin. A nested WithInAcross builder's Build result takes
					// precedence over the stored value.
					return Origin.Copy(hierarchyRef: hierarchyRef.GetValue(), offSetExpr: offSetExpr.GetValue(), withInAcross: Option.New((withInAcross.Builder as IBuilder<OraLeadLagClauseWithinAcross>)?.Build() ?? withInAcross.Value), trackerTokenSource: CopyTrackerToken);
				}
				
				try
				{
					// Without an origin, the node is emitted from the members plus the builder's
					// Comments.
					return OraEmit.Instance.LeadLagClause(hierarchyRef.GetValue(), offSetExpr.GetValue(), (withInAcross.Builder as IBuilder<OraLeadLagClauseWithinAcross>)?.Build() ?? withInAcross.Value, Comments);
				}
				catch (ArgumentNullException e)
				{
					// A null required member surfaces as ArgumentNullException and is rethrown as
					// the builder's missing-member exception.
					throw GetMissingMemberException(e);
				}
			}
		}
		
		#endregion
	}
}
