/*
 * Models a starred target as a star operator followed by a nested star target, so its name is "*"
 * plus the inner name. Nodes come from PyEmit, from the builder, from Copy or Replace, or from the
 * serializer. The internal constructors validate both children before delegating to the protected
 * constructors that store them. GetSlot exposes the two children in a fixed order, and the
 * serializer writes and reads them in that same order. The builder edits only the nested target;
 * the star is reused from the origin node and is not passed when there is no origin.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyStarTargetStar : PyStarTarget
	{
		public readonly PyOperator Star;
		public readonly PyStarTarget StarTarget;
		new public const string NodeName = "StarTargetStar";
		private const long uniqueKey = 638309936253153880L;

		/// <summary>
		/// The name is built recursively: an inner target named "rest" gives "*rest", and a star
		/// nested in a star gives "**rest".
		/// </summary>
		public override string GetName() { return "*" + StarTarget.GetName(); }

		[ExcludeFromCodeCoverage]
		internal PyStarTargetStar(PyOperator star, PyStarTarget starTarget) : this(MemberValidation(star, starTarget) ? star : default, starTarget, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyOperator star, PyStarTarget starTarget)
		{
			// Star is checked before StarTarget, so when both are null the exception names only
			// "Star". A null target is reported as PyStarTarget.NodeName.
			var member_name_Star = star == null ? "Star" : null;
			if (member_name_Star == null)
			member_name_Star = starTarget == null ? PyStarTarget.NodeName : null;
			if (member_name_Star != null)
			{
				throw new System.ArgumentNullException(member_name_Star, "PyStarTargetStar must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetStar(PyOperator star, PyStarTarget starTarget, int __filler) : base(0)
		{
			this.Star = star;
			this.StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetStar(PyOperator star, PyStarTarget starTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, starTarget) ? star : default, starTarget) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetStar(ref LocationInfo locationInfo, PyOperator star, PyStarTarget starTarget) : base(ref locationInfo, false)
		{
			this.Star = star;
			this.StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetStar(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetStar(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetStar(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetStar(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarTargetStar; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Valid indices are 0 for the star and 1 for the nested target, matching SlotCount of
			// 2; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.Star);
				case 1: return slot.Fill(this.StarTarget);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 2; } }

		private static Factory300 factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetStar, Builder> Factory { get { return factory = factory ?? new Factory300(); } }
		[ExcludeFromCodeCoverage]
		private class Factory300 : Factory<PyStarTargetStar, Builder>
		{
			/// <summary>
			/// Error nodes built here never set Star or StarTarget, so both stay null.
			/// </summary>
			protected override PyStarTargetStar CreateErrorNode(ref LocationInfo location) { return new PyStarTargetStar(ref location); }

			protected override PyStarTargetStar CreateErrorNode(Sequence<PlainAtom> text) { return new PyStarTargetStar(text); }

			public override Builder CreateBuilder(PyStarTargetStar node) { return new Builder(node); }

		}

		[ExcludeFromCodeCoverage]
		public PyStarTargetStar Copy(PyStarTarget starTarget = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null starTarget keeps the current target, and the star is always reused from this
			// node.
			var r = PyEmit.Instance.CreateStarTargetStar(this.Star, starTarget ?? this.StarTarget);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Each child passes through the replacer context, and the node is rebuilt via PyEmit
			// rather than modified in place.
			return PyEmit.Instance.CreateStarTargetStar(ctx.Apply<PyOperator>(this.Star), ctx.Apply<PyStarTarget>(this.StarTarget));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetStar>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyStarTargetStar node, SerializerContext ctx)
			{
				// The write order, star then target, must match the read order in CreateObject.
				ctx.Write(node.Star);
				ctx.Write(node.StarTarget);
			}

			protected override PyStarTargetStar CreateObject(SerializerContext ctx)
			{
				// Arguments are evaluated left to right, so the reads yield the star and then the
				// target. The filler constructor skips the null checks.
				return new PyStarTargetStar((PyOperator)ctx.Read(), (PyStarTarget)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarTargetStar>
		{
			/// <summary>
			/// Only the nested target is editable here; the builder has no member for the star.
			/// </summary>
			private Member<PyStarTarget> starTarget;

			public Builder(PyStarTargetStar origin = null) : base(origin)
			{
				if (origin != null)
				{
					starTarget.Value = origin.StarTarget;
				}
			}
			public override int TypeId { get { return PyConstants.StarTargetStar; } }

			public PyStarTarget StarTarget
			{
				get
				{
					return starTarget.Value;
				}
				set
				{
					// A null value is rejected immediately instead of surfacing later in
					// BuildImpl.
					starTarget.SetValue(value ?? throw new System.ArgumentNullException("value", "StarTarget value can't be null."), this);
				}
			}


			public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref starTarget);
			}

			public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTarget
			{
				starTarget.SetBuilder(builder, this);
			}

			public MemberProxy<PyStarTarget> GetStarTargetSlot()
			{
				// The static lambda returns a reference to this builder's own field, so the proxy
				// reads and writes the member in place.
				return CreateMemberProxy(this, static builder => ref builder.starTarget);
			}
			protected override PyStarTargetStar BuildImpl()
			{
				// With an origin, the result is a copy that keeps the origin's star and takes the
				// builder's current target.
				if (Origin != null)
				{
					return Origin.Copy(starTarget: starTarget.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					var result = PyEmit.Instance.StarTargetStar(starTarget: starTarget.GetValue(), comments: Comments);
					return result;
				}
				catch (System.ArgumentNullException ex)
				{
					// An ArgumentNullException from PyEmit is rethrown as the builder's
					// missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
