/*
 * Represents a grant node made of the keywords Drop and Rollback plus an OraKeyword named Segment.
 * It implements ISqlGrant. Construction is split into validating constructors, non-validating
 * constructors and error constructors. Traversal, copying, replacement and serialization all walk
 * the three children in the same fixed order. A lazily created NodeFactory supplies error nodes
 * and builders. OraEmit is the factory for every new node made by Copy, Replace and Builder.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	public class OraDropRollbackSegmentGrant : OraCompound, ISqlGrant {
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Rollback;
		public readonly OraKeyword Segment;
		public const string NodeName = "DropRollbackSegmentGrant";


		/// <summary>
		/// A null child throws here before the base constructor runs. After validation the
		/// arguments go unchanged to the constructor that takes the filler int.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropRollbackSegmentGrant(SqlKeyword drop, SqlKeyword rollback, OraKeyword segment)	: this(MemberValidation(drop, rollback, segment) ? drop : null, rollback, segment, 0) {
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword rollback, OraKeyword segment) {
			var missing = 
				drop == null ? "Drop" :
				rollback == null ? "Rollback" :
				segment == null ? "Segment" :
				null;
			// The first null member found decides the message. If only segment is null, the
			// parameter name is "Segment".
			if (missing != null)
				throw new ArgumentNullException(missing, "OraDropRollbackSegmentGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// Assigns the fields with no null check. The serializer relies on this to restore whatever
		/// values were written.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropRollbackSegmentGrant(SqlKeyword drop, SqlKeyword rollback, OraKeyword segment, int __filler)
			: base(0) {
			this.Drop = drop;
			this.Rollback = rollback;
			this.Segment = segment;
		}

		[ExcludeFromCodeCoverage]
		internal OraDropRollbackSegmentGrant(SqlKeyword drop, SqlKeyword rollback, OraKeyword segment, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, rollback, segment) ? drop : null, rollback, segment) {
		}

		/// <summary>
		/// Keeps the source location and marks the node as not an error by passing false to the
		/// base constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropRollbackSegmentGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword rollback, OraKeyword segment) : base(ref locationInfo, false) {
			this.Drop = drop;
			this.Rollback = rollback;
			this.Segment = segment;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDropRollbackSegmentGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropRollbackSegmentGrant(Sequence<PlainAtom> text) : base(text) {
		}

		/// <summary>
		/// Error constructor: the base receives isError true, and Drop, Rollback and Segment keep
		/// their default null values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraDropRollbackSegmentGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraDropRollbackSegmentGrant(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return OraConstants.DropRollbackSegmentGrant; }
		}
  
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Rollback);
				case 2: return slot.Fill(this.Segment);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}
		
		/// <summary>
		/// Created on the first read of Factory and returned from then on.
		/// </summary>
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDropRollbackSegmentGrant, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraDropRollbackSegmentGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = OraEmit.Instance.CreateDropRollbackSegmentGrant(this.Drop, this.Rollback, this.Segment); 
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Applies ctx to each child and emits a fresh node from the results. Because the fields
		/// are readonly, this node itself stays as it was.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateDropRollbackSegmentGrant(ctx.Apply(this.Drop), ctx.Apply(this.Rollback), ctx.Apply(this.Segment));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDropRollbackSegmentGrant, Builder> {
			
			protected override OraDropRollbackSegmentGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropRollbackSegmentGrant(ref location);
			}

			protected override OraDropRollbackSegmentGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropRollbackSegmentGrant(text);
			}

			public override Builder CreateBuilder(OraDropRollbackSegmentGrant node) {
				return new Builder(node);
			}
		}

		/// <summary>
		/// MEF exports this class under the ISerializerDelegate contract. Its Key comes from
		/// uniqueKey.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDropRollbackSegmentGrant> {
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraDropRollbackSegmentGrant node, SerializerContext ctx) {
				ctx.Write(node.Drop);
				ctx.Write(node.Rollback);
				ctx.Write(node.Segment);
			}
			
			protected override OraDropRollbackSegmentGrant CreateObject(SerializerContext ctx) {
				// The third value is cast to OraKeyword rather than SqlKeyword, matching the
				// Segment field. The reads must follow the write order Drop, Rollback, Segment.
				return new OraDropRollbackSegmentGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), 0);
			}
		}
		
		const long uniqueKey = 639276723779549895L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropRollbackSegmentGrant> {
			public Builder(OraDropRollbackSegmentGrant origin = null) : base(origin) {}

			public override int TypeId {
				get { return OraConstants.DropRollbackSegmentGrant; }
			}
			
			/// <summary>
			/// Copies Origin when one is given. Otherwise it emits from Comments and rethrows a
			/// null-argument failure as a missing-member exception.
			/// </summary>
			protected override OraDropRollbackSegmentGrant BuildImpl() {
				if (Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);

				try {
					return OraEmit.Instance.DropRollbackSegmentGrant(Comments);
				} catch (ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	
	}
}
