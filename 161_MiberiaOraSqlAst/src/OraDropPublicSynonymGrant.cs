/*
 * Holds three keyword children, Drop, Public and Synonym, as a syntax-tree node that implements
 * ISqlGrant. Checked constructors reject a null child and then hand off to unchecked ones that
 * only assign the fields. Error constructors build a childless node from a location or from raw
 * text. GetSlot, Copy, Replace and the serializer all use the same child order. New nodes come
 * from OraEmit, either directly, through Builder, or as copies.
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
	public class OraDropPublicSynonymGrant : OraCompound, ISqlGrant {
		public readonly SqlKeyword Drop;
		public readonly SqlKeyword Public;
		public readonly SqlKeyword Synonym;
		public const string NodeName = "DropPublicSynonymGrant";


		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so a null child throws before
		/// any base construction. It only ever returns true, so drop is passed on unchanged.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraDropPublicSynonymGrant(SqlKeyword drop, SqlKeyword @public, SqlKeyword synonym)	: this(MemberValidation(drop, @public, synonym) ? drop : null, @public, synonym, 0) {
		}

		[ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword drop, SqlKeyword @public, SqlKeyword synonym) {
			// Checks the members in declaration order and reports only the first null one. For
			// example, a non-null drop with a null @public and a null synonym gives missing =
			// "Public", so the ArgumentNullException carries the parameter name "Public".
			var missing = 
				drop == null ? "Drop" :
				@public == null ? "Public" :
				synonym == null ? "Synonym" :
				null;
			if (missing != null)
				throw new ArgumentNullException(missing, "OraDropPublicSynonymGrant must not contain null members.");
			return true;
		}

		/// <summary>
		/// The unused int only tells this overload apart from the checked one. The serializer calls
		/// it to rebuild a node from stored data without the null check.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraDropPublicSynonymGrant(SqlKeyword drop, SqlKeyword @public, SqlKeyword synonym, int __filler)
			: base(0) {
			this.Drop = drop;
			this.Public = @public;
			this.Synonym = synonym;
		}

		[ExcludeFromCodeCoverage]
		internal OraDropPublicSynonymGrant(SqlKeyword drop, SqlKeyword @public, SqlKeyword synonym, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop, @public, synonym) ? drop : null, @public, synonym) {
		}

		[ExcludeFromCodeCoverage]
		protected OraDropPublicSynonymGrant(ref LocationInfo locationInfo, SqlKeyword drop, SqlKeyword @public, SqlKeyword synonym) : base(ref locationInfo, false) {
			this.Drop = drop;
			this.Public = @public;
			this.Synonym = synonym;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraDropPublicSynonymGrant(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropPublicSynonymGrant(Sequence<PlainAtom> text) : base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal OraDropPublicSynonymGrant(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}

		[ExcludeFromCodeCoverage]
		protected OraDropPublicSynonymGrant(PlainAtom node) : base(node) {
		}
		
		[ExcludeFromCodeCoverage]
		protected override int AstType {
			get { return OraConstants.DropPublicSynonymGrant; }
		}
  
		/// <summary>
		/// Maps slot indexes to the children in declaration order and must stay in step with
		/// SlotCount. Any index outside 0 to 2 throws ArgumentException.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
				case 0: return slot.Fill(this.Drop);
				case 1: return slot.Fill(this.Public);
				case 2: return slot.Fill(this.Synonym);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 3; }
		}
		
		static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Factory<OraDropPublicSynonymGrant, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		/// <summary>
		/// Emits a new node that takes the same child references, then TrackCopy links that node to
		/// this one, using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public OraDropPublicSynonymGrant Copy(ICopyTrackerTokenSource trackerTokenSource = null) {
			var result = OraEmit.Instance.CreateDropPublicSynonymGrant(this.Drop, this.Public, this.Synonym); 
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx) {
			return OraEmit.Instance.CreateDropPublicSynonymGrant(ctx.Apply(this.Drop), ctx.Apply(this.Public), ctx.Apply(this.Synonym));
		}
		
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraDropPublicSynonymGrant, Builder> {
			
			protected override OraDropPublicSynonymGrant CreateErrorNode(ref LocationInfo location) {
				return new OraDropPublicSynonymGrant(ref location);
			}

			protected override OraDropPublicSynonymGrant CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraDropPublicSynonymGrant(text);
			}

			public override Builder CreateBuilder(OraDropPublicSynonymGrant node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<OraDropPublicSynonymGrant> {
			public override long Key {
				get { return uniqueKey; }
			}

			protected override void WriteChildren(OraDropPublicSynonymGrant node, SerializerContext ctx) {
				ctx.Write(node.Drop);
				ctx.Write(node.Public);
				ctx.Write(node.Synonym);
			}
			
			protected override OraDropPublicSynonymGrant CreateObject(SerializerContext ctx) {
				// C# evaluates arguments left to right, so the three reads return Drop, Public and
				// Synonym in the order WriteChildren wrote them.
				return new OraDropPublicSynonymGrant((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), 0);
			}
		}
		
		const long uniqueKey = 639276723779547349L;

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraDropPublicSynonymGrant> {
			public Builder(OraDropPublicSynonymGrant origin = null) : base(origin) {}

			public override int TypeId {
				get { return OraConstants.DropPublicSynonymGrant; }
			}
			
			/// <summary>
			/// With an Origin set, the builder returns a tracked copy of it. Otherwise it emits a
			/// node from the collected Comments and turns an ArgumentNullException from that call
			/// into the builder's missing-member exception.
			/// </summary>
			protected override OraDropPublicSynonymGrant BuildImpl() {
				if (Origin != null)
					return this.Origin.Copy(this.CopyTrackerToken);

				try {
					return OraEmit.Instance.DropPublicSynonymGrant(Comments);
				} catch (ArgumentNullException e) {
					throw this.GetMissingMemberException(e);
				}
			}
		}
	
	}
}
