/*
 * Defines an immutable syntax-tree node that holds one keyword child, along with its factory,
 * serializer and builder. Nodes made through the internal constructors are validated so the
 * keyword is never null. Deserialization stores the keyword through an unchecked constructor.
 * Copies and replacements are made through PyEmit.Instance, and TrackCopy records each copy. The
 * builder has no settable members: it either copies its origin or asks the emitter for a fresh
 * node carrying only comments.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST {
	/// <summary>
	/// Node <c>Continue</c> from a PyGrammar.g file.
	/// </summary>
	public class PyContinue : PySmallStat  {

		/// <summary>
		/// Only child of the node. It is exposed as slot 0, and GetName reads its name.
		/// </summary>
		public readonly PyKeyword Continue;

		public const string NodeName = "Continue";

		/// <summary>
		/// Created lazily by the Factory getter and reused on later reads.
		/// </summary>
		private static Factory504 factory;

		/// <summary>
		/// Node provider class for <c>PyContinue</c>. Can be used to create new immutable or builder nodes of type <c>PyContinue</c>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyContinue, Builder> Factory {
			get {
				return factory ?? (factory = new Factory504());
			}
		}


		#region Name Getters 
		public override string GetName() {
			return Continue.GetName();
		}

		#endregion

		#region Constructors 

		/// <summary>Constructor for the node type <c>PyContinue</c> composed of the provided elements.</summary>
		[ExcludeFromCodeCoverage]
		internal PyContinue(PyKeyword @continue) : this(MemberValidation(@continue) ? @continue : null,0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword @continue){
			// Remains null unless a member is missing. In that case it names the member for the
			// exception.
			string nullArgument = null;
			
			if(@continue == null){
				nullArgument = "Continue";
 			}

			
			if (nullArgument != null){

				// The message uses nameof, so it follows the class name if the class is renamed.
				throw new System.ArgumentNullException(nullArgument, $"{nameof(PyContinue)} must not contain null members.");
			}

			// The true result only feeds the ternary in the calling constructor, which guarantees
			// validation happens before the field is assigned.
			return true;
		}
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
		protected PyContinue(PyKeyword @continue,int __filler) : base(0) {
				// No validation happens here. The int only distinguishes this overload from the
				// others, and the serializer relies on it.
				this.Continue = @continue;
		}
		[ExcludeFromCodeCoverage]
		internal PyContinue(PyKeyword @continue,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@continue) ? @continue : null) {
		}
		[ExcludeFromCodeCoverage]
		protected PyContinue(ref LocationInfo locationInfo,PyKeyword @continue) : base(ref locationInfo, false) {
			// Reached after MemberValidation has passed, with isError set to false on the base.
			Continue = @continue;
		}
		[ExcludeFromCodeCoverage]
		protected PyContinue(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Builds an error node from raw text, with Continue left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyContinue(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Error node at a given location, with isError set to true and Continue left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyContinue(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected PyContinue(PlainAtom node) : base(node) {
		}

		#endregion

		#region Children Management 

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.Continue;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				// Only index 0 exists, in line with SlotCount returning 1. Other indexes throw.
				case 0: return slot.Fill(Continue);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get {
				return 1;
			}
		}

		#endregion

		#region Copy 

		/// <summary>
		/// Creates a deep copy of this subtree.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public PyContinue Copy(ICopyTrackerTokenSource trackerTokenSource = null){
			// Builds the copy from the current keyword, then registers it with the tracker token
			// source, which may be null.
			var copy = PyEmit.Instance.CreateContinue(Continue);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Copy a node using a ReplacerContext.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// Applies the replacer to the keyword before the emitter builds the new node.
			return PyEmit.Instance.CreateContinue(
				ctx.Apply(Continue)			);
		}

		#endregion

		#region Serialization 

		[ExcludeFromCodeCoverage]
		private class Factory504 : Factory<PyContinue, Builder> { 
			protected override PyContinue CreateErrorNode(ref LocationInfo location) {
				return new PyContinue(ref location);
			}

			protected override PyContinue CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyContinue(text);
			}

			public override Builder CreateBuilder(PyContinue node) {
				return new Builder(node);
			}

		}
		/// <summary>
		/// MEF exports this serializer as an ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PyContinue> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyContinue node, SerializerContext ctx) {
				ctx.Write(node.Continue);
			}

			protected override PyContinue CreateObject(SerializerContext ctx) {
				// Must read in the same order WriteChildren writes, because the value read is cast
				// directly to PyKeyword.
				var Continue = (PyKeyword)ctx.Read();
				return new PyContinue(Continue,0);
			}
		}

		/// <summary>
		/// Value that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253375660L;

		#endregion

		#region Builder class 

		/// <summary>
		/// Builder Class for <c>PyContinue</c> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyContinue> {

			public Builder(PyContinue origin = null) : base(origin) { }

			public override int TypeId {
				get {
					return PyConstants.Continue;
				}
			}

			protected override PyContinue BuildImpl() {
				if (Origin != null) {
					// An origin is copied as-is, because the builder exposes nothing to change.
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						// Without an origin, only the collected comments are passed to the
						// emitter.
						return PyEmit.Instance.Continue(Comments);
					} catch (ArgumentNullException e) {
						// Converts an emitter null-argument failure into the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}				}
			}
		}

		#endregion

	}

}
