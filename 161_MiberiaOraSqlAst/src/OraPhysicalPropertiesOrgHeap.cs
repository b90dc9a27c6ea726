/*
 * Models a physical-properties organization body as an immutable two-child syntax-tree node: a
 * Heap keyword followed by an optional heap organization table clause held in an Option. Only the
 * keyword is checked for null, because an absent clause is a valid state. Copy, Replace and the
 * Builder rebuild nodes through OraEmit, and the cached NodeFactory supplies error nodes. The
 * nested Serializer writes the keyword and then lets the Option serialize itself, and it reads
 * both back in that order.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Ora.Sql.Ast
{
	#region OraPhysicalPropertiesOrgHeap

	/// <summary>
	/// Represents a node PhysicalPropertiesOrgHeap of type OraPhysicalPropertiesOrgHeap
	/// </summary>
	public class OraPhysicalPropertiesOrgHeap : OraPhysicalPropertyOrganizationBody
	{
		/// <summary>
		/// Child Child Heap
		/// </summary>
		public readonly OraKeyword Heap;
		/// <summary>
		/// Option Element HeapOrgTableClause
		/// </summary>
		public readonly Option<OraHeapOrgTableClause> HeapOrgTableClause;

		/// <summary>
		/// The production name
		/// </summary>
		public const string NodeName = "PhysicalPropertiesOrgHeap";

		
		/// <summary>
		/// Created by the Factory getter on its first access and shared by every later access.
		/// </summary>
		private static NodeFactory factory = null;

		private const long uniqueKey = 639276723778771456L;

		#region Constructors

		/// <summary>
		/// MemberValidation checks heap only; it either returns true or throws, so the ternary
		/// always forwards heap, and the Option for the clause passes through unchecked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgHeap(OraKeyword heap, Option<OraHeapOrgTableClause> heapOrgTableClause) : this(MemberValidation(heap) ? heap : default, heapOrgTableClause, 0) { }
		//Auxiliary constructor to avoid ambiguity at parameter ordering
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraKeyword heap)
		{
			if (heap == null) throw new ArgumentNullException("Heap", "OraPhysicalPropertiesOrgHeap must not contain null members.");
            return true;
		}
		
		/// <summary>
		/// This is the unvalidated assignment path that the Serializer uses; the int parameter only
		/// keeps its signature apart from the internal two-argument overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgHeap(OraKeyword heap, Option<OraHeapOrgTableClause> heapOrgTableClause, int __filler) : base(0)
		{
			Heap = heap;
			HeapOrgTableClause = heapOrgTableClause;
		}

		[ExcludeFromCodeCoverage]
		internal OraPhysicalPropertiesOrgHeap(OraKeyword heap, Option<OraHeapOrgTableClause> heapOrgTableClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(heap) ? heap : default, heapOrgTableClause) { }
		//Auxiliary constructor to avoid ambiguity at parameter ordering

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgHeap(ref LocationInfo locationInfo, OraKeyword heap, Option<OraHeapOrgTableClause> heapOrgTableClause) : base(ref locationInfo, false)
		{
			Heap = heap;
			HeapOrgTableClause = heapOrgTableClause;
		}

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgHeap(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

		/// <summary>
		/// These are the error-node constructors used by NodeFactory.CreateErrorNode; neither of
		/// them assigns Heap, which therefore stays null, and the clause Option stays at its
		/// default value.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesOrgHeap(Sequence<PlainAtom> text) : base(text) {	}

		[ExcludeFromCodeCoverage]
		protected internal OraPhysicalPropertiesOrgHeap(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraPhysicalPropertiesOrgHeap(PlainAtom node)
			: base(node)
		{
		}
		#endregion

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{ 
			get  
			{ 
				return OraConstants.PhysicalPropertiesOrgHeap;
			} 
		}
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case 0: return slot.Fill(Heap);
				// Slot 1 is filled by the Option itself rather than by slot.Fill, so the Option
				// decides how an absent clause appears in the slot.
				case 1: return this.HeapOrgTableClause.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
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
		
		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraPhysicalPropertiesOrgHeap, Builder>
		{
			protected override OraPhysicalPropertiesOrgHeap CreateErrorNode(ref LocationInfo location)
			{
				return new OraPhysicalPropertiesOrgHeap(ref location);
			}

			protected override OraPhysicalPropertiesOrgHeap CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraPhysicalPropertiesOrgHeap(text);
			}

			public override Builder CreateBuilder(OraPhysicalPropertiesOrgHeap node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<OraPhysicalPropertiesOrgHeap, Builder> Factory
		{
			get
			{
				if (factory == null) factory = new NodeFactory();
				return factory;
			}
		}

		#endregion

		#region Copy
		
		/// <summary>
		/// Copies the current node.		/// 
		/// </summary>
		/// <returns>A new copy of the node.</returns>
		[ExcludeFromCodeCoverage]
		public OraPhysicalPropertiesOrgHeap Copy(
			Option<OraHeapOrgTableClause>? heapOrgTableClause = default,
			ICopyTrackerTokenSource trackerTokenSource = default)
		{
			// The nullable Option separates the two cases: omitting the argument (null) keeps the
			// current clause, while any supplied Option, including one without a value, replaces
			// it; Heap is always reused.
			var res = OraEmit.Instance.CreatePhysicalPropertiesOrgHeap(
				this.Heap,
				heapOrgTableClause.HasValue ? heapOrgTableClause.Value : this.HeapOrgTableClause);
			TrackCopy(res, trackerTokenSource);
			return res;
		}
		
		#endregion
		
		#region Serialization
		
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraPhysicalPropertiesOrgHeap>
		{
			public override long Key
			{
				get
				{ 
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraPhysicalPropertiesOrgHeap node, SerializerContext ctx)
			{
				ctx.Write(node.Heap);
				// The Option writes its own form, and CreateObject reads it back with Option.Read
				// at the same position, right after the keyword.
				node.HeapOrgTableClause.Serialize(ctx);
			}

#pragma warning disable 0219
			protected override OraPhysicalPropertiesOrgHeap CreateObject(SerializerContext ctx)
			{
				// Goes through the filler constructor, so Heap is not null-checked on
				// deserialization.
				return new OraPhysicalPropertiesOrgHeap(
					(OraKeyword)ctx.Read(),
					 Option<OraHeapOrgTableClause>.Read(ctx), 0);
			}
#pragma warning restore 0219
		}
		#endregion
		
		#region Replace
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Ast.OraEmit.Instance.CreatePhysicalPropertiesOrgHeap(
				ctx.Apply(this.Heap),
				ctx.Apply(this.HeapOrgTableClause));
		}
		#endregion
		
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraPhysicalPropertiesOrgHeap>
		{
			public Builder (OraPhysicalPropertiesOrgHeap origin = default) : base(origin) 
			{
				if(origin != null)
				{
					// When the origin has no clause, the member is left unset.
					if (origin.HeapOrgTableClause.HasValue) this.heapOrgTableClause.Value = origin.HeapOrgTableClause.Value;
				}
			}
			
			public override int TypeId
			{
				get
				{
					return OraConstants.PhysicalPropertiesOrgHeap;
				}
			}

			Member<OraHeapOrgTableClause> heapOrgTableClause;
			public OraHeapOrgTableClause HeapOrgTableClause
			{
				get { return this.heapOrgTableClause.Value; }
				// Null is accepted here, since the clause is optional.
				set { this.heapOrgTableClause.SetValue(value, this); }
			}

			public TBuilder GetHeapOrgTableClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraHeapOrgTableClause
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return this.GetBuilder(factory, ref this.heapOrgTableClause);
			}
			/// <summary>
			/// This convenience overload passes the clause type's own Factory to the generic
			/// overload above.
			/// </summary>
			public OraHeapOrgTableClause.Builder GetHeapOrgTableClauseBuilder()
			{
				return this.GetHeapOrgTableClauseBuilder(OraHeapOrgTableClause.Factory);
			}
			public void SetHeapOrgTableClauseBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraHeapOrgTableClause
			{
				this.heapOrgTableClause.SetBuilder(builder, this);
			}

			
			public MemberProxy<OraHeapOrgTableClause> GetHeapOrgTableClauseSlot()
			{
				return CreateMemberProxy<Builder, OraHeapOrgTableClause>(this, builder => ref builder.heapOrgTableClause);
			}
			protected override OraPhysicalPropertiesOrgHeap BuildImpl()
			{
				// With an origin, the chosen clause is wrapped by Option.New and passed to Copy;
				// that Option is non-null, so it always replaces the origin's clause instead of
				// keeping it.
				if(this.Origin != default)
				{
					return this.Origin.Copy(
					Option.New(this.heapOrgTableClause.Builder?.Build() ?? this.heapOrgTableClause.Value), this.CopyTrackerToken);
				}
				else
				{
					try
					{
						// Without an origin, the clause, which may be null, is passed to OraEmit
						// together with Comments; any ArgumentNullException from that call is
						// rethrown as the exception GetMissingMemberException builds.
						return OraEmit.Instance.PhysicalPropertiesOrgHeap(
			this.heapOrgTableClause.Builder?.Build() ?? this.heapOrgTableClause.Value, this.Comments);
					}
					catch (ArgumentNullException exn)
					{
						throw GetMissingMemberException(exn);
					}
				}
			}
		}
	}
	#endregion
}
