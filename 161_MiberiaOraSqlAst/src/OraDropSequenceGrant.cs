/*
 * Models a grant node whose three SqlKeyword children are named Drop, Any and Sequence_. It
 * implements ISqlGrant. Callers reach validated constructors that throw on a null child.
 * Serialization reaches an unchecked constructor, and parse failures reach error constructors that
 * take a location or raw text. The child order Drop, Any, Sequence_ is shared by GetSlot, Copy,
 * Replace and the serializer, so these must change together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraDropSequenceGrant : OraCompound, ISqlGrant {
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Any;
		public readonly SqlKeyword Sequence_;
		public const string NodeName = "DropSequenceGrant";


		/// <summary>
		/// The ternary only forwards drop after MemberValidation has returned true. Otherwise the
		/// exception it throws ends construction.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropSequenceGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sequence_)	: this(MemberValidation(drop, any, sequence_) ? drop : null, any, sequence_, 0) {
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword any, SqlKeyword sequence_) {
			// Tests drop, then any, then sequence_. If both any and sequence_ are null, only "Any"
			// is reported.
			var missing = 
				drop == null ? "Drop" :
				any == null ? "Any" :
				sequence_ == null ? "Sequence_" :
				null;
			if (missing != null)
				throw new ArgumentNullException(missing, "OraDropSequenceGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Skips validation. The filler int only picks this overload; it is also what CreateObject
		/// calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropSequenceGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sequence_, int __filler)
			: base(0) {
			this.Drop = drop;
			this.Any = any;
			this.Sequence_ = sequence_;
		}

		[ExcludeFromCodeCoverage]
		internal OraDropSequenceGrant(SqlKeyword drop, SqlKeyword any, SqlKeyword sequence_, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, any, sequence_) ? drop : null, any, sequence_) {
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSequenceGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword any, SqlKeyword sequence_) : base(ref locationInfo, false) {
			this.Drop = drop;
			this.Any = any;
			this.Sequence_ = sequence_;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDropSequenceGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Builds an error node from raw text, so Drop, Any and Sequence_ stay null on it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropSequenceGrant(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropSequenceGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraDropSequenceGrant(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return OraConstants.DropSequenceGrant; }
		}
  
		/// <summary>
		/// Slot 0 is Drop, 1 is Any and 2 is Sequence_. SlotCount must stay at 3 to match, and
		/// other indexes throw ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Any);
				case 2: return slot.Fill(this.Sequence_);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}
		
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDropSequenceGrant, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Emits a node from the same child references, then TrackCopy records this node as its
		/// source, using the token source if one was passed.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropSequenceGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = OraEmit.Instance.CreateDropSequenceGrant(this.Drop, this.Any, this.Sequence_); 
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateDropSequenceGrant(ctx.Apply(this.Drop), ctx.Apply(this.Any), ctx.Apply(this.Sequence_));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDropSequenceGrant, Builder> {
			
			protected override OraDropSequenceGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropSequenceGrant(ref location);
			}

			protected override OraDropSequenceGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropSequenceGrant(text);
			}

			public override Builder CreateBuilder(OraDropSequenceGrant node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDropSequenceGrant> {
			public override long Key {
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the children in slot order. CreateObject reads them back in that same order.
			/// </summary>
			protected override void WriteChildren(OraDropSequenceGrant node, SerializerContext ctx) {
				ctx.Write(node.Drop);
				ctx.Write(node.Any);
				ctx.Write(node.Sequence_);
			}
			
			protected override OraDropSequenceGrant CreateObject(SerializerContext ctx) {
				return new OraDropSequenceGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		
		const long uniqueKey = 639276723779552547L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropSequenceGrant> {
			public Builder(OraDropSequenceGrant origin = null) : base(origin) {}

			public override int TypeId {
				get { return OraConstants.DropSequenceGrant; }
			}
			
			/// <summary>
			/// An existing Origin is copied with the builder's tracker token. Otherwise an
			/// ArgumentNullException from emitting is turned into the builder's missing-member
			/// exception.
			/// </summary>
			protected override OraDropSequenceGrant BuildImpl() {
				if (Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);

				try {
					return OraEmit.Instance.DropSequenceGrant(Comments);
				} catch (ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	
	}
}
