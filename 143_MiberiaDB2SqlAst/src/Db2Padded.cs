/*
 * Represents an optional NOT followed by the PADDED keyword as an index option node in a DB2 SQL
 * syntax tree. The node keeps its two parts in readonly fields and exposes them to the tree
 * machinery through GetSlot, in the order Not then PADDED. The nested Serializer writes and reads
 * the parts in that same order. New instances come from Db2Emit, both when Copy changes the Not
 * flag and when Replace rebuilds the node from replaced children. The nested Builder holds only a
 * nullable flag for Not and, when it has an origin node, builds by calling Copy on it.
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
	/// Source file for <c>Miberia.DB2.Sql.Ast.Db2Padded</c>
	/// </summary>
	public class Db2Padded : Db2Compound, Miberia.AnsiSql.AST.ISqlCreateIndexOption {
		/// <summary>
		/// Not Part as defined
		/// </summary>
		public readonly Ast::Option<Miberia.AnsiSql.AST.SqlKeyword> Not;

		/// <summary>
		/// PADDED Part as defined
		/// </summary>
		public readonly Db2Keyword PADDED;

		/// <summary>
		/// The name for this syntax node.
		/// </summary>
		public const string NodeName = "Padded";


		/// <summary>
		/// Created by the Factory getter on first access and reused by later calls.
		/// </summary>
		private static NodeFactory factory;

		private const long uniqueKey = 639276723740059632L;


		/// <summary>
		/// Validates that none of the syntax node members is null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Db2Keyword pADDED) {
			// Only PADDED is checked here; a null PADDED becomes the parameter name of the thrown
			// exception.
			var missingMember =
				pADDED == null ? "PADDED" :
				default(string);

			if (missingMember != null) {
				throw new ArgumentNullException(missingMember, $"{nameof(Db2Padded)} must not contain null members.");
			}
			return true;
		}

		[ExcludeFromCodeCoverage]
		internal Db2Padded(Ast::Option<AnsiSql::SqlKeyword> not, Db2Keyword pADDED)
			: this(not, pADDED, 0) {
		}

		/// <summary>
		/// The int argument only separates this overload from the internal two-argument one that
		/// chains here; the base receives 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected Db2Padded(Ast::Option<AnsiSql::SqlKeyword> not, Db2Keyword pADDED, int __filler)
			: base(0) {
			this.Not = not;
			this.PADDED = pADDED;
		}

		[ExcludeFromCodeCoverage]
		internal Db2Padded(Ast::Option<AnsiSql::SqlKeyword> not, Db2Keyword pADDED, ref Ast::LocationInfo locationInfo) 
			: this(ref locationInfo, not, pADDED) {
		}
		
		[ExcludeFromCodeCoverage]
		protected Db2Padded(ref Ast::LocationInfo locationInfo, Ast::Option<AnsiSql::SqlKeyword> not, Db2Keyword pADDED)
			: base(ref locationInfo, false) {
			this.Not = not;
			this.PADDED = pADDED;
		}

		[ExcludeFromCodeCoverage]
		protected Db2Padded(ref Ast::LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) {
		}

		/// <summary>
		/// Error node built from a sequence of raw text atoms; NodeFactory.CreateErrorNode calls it
		/// for the text case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Padded(Ast::Sequence<Ast::PlainAtom> text)
			: base(text) {
		}

		/// <summary>
		/// Error node at a location with no parts set; NodeFactory.CreateErrorNode calls it for the
		/// location case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal Db2Padded(ref Ast::LocationInfo locationInfo) 
			: base(ref locationInfo, isError: true) {
		}

		[ExcludeFromCodeCoverage]
		protected Db2Padded(Ast::PlainAtom node) : base(node) {
		}

		/// <summary>
		/// Returns <c><see cref="Db2Constants">Db2Constants</see>.Padded</c>
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType => Db2Constants.Padded;

		/// <summary>
		/// Slot 0 is the optional Not and slot 1 is PADDED, matching SlotCount of 2 and the
		/// Serializer's order; any other index throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Ast::Slot slot) {
			switch (index) {
				case 0: return this.Not.Fill(ref slot);
				case 1: return slot.Fill((Ast::Atom)this.PADDED);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Retrieves the amount of elements that this inner node has
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		/// <summary>
		/// Retrieves the <see cref="NodeFactory"/> for this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Ast::Factory<Db2Padded, Builder> Factory {
			get {
				return factory ?? (factory = new NodeFactory() );
			}
		}

		/// <summary>
		/// Makes a copy of this <see cref="Db2Padded" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public Db2Padded Copy(bool? not = default(bool?), ICopyTrackerTokenSource trackerTokenSource = null) {
			// A null flag keeps the current Not, true wraps the ANSI NOT keyword in an Option, and
			// false passes Option.Empty, so Copy(false) on NOT PADDED yields a node with PADDED
			// alone. PADDED is reused in every case.
			var node = Db2Emit.Instance.CreatePadded(not == null? Not : (not.Value ? (Ast::Option<AnsiSql::SqlKeyword>)(AnsiSql::SqlKeyword)AnsiSql::Keyword.Not : Ast::Option.Empty), PADDED);
			// Links the new node to this one through the optional tracker token source before it
			// is returned.
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		[ExcludeFromCodeCoverage]
		protected override Ast::Compound Replace(ReplacerContext ctx) {
			// Each child goes through the replacer context, and a new node is emitted from the
			// results.
			return Db2Emit.Instance.CreatePadded(ctx.Apply(Not), ctx.Apply(PADDED));
		}

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Ast::Factory<Db2Padded, Builder> {

			protected override Db2Padded CreateErrorNode(ref Ast::LocationInfo location) {
				return new Db2Padded(ref location);
			}

			protected override Db2Padded CreateErrorNode(Ast::Sequence<Ast::PlainAtom> text) {
				return new Db2Padded(text);
			}

			public override Builder CreateBuilder(Db2Padded node) {
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		[Export(typeof(Serialization::ISerializerDelegate))]
		internal class Serializer : Ast::Compound.CompoundSerializer<Db2Padded> {
			public override long Key => uniqueKey;

			/// <summary>
			/// Children are written in slot order; CreateObject must read them back in the same
			/// order.
			/// </summary>
			protected override void WriteChildren(Db2Padded node, Serialization::SerializerContext ctx) {
				node.Not.Serialize(ctx);
				ctx.Write(node.PADDED);
			}

			/// <summary>
			/// Reads Not and then PADDED, and passes 0 to select the protected storing constructor.
			/// </summary>
			protected override Db2Padded CreateObject(Serialization::SerializerContext ctx) {
				return new Db2Padded(
					Ast::Option<AnsiSql::SqlKeyword>.Read(ctx),
					(Db2Keyword)ctx.Read()
					, 0
			);
			}
		}

		/// <summary>
		/// Mutable builder for <see cref="Db2Padded" />.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new class Builder : Ast::CompoundBuilder<Db2Padded> {
			/// <summary>
			/// Null means Not is left as the origin has it; true or false sets or clears it through
			/// Copy.
			/// </summary>
			private bool? not;

			/// <summary>
			/// creates an empty <see cref="Builder"/> for <see cref="Db2Padded"/> .
			/// </summary>
			public Builder(Db2Padded origin = null)
				: base(origin) {
				if (origin != null) {
					// A present Not sets the flag to true; an absent one leaves it null, which
					// Copy treats as keeping the origin's value.
					if (origin.Not.HasValue) {
						this.not = new bool?(origin.Not.HasValue);
					}
				}
			}
			/// <summary>
			/// Retrieves the <see cref="Db2Constants.Padded" /> <c>TypeId</c> for this node.
			/// </summary>
			public override int TypeId {
				get {
					return Db2Constants.Padded;
				}
			}

			public bool? Not {
				get {
					return this.not;
				}
				set {
					this.not = value;
					this.SetModified();
				}
			}





			/// <summary>
			/// With an origin the result is a copy that applies the flag. Without one,
			/// Db2Emit.Padded builds from the flag and the collected comments, and an
			/// ArgumentNullException it throws is passed to GetMissingMemberException, whose result
			/// is thrown instead.
			/// </summary>
			protected override Db2Padded BuildImpl() {
				if (this.Origin != null) return this.Origin.Copy(this.not, CopyTrackerToken);
				try {
					return Db2Emit.Instance.Padded(this.not, Comments);
				}
				catch (ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
		}
	}
}
