/*
 * Models a comma-separated sequence of delete targets with an optional trailing comma, as an
 * immutable statement node. The validating constructors reject a null sequence. The serializer
 * rebuilds nodes through an unvalidated constructor. Copy and Replace never change this node; they
 * return new ones made through PyEmit. The nested Builder collects edits and then either copies
 * its origin node or emits a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

#pragma warning disable 1591, 0168

namespace Miberia.Python.AST
{
	public partial class PyDelTargets : PyStat
	{
		public readonly Sequence<PyDelTarget, PyComma> Target;
		public readonly Option<PyComma> Comma;

		public const string NodeName = "DelTargets";

		static NodeFactory factory;

		/// <summary>
		/// Returned as the serializer Key, which identifies this node type in serialized data.
		/// </summary>
		const long uniqueKey = 637818994579671058L;

		/// <summary>
		/// MemberValidation runs inside the argument list, so a null Target throws before any base
		/// constructor runs. Because it returns true or throws, the conditional always passes
		/// target through unchanged.
		/// </summary>
		internal PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma) :
			this(MemberValidation(target) ? target : null, comma, 0)
		{ }

		static bool MemberValidation(Sequence<PyDelTarget, PyComma> target)
		{
			{
				string mName = null;
				if (target == null)
					mName = "Target";
				if (mName != null)
					throw new System.ArgumentNullException(mName, "PyDelTargets must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this overload from the validating one. The serializer
		/// calls it directly, so no null check runs on that path.
		/// </summary>
		protected PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma, int __filler) : base(0)
		{
			Target = target;
			Comma = comma;
		}

		internal PyDelTargets(Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma, ref LocationInfo locationInfo) :
			this(ref locationInfo, MemberValidation(target) ? target : null, comma)
		{ }


		protected PyDelTargets(ref LocationInfo locationInfo, Sequence<PyDelTarget, PyComma> target, Option<PyComma> comma) :
			base(ref locationInfo, false)
		{
			Target = target;
			Comma = comma;
		}

		protected PyDelTargets(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal PyDelTargets(Sequence<PlainAtom> text) : base(text)
		{
		}

		protected internal PyDelTargets(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected PyDelTargets(PlainAtom node) : base(node)
		{
		}

		protected override int AstType => PyConstants.DelTargets;

		/// <summary>
		/// Index 0 is Target and index 1 is Comma, which matches SlotCount of 2. Any other index
		/// throws.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return Target.Fill(ref slot);
			else
				if (index == 1)
					return Comma.Fill(ref slot);
				else
					throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount => 2;


		public static Factory<PyDelTargets, Builder> Factory =>
			factory == null ? factory = new NodeFactory() : factory;

		/// <summary>
		/// A null argument keeps the current child. For comma, true attaches a new comma with empty
		/// Comments and false gives an empty option. For example, Copy(comma: false) returns the
		/// same targets without a trailing comma. The result is registered through TrackCopy.
		/// </summary>
		public PyDelTargets Copy(Sequence<PyDelTarget, PyComma> target = null, bool? comma = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
            var __outNode851 = PyEmit.Instance.CreateDelTargets((target != null) ? target : this.Target, (!comma.HasValue ? this.Comma : ((comma == true) ? PyEmit.Instance.Comma(new Comments()) : Option.Empty)));
			this.TrackCopy(__outNode851, trackerTokenSource);
			return __outNode851;
		}

		protected override Compound Replace(ReplacerContext ctx) =>
            PyEmit.Instance.CreateDelTargets(ctx.Apply<PyDelTarget, PyComma>(Target), ctx.Apply(Comma));

		class NodeFactory : Factory<PyDelTargets, Builder>
		{
			protected override PyDelTargets CreateErrorNode(ref LocationInfo location) =>
				new PyDelTargets(ref location);

			protected override PyDelTargets CreateErrorNode(Sequence<PlainAtom> text) =>
				new PyDelTargets(text);

			public override Builder CreateBuilder(PyDelTargets node) => new Builder(node);
		}

		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : PyDelTargets.CompoundSerializer<PyDelTargets>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Target is written before Comma, and CreateObject reads them back in that order, so
			/// the two methods must change together.
			/// </summary>
			protected override void WriteChildren(PyDelTargets node, SerializerContext ctx)
			{
				node.Target.Serialize(ctx);
				node.Comma.Serialize(ctx);
			}

			protected override PyDelTargets CreateObject(SerializerContext ctx)
			{
				var ret = new PyDelTargets(Sequence<PyDelTarget, PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
				return ret;
			}
		}

		public class Builder : Zenletia.Common.AST.CompoundBuilder<PyDelTargets>
		{
			Sequence<PyDelTarget, PyComma> target;

			SequenceBuilder<PyDelTarget, PyComma> targetBuilder;
			bool? comma;

			public Builder(PyDelTargets origin = null) : base(origin)
			{
				if (origin != null)
				{
					target = origin.Target;
					// An origin without a comma yields null, not false, and Copy treats null as
					// keeping the origin's empty Comma.
					comma = origin.Comma.HasValue ? true : null;
				}
			}

			public override int TypeId => PyConstants.DelTargets;

			/// <summary>
			/// Created lazily from the current target. Once it exists, BuildImpl builds from it
			/// instead of from target.
			/// </summary>
			public SequenceBuilder<PyDelTarget, PyComma> TargetBuilder =>
				targetBuilder != null ? targetBuilder : (targetBuilder = CreateSequenceBuilder(target));

			public Sequence<PyDelTarget, PyComma> Target
			{
				get => target;

				set
				{
					target = value;
					SetModified();
					// Discards the sequence builder so that the newly assigned sequence is the one
					// that gets built.
					targetBuilder = null;
				}
			}

			public bool? Comma
			{
				get => comma;

				set
				{
					comma = value;
					SetModified();
				}
			}

			protected override PyDelTargets BuildImpl()
			{

				// With an origin, the node is copied and carries the copy tracker token. Otherwise
				// a new node is emitted with the builder's Comments, and a null member is rethrown
				// as the exception from GetMissingMemberException.
				if (Origin != null)
					return Origin.Copy(targetBuilder != null ? targetBuilder.Build() : target, comma, CopyTrackerToken);
				else
				{
					try
					{
						return PyEmit.Instance.DelTargets(targetBuilder != null ? targetBuilder.Build() : target, comma, Comments);
					} catch (System.ArgumentNullException e) {
						throw this.GetMissingMemberException(e);
					}
				}

			}
		}
	}
}
