/*
 * Defines an immutable syntax-tree node that holds a single keyword child, along with its factory,
 * serializer and builder. The internal constructors reject a null keyword before storing it. The
 * serializer restores the keyword through the filler constructor without checks. Copy and Replace
 * rebuild the node through PyEmit.Instance. The builder either copies its origin or has the
 * emitter produce a node from comments alone.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST {
	/// <summary>
	/// Node <c>EmptyStat</c> from a PyGrammar.g file.
	/// </summary>
	public class PyEmptyStat : PySmallStat  {

		/// <summary>
		/// The node's one child, reachable as slot 0 and used for GetName.
		/// </summary>
		public readonly PyKeyword Empty;

		public const string NodeName = "EmptyStat";

		/// <summary>
		/// Factory instance, built on the first Factory access and then reused.
		/// </summary>
		private static Factory506 factory;

		/// <summary>
		/// Node provider class for <c>PyEmptyStat</c>. Can be used to create new immutable or builder nodes of type <c>PyEmptyStat</c>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyEmptyStat, Builder> Factory {
			get {
				return factory ?? (factory = new Factory506());
			}
		}


		#region Name Getters 
		public override string GetName() {
			// Delegates naming to the keyword child.
			return Empty.GetName();
		}

		#endregion

		#region Constructors 

		/// <summary>Constructor for the node type <c>PyEmptyStat</c> composed of the provided elements.</summary>
		[ExcludeFromCodeCoverage]
		internal PyEmptyStat(PyKeyword empty) : this(MemberValidation(empty) ? empty : null,0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyKeyword empty){
			// Names the missing member if one is found. Otherwise it stays null and no exception
			// is thrown.
			string nullArgument = null;
			
			if(empty == null){
				nullArgument = "Empty";
 			}

			if (nullArgument != null){

				// The ArgumentNullException reports "Empty" as its parameter name.
				throw new System.ArgumentNullException(nullArgument, "PyEmptyStat must not contain null members.");
			}

			// The true value is consumed by the constructor's ternary, so the check happens before
			// the chained constructor runs.
			return true;
		}
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
		protected PyEmptyStat(PyKeyword empty,int __filler) : base(0) {
				// Assigns the keyword without validation. The int parameter only selects this
				// overload, and deserialization depends on it.
				this.Empty = empty;
		}
		[ExcludeFromCodeCoverage]
		internal PyEmptyStat(PyKeyword empty,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(empty) ? empty : null) {
		}
		[ExcludeFromCodeCoverage]
		protected PyEmptyStat(ref LocationInfo locationInfo,PyKeyword empty) : base(ref locationInfo, false) {
			// Reached only after validation, with the base told isError is false.
			Empty = empty;
		}
		[ExcludeFromCodeCoverage]
		protected PyEmptyStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Text-based error node, with the keyword unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyEmptyStat(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Location-based error node, with isError set to true and the keyword unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyEmptyStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected PyEmptyStat(PlainAtom node) : base(node) {
		}

		#endregion

		#region Children Management 

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.EmptyStat;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Valid indexes are 0 only, consistent with SlotCount of 1. Anything else throws
			// ArgumentException.
			switch(index) {
				case 0: return slot.Fill(Empty);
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
		public PyEmptyStat Copy(ICopyTrackerTokenSource trackerTokenSource = null){
			// Rebuilds the node from the current keyword, then records the copy through TrackCopy
			// with the optional token source.
			var copy = PyEmit.Instance.CreateEmptyStat(Empty);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Copy a node using a ReplacerContext.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The keyword goes through the replacer before the emitter creates the new node.
			return PyEmit.Instance.CreateEmptyStat(
				ctx.Apply(Empty)			);
		}

		#endregion

		#region Serialization 

		[ExcludeFromCodeCoverage]
		private class Factory506 : Factory<PyEmptyStat, Builder> { 
			protected override PyEmptyStat CreateErrorNode(ref LocationInfo location) {
				return new PyEmptyStat(ref location);
			}

			protected override PyEmptyStat CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyEmptyStat(text);
			}

			public override Builder CreateBuilder(PyEmptyStat node) {
				return new Builder(node);
			}

		}
		/// <summary>
		/// MEF export as ISerializerDelegate.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PyEmptyStat> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyEmptyStat node, SerializerContext ctx) {
				ctx.Write(node.Empty);
			}

			protected override PyEmptyStat CreateObject(SerializerContext ctx) {
				// Reads the child written by WriteChildren, casting it back to PyKeyword, then
				// uses the unchecked constructor.
				var Empty = (PyKeyword)ctx.Read();
				return new PyEmptyStat(Empty,0);
			}
		}

		/// <summary>
		/// Value that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253377550L;

		#endregion

		#region Builder class 

		/// <summary>
		/// Builder Class for <c>PyEmptyStat</c> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyEmptyStat> {

			public Builder(PyEmptyStat origin = null) : base(origin) { }

			public override int TypeId {
				get {
					return PyConstants.EmptyStat;
				}
			}

			protected override PyEmptyStat BuildImpl() {
				if (Origin != null) {
					// With nothing editable in the builder, an origin is just copied under the
					// tracker token.
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						// With no origin, the emitter is given only the comments. An
						// ArgumentNullException from it is rethrown as a missing-member exception.
						return PyEmit.Instance.EmptyStat(Comments);
					} catch (ArgumentNullException e) {
						throw GetMissingMemberException(e);
					}				}
			}
		}

		#endregion

	}

}
