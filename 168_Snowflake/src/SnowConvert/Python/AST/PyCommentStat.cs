/*
 * Defines an immutable syntax-tree node that holds one punctuator child, along with its factory,
 * serializer and builder. The internal constructors validate that the child is not null before
 * storing it. The serializer rebuilds nodes through the unvalidated filler constructor instead.
 * Tree walkers reach the child as slot 0. Copy, Replace and the builder all create new nodes
 * through PyEmit.Instance rather than calling constructors directly.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST {
	/// <summary>
	/// Node <c>CommentStat</c> from a PyGrammar.g file.
	/// </summary>
	public class PyCommentStat : PySmallStat  {

		/// <summary>
		/// Sole child of the node. The validating constructors guarantee it is not null, and
		/// GetSlot exposes it at index 0.
		/// </summary>
		public readonly PyPunctuator Hash;

		public const string NodeName = "CommentStat";

		/// <summary>
		/// Cached factory, created on the first read of Factory and reused after that.
		/// </summary>
		private static Factory503 factory;

		/// <summary>
		/// Node provider class for <c>PyCommentStat</c>. Can be used to create new immutable or builder nodes of type <c>PyCommentStat</c>.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new static Factory<PyCommentStat, Builder> Factory {
			get {
				return factory ?? (factory = new Factory503());
			}
		}


		#region Name Getters 
		public override string GetName() {
			// The node's name comes straight from its punctuator child.
			return Hash.GetName();
		}

		#endregion

		#region Constructors 

		/// <summary>Constructor for the node type <c>PyCommentStat</c> composed of the provided elements.</summary>
		[ExcludeFromCodeCoverage]
		internal PyCommentStat(PyPunctuator hash) : this(MemberValidation(hash) ? hash : null,0) {
		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(PyPunctuator hash){
			// Holds the member name of the first null found, and stays null when every member is
			// present.
			string nullArgument = null;
			
			if(hash == null){
				nullArgument = "Hash";
 			}

			if (nullArgument != null){

				// The exception reports the member name "Hash" as its parameter name, not the
				// constructor argument name.
				throw new System.ArgumentNullException(nullArgument, "PyCommentStat must not contain null members.");
			}

			// Returning true lets the constructor chain call this inside a ternary, so validation
			// runs before the chained constructor stores the field.
			return true;
		}
		[ExcludeFromCodeCoverage]
		[SuppressMessage("Microsoft.Maintainability", "CA1502: AvoidExcessiveComplexity")]
		protected PyCommentStat(PyPunctuator hash,int __filler) : base(0) {
				// Stores the child without any check. The int argument only selects this overload,
				// and the serializer's CreateObject calls it directly.
				this.Hash = hash;
		}
		[ExcludeFromCodeCoverage]
		internal PyCommentStat(PyPunctuator hash,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(hash) ? hash : null) {
		}
		[ExcludeFromCodeCoverage]
		protected PyCommentStat(ref LocationInfo locationInfo,PyPunctuator hash) : base(ref locationInfo, false) {
			// Location-aware path: it tells the base that isError is false, marking a normal node.
			Hash = hash;
		}
		[ExcludeFromCodeCoverage]
		protected PyCommentStat(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		/// <summary>
		/// Error node built from raw text. Hash is left unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommentStat(Sequence<PlainAtom> text) : base(text) {
		}
		/// <summary>
		/// Passes isError as true and leaves Hash unset. Factory503 uses this for error nodes at a
		/// location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal PyCommentStat(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		[ExcludeFromCodeCoverage]
		protected PyCommentStat(PlainAtom node) : base(node) {
		}

		#endregion

		#region Children Management 

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return PyConstants.CommentStat;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			// Index 0 is the only valid slot, matching SlotCount of 1. Any other index throws
			// ArgumentException.
			switch(index) {
				case 0: return slot.Fill(Hash);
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
		public PyCommentStat Copy(ICopyTrackerTokenSource trackerTokenSource = null){
			// Hands the current Hash to the emitter. TrackCopy then links the new node to this one
			// through the optional token source.
			var copy = PyEmit.Instance.CreateCommentStat(Hash);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Copy a node using a ReplacerContext.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The context maps the child first, so a replacement Hash ends up in the rebuilt node.
			return PyEmit.Instance.CreateCommentStat(
				ctx.Apply(Hash)			);
		}

		#endregion

		#region Serialization 

		[ExcludeFromCodeCoverage]
		private class Factory503 : Factory<PyCommentStat, Builder> { 
			protected override PyCommentStat CreateErrorNode(ref LocationInfo location) {
				return new PyCommentStat(ref location);
			}

			protected override PyCommentStat CreateErrorNode(Sequence<PlainAtom> text) {
				return new PyCommentStat(text);
			}

			public override Builder CreateBuilder(PyCommentStat node) {
				return new Builder(node);
			}

		}
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so that composition can discover it.
		/// </summary>
		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<PyCommentStat> {
			public override long Key {
				get {
					return uniqueKey;
				}
			}

			protected override void WriteChildren(PyCommentStat node, SerializerContext ctx) {
				ctx.Write(node.Hash);
			}

			protected override PyCommentStat CreateObject(SerializerContext ctx) {
				// Reads the child in the same order WriteChildren wrote it, then uses the
				// unvalidated filler constructor.
				var Hash = (PyPunctuator)ctx.Read();
				return new PyCommentStat(Hash,0);
			}
		}

		/// <summary>
		/// Value that Serializer.Key returns for this node type.
		/// </summary>
		private const long uniqueKey = 638309936253374770L;

		#endregion

		#region Builder class 

		/// <summary>
		/// Builder Class for <c>PyCommentStat</c> nodes.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<PyCommentStat> {

			public Builder(PyCommentStat origin = null) : base(origin) { }

			public override int TypeId {
				get {
					return PyConstants.CommentStat;
				}
			}

			protected override PyCommentStat BuildImpl() {
				if (Origin != null) {
					// With an origin, the builder has no editable members, so building simply
					// copies the origin under the builder's tracker token.
					return Origin.Copy(CopyTrackerToken);
				} else {
					try {
						// Without an origin, the emitter creates the node from the collected
						// comments alone.
						return PyEmit.Instance.CommentStat(Comments);
					} catch (ArgumentNullException e) {
						// A null-argument failure from the emitter is rethrown as the builder's
						// missing-member exception.
						throw GetMissingMemberException(e);
					}				}
			}
		}

		#endregion

	}

}
