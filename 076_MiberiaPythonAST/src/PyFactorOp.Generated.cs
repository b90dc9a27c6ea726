/*
 * Represents a unary operator applied to a factor as an immutable tree node with two required
 * children: an operator node and the operand factor. Nodes are made through validating
 * constructors, copied with selective replacement via Copy, rebuilt by Replace, edited through the
 * nested Builder, and persisted by the nested Serializer. The Builder keeps the operator as its
 * enum kind rather than as a node. BuildImpl therefore either reuses the origin's operator node
 * when the kind is unchanged or emits a fresh one. Slot order, serialization order and constructor
 * parameter order all put Operator first and Factor second.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using ArtinsoftLocationInfo = Zenletia.Common.AST.LocationInfo;
using ArtinsoftComments = Zenletia.Common.AST.Comments;

namespace Miberia.Python.AST
{
	public class PyFactorOp : PyFactor
	{

		/// <summary>
		/// Operator node; the Builder reads its Kind as a FactorOperator value instead of holding
		/// the node itself.
		/// </summary>
		public readonly PyFactorOperator Operator;
		public readonly PyFactor Factor;
		public const string NodeName = "FactorOp";
		/// <summary>
		/// Created by the Factory property on first access and reused after that.
		/// </summary>
		private static NodeFactory factory;
		private const long uniqueKey = 637812177476577213L;


		[ExcludeFromCodeCoverage]
		internal PyFactorOp(PyFactorOperator @operator, PyFactor factor)
			: this(MemberValidation(@operator, factor) ? @operator : null, factor, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyFactorOperator @operator, PyFactor factor)
		{
			// Only the first null member is reported, so a null operator hides a null factor.
			string argumentNullExParam = null;
			if (@operator == null) argumentNullExParam = "Operator";
			else if (factor == null) argumentNullExParam = PyFactor.NodeName;
			if (argumentNullExParam != null)
				throw new ArgumentNullException(argumentNullExParam, "PyFactorOp must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked constructor: the unused int parameter only separates its signature from the
		/// validating one. The Serializer calls it directly, so deserialized nodes skip
		/// MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyFactorOp(PyFactorOperator @operator, PyFactor factor, int __filler)
			: base(0)
		{
			Operator = @operator;
			Factor = factor;
		}


		/// <summary>
		/// Same validation as the location-free constructor, but the node also records its source
		/// location and passes isError false to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyFactorOp(PyFactorOperator @operator, PyFactor factor, ref ArtinsoftLocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(@operator, factor) ? @operator : null, factor)
		{}


		[ExcludeFromCodeCoverage]
		protected PyFactorOp(ref ArtinsoftLocationInfo locationInfo, PyFactorOperator @operator, PyFactor factor)
			: base(ref locationInfo, false)
		{
			Operator = @operator;
			Factor = factor;
		}


		/// <summary>
		/// Leaves Operator and Factor null; the caller chooses whether the node is flagged as an
		/// error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyFactorOp(ref ArtinsoftLocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// NodeFactory uses this for text-based error nodes; Operator and Factor stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFactorOp(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Passes isError true; NodeFactory.CreateErrorNode uses it, and both members stay null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFactorOp(ref ArtinsoftLocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyFactorOp(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.FactorOp; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Operator and slot 1 is Factor, matching SlotCount 2; any other index
			// throws.
			if (index == 0) return slot.Fill(Operator);
			else if (index == 1) return slot.Fill(Factor);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyFactorOp, PyFactorOp.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		public PyFactorOp Copy(FactorOperator? @operator = null, PyFactor factor = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null argument keeps the current child. With no @operator the existing Operator
			// node is reused; otherwise a new operator node is emitted from the enum value. The
			// result is then registered through TrackCopy.
			PyFactorOp result = PyEmit.Instance.CreateFactorOp(
				!@operator.HasValue ? Operator : PyEmit.Instance.FactorOperator(@operator.Value),
				factor ?? Factor
				);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#region IReplaceableNode Members

		/// <summary>
		/// Rebuilds the node from each child after ctx.Apply, in Operator-then-Factor order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFactorOp(ctx.Apply(Operator), ctx.Apply(Factor));

		#endregion IReplaceableNode Members


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyFactorOp, Builder>
		{
			protected override PyFactorOp CreateErrorNode(ref ArtinsoftLocationInfo location)
			{
				return new PyFactorOp(ref location);
			}

			protected override PyFactorOp CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyFactorOp(text);
			}

			public override Builder CreateBuilder(PyFactorOp node)
			{
				return new Builder(node);
			}
		}

		#region ISerializable Members
		/// <summary>
		/// The Export attribute lets MEF discover this serializer as an ISerializerDelegate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyFactorOp>
		{

			public override long Key
			{
				get { return PyFactorOp.uniqueKey; }
			}

			protected override void WriteChildren(PyFactorOp node, SerializerContext ctx)
			{
				// Write order must match the read order in CreateObject: Operator, then Factor.
				ctx.Write<PyFactorOperator>(node.Operator);
				ctx.Write<PyFactor>(node.Factor);
			}

			protected override PyFactorOp CreateObject(SerializerContext ctx)
			{
				// C# evaluates arguments left to right, so the first Read yields the operator and
				// the second the factor; the filler constructor skips the null checks.
				PyFactorOp result = new PyFactorOp((PyFactorOperator)ctx.Read(), (PyFactor)ctx.Read(), 0);
				return result;
			}
		}

		#endregion //ISerializable Members

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyFactorOp>
		{
			#region Values and basic accesors

			/// <summary>
			/// Nullable so that an unset operator can be told apart from a set one; null makes
			/// BuildImpl throw when there is no origin.
			/// </summary>
			private FactorOperator? @operator;
			private Member<PyFactor> factor;


			public Builder(PyFactorOp origin = null) : base(origin) { if (origin != null) { if (origin.Operator != null) @operator = (FactorOperator)origin.Operator.Kind; factor.Value = origin.Factor; } }


			public override int TypeId
			{
				get { return PyConstants.FactorOp; }
			}

			public FactorOperator Operator
			{
				// Returns the enum's default value when no operator has been set.
				get { return @operator.GetValueOrDefault(); }
				set
				{
					if (Origin == null && value == null) throw new ArgumentNullException("value", "Operator value can't be null.");
					@operator = value; SetModified();
				}
			}

			public PyFactor Factor
			{
				get { return factor.Value; }
				set { factor.SetValue(value ?? throw new ArgumentNullException("value", "Factor value can't be null."), this);
				}
			}

			public TBuilder GetFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyFactor where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref factor);
			}


			public void SetFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyFactor
			{
				factor.SetBuilder((IAstBuilder<PyFactor>)builder, this);
			}

			public MemberProxy<PyFactor> GetFactorSlot()
			{
				return CreateMemberProxy<Builder, PyFactor>(this, b => ref b.factor);
			}

			#endregion //Values and basic accesors

			#region Building methods

			protected override PyFactorOp BuildImpl()
			{
				if (Origin != null)
					return Origin.Copy(Origin.Operator != null && @operator == (FactorOperator)Origin.Operator.Kind ? null : @operator, factor.GetValue(), CopyTrackerToken);
				else
				{
					try
					{
						// A missing operator throws ArgumentNullException here. The catch turns
						// it, like any ArgumentNullException from factor.GetValue or FactorOp,
						// into the builder's missing-member exception.
						return PyEmit.Instance.FactorOp(@operator ?? throw new ArgumentNullException("Operator"), factor.GetValue(), Comments);
					}
					catch (ArgumentNullException p)
					{
						throw GetMissingMemberException(p);
					}
				}
			}
			#endregion //Building methods
		}
	}
}
