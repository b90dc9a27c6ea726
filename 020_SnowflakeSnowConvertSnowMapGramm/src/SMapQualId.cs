/*
 * Represents a dotted qualified identifier as a syntax-tree node with a single child, a sequence
 * of identifiers separated by dot tokens, and can render that sequence back to a dotted string.
 * Checked constructors reject a null sequence, error constructors serve the factory, and
 * serialization writes and reads just that sequence. The Builder edits the identifier sequence and
 * builds either a copy of an origin node or a fresh node from the emitter.
 */
using System;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.SnowMapGrammar.AST {
	public partial class SMapQualId : SMapCompound {
		public const string NodeName = "QualId";

		/// <summary>
		/// Created when Factory is first read, then reused.
		/// </summary>
		private static Factory4 factory = null;
		private const long uniqueKey = 638271742352082270;

		public readonly Sequence<SMapIdent, SMapDot> Ids;

		/// <summary>
		/// Joins the Text of each identifier with ".", so identifiers a, b and c give "a.b.c" and a
		/// single identifier gives its own text. Ids is assigned only by the non-error
		/// constructors, so this needs a node built with its identifiers.
		/// </summary>
		public string GetName()
		{
    		IEnumerable<string> parts = Ids.Select(id => id.Text);
    		return String.Join(".", parts);
		}

		[ExcludeFromCodeCoverage]
		internal SMapQualId(Sequence<SMapIdent, SMapDot> ids) : this(MemberValidation(ids) ? ids : null, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Sequence<SMapIdent, SMapDot> ids) {
			var _missing_descriptor = ids == null ? "Ids" : null;
			if (_missing_descriptor != null)
				throw new System.ArgumentNullException(_missing_descriptor, "SMapQualId must not contain null members.");

			return true;
		}

		/// <summary>
		/// Unchecked assignment, used by the serializer's CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SMapQualId(Sequence<SMapIdent, SMapDot> ids, int __filler) : base(0) {
			Ids = ids;
		}

		/// <summary>
		/// Validates the sequence, then passes the location to the base with isError false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SMapQualId(Sequence<SMapIdent, SMapDot> ids, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(ids) ? ids : null) { }

		[ExcludeFromCodeCoverage]
		protected SMapQualId(ref LocationInfo locationInfo, Sequence<SMapIdent, SMapDot> ids) : base(ref locationInfo, false) {
			Ids = ids;
		}

		[ExcludeFromCodeCoverage]
		protected SMapQualId(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal SMapQualId(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// Error node for the factory; Ids stays null here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal SMapQualId(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected SMapQualId(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return SMapConstants.QualId; }
		}

		/// <summary>
		/// Only slot 0 exists, filled by the identifier sequence itself, which is why SlotCount is
		/// 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return Ids.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 1; }
		}

		[ExcludeFromCodeCoverage]
		public static Factory<SMapQualId, Builder> Factory {
			get {
				return factory ?? (factory = new Factory4());
			}
		}

		/// <summary>
		/// A null ids keeps the current sequence. The emitted node is then passed to TrackCopy
		/// along with the token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SMapQualId Copy(Sequence<SMapIdent, SMapDot> ids = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			SMapQualId newNode = SMapEmit.Instance.CreateQualId(ids ?? Ids);
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			// The replacer context is applied to the sole child and a new node is emitted from its
			// result.
			return SMapEmit.Instance.CreateQualId(ctx.Apply(Ids));
		}

		[ExcludeFromCodeCoverage]
		private class Factory4 : Factory<SMapQualId, Builder> {
			protected override SMapQualId CreateErrorNode(ref LocationInfo location) {
				return new SMapQualId(ref location);
			}

			protected override SMapQualId CreateErrorNode(Sequence<PlainAtom> text) {
				return new SMapQualId(text);
			}

			public override Builder CreateBuilder(SMapQualId node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SMapQualId> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// The sequence is the whole payload, so CreateObject reads it back with the sequence's
			/// own Read.
			/// </summary>
			protected override void WriteChildren(SMapQualId node, SerializerContext ctx) {
				node.Ids.Serialize(ctx);
			}

			protected override SMapQualId CreateObject(SerializerContext ctx) {
				return new SMapQualId(Sequence<SMapIdent, SMapDot>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SMapQualId> {
			private Sequence<SMapIdent, SMapDot> ids;

			private SequenceBuilder<SMapIdent, SMapDot> idsBuilder;

			/// <summary>
			/// Starts from the origin's identifiers when given; otherwise ids is null until set.
			/// </summary>
			public Builder(SMapQualId origin = null) : base(origin) {
				if (origin != null) {
					ids = origin.Ids;
				}
			}

			public override int TypeId {
				get { return SMapConstants.QualId; }
			}

			/// <summary>
			/// Created lazily from ids; BuildImpl prefers its Build result whenever it exists.
			/// </summary>
			public SequenceBuilder<SMapIdent, SMapDot> IdsBuilder {
				get { return idsBuilder ?? (idsBuilder = CreateSequenceBuilder(ids)); }
			}

			public Sequence<SMapIdent, SMapDot> Ids {
				get { return ids; }
				// Resetting idsBuilder keeps stale edits made through IdsBuilder from replacing
				// the assigned value.
				set {
					ids = value;
					SetModified();
					idsBuilder = null;
				}
			}

			/// <summary>
			/// An origin is rebuilt via Copy, which keeps copy tracking. The fresh path passes only
			/// the identifier sequence to the emitter, and an ArgumentNullException from it is
			/// rethrown through GetMissingMemberException.
			/// </summary>
			protected override SMapQualId BuildImpl() {
				if (Origin != null) {
					return Origin.Copy((idsBuilder?.Build() ?? ids), CopyTrackerToken);
				}
				try {
					return SMapEmit.Instance.QualId((idsBuilder?.Build() ?? ids));
				} catch (System.ArgumentNullException _missing_argument_exc) {
					throw GetMissingMemberException(_missing_argument_exc);
				}
			}
		}
	}
}
