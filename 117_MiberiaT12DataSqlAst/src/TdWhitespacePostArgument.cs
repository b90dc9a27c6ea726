/*
 * Represents a syntax-tree node with one TdKeyword child, used as an ISqlPostArgument.
 * Construction mirrors the other argument nodes: internal constructors check the child for null,
 * then chain to protected constructors that store it. Error constructors build location- or
 * text-based nodes without a child. GetSlot, Copy and Replace expose or rebuild that single child,
 * with new nodes always coming from TdEmit. The nested Serializer round-trips the child, and the
 * nested Builder, having no members, either copies its origin or creates a node from comments
 * alone.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;


using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast {
	public partial class TdWhitespacePostArgument : SqlCompound, ISqlPostArgument {

		public const string NodeName = "WhitespacePostArgument";
		 
		/// <summary>
		/// Required child; a TdKeyword rather than the SqlKeyword that the pre-argument nodes hold.
		/// </summary>
		public readonly TdKeyword Whitespace;
		
		/// <summary>
		/// MemberValidation is evaluated in the initializer, so a null whitespace keyword throws
		/// ArgumentNullException named "Whitespace" before the base constructor runs; a non-null
		/// value passes through the ternary unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdWhitespacePostArgument(TdKeyword whitespace)
			: this(MemberValidation(whitespace) ? whitespace : null, 0) {

		}
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(TdKeyword whitespace) {
			var _missingMember = whitespace == null ? "Whitespace" : null;
			if (_missingMember != null) {
				throw new ArgumentNullException(_missingMember, "TdWhitespacePostArgument must not contain null members.");
			}
			return true;
		}
		/// <summary>
		/// The __filler argument is never read; it gives this overload a signature different from
		/// the internal single-argument constructor. Serializer.CreateObject uses it, so
		/// deserialized children are not checked for null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdWhitespacePostArgument(TdKeyword whitespace, int __filler) : base(0) {
			_ = InitToken;
			this.Whitespace = whitespace;

		}
		[ExcludeFromCodeCoverage]
		internal TdWhitespacePostArgument(TdKeyword whitespace, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(whitespace) ? whitespace : null) {

		}
		/// <summary>
		/// Stores the already-validated keyword together with the location and marks the node as
		/// not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdWhitespacePostArgument(ref LocationInfo locationInfo, TdKeyword whitespace) : base(ref locationInfo, false) {
			_ = InitToken;
			this.Whitespace = whitespace;

		}
		/// <summary>
		/// isError is forwarded as given; this constructor and the ones below leave Whitespace
		/// unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdWhitespacePostArgument(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdWhitespacePostArgument(Sequence<PlainAtom> text) : base(text) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected internal TdWhitespacePostArgument(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected TdWhitespacePostArgument(PlainAtom node) : base(node) {
			_ = InitToken;

		}
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get {
				return TdConstants.WhitespacePostArgument;
			}
		}
		/// <summary>
		/// Index 0 is the only slot and anything else throws, which matches a SlotCount of 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			if (index == 0) {
				return slot.Fill(Whitespace);
			}
			throw new ArgumentException("Index out of bounds");
		}
		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<TdWhitespacePostArgument, TdWhitespacePostArgument.Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// The clone keeps the same Whitespace child; TrackCopy relates it to this node using the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdWhitespacePostArgument Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var clone = TdEmit.Instance.CreateWhitespacePostArgument(this.Whitespace);
			this.TrackCopy(clone, trackerTokenSource);
			return clone;
		}

		/// <summary>
		/// Always produces a new node from the child mapped by ctx.Apply, leaving this one
		/// unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return TdEmit.Instance.CreateWhitespacePostArgument(ctx.Apply(Whitespace));
		}

		private const long uniqueKey = 639276723623591652L;
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services {
			get { return TdLanguageServices.Instance; }
		}


		private static readonly Nil InitToken;
		static TdWhitespacePostArgument() {
			InitToken = TdLanguageServices.InitToken;
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<TdWhitespacePostArgument, TdWhitespacePostArgument.Builder> {
			protected override TdWhitespacePostArgument CreateErrorNode(ref LocationInfo location) {
				return new TdWhitespacePostArgument(ref location);
			}
			protected override TdWhitespacePostArgument CreateErrorNode(Sequence<PlainAtom> text) {
				return new TdWhitespacePostArgument(text);
			}
			public override TdWhitespacePostArgument.Builder CreateBuilder(TdWhitespacePostArgument node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// Exported for composition as an ISerializerDelegate; the single child written by
		/// WriteChildren is read back and cast to TdKeyword in CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdWhitespacePostArgument> {

			public override long Key {
				get {
					return TdWhitespacePostArgument.uniqueKey;
				}
			}

			protected override void WriteChildren(TdWhitespacePostArgument node, SerializerContext ctx) {
				ctx.Write(node.Whitespace);
			}
			protected override TdWhitespacePostArgument CreateObject(SerializerContext ctx) {
				return new TdWhitespacePostArgument((TdKeyword)ctx.Read( ), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdWhitespacePostArgument> {
			/// <summary>
			/// Only the origin is kept, as there is no builder member for the Whitespace child.
			/// </summary>
			public Builder(TdWhitespacePostArgument origin = null) : base(origin) {
			}
			public override int TypeId {
				get {
					return TdConstants.WhitespacePostArgument;
				}
			}

			/// <summary>
			/// An origin is copied with the builder's tracker token. Without one,
			/// TdEmit.WhitespacePostArgument receives only Comments, and an ArgumentNullException
			/// from it is rethrown as the missing-member exception.
			/// </summary>
			protected override TdWhitespacePostArgument BuildImpl() {
				if(Origin != null) {
					return Origin.Copy(CopyTrackerToken);
				}
				try {
					return TdEmit.Instance.WhitespacePostArgument(Comments);
				} catch (System.ArgumentNullException e) {
					throw GetMissingMemberException(e);
				}
			}
		}
	}
}
