/*
 * Represents a factor made of a single power expression, wrapping one required PyPower child. It
 * follows the same layout as PyFactorOp: validating constructors, a one-slot child view, Copy,
 * Replace, a lazily created factory, a MEF-exported serializer and a Builder. Copy takes the inner
 * PyPower's members rather than a replacement PyPower and rebuilds that child through Power.Copy.
 * A copy therefore always gets a new PyPower as well as a new wrapper. The Builder has no origin
 * branch and always emits a fresh node through PyEmit.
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
	public class PyFactorPower : PyFactor
	{

		public readonly PyPower Power;
		public const string NodeName = "FactorPower";
		private static NodeFactory factory;
		private const long uniqueKey = 637812182443954828L;


		/// <summary>
		/// MemberValidation throws ArgumentNullException for a null power, so only a non-null power
		/// reaches the unchecked filler constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyFactorPower(PyPower power)
			: this(MemberValidation(power) ? power : null, 0)
		{}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPower power)
		{
			string argumentNullExParam = null;
			if (power == null) argumentNullExParam = "Power";
			if (argumentNullExParam != null)
				throw new ArgumentNullException(argumentNullExParam, "PyFactorPower must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked constructor used by the Serializer; the int parameter only separates its
		/// signature from the validating one.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyFactorPower(PyPower power, int __filler)
			: base(0)
		{
			Power = power;
		}


		/// <summary>
		/// Same null check as the location-free constructor, plus the source location, with isError
		/// false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyFactorPower(PyPower power, ref ArtinsoftLocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(power) ? power : null)
		{}


		[ExcludeFromCodeCoverage]
		protected PyFactorPower(ref ArtinsoftLocationInfo locationInfo, PyPower power)
			: base(ref locationInfo, false)
		{
			Power = power;
		}


		[ExcludeFromCodeCoverage]
		protected PyFactorPower(ref ArtinsoftLocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		/// <summary>
		/// Used by NodeFactory for text-based error nodes; Power stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFactorPower(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node form used by NodeFactory.CreateErrorNode; passes isError true and leaves
		/// Power null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyFactorPower(ref ArtinsoftLocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyFactorPower(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.FactorPower; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Index 0 is the only slot, holding Power, matching SlotCount 1.
			if (index == 0) return slot.Fill(Power);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyFactorPower, PyFactorPower.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		public PyFactorPower Copy(PyPrimary primary = null, Option<PyDoubleStarFactor>? doubleStarFactor = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Both optional arguments go to Power.Copy, where null means keep the current child.
			// That inner call also runs TrackCopy for the new PyPower, and the wrapper is tracked
			// separately on the next line with the same token source.
			PyFactorPower result = PyEmit.Instance.CreateFactorPower(Power.Copy(primary,doubleStarFactor,trackerTokenSource));
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#region IReplaceableNode Members

		/// <summary>
		/// Applies the replacer context to the single child and wraps the result in a new node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateFactorPower(ctx.Apply(Power));

		#endregion IReplaceableNode Members


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyFactorPower, PyFactorPower.Builder>
		{
			protected override PyFactorPower CreateErrorNode(ref ArtinsoftLocationInfo location)
			{
				return new PyFactorPower(ref location);
			}

			protected override PyFactorPower CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyFactorPower(text);
			}

			public override PyFactorPower.Builder CreateBuilder(PyFactorPower node)
			{
				return new PyFactorPower.Builder(node);
			}
		}

		#region ISerializable Members
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyFactorPower>
		{

			public override long Key
			{
				get { return PyFactorPower.uniqueKey; }
			}

			protected override void WriteChildren(PyFactorPower node, SerializerContext ctx)
			{
				// The single child is the only payload, read back by CreateObject.
				ctx.Write(node.Power);
			}

			protected override PyFactorPower CreateObject(SerializerContext ctx)
			{
				// Uses the filler constructor, so a deserialized node is not null-checked.
				PyFactorPower result = new PyFactorPower((PyPower)ctx.Read(), 0);
				return result;
			}
		}

		#endregion //ISerializable Members

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyFactorPower>
		{
			#region Values and basic accesors

			private Member<PyPower> power;


			/// <summary>
			/// Seeds the power member from an existing node so it can be edited in place.
			/// </summary>
			public Builder(PyFactorPower origin = null) : base(origin) { if (origin != null) { power.Value = origin.Power;
			} }

			public override int TypeId
			{
				get { return PyConstants.FactorPower; }
			}

			public PyPower Power
			{
				get => power.Value;
				// Rejects null; a factor of this kind always needs a power.
				set => power.SetValue(value ?? throw new ArgumentNullException("value", "Power value can't be null."), this);
			}

			public TBuilder GetPowerBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyPower where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref power);
			}

			/// <summary>
			/// Shortcut that uses PyPower's own factory to get a PyPower.Builder for the power
			/// member.
			/// </summary>
			public PyPower.Builder GetPowerBuilder() => GetPowerBuilder(PyPower.Factory);

			public void SetPowerBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyPower
			{
				power.SetBuilder((IAstBuilder<PyPower>)builder, this);
			}

			public MemberProxy<PyPower> GetPowerSlot()
			{
				return CreateMemberProxy<Builder, PyPower>(this, b => ref b.power);
			}

			#endregion //Values and basic accesors

			#region Building methods

			protected override PyFactorPower BuildImpl()
			{
				try
				{
					// There is no Origin branch, unlike PyFactorOp and PyPower. Even when editing
					// an existing node, the result comes from FactorPower rather than Copy, and
					// CopyTrackerToken is not used. An ArgumentNullException thrown here is
					// rethrown as the missing-member exception.
					return PyEmit.Instance.FactorPower(power.GetValue());
				}
				catch (ArgumentNullException f)
				{
					throw GetMissingMemberException(f);
				}
			}
			#endregion //Building methods
		}
	}
}
