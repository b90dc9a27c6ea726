/*
 * Defines the Python AST nodes for star-target lists. An abstract base has two concrete forms: one
 * holds a comma-separated sequence of star targets plus an optional trailing comma, and the other
 * holds a single star target. Each concrete node null-checks its required members in its internal
 * constructors and exposes its children to generic tree code through numbered slots. Nodes are
 * rebuilt, not mutated: Copy and Replace go through PyEmit.Instance, and a nested Builder collects
 * edits and then either copies its origin node or emits a new one. A nested Serializer, exported
 * through MEF as an ISerializerDelegate, writes children in slot order and reads them back in that
 * same order.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


namespace Miberia.Python.AST
{
	using PlainAtom = Zenletia.Common.AST.PlainAtom;
	using LocationInfo = Zenletia.Common.AST.LocationInfo;
	using ISerializerDelegate = Zenletia.Common.Serialization.ISerializerDelegate;
	
	/// <summary>
	/// Shared base for both star-target forms; it only forwards each constructor shape to
	/// PyCompound, so subclasses can build plain, located, error or text-backed nodes.
	/// </summary>
	public abstract class PyStarTargets : PyCompound
	{
		public const string NodeName = "StarTargets";

		[ExcludeFromCodeCoverage]
		protected PyStarTargets(int __filler) : base(0)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargets(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargets(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Passes isError as true, so a node made from a location alone is an error node; the
		/// subclasses' CreateErrorNode(ref LocationInfo) relies on this shape.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarTargets(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargets(PlainAtom node) : base(node)
		{
		}
	}


	public class PyStarTargetsSeq : PyStarTargets
	{
		/// <summary>
		/// Targets interleaved with PyComma separators; the internal constructors reject a null
		/// sequence.
		/// </summary>
		public readonly Sequence<PyStarTarget, PyComma> StarTarget;
		/// <summary>
		/// Optional trailing comma; unlike StarTarget it is not passed to MemberValidation.
		/// </summary>
		public readonly Option<PyComma> Comma;
		public new const string NodeName = "StarTargetsSeq";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as Serializer.Key to tag this node type's serialized records.
		/// </summary>
		private const long uniqueKey = 637824088185448722L;

		/// <summary>
		/// MemberValidation runs inside the this(...) argument list, so a null sequence throws
		/// before any base constructor runs; because it returns true or throws, the ternary always
		/// passes starTarget through.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : this(MemberValidation(starTarget) ? starTarget : null, comma, 0)
		{
		}

		/// <summary>
		/// Returns true or throws ArgumentNullException whose parameter name is the member name
		/// "StarTarget".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<PyStarTarget, PyComma> starTarget)
		{
			{
				var mv = starTarget == null ? "StarTarget" : null;
				if (mv != null) throw new ArgumentNullException(mv, "PyStarTargetsSeq must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated path: the int only selects this signature, and the Serializer's CreateObject
		/// uses it, so deserialized members get no null check here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, int __filler) : base(0)
		{
			StarTarget = starTarget;
			Comma = comma;
		}

		/// <summary>
		/// Validates first, then stores the location with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSeq(Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget) ? starTarget : null, comma)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSeq(ref LocationInfo locationInfo, Sequence<PyStarTarget, PyComma> starTarget, Option<PyComma> comma) : base(ref locationInfo, false)
		{
			StarTarget = starTarget;
			Comma = comma;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSeq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSeq(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSeq(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSeq(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.StarTargetsSeq;
			}
		}

		/// <summary>
		/// Slot 0 is the target sequence and slot 1 the optional comma, matching SlotCount 2 and
		/// the Serializer's write order; the sequence and option fill the slot themselves, and any
		/// other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return StarTarget.Fill(ref slot);
			else
			if (index == 1)
				return Comma.Fill(ref slot);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// Created on first access and cached in the static field for later calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetsSeq, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null argument keeps this node's value. For comma, null keeps Comma, true makes a fresh
		/// comma through PyEmit and false makes it empty; for example, Copy(comma: false) on a node
		/// with a trailing comma yields the same targets without one. The new node is then passed
		/// to TrackCopy with the given token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarTargetsSeq Copy(Sequence<PyStarTarget, PyComma> starTarget = null, bool? comma = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var ret = PyEmit.Instance.CreateStarTargetsSeq(starTarget ?? StarTarget, comma.HasValue ? (comma.Value ? PyEmit.Instance.Comma() : Option.Empty) : Comma);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		/// <summary>
		/// Runs each child through the replacer context and emits a new node from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsSeq(ctx.Apply(StarTarget), ctx.Apply(Comma));

		/// <summary>
		/// Supplies error nodes built from a location or from raw text, and builders that start
		/// from an existing node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarTargetsSeq, Builder>
		{

			protected override PyStarTargetsSeq CreateErrorNode(ref LocationInfo location)
			{
				return new PyStarTargetsSeq(ref location);
			}

			protected override PyStarTargetsSeq CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyStarTargetsSeq(text);
			}

				public override Builder CreateBuilder(PyStarTargetsSeq node)
				{
					return new Builder(node);
				}
		}

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetsSeq>
		{
			public override long Key
			{ 
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Order here must match CreateObject: the sequence first, then the optional comma.
			/// </summary>
			protected override void WriteChildren(PyStarTargetsSeq node, SerializerContext ctx)
			{
				node.StarTarget.Serialize(ctx);
				node.Comma.Serialize(ctx);
			}

			protected override PyStarTargetsSeq CreateObject(SerializerContext ctx)
			{
				// Reads in WriteChildren order and uses the filler constructor, so
				// MemberValidation is not applied.
				var res = new PyStarTargetsSeq(Sequence<PyStarTarget,PyComma>.Read(ctx), Option<PyComma>.Read(ctx), 0);
				return res;
			}
		}

        /// <summary>
        /// Mutable editor whose setters call SetModified. The sequence is kept as a finished
        /// Sequence or, once StarTargetBuilder is read, as a SequenceBuilder whose output BuildImpl
        /// prefers.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsSeq>
		{
			Sequence<PyStarTarget, PyComma> starTarget;
			SequenceBuilder<PyStarTarget, PyComma> starTargetBuilder;
			/// <summary>
			/// Null means unset; the constructor sets it to true only when the origin has a comma,
			/// so an origin without one leaves it null rather than false.
			/// </summary>
			bool? comma;

			public Builder(PyStarTargetsSeq origin = null) : base(origin)
			{
				if(origin != null) {
					starTarget = origin.StarTarget;
					if(origin.Comma.HasValue)
						comma = true;
				}
			}

			public override int TypeId
			{ 
				get
				{
					return PyConstants.StarTargetsSeq;
				}
			}

			public SequenceBuilder<PyStarTarget, PyComma> StarTargetBuilder
			{
				get
				{
					// Made lazily from the current sequence; later element edits go through this
					// builder.
					return starTargetBuilder ?? (starTargetBuilder = CreateSequenceBuilder(starTarget));
				}
			}

			public Sequence<PyStarTarget, PyComma> StarTarget
			{
				set
				{
					starTarget = value;
					SetModified();
					// Clearing the sequence builder lets the newly assigned value win, since
					// BuildImpl uses starTargetBuilder's output whenever one exists.
					starTargetBuilder = null;
				}
				get
				{
					return starTarget;
				}
			}

			public bool? Comma
			{
				set
				{
					comma = value;
					SetModified();
				}
				get
				{
					return comma;
				}
			}

			protected override PyStarTargetsSeq BuildImpl()
			{
				// With an origin, builds via Copy so unchanged members carry over and the copy is
				// tracked; a null comma there keeps the origin's Comma. Without an origin, a fresh
				// node is emitted with the collected Comments, and an ArgumentNullException for a
				// missing member is turned into GetMissingMemberException's result.
				if(Origin != null) return Origin.Copy(starTargetBuilder?.Build() ?? starTarget, comma, CopyTrackerToken);
				try {
					return PyEmit.Instance.StarTargetsSeq(starTargetBuilder?.Build() ?? starTarget, comma, Comments);
				}
				catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}


	/// <summary>
	/// Single-target form with one required PyStarTarget and no separators, hence one slot.
	/// </summary>
	public class PyStarTargetsSingle : PyStarTargets
	{
		public readonly PyStarTarget StarTarget;
		public new const string NodeName = "StarTargetsSingle";

		private static NodeFactory factory;

		/// <summary>
		/// Returned as this type's Serializer.Key.
		/// </summary>
		private const long uniqueKey = 637824088185458763L;

		/// <summary>
		/// Validation in the argument list throws before the base constructor when starTarget is
		/// null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSingle(PyStarTarget starTarget) : this(MemberValidation(starTarget) ? starTarget : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyStarTarget starTarget)
		{
			{
				var mv = starTarget == null ? "StarTarget" : null;
				if (mv != null) throw new ArgumentNullException(mv, "PyStarTargetsSingle must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(PyStarTarget starTarget, int __filler) : base(0)
		{
			StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		internal PyStarTargetsSingle(PyStarTarget starTarget, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(starTarget) ? starTarget : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(ref LocationInfo locationInfo, PyStarTarget starTarget) : base(ref locationInfo, false)
		{
			StarTarget = starTarget;
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSingle(Sequence<PlainAtom> text) : base(text)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal PyStarTargetsSingle(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected PyStarTargetsSingle(PlainAtom node) : base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return PyConstants.StarTargetsSingle;
			}
		}

		/// <summary>
		/// Unlike the sequence form, the single child node is handed to slot.Fill directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
				return slot.Fill(StarTarget);
			else
				throw new ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		[ExcludeFromCodeCoverage]
		public static Factory<PyStarTargetsSingle, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// A null starTarget keeps the current one; the new node is tracked against the token
		/// source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyStarTargetsSingle Copy(PyStarTarget starTarget = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var ret = PyEmit.Instance.CreateStarTargetsSingle(starTarget ?? StarTarget);
			TrackCopy(ret, trackerTokenSource);
			return ret;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) => PyEmit.Instance.CreateStarTargetsSingle(ctx.Apply(StarTarget));

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<PyStarTargetsSingle, Builder>
		{

			protected override PyStarTargetsSingle CreateErrorNode(ref LocationInfo location)
			{
				return new PyStarTargetsSingle(ref location);
			}

			protected override PyStarTargetsSingle CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new PyStarTargetsSingle(text);
			}

				public override Builder CreateBuilder(PyStarTargetsSingle node)
				{
					return new Builder(node);
				}
		}

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<PyStarTargetsSingle>
		{
			public override long Key
			{ 
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyStarTargetsSingle node, SerializerContext ctx)
			{
				ctx.Write(node.StarTarget);
			}

			protected override PyStarTargetsSingle CreateObject(SerializerContext ctx)
			{
				// The as cast yields null when the read object is not a PyStarTarget, and the
				// filler constructor stores the value as given.
				var res = new PyStarTargetsSingle(ctx.Read() as PyStarTarget, 0);
				return res;
			}
		}

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarTargetsSingle>
		{
			/// <summary>
			/// Holds either a finished node or a builder for it, so BuildImpl reads it through
			/// GetValue.
			/// </summary>
			Member<PyStarTarget> starTarget = new Member<PyStarTarget>();

			public Builder(PyStarTargetsSingle origin = null) : base(origin)
			{
				if(origin != null) {
					starTarget.Value = origin.StarTarget;
				}
			}

			public override int TypeId
			{ 
				get
				{
					return PyConstants.StarTargetsSingle;
				}
			}

			public PyStarTarget StarTarget
			{
				set
				{
					// Null is rejected at assignment, before any build.
					starTarget.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarTarget value can't be null."), this);
				}
				get
				{
					return starTarget.Value;
				}
			}

			/// <summary>
			/// Returns a typed builder for the target, going through the shared starTarget member
			/// by reference.
			/// </summary>
			public TBuilder GetStarTargetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : PyStarTarget where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<PyStarTarget, TNode, TBuilder>(factory, ref starTarget);

			public void SetStarTargetBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : PyStarTarget => starTarget.SetBuilder(builder, this);

			/// <summary>
			/// The proxy reaches the member by ref through the lambda, so edits made through it
			/// land in this builder's field.
			/// </summary>
			public MemberProxy<PyStarTarget> GetStarTargetSlot() => CreateMemberProxy<Builder, PyStarTarget>(this, b => ref b.starTarget);

			protected override PyStarTargetsSingle BuildImpl()
			{
				if(Origin != null) return Origin.Copy(starTarget.GetValue(), CopyTrackerToken);
				try {
					return PyEmit.Instance.StarTargetsSingle(starTarget.GetValue());
				}
				catch(ArgumentNullException ex) {
					throw GetMissingMemberException(ex);
				}
			}
		}
	}

}
