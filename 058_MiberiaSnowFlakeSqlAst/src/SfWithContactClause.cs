/*
 * Defines an immutable syntax-tree node for an optional WITH keyword, the Contact keyword, and a
 * parenthesized, comma-separated list of contact purpose pairs, usable as a create-table, view or
 * create-schema option. The internal constructors validate the required members, while the
 * serializer and the error constructors use overloads without checks. GetSlot, WriteChildren and
 * CreateObject all handle the five children in the same source order. The Builder keeps the WITH
 * flag and the pair list, which can be replaced whole or edited through a lazily created sequence
 * builder, and BuildImpl prefers that builder's result.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using System.Collections.Immutable;



using Miberia.AnsiSql.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
	// With contact clause
	[ExcludeFromCodeCoverage]
	public class SfWithContactClause : SfCompound,
			ISqlCreateTableOption,
			ISqlViewSpecification,
			ISqlCreateSchemaOption {
		public readonly Option<SqlKeyword> With;	// optional member
		public readonly SfKeyword Contact;
		public readonly SqlPunctuator Lpar;
		/// <summary>
		/// Although marked optional, MemberValidation rejects null, so this is always a sequence
		/// object when built through the validating constructors.
		/// </summary>
		public readonly Sequence<SfContactPurposePair, SqlComma> PurposePairs;	// optional member
		public readonly SqlPunctuator Rpar;
		public const string NodeName = "WithContactClause";

		#region Creation and Initialization Functions
		
		/// <summary>
		/// Set on first read of the Factory property and then shared by every instance.
		/// </summary>
		private static NodeFactory factory = null;

		/// <summary>
		/// Returns true so it can sit in a this(...) initializer; the first null is reported in the
		/// order Contact, Lpar, PurposePairs, Rpar.
		/// </summary>
		private static bool MemberValidation(SfKeyword contact,
				SqlPunctuator lpar,
				Sequence<SfContactPurposePair, SqlComma> purposePairs,
				SqlPunctuator rpar) { 
			string nullName= 
				contact==null? "Contact"
			: lpar==null? "Lpar"
			: purposePairs==null? "PurposePairs"
			: rpar==null? "Rpar"
			: null;

			if (nullName!=null) 
				throw new ArgumentNullException(nullName,
					"SfWithContactClause must not contain null members.");
			return true; 
		} 

		/// <summary>
		/// The default branch is never taken because MemberValidation returns true or throws; 0
		/// selects the overload without location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfWithContactClause(Option<SqlKeyword> with, SfKeyword contact, SqlPunctuator lpar, Sequence<SfContactPurposePair, SqlComma> purposePairs, SqlPunctuator rpar) : this(MemberValidation(contact, lpar, purposePairs, rpar) ? with : default, contact, lpar, purposePairs, rpar, 0) { }

		/// <summary>
		/// Same validation, chaining to the overload that stores the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfWithContactClause(Option<SqlKeyword> with, SfKeyword contact, SqlPunctuator lpar, Sequence<SfContactPurposePair, SqlComma> purposePairs, SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(contact, lpar, purposePairs, rpar) ? with : default, contact, lpar, purposePairs, rpar) { }

		/// <summary>
		/// __filler only selects this overload; members are stored unchecked.
		/// </summary>
		protected SfWithContactClause(Option<SqlKeyword> with,
				SfKeyword contact,
				SqlPunctuator lpar,
				Sequence<SfContactPurposePair, SqlComma> purposePairs,
				SqlPunctuator rpar,
				int __filler) : base(0) {
			this.With = with;
			this.Contact = contact;
			this.Lpar = lpar;
			this.PurposePairs = purposePairs;
			this.Rpar = rpar;

		}

		protected SfWithContactClause(ref LocationInfo locationInfo,
				Option<SqlKeyword> with,
				SfKeyword contact,
				SqlPunctuator lpar,
				Sequence<SfContactPurposePair, SqlComma> purposePairs,
				SqlPunctuator rpar) : base(ref locationInfo, false) {
			this.With = with;
			this.Contact = contact;
			this.Lpar = lpar;
			this.PurposePairs = purposePairs;
			this.Rpar = rpar;

		}
		/// <summary>
		/// Lets a subclass choose the error flag while leaving every member unset.
		/// </summary>
		protected SfWithContactClause(ref LocationInfo locationInfo, bool isError)
				: base(ref locationInfo, isError) { }
		protected internal SfWithContactClause(Sequence<PlainAtom> text) : base(text) { }

		// special constructor for error node creation
		protected internal SfWithContactClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		protected SfWithContactClause(PlainAtom node) : base(node) { }
		#endregion
		protected override int AstType { get { return SfConstants.WithContactClause; } }

		/// <summary>
		/// Slots 0 and 3 fill from an Option and a Sequence, so they use their own Fill; other
		/// indexes throw.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) {
			switch (index) {
			case 0: return With.Fill(ref slot);
			case 1: return slot.Fill(Contact);
			case 2: return slot.Fill(Lpar);
			case 3: return PurposePairs.Fill(ref slot);
			case 4: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}
		/// <summary>
		/// Must equal the number of cases in GetSlot.
		/// </summary>
		protected override int SlotCount { get { return 5; } }

		public static Factory<SfWithContactClause, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		} 

		/// <summary>
		/// Null arguments keep the current With or pairs; with true adds the WITH keyword and false
		/// drops it. Contact and both parentheses always come from this node.
		/// </summary>
		public SfWithContactClause Copy(bool? with = null,
				Sequence<SfContactPurposePair, SqlComma> purposePairs = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			var newNode= SfEmit.Instance.CreateWithContactClause(with==null? this.With
					: with==true? (SqlKeyword) Miberia.AnsiSql.AST.Keyword.With : (Option<SqlKeyword>) Option.Empty,
					this.Contact,
					this.Lpar,
					purposePairs ?? this.PurposePairs,
					this.Rpar);
			// Hands the new node and optional token source to TrackCopy.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		/// <summary>
		/// Rebuilds through SfEmit, applying ctx to every child in slot order.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx) {
			return SfEmit.Instance.CreateWithContactClause(ctx.Apply(With),
				ctx.Apply(Contact),
				ctx.Apply(Lpar),
				ctx.Apply(PurposePairs),
				ctx.Apply(Rpar));
		}

		/// <summary>
		/// Makes error nodes from a location or raw text, and builders seeded from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfWithContactClause, Builder> {
			protected override SfWithContactClause CreateErrorNode(ref LocationInfo location) {
				return new SfWithContactClause(ref location);
			}
			protected override SfWithContactClause CreateErrorNode(Sequence<PlainAtom> text) {
				return new SfWithContactClause(text);
			}

			public override  Builder CreateBuilder(SfWithContactClause node) {
				return new Builder(node);
			}
		}
		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : Compound.CompoundSerializer<SfWithContactClause> {

			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// Same order as GetSlot; the Option and the Sequence serialize themselves.
			/// </summary>
			protected override void WriteChildren(SfWithContactClause node, SerializerContext ctx) {
				node.With.Serialize(ctx);
				ctx.Write(node.Contact);
				ctx.Write(node.Lpar);
				node.PurposePairs.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// Reads in the order WriteChildren wrote, with no null checks or location.
			/// </summary>
			protected override SfWithContactClause CreateObject(SerializerContext ctx) {
				return new SfWithContactClause(
					Option<SqlKeyword>.Read(ctx),
					(SfKeyword) ctx.Read(),
					(SqlPunctuator) ctx.Read(),
					Sequence<SfContactPurposePair, SqlComma>.Read(ctx),
					(SqlPunctuator) ctx.Read(),
					0);
			}
			public Serializer() { }
		}
		#endregion Serializer
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey= 639276724022756644L;
        #region SfWithContactClause Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfWithContactClause> {
			/// <summary>
			/// Null means not set; the constructor only ever sets true, so an origin without WITH
			/// keeps its empty With through Copy.
			/// </summary>
			private bool? with;
			/// <summary>
			/// Seeded from the origin; replaced by the PurposePairs setter.
			/// </summary>
			private Sequence<SfContactPurposePair, SqlComma> purposePairs;
			/// <summary>
			/// Null until PurposePairsBuilder is first read; once created it wins over purposePairs
			/// in BuildImpl.
			/// </summary>
			private SequenceBuilder<SfContactPurposePair, SqlComma> purposePairsBuilder;

			public Builder(SfWithContactClause origin = null)
					: base(origin) {
				if (origin != null) {
					if (origin.With.HasValue) 
						@with = origin.With.HasValue;
					// Contact is a fixed SfKeyword;
					// Lpar is a fixed SqlPunctuator;
					purposePairs = origin.PurposePairs;
					// Rpar is a fixed SqlPunctuator;
				}
			}


			public override  int TypeId { get { return SfConstants.WithContactClause; } }

			public bool? With { get {return with;}
				set { @with = value; SetModified(); }
			}

			// Contact is a fixed SfKeyword;
			// Lpar is a fixed SqlPunctuator;
			public SequenceBuilder<SfContactPurposePair, SqlComma> PurposePairsBuilder {
				// The builder is seeded from purposePairs as it is when first read, so later edits
				// must go through it.
				get { return purposePairsBuilder ?? (purposePairsBuilder = 
						CreateSequenceBuilder(this.purposePairs)); }
			}

			/// <summary>
			/// Setting the list discards any sequence builder, so earlier builder edits are lost
			/// and the new value is used.
			/// </summary>
			public Sequence<SfContactPurposePair, SqlComma> PurposePairs { get {return purposePairs;}
				set { purposePairs = value; SetModified(); purposePairsBuilder = null; }
			}

			// Rpar is a fixed SqlPunctuator;
            

			protected override SfWithContactClause BuildImpl() {
				// Uses the builder's result when there is one and it is not null, else the stored
				// list; with an origin the node is copied using the CopyTrackerToken.
				if (this.Origin != null)
					return this.Origin.Copy(
						this.With,
						(this.purposePairsBuilder == null? null : this.purposePairsBuilder.Build()) ?? this.PurposePairs,  CopyTrackerToken);
				// Without an origin SfEmit builds the node, and an ArgumentNullException, such as
				// a missing pair list, becomes a missing-member error.
				try {
					return SfEmit.Instance.WithContactClause(this.With,
								(this.purposePairsBuilder == null? null : this.purposePairsBuilder.Build()) ?? this.PurposePairs,
								Comments);
				} catch (ArgumentNullException x) {
					throw GetMissingMemberException(x);
				}
			}
		}
		#endregion SfWithContactClause Builder 

	} // SfWithContactClause <SfCompound>

} //Miberia.SnowFlake.Sql.Ast 
