/*
 * Builds and holds an AST node that pairs a keyword with a choice of either a parenthesized
 * literal list or a single literal. The internal constructors reject a null keyword or a choice
 * with a null value before storing the members, and other constructors build error or pre-parsed
 * nodes. GetSlot exposes the two members in order, and Copy and Replace rebuild through
 * OraEmit.Instance.CreateUnPivotInAsLiteral. The nested Builder edits only Literals and then
 * copies the origin or emits a new node, while the Serializer writes and reads the keyword and the
 * choice in slot order.
 */
#pragma warning disable 219, 162, 114, 108, 169

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast {
	[ExcludeFromCodeCoverage]
	public class OraUnPivotInAsLiteral : OraCompound {
		
		public readonly SqlKeyword Aas;
		/// <summary>
		/// Holds either of the two types, and Copy treats a Choice whose Kind is 0 as no
		/// replacement.
		/// </summary>
		public readonly Choice<OraParenthesizedLiteralList, SqlLiteral> Literals;

		public const string NodeName = "UnPivotInAsLiteral";
		/// <summary>
		/// Returned as the serializer's Key to tell this node type apart in serialized data.
		/// </summary>
		private const long uniqueKey = 639276723780824992L;

		internal OraUnPivotInAsLiteral(SqlKeyword aas, Choice<OraParenthesizedLiteralList, SqlLiteral> literals) : this((MemberValidation(aas, literals)) ? aas : null, literals, 0) {
		}
		
		private static bool MemberValidation(SqlKeyword aas, Choice<OraParenthesizedLiteralList, SqlLiteral> literals) {
			string nullMember;
			// The choice counts as missing when its Value is null, and Aas is checked first, so
			// with both missing the exception names "Aas".
			nullMember = (aas is null) ? "Aas" : (literals.Value is null) ? "Literals" : null;
			if (nullMember != null) {
				throw new ArgumentNullException(nullMember, "OraUnPivotInAsLiteral must not contain null members.");
			}
			return true;
		}

		// Full constructor
		protected OraUnPivotInAsLiteral(SqlKeyword aas, Choice<OraParenthesizedLiteralList, SqlLiteral> literals, int __filler) : base(0) {
			Aas = aas;
			Literals = literals;
		}

		internal OraUnPivotInAsLiteral(SqlKeyword aas, Choice<OraParenthesizedLiteralList, SqlLiteral> literals, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(aas, literals)) ? aas : null, literals) {
		}

		/// <summary>
		/// Passes false as isError, so this is a regular node with a location.
		/// </summary>
		protected OraUnPivotInAsLiteral(ref LocationInfo locationInfo, SqlKeyword aas, Choice<OraParenthesizedLiteralList, SqlLiteral> literals) : base(ref locationInfo, false) {
			Aas = aas;
			Literals = literals;
		}
		
		// Error constructor
		protected OraUnPivotInAsLiteral(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
		}
		
		protected internal OraUnPivotInAsLiteral(Sequence<PlainAtom> text) : base(text) {
		}
		
		protected internal OraUnPivotInAsLiteral(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
		}
		
		// PreParsedNode constructor
		protected OraUnPivotInAsLiteral(PlainAtom node) : base(node) {
		}
		
		protected override int AstType { get { return OraConstants.UnPivotInAsLiteral; } }

		protected override int GetSlot(int index, ref Slot slot) {
			switch (index)
			{
				case 0:
					return slot.Fill(Aas);
					
				case 1:
					// The choice fills the slot itself with whichever alternative it holds.
					return Literals.Fill(ref slot);

				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		/// <summary>
		/// Must match the two cases handled in GetSlot.
		/// </summary>
		protected override int SlotCount { get { return 2; } }

		static NodeFactory factory;

		
		public static new Factory<OraUnPivotInAsLiteral, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}

		public OraUnPivotInAsLiteral Copy(Choice<OraParenthesizedLiteralList, SqlLiteral> literals = default, ICopyTrackerTokenSource trackerTokenSource = null) {
			// An argument whose Kind is 0 keeps the current Literals, and Aas is always reused
			// from this node.
			OraUnPivotInAsLiteral copy = OraEmit.Instance.CreateUnPivotInAsLiteral(Aas, literals.Kind == 0 ? Literals : literals);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		protected override Compound Replace(ReplacerContext ctx) {
			// The two-type Apply overload lets the replacer act on whichever alternative the
			// choice holds.
			return OraEmit.Instance.CreateUnPivotInAsLiteral(ctx.Apply<SqlKeyword>(Aas), ctx.Apply<OraParenthesizedLiteralList, SqlLiteral>(Literals));
		}
		
		private class NodeFactory : Zenletia.Common.AST.Factory<OraUnPivotInAsLiteral, Builder> {
			protected override OraUnPivotInAsLiteral CreateErrorNode(ref LocationInfo location) {
				return new OraUnPivotInAsLiteral(ref location);
			}

			protected override OraUnPivotInAsLiteral CreateErrorNode(Sequence<PlainAtom> text) {
				return new OraUnPivotInAsLiteral(text);
			}
			
			public override Builder CreateBuilder(OraUnPivotInAsLiteral node){
				return new Builder(node);
			}
		}

		public class Builder : CompoundBuilder<OraUnPivotInAsLiteral> {
			private Choice<OraParenthesizedLiteralList, SqlLiteral> literals;

			/// <summary>
			/// Copying the origin's Literals means a builder left unchanged rebuilds an equal node.
			/// </summary>
			public Builder(OraUnPivotInAsLiteral origin = null) : base(origin) {
				if(origin is not null) {
					literals = origin.Literals;
				}
			}
			
			public override int TypeId => OraConstants.UnPivotInAsLiteral;

			private ChoiceBuilder<OraParenthesizedLiteralList, SqlLiteral> literalsBuilder;
			public ChoiceBuilder<OraParenthesizedLiteralList, SqlLiteral> LiteralsBuilder {
				// The choice builder is created lazily from the current choice, and assigning
				// Literals discards it.
				get { return literalsBuilder ?? (literalsBuilder = CreateChoiceBuilder<OraParenthesizedLiteralList, SqlLiteral>(literals)); }
			}
			
			public Choice<OraParenthesizedLiteralList, SqlLiteral> Literals {
				get { return literals; }
				set {
					// The null check applies only without an Origin, since with one BuildImpl goes
					// through Copy, which keeps the origin's Literals when the Kind is 0.
					if(Origin is null && value.Value is null) {
						throw new ArgumentNullException("value", "Literals value can't be null.");
					}
					literals = value;
					SetModified();
					literalsBuilder = null;
				}
			}

			protected override OraUnPivotInAsLiteral BuildImpl() {
				if(Origin != null) {
					var origin = Origin;
					// The built choice is also written back to the literals field, so Literals
					// returns it after building.
					var builtLiterals = literalsBuilder is not null ? literals = literalsBuilder.Build() : literals;
					return origin.Copy(builtLiterals, CopyTrackerToken);
				} else {
					try {
						var emit = OraEmit.Instance;
						var builtLiterals = literalsBuilder is not null ? literals = literalsBuilder.Build() : literals;
						// Only the literals and comments are passed, and the keyword comes from
						// OraEmit.
						return emit.UnPivotInAsLiteral(builtLiterals, Comments);
						
					} catch (ArgumentNullException ex) {
						// A null argument from emitting is turned into the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}
		#region Node Serializer
		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so the serialization layer can find it.
		/// </summary>
		[Export(typeof(ISerializerDelegate))]
		[ExcludeFromCodeCoverage]
		internal class Serializer : CompoundSerializer<OraUnPivotInAsLiteral> {
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraUnPivotInAsLiteral node, SerializerContext ctx) {
				ctx.Write(node.Aas);
				node.Literals.Serialize(ctx);
			}

			protected override OraUnPivotInAsLiteral CreateObject(SerializerContext ctx) {
				// Reads are positional, matching the write order above, and the trailing 0 selects
				// the constructor without null validation.
				return new OraUnPivotInAsLiteral((SqlKeyword)ctx.Read(), Choice<OraParenthesizedLiteralList, SqlLiteral>.Read(ctx), 0);
			}
		}
		#endregion
	}
}
