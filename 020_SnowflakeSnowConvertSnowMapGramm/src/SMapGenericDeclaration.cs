/*
 * Represents a bracketed, comma-separated list of names as an immutable syntax-tree node with
 * three children: an opening punctuator, the name sequence and a closing punctuator. Nodes come
 * from three sources: checked constructors that reject null members, error constructors that the
 * factory uses when input cannot be parsed, and the serializer, which rebuilds children in the
 * order it wrote them. The nested Builder lets callers edit only the name list. Building either
 * copies an origin node and keeps its brackets, or asks the emitter for a fresh node carrying the
 * builder's comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
	public partial class SMapGenericDeclaration : SMapCompound {
		public const string NodeName = "GenericDeclaration";

		/// <summary>
		/// Created on the first read of Factory and reused by every later read.
		/// </summary>
		private static Factory0 factory = null;
		/// <summary>
		/// Returned as the nested Serializer's Key, which ties serialized data to this node type.
		/// </summary>
		private const long uniqueKey = 638272758323026900;

		public readonly SMapPunctuator LBracket;
		public readonly Sequence<SMapName, SMapComma> Generics;
		public readonly SMapPunctuator RBracket;

		/// <summary>
		/// Runs MemberValidation before delegating, so a null member throws before any field is
		/// set. The ternary only passes lBracket through because validation either returns true or
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SMapGenericDeclaration(SMapPunctuator lBracket, Sequence<SMapName, SMapComma> generics, SMapPunctuator rBracket) : this(MemberValidation(lBracket, generics, rBracket) ? lBracket : null, generics, rBracket, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SMapPunctuator lBracket, Sequence<SMapName, SMapComma> generics, SMapPunctuator rBracket) {
			// Checks members in declaration order and names the first null one. For example, if
			// lBracket is set but generics and rBracket are both null, the exception's parameter
			// name is "Generics".
			var _missing_descriptor = lBracket == null ? "LBracket" : generics == null ? "Generics" : rBracket == null ? "RBracket" : null;
			if (_missing_descriptor != null)
				throw new System.ArgumentNullException(_missing_descriptor, "SMapGenericDeclaration must not contain null members.");

			return true;
		}

		/// <summary>
		/// Assigns members without validation. The serializer's CreateObject uses this overload, so
		/// deserialized nodes skip the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SMapGenericDeclaration(SMapPunctuator lBracket, Sequence<SMapName, SMapComma> generics, SMapPunctuator rBracket, int __filler) : base(0) {
			LBracket = lBracket;
			Generics = generics;
			RBracket = rBracket;
		}

		/// <summary>
		/// Applies the same validation as the unlocated constructor, then passes the source
		/// location on and marks the node as not an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SMapGenericDeclaration(SMapPunctuator lBracket, Sequence<SMapName, SMapComma> generics, SMapPunctuator rBracket, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lBracket, generics, rBracket) ? lBracket : null, generics, rBracket) { }

		[ExcludeFromCodeCoverage]
		protected SMapGenericDeclaration(ref LocationInfo locationInfo, SMapPunctuator lBracket, Sequence<SMapName, SMapComma> generics, SMapPunctuator rBracket) : base(ref locationInfo, false) {
			LBracket = lBracket;
			Generics = generics;
			RBracket = rBracket;
		}

		[ExcludeFromCodeCoverage]
		protected SMapGenericDeclaration(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SMapGenericDeclaration(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error-node constructor used by the factory. The base receives isError true, and the
		/// three members keep their default null values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SMapGenericDeclaration(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SMapGenericDeclaration(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SMapConstants.GenericDeclaration; }
		}

		/// <summary>
		/// Slot order 0, 1, 2 matches SlotCount and the serializer's write order. Slot 1 is filled
		/// by the sequence itself, and any other index throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(LBracket);
				case 1: return Generics.Fill(ref slot);
				case 2: return slot.Fill(RBracket);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SMapGenericDeclaration, Builder> Factory {
			get {
				return factory ?? (factory = new Factory0());
			}
		}

		/// <summary>
		/// Only the name list can be replaced, and a null argument keeps the current one. Both
		/// bracket tokens are passed by reference into the new node, which is then handed to
		/// TrackCopy with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SMapGenericDeclaration Copy(Sequence<SMapName, SMapComma> generics = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			SMapGenericDeclaration newNode = SMapEmit.Instance.CreateGenericDeclaration(LBracket, generics ?? Generics, RBracket);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return SMapEmit.Instance.CreateGenericDeclaration(ctx.Apply(LBracket), ctx.Apply(Generics), ctx.Apply(RBracket));
		}

		[ExcludeFromCodeCoverage]
		private class Factory0 : Factory<SMapGenericDeclaration, Builder> {
			protected override SMapGenericDeclaration CreateErrorNode(ref LocationInfo location) {
				return new SMapGenericDeclaration(ref location);
			}

			protected override SMapGenericDeclaration CreateErrorNode(Sequence<PlainAtom> text) {
				return new SMapGenericDeclaration(text);
			}

			public override Builder CreateBuilder(SMapGenericDeclaration node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SMapGenericDeclaration> {
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(SMapGenericDeclaration node, SerializerContext ctx) {
				ctx.Write(node.LBracket);
				node.Generics.Serialize(ctx);
				ctx.Write(node.RBracket);
			}

			/// <summary>
			/// C# evaluates arguments left to right, so the three reads happen in the same order
			/// WriteChildren wrote them.
			/// </summary>
			protected override SMapGenericDeclaration CreateObject(SerializerContext ctx) {
				return new SMapGenericDeclaration((SMapPunctuator)ctx.Read(), Sequence<SMapName, SMapComma>.Read(ctx), (SMapPunctuator)ctx.Read(), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SMapGenericDeclaration> {
			private Sequence<SMapName, SMapComma> generics;

			private SequenceBuilder<SMapName, SMapComma> genericsBuilder;

			/// <summary>
			/// With an origin, the builder starts from that node's name list; without one, generics
			/// stays null until it is set.
			/// </summary>
			public Builder(SMapGenericDeclaration origin = null) : base(origin) {
				if (origin != null) {
					generics = origin.Generics;
				}
			}

			public override int TypeId {
				get { return SMapConstants.GenericDeclaration; }
			}

			/// <summary>
			/// Created lazily from the current generics value. Once it exists, BuildImpl uses its
			/// result in preference to the generics field.
			/// </summary>
			public SequenceBuilder<SMapName, SMapComma> GenericsBuilder {
				get { return genericsBuilder ?? (genericsBuilder = CreateSequenceBuilder(generics)); }
			}

			public Sequence<SMapName, SMapComma> Generics {
				get { return generics; }
				// Discarding the sequence builder keeps edits made through an earlier
				// GenericsBuilder from overriding the value set here.
				set {
					generics = value;
					SetModified();
					genericsBuilder = null;
				}
			}

			/// <summary>
			/// An origin is rebuilt through Copy, which keeps its brackets and copy tracking.
			/// Otherwise the emitter creates the node with the builder's comments, and an
			/// ArgumentNullException it throws is rethrown via GetMissingMemberException.
			/// </summary>
			protected override SMapGenericDeclaration BuildImpl() {
				if (Origin != null) {
					return Origin.Copy((genericsBuilder?.Build() ?? generics), CopyTrackerToken);
				}
				try {
					return SMapEmit.Instance.GenericDeclaration((genericsBuilder?.Build() ?? generics), Comments);
				} catch (System.ArgumentNullException _missing_argument_exc) {
					throw GetMissingMemberException(_missing_argument_exc);
				}
			}
		}
	}
}
