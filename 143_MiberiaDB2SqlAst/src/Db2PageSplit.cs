/*
 * Represents the PAGE SPLIT index option with its symmetric-high-low keyword as a three-part node
 * in a DB2 SQL syntax tree. The two internal constructors run MemberValidation first, so a null
 * part throws ArgumentNullException naming it before any field is set. GetSlot, WriteChildren and
 * CreateObject all use the order PAGE, SPLIT, SymmetricHighLow. Copy and Replace create new nodes
 * through Db2Emit. The nested Builder tracks only SymmetricHighLow and, when it has an origin,
 * builds by copying that origin.
 */
namespace Miberia.DB2.Sql.Ast {
	using System;
	using System.CodeDom.Compiler;
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.Tools;
	using Ast = Zenletia.Common.AST;
	using Serialization = Zenletia.Common.Serialization;
	using AnsiSql = Miberia.AnsiSql.AST;
	using Visitor = Zenletia.Common.Visitor;

	/// <summary>
	/// Source file for <c>Miberia.DB2.Sql.Ast.Db2PageSplit</c>
	/// </summary>
	public class Db2PageSplit : Db2Compound, Miberia.AnsiSql.AST.ISqlCreateIndexOption {
		/// <summary>
		/// PAGE Part as defined
		/// </summary>
		public readonly Db2Keyword PAGE;

		/// <summary>
		/// SPLIT Part as defined
		/// </summary>
		public readonly Db2Keyword SPLIT;

		/// <summary>
		/// SymmetricHighLow Part as defined
		/// </summary>
		public readonly Db2SymmetricHighLowKeyword SymmetricHighLow;

		/// <summary>
		/// The name for this syntax node.
		/// </summary>
		public const string NodeName = "PageSplit";


		/// <summary>
		/// Created by the Factory getter on first access and reused by later calls.
		/// </summary>
		private static NodeFactory factory;

		private const long uniqueKey = 639276723740060897L;


		/// <summary>
		/// Validates that none of the syntax node members is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow) {
			// Checks run in the order PAGE, SPLIT, SymmetricHighLow, so when PAGE and SPLIT are
			// both null the exception names PAGE.
			var missingMember =
				pAGE == null ? "PAGE" :
				sPLIT == null ? "SPLIT" :
				symmetricHighLow == null ? "SymmetricHighLow" :
				default(string);

			if (missingMember != null) {
				throw new ArgumentNullException(missingMember, $"{nameof(Db2PageSplit)} must not contain null members.");
			}
			// Returning true lets the check run inside a constructor initializer expression.
			return true;
		}

		/// <summary>
		/// MemberValidation either throws or returns true, so the conditional always passes pAGE
		/// on; it only forces the check before chaining to the storing constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PageSplit(Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow)
			: this(MemberValidation(pAGE, sPLIT, symmetricHighLow)? pAGE: default(Db2Keyword), sPLIT, symmetricHighLow, 0) {
		}

		/// <summary>
		/// Stores the parts without validation; the int argument only separates this overload from
		/// the internal one. The Serializer calls it directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PageSplit(Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow, int __filler)
			: base(0) {
			this.PAGE = pAGE;
			this.SPLIT = sPLIT;
			this.SymmetricHighLow = symmetricHighLow;
		}

		/// <summary>
		/// Validates the same way as the location-free internal constructor, then chains to the
		/// protected constructor that stores the location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal Db2PageSplit(Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow, ref Ast::LocationInfo locationInfo) 
			: this(ref locationInfo, MemberValidation(pAGE, sPLIT, symmetricHighLow)? pAGE: default(Db2Keyword), sPLIT, symmetricHighLow) {
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2PageSplit(ref Ast::LocationInfo locationInfo, Db2Keyword pAGE, Db2Keyword sPLIT, Db2SymmetricHighLowKeyword symmetricHighLow)
			: base(ref locationInfo, false) {
			this.PAGE = pAGE;
			this.SPLIT = sPLIT;
			this.SymmetricHighLow = symmetricHighLow;
		}

		/// <summary>
		/// The parts stay null here; only the base receives the location and the error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2PageSplit(ref Ast::LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2PageSplit(Ast::Sequence<Ast::PlainAtom> text)
			: base(text) {
		}

		[ExcludeFromCodeCoverage]
		protected internal Db2PageSplit(ref Ast::LocationInfo locationInfo) 
			: base(ref locationInfo, isError: true) {
		}

		[ExcludeFromCodeCoverage]
		protected Db2PageSplit(Ast::PlainAtom node) : base(node) {
		}

		/// <summary>
		/// Returns <c><see cref="Db2Constants">Db2Constants</see>.PageSplit</c>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.PageSplit;

		/// <summary>
		/// Slots 0, 1 and 2 are PAGE, SPLIT and SymmetricHighLow, matching SlotCount of 3 and the
		/// Serializer's order; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Ast::Slot slot) {
			switch (index) {
				case 0: return slot.Fill((Ast::Atom)this.PAGE);
				case 1: return slot.Fill((Ast::Atom)this.SPLIT);
				case 2: return slot.Fill((Ast::Atom)SymmetricHighLow);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Retrieves the amount of elements that this inner node has
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 3;

		/// <summary>
		/// Retrieves the <see cref="NodeFactory"/> for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Ast::Factory<Db2PageSplit, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory() );
			}
		}

		/// <summary>
		/// Makes a copy of this <see cref="Db2PageSplit" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2PageSplit Copy(Db2SymmetricHighLowKeyword symmetricHighLow = null, ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null argument keeps the current SymmetricHighLow; PAGE and SPLIT always come from
			// this node, so only the third part can change.
			var node = Db2Emit.Instance.CreatePageSplit(PAGE, SPLIT, symmetricHighLow == null? SymmetricHighLow: symmetricHighLow);
			// Links the new node to this one through the optional tracker token source before it
			// is returned.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Ast::Compound Replace(ReplacerContext ctx) {
			// All three children go through the replacer context before a new node is emitted.
			return Db2Emit.Instance.CreatePageSplit(ctx.Apply(PAGE), ctx.Apply(SPLIT), ctx.Apply(SymmetricHighLow));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Ast::Factory<Db2PageSplit, Builder> {

			protected override Db2PageSplit CreateErrorNode(ref Ast::LocationInfo location) {
				return new Db2PageSplit(ref location);
			}

			protected override Db2PageSplit CreateErrorNode(Ast::Sequence<Ast::PlainAtom> text) {
				return new Db2PageSplit(text);
			}

			public override Builder CreateBuilder(Db2PageSplit node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Serialization::ISerializerDelegate))]
		internal class Serializer : Ast::Compound.CompoundSerializer<Db2PageSplit> {
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order; CreateObject must read them back in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(Db2PageSplit node, Serialization::SerializerContext ctx) {
				ctx.Write(node.PAGE);
				ctx.Write(node.SPLIT);
				ctx.Write(node.SymmetricHighLow);
			}

			/// <summary>
			/// Uses the filler overload, so the three parts read back are stored without
			/// MemberValidation.
			/// </summary>
			protected override Db2PageSplit CreateObject(Serialization::SerializerContext ctx) {
				return new Db2PageSplit(
					(Db2Keyword)ctx.Read(),
					(Db2Keyword)ctx.Read(),
					(Db2SymmetricHighLowKeyword)ctx.Read()
					, 0
			);
			}
		}

		/// <summary>
		/// Mutable builder for <see cref="Db2PageSplit" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : Ast::CompoundBuilder<Db2PageSplit> {
			/// <summary>
			/// Holds the only part the builder can change; PAGE and SPLIT come from the origin
			/// through Copy or from Db2Emit.PageSplit.
			/// </summary>
			private Db2SymmetricHighLowKeyword symmetricHighLow;

			/// <summary>
			/// creates an empty <see cref="Builder"/> for <see cref="Db2PageSplit"/> .
			/// </summary>
			public Builder(Db2PageSplit origin = null)
				: base(origin) {
				if (origin != null) {
					
					// Starts from the origin's value, so building without setting SymmetricHighLow
					// reproduces the origin's keyword.
					this.symmetricHighLow = origin.SymmetricHighLow;
				}
			}
			/// <summary>
			/// Retrieves the <see cref="Db2Constants.PageSplit" /> <c>TypeId</c> for this node.
			/// </summary>
			public override int TypeId {
				get {
					return Db2Constants.PageSplit;
				}
			}

			public Db2SymmetricHighLowKeyword SymmetricHighLow {
				get {
					return this.symmetricHighLow;
				}
				set {
					// Null is refused only when there is no origin; with an origin, a null later
					// makes Copy keep the origin's keyword.
					if (this.Origin == null && value == null) throw new ArgumentNullException("value", $"{nameof(SymmetricHighLow)} value can't be null.");
					this.symmetricHighLow = value;
					this.SetModified();
				}
			}



			/// <summary>
			/// With an origin the result is a copy carrying the builder's keyword. Without one,
			/// Db2Emit.PageSplit builds from the keyword and the collected comments, and an
			/// ArgumentNullException it throws is passed to GetMissingMemberException, whose result
			/// is thrown instead.
			/// </summary>
			protected override Db2PageSplit BuildImpl() {
				if (this.Origin != null) return this.Origin.Copy(this.symmetricHighLow, CopyTrackerToken);
				try {
					return Db2Emit.Instance.PageSplit(this.symmetricHighLow, Comments);
				}
				catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
