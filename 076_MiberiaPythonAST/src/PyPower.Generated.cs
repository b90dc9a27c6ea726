/*
 * Represents a power expression: a required primary and an optional double-star factor held in an
 * Option. The Option carries the exponent through each path: GetSlot delegates slot 1 to it, and
 * the Serializer writes and reads it with Option.Serialize and Option.Read. Copy tells "not
 * passed" (a null Nullable) apart from "passed without a value". Only Primary is null-checked by
 * the validating constructors. The Builder holds both children as members and lets
 * DoubleStarFactor be null. Its BuildImpl prefers a child builder's output over a stored value.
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
	public class PyPower : PyCompound
	{

		public readonly PyPrimary Primary;
		/// <summary>
		/// An absent exponent is an Option without a value, not a null field.
		/// </summary>
		public readonly Option<PyDoubleStarFactor> DoubleStarFactor;
		public const string NodeName = "Power";
		private static NodeFactory factory;
		private const long uniqueKey = 637812181357404272L;


		[ExcludeFromCodeCoverage]
		internal PyPower(PyPrimary primary, Option<PyDoubleStarFactor> doubleStarFactor)
			: this(MemberValidation(primary) ? primary : null, doubleStarFactor, 0)
		{}

		/// <summary>
		/// Only Primary is checked; DoubleStarFactor is an Option and is accepted as given.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPrimary primary)
		{
			string argumentNullExParam = null;
			if (primary == null) argumentNullExParam = "Primary";
			if (argumentNullExParam != null)
				throw new ArgumentNullException(argumentNullExParam, "PyPower must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked constructor used by the Serializer; the int parameter only separates its
		/// signature.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyPower(PyPrimary primary, Option<PyDoubleStarFactor> doubleStarFactor, int __filler)
			: base(0)
		{
			Primary = primary;
			DoubleStarFactor = doubleStarFactor;
		}


		/// <summary>
		/// Same Primary check as above, plus the source location, with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyPower(PyPrimary primary, Option<PyDoubleStarFactor> doubleStarFactor, ref ArtinsoftLocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(primary) ? primary : null, doubleStarFactor)
		{}


		[ExcludeFromCodeCoverage]
		protected PyPower(ref ArtinsoftLocationInfo locationInfo, PyPrimary primary, Option<PyDoubleStarFactor> doubleStarFactor)
			: base(ref locationInfo, false)
		{
			Primary = primary;
			DoubleStarFactor = doubleStarFactor;
		}


		[ExcludeFromCodeCoverage]
		protected PyPower(ref ArtinsoftLocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal PyPower(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error-node form used by NodeFactory.CreateErrorNode; Primary stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyPower(ref ArtinsoftLocationInfo locationInfo)
			: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyPower(PlainAtom node)
			: base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get { return PyConstants.Power; }
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot 0 is Primary; slot 1 is delegated to the Option's own Fill, and other indexes
			// throw.
			if (index == 0) return slot.Fill(Primary);
			else if (index == 1) return DoubleStarFactor.Fill(ref slot);
			else throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get { return 2; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyPower, PyPower.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}


		[ExcludeFromCodeCoverage]
		public PyPower Copy(PyPrimary primary = null, Option<PyDoubleStarFactor>? doubleStarFactor = null,
			ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// The Nullable wrapper around the Option separates keep from replace. Null keeps the
			// current DoubleStarFactor, while any passed Option, even one without a value,
			// replaces it; this is how a caller drops an existing exponent.
			PyPower result = PyEmit.Instance.CreatePower(primary ?? Primary, doubleStarFactor.HasValue ? doubleStarFactor.Value : DoubleStarFactor);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		#region IReplaceableNode Members

		/// <summary>
		/// Applies the replacer context to both children, including the Option, and builds a new
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreatePower(ctx.Apply(Primary), ctx.Apply(DoubleStarFactor));

		#endregion IReplaceableNode Members


		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyPower, PyPower.Builder>
		{
			protected override PyPower CreateErrorNode(ref ArtinsoftLocationInfo location)
			{
				return new PyPower(ref location);
			}

			protected override PyPower CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyPower(text);
			}

			public override PyPower.Builder CreateBuilder(PyPower node)
			{
				return new PyPower.Builder(node);
			}
		}

		#region ISerializable Members
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyPower>
		{

			public override long Key
			{
				get { return PyPower.uniqueKey; }
			}

			protected override void WriteChildren(PyPower node, SerializerContext ctx)
			{
				// Primary first, then the Option's own encoding; CreateObject reads them back in
				// that order.
				ctx.Write(node.Primary);
				node.DoubleStarFactor.Serialize(ctx);
			}

			protected override PyPower CreateObject(SerializerContext ctx)
			{
				// Left-to-right argument evaluation keeps the read order in step with
				// WriteChildren; the filler constructor skips the Primary check.
				PyPower result = new PyPower((PyPrimary)ctx.Read(), Option<PyDoubleStarFactor>.Read(ctx), 0);
				return result;
			}
		}

		#endregion //ISerializable Members
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyPower>
		{
			#region Values and basic accesors

			private Member<PyPrimary> primary;
			private Member<PyDoubleStarFactor> doubleStarFactor;


			/// <summary>
			/// An origin without an exponent leaves the doubleStarFactor member unset.
			/// </summary>
			public Builder(PyPower origin = null) : base(origin) { if (origin != null) { primary.Value = origin.Primary;
				if (origin.DoubleStarFactor.HasValue) doubleStarFactor.Value = origin.DoubleStarFactor.Value;
			} }

			public override int TypeId
			{
				get { return PyConstants.Power; }
			}

			public PyPrimary Primary
			{
				get => primary.Value;
				// Rejects null, since Primary is required.
				set => primary.SetValue(value ?? throw new ArgumentNullException("value", "Primary value can't be null."), this);
			}

			public TBuilder GetPrimaryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyPrimary where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref primary);
			}

			/// <summary>
			/// Shortcut that uses PyPrimary's own factory to get a PyPrimary.Builder for the
			/// primary member.
			/// </summary>
			public PyPrimary.Builder GetPrimaryBuilder() => GetPrimaryBuilder(PyPrimary.Factory);

			public void SetPrimaryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyPrimary
			{
				primary.SetBuilder((IAstBuilder<PyPrimary>)builder, this);
			}

			public MemberProxy<PyPrimary> GetPrimarySlot()
			{
				return CreateMemberProxy<Builder, PyPrimary>(this, b => ref b.primary);
			}

			public PyDoubleStarFactor DoubleStarFactor
			{
				get { return doubleStarFactor.Value; }
				// Accepts null, unlike Primary, since the exponent is optional.
				set { doubleStarFactor.SetValue(value, this);
				}
			}

			public TBuilder GetDoubleStarFactorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyDoubleStarFactor where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref doubleStarFactor);
			}


			public void SetDoubleStarFactorBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyDoubleStarFactor
			{
				doubleStarFactor.SetBuilder((IAstBuilder<PyDoubleStarFactor>)builder, this);
			}

			public MemberProxy<PyDoubleStarFactor> GetDoubleStarFactorSlot()
			{
				return CreateMemberProxy<Builder, PyDoubleStarFactor>(this, b => ref b.doubleStarFactor);
			}

			#endregion //Values and basic accesors

			#region Building methods

			protected override PyPower BuildImpl()
			{
				// With an origin, Copy always receives an explicit Option, so the exponent is
				// replaced by the builder's current state rather than kept. When a child builder
				// was set, its Build result wins over the stored Value. This branch has no catch,
				// so its exceptions are not converted.
				if (Origin != null)
					return Origin.Copy(primary.GetValue(), Option.New(doubleStarFactor.Builder?.Build() ?? doubleStarFactor.Value), CopyTrackerToken);
				else
				{
					try
					{
						// Without an origin, the exponent is passed as a bare value, possibly
						// null. Only ArgumentNullException from this call is converted to the
						// missing-member exception.
						return PyEmit.Instance.Power(primary.GetValue(), doubleStarFactor.Builder?.Build() ?? doubleStarFactor.Value);
					}
					catch (ArgumentNullException r)
					{
						throw GetMissingMemberException(r);
					}
				}
			}
			#endregion //Building methods
		}
	}
}
