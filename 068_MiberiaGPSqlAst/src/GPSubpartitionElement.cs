/*
 * A syntax-tree node with one required child, a partition-or-subpartition spec, and an optional
 * body held in an Option. The internal constructors null-check only the spec and then chain to
 * protected constructors that store both children. GetSlot exposes the spec at index 0 and the
 * body at index 1, and the Serializer writes them in that order, using the Option's own Serialize
 * and Read for the body. The nested Builder holds both children as Members that accept either a
 * value or a nested builder. Its BuildImpl resolves each child before copying an origin or calling
 * GPEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel;
using System.Diagnostics;

namespace Miberia.GP.Sql.Ast
{
    public partial class GPSubpartitionElement : GPCompound
    {
		/// <summary>
		/// Required: MemberValidation checks it, and the builder setter rejects null for it.
		/// </summary>
		public readonly GPPartitionOrSubpartitionSpec SubpartitionElement;
		/// <summary>
		/// Optional: it is never null-checked, and slots, serialization and copies carry it as an
		/// Option rather than as a bare reference.
		/// </summary>
		public readonly Option<GPSubpartitionElementBody> SubElement;
		public const string NodeName = "SubpartitionElement";
		
		[DebuggerHidden]
		[CLSCompliant(false)]
		internal GPSubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement)
			: this(MemberValidation(subpartitionElement) ? subpartitionElement : null, subElement, 0)
		{
		}

		[DebuggerHidden]
		[CLSCompliant(false)]
		internal GPSubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(subpartitionElement) ? subpartitionElement : null, subElement)
		{
		}
		#region Constructors
		[DebuggerHidden]
		[CLSCompliant(false)]
		private static bool MemberValidation(GPPartitionOrSubpartitionSpec subpartitionElement)
		{

			String memberName;
			// NodeName serves as the parameter name, and its value matches the member's own name.
			if (subpartitionElement == null) memberName = NodeName;
			else memberName = null;
			if (memberName != null) throw new ArgumentNullException(memberName, "GPSubpartitionElement must not contain null members.");
			return true;
		}

		[DebuggerStepThrough]
		[Obsolete("Use the GPEmit class to create nodes.")]
		[CLSCompliant(false)]
		protected GPSubpartitionElement(GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement, int __filler)
			: base(0)
		{
			SubpartitionElement = subpartitionElement;
			SubElement = subElement;
		}

		[DebuggerStepThrough]
		[Obsolete("Use the GPEmit class to create nodes.")]
		[CLSCompliant(false)]
		protected GPSubpartitionElement(ref LocationInfo locationInfo, GPPartitionOrSubpartitionSpec subpartitionElement, Option<GPSubpartitionElementBody> subElement)
			: base(ref locationInfo, false)
		{
			SubpartitionElement = subpartitionElement;
			SubElement = subElement;
		}

		[DebuggerStepThrough]
		protected GPSubpartitionElement(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}

		[DebuggerStepThrough]
		protected internal GPSubpartitionElement(Sequence<PlainAtom> text)
			: base(text)
		{
		}

		/// <summary>
		/// Error node with a location only, created by NodeFactory; both children keep their
		/// default values.
		/// </summary>
		[DebuggerStepThrough]
		[CLSCompliant(false)]
		protected internal GPSubpartitionElement(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}

		[DebuggerStepThrough]
		protected GPSubpartitionElement(PlainAtom node)
			: base(node)
		{
		}

		#endregion

		#region Public properties and methods
		protected override int AstType { get { return GPConstants.SubpartitionElement; } }

		[DebuggerHidden]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the spec and index 1 the optional body; any other index throws.
			if (index == 0) return slot.Fill(SubpartitionElement);
			// The body fills its slot through the Option's own Fill rather than through slot.Fill.
			if (index == 1) return SubElement.Fill(ref slot);
			throw new ArgumentException("Index out of bounds");
		}

		protected override int SlotCount { get { return 2; } }

		private static Factory<GPSubpartitionElement, Builder> factory;

		public static Factory<GPSubpartitionElement, Builder> Factory 
		{ 
			get
			{
				return factory ?? ( factory = new NodeFactory() ); 
			}
		}
		
		[CLSCompliant(false)]
		public GPSubpartitionElement Copy(GPPartitionOrSubpartitionSpec subpartitionElement = null, Option<GPSubpartitionElementBody>? subElement = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null subpartitionElement keeps the current spec. subElement is a nullable Option:
			// null keeps SubElement, while any Option that is supplied replaces it, whatever it
			// holds.
			GPSubpartitionElement theCopy = GPEmit.Instance.CreateSubpartitionElement(subpartitionElement ?? SubpartitionElement, subElement == null ? SubElement : subElement.Value);
			TrackCopy(theCopy, trackerTokenSource);
			return theCopy;
		}

		[CLSCompliant(false)]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Applies the replacer context to the spec and to the Option-wrapped body, then
			// rebuilds the node through the emitter.
			return GPEmit.Instance.CreateSubpartitionElement(ctx.Apply(SubpartitionElement),ctx.Apply(SubElement));
		}

		#endregion

		#region Builder

		private sealed class NodeFactory : Factory<GPSubpartitionElement, Builder>
		{
			[DebuggerStepThrough]
			protected override GPSubpartitionElement CreateErrorNode(ref LocationInfo location)
			{
				return new GPSubpartitionElement(ref location);
			}

			[DebuggerStepThrough]
			protected override GPSubpartitionElement CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new GPSubpartitionElement(text);
			}

			[DebuggerStepThrough]
			public override Builder CreateBuilder(GPSubpartitionElement node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region Serializer

		private const long uniqueKey = 639276723828044942L;

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization system can find it
		/// by composition.
		/// </summary>
		[System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<GPSubpartitionElement>
		{
			public override long Key { get { return uniqueKey; } }

			[DebuggerHidden]
			protected override void WriteChildren(GPSubpartitionElement node, Zenletia.Common.Serialization.SerializerContext ctx)
			{
				ctx.Write(node.SubpartitionElement);
				// The body is written by its Option and read back by Option.Read in CreateObject;
				// the spec comes first in both methods.
				node.SubElement.Serialize(ctx);
			}

			[CLSCompliant(false)]
			[DebuggerStepThrough]
			protected override GPSubpartitionElement CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
			{
				// Reads the spec and then the body, in write order, and hands them to the
				// unchecked storing constructor.
				return new GPSubpartitionElement((GPPartitionOrSubpartitionSpec)ctx.Read(), Option<GPSubpartitionElementBody>.Read(ctx), 0);
			}
		}

		#endregion
	}




	 
	public partial class GPSubpartitionElement 
	{
		#region Builder
		/// <summary>
		/// Unlike the node, the builder keeps both children in Members, so each can take a finished
		/// value or a nested builder.
		/// </summary>
		[DebuggerStepThrough]
		public class Builder : CompoundBuilder<GPSubpartitionElement>
		{
			private Member<GPPartitionOrSubpartitionSpec> subpartitionElement;
			private Member<GPSubpartitionElementBody> subElement;

			[DebuggerStepThrough]
			[StackTraceHidden]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public Builder(GPSubpartitionElement origin = null) 
				: base(origin)
			{
				if (origin != null)
				{
					subpartitionElement.Value = origin.SubpartitionElement;
					// The body member is set only when the origin has a body, so a builder made
					// from a node without one leaves it unset.
					if (origin.SubElement.HasValue) subElement.Value = origin.SubElement.Value;
				}
			}

			public override int TypeId { get { return GPConstants.SubpartitionElement; } }


			[CLSCompliant(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public GPPartitionOrSubpartitionSpec SubpartitionElement 
			{ 
				get
				{
					return subpartitionElement.Value;
				} 
				set
				{

					// The spec is required, so null is rejected whether or not an origin exists.
					subpartitionElement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "SubpartitionElement value can't be null."), this);
				} 
			}



		[DebuggerStepThrough]
		public TBuilder GetSubpartitionElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : GPPartitionOrSubpartitionSpec
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<GPPartitionOrSubpartitionSpec, TNode, TBuilder>(factory, ref subpartitionElement);
		}

		[DebuggerStepThrough]
		public GPPartitionOrSubpartitionSpec.Builder GetSubpartitionElementBuilder()
		{
			// Convenience overload that passes the spec type's own Factory.
			return GetSubpartitionElementBuilder(GPPartitionOrSubpartitionSpec.Factory);
		}

		[DebuggerStepThrough]
		[CLSCompliant(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetSubpartitionElementBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : GPPartitionOrSubpartitionSpec
		{
			subpartitionElement.SetBuilder(builder, this);
		}

		[DebuggerStepThrough]
		/// <summary>
		/// Gets a proxy class to allow manipulation as a slot container.
		/// </summary>
		/// <returns>The proxy class.</returns>
		[StackTraceHidden]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public MemberProxy<GPPartitionOrSubpartitionSpec> GetSubpartitionElementSlot()
		{
			return CreateMemberProxy(this, SubpartitionElementMemberAccessor);
		}

		/// <summary>
		/// Gives the member proxy a reference to the spec field of the builder it is handed.
		/// </summary>
		private static readonly MemberAccessor<GPPartitionOrSubpartitionSpec, Builder> SubpartitionElementMemberAccessor = builder => ref builder.subpartitionElement;


			[CLSCompliant(false)]
			[EditorBrowsable(EditorBrowsableState.Never)]
			public GPSubpartitionElementBody SubElement 
			{ 
				get
				{
					return subElement.Value;
				} 
				set
				{

					// No null check here, because the body is optional.
					subElement.SetValue(value, this);
				} 
			}



		[DebuggerStepThrough]
		public TBuilder GetSubElementBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TNode : GPSubpartitionElementBody
			where TBuilder : BaseBuilder, IAstBuilder<TNode>
		{
			return GetBuilder<GPSubpartitionElementBody, TNode, TBuilder>(factory, ref subElement);
		}

		[DebuggerStepThrough]
		public GPSubpartitionElementBody.Builder GetSubElementBuilder()
		{
			// Convenience overload that passes the body type's own Factory.
			return GetSubElementBuilder(GPSubpartitionElementBody.Factory);
		}

		[DebuggerStepThrough]
		[CLSCompliant(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void SetSubElementBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode : GPSubpartitionElementBody
		{
			subElement.SetBuilder(builder, this);
		}

		[DebuggerStepThrough]
		/// <summary>
		/// Gets a proxy class to allow manipulation as a slot container.
		/// </summary>
		/// <returns>The proxy class.</returns>
		[StackTraceHidden]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public MemberProxy<GPSubpartitionElementBody> GetSubElementSlot()
		{
			return CreateMemberProxy(this, SubElementMemberAccessor);
		}

		private static readonly MemberAccessor<GPSubpartitionElementBody, Builder> SubElementMemberAccessor = builder => ref builder.subElement;

			[DebuggerStepThrough]
			protected override GPSubpartitionElement BuildImpl()
			{
				// An attached builder takes precedence for each member: its Build result is used,
				// and the stored value is used when no builder is set or Build returns null. With
				// an origin, the resolved spec goes to Copy, where null keeps the origin's spec,
				// and the body is wrapped with Option.New.
				if (Origin != null) return Origin.Copy(((IBuilder<Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec>)subpartitionElement.Builder)?.Build() ?? subpartitionElement.Value, Option.New(((IBuilder<Miberia.GP.Sql.Ast.GPSubpartitionElementBody>)subElement.Builder)?.Build() ?? subElement.Value), CopyTrackerToken);
				try
				{
				    // Without an origin, the resolved spec and body go straight to the emitter; an
				    // ArgumentNullException from it is rethrown through GetMissingMemberException.
				    return GPEmit.Instance.SubpartitionElement(((IBuilder<Miberia.GP.Sql.Ast.GPPartitionOrSubpartitionSpec>)subpartitionElement.Builder)?.Build() ?? subpartitionElement.Value,((IBuilder<Miberia.GP.Sql.Ast.GPSubpartitionElementBody>)subElement.Builder)?.Build() ?? subElement.Value);
				}
				catch (ArgumentNullException e)
				{
					throw GetMissingMemberException(e);
				}
			}
		}
		#endregion
	}

}
