/*
 * Models a star-target list that holds exactly one PyStarTarget, so both GetName and GetNames
 * report only that target's name. It follows the same pattern as the other star-target nodes:
 * internal constructors validate the child, protected constructors store it unchecked, and Copy,
 * Replace and the builder rebuild through PyEmit. The node has a single slot, the serializer
 * writes and reads a single child, and the builder edits only that one target.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST
{
	public class PyStarTargetsSingle : PyStarTargets
	{
		public readonly PyStarTarget StarTarget;
		new public const string NodeName = "StarTargetsSingle";
		private const long uniqueKey = 638309936253157290L;

		public override string GetName() { return StarTarget.GetName(); }


		/// <summary>
		/// Always returns a one-element array; for example, a target named "x" gives ["x"].
		/// </summary>
		public override string[] GetNames()
		{
			return new string[] { StarTarget.GetName() };
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSingle(PyStarTarget starTarget) : this(MemberValidation(starTarget) ? starTarget : default, 0) { }
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyStarTarget starTarget)
		{
			// The exception names the parameter "StarTarget".
			var member_name_StarTarget = starTarget == null ? "StarTarget" : null;
			if (member_name_StarTarget != null)
			{
				throw new System.ArgumentNullException(member_name_StarTarget, "PyStarTargetsSingle must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(PyStarTarget starTarget, int __filler) : base(0)
		{
			this.StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSingle(PyStarTarget starTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget) ? starTarget : default) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(ref LocationInfo locationInfo, PyStarTarget starTarget) : base(ref locationInfo, false)
		{
			this.StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSingle(Sequence<PlainAtom> text) : base(text) { }

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return PyConstants.StarTargetsSingle; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Only index 0 exists, matching SlotCount of 1; any other index throws.
			switch (index)
			{
				case 0: return slot.Fill(this.StarTarget);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		private static Factory299 factory;

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetsSingle, Builder> Factory { get { return factory = factory ?? new Factory299(); } }
		[ExcludeFromCodeCoverage]
		private class Factory299 : Factory<PyStarTargetsSingle, Builder>
		{
			/// <summary>
			/// Error nodes built here leave StarTarget null.
			/// </summary>
			protected override PyStarTargetsSingle CreateErrorNode(ref LocationInfo location) { return new PyStarTargetsSingle(ref location); }

			protected override PyStarTargetsSingle CreateErrorNode(Sequence<PlainAtom> text) { return new PyStarTargetsSingle(text); }

			public override Builder CreateBuilder(PyStarTargetsSingle node) { return new Builder(node); }

		}

		[ExcludeFromCodeCoverage]
		public PyStarTargetsSingle Copy(PyStarTarget starTarget = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null starTarget keeps the current target; TrackCopy then receives the new node and
			// the optional token source.
			var r = PyEmit.Instance.CreateStarTargetsSingle(starTarget ?? this.StarTarget);
			TrackCopy(r, trackerTokenSource);
			return r;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// The child passes through the replacer context, and a fresh node is built via PyEmit.
			return PyEmit.Instance.CreateStarTargetsSingle(ctx.Apply<PyStarTarget>(this.StarTarget));
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetsSingle>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(PyStarTargetsSingle node, SerializerContext ctx)
			{
				// Exactly one child is written, and CreateObject reads exactly one back.
				ctx.Write(node.StarTarget);
			}

			protected override PyStarTargetsSingle CreateObject(SerializerContext ctx)
			{
				return new PyStarTargetsSingle((PyStarTarget)ctx.Read(), 0);
			}

		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyStarTargetsSingle>
		{
			/// <summary>
			/// The member can hold either a finished target, set through Value, or a nested
			/// builder, set through SetStarTargetBuilder.
			/// </summary>
			private Member<PyStarTarget> starTarget;

			public Builder(PyStarTargetsSingle origin = null) : base(origin)
			{
				if (origin != null)
				{
					starTarget.Value = origin.StarTarget;
				}
			}
			public override int TypeId { get { return PyConstants.StarTargetsSingle; } }

			public PyStarTarget StarTarget
			{
				get
				{
					return starTarget.Value;
				}
				set
				{
					// A null value is rejected immediately.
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
				// The static lambda returns a reference to this builder's field, so the proxy
				// works on it in place.
				return CreateMemberProxy(this, static builder => ref builder.starTarget);
			}
			protected override PyStarTargetsSingle BuildImpl()
			{
				if (Origin != null)
				{
					// With an origin, the result is a copy of it that takes the builder's current
					// target.
					return Origin.Copy(starTarget: starTarget.GetValue(), trackerTokenSource: CopyTrackerToken);
				}
				try
				{
					// Without an origin, a new node is built via PyEmit from the target alone.
					var result = PyEmit.Instance.StarTargetsSingle(starTarget: starTarget.GetValue());
					return result;
				}
				catch (System.ArgumentNullException ex)
				{
					// A missing target reported as ArgumentNullException is rethrown as the
					// builder's missing-member exception.
					throw GetMissingMemberException(ex);
				}
			}

		}
	}
}
