/*
 * Snowflake form of the TRIM function node. To the SqlTrimFunction members (the keyword, both
 * parentheses and the operands) it adds an optional comma punctuator and an optional literal
 * character, both placed after the operands. The validating internal constructors check only the
 * four required members, so either Option may be empty. The six slots, Copy, Replace and the
 * serializer all walk the members in the same order: Trim, Lpar, Operands, Comma, Character, Rpar.
 * New nodes come from SfEmit, and error nodes come from NodeFactory through the raw-text and
 * located constructors.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
	public partial class SfTrim
		: SqlTrimFunction
	{
		#region Members
		[After("Operands")]
		public readonly Option<SqlPunctuator> Comma;

		[After("Comma")]
		public readonly Option<SqlLiteralExpr> Character;
		#endregion

		#region Factory
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SfTrim, SfTrim.Builder>
		{
			protected override SfTrim CreateErrorNode(ref LocationInfo location)
				=> new SfTrim(ref location);

			protected override SfTrim CreateErrorNode(Sequence<PlainAtom> text)
				=> new SfTrim(text);

			public override Builder CreateBuilder(SfTrim node)
				=> new Builder(node);
		}

		/// <summary>
		///		Constructor that only tries to generate the node when the members are valid.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfTrim(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
			: this(MemberValidation(trim, lpar, operands, rpar) ? trim : null, lpar, operands, comma, character, rpar, 0)
		{ }

		/// <summary>
		/// Comma and Character are not checked here because they are Options and may be empty. A
		/// null trim is reported under NodeName, which is "Trim".
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, SqlPunctuator rpar)
		{
			if (trim == null)
				throw new ArgumentNullException(NodeName, "SfTrim must not contain null members.");
			if (lpar == null)
				throw new ArgumentNullException("Lpar", "SfTrim must not contain null members.");
			if (operands == null)
				throw new ArgumentNullException("Operands", "SfTrim must not contain null members.");
			if (rpar == null)
				throw new ArgumentNullException("Rpar", "SfTrim must not contain null members.");
			return true;
		}

		/// <summary>
		/// The int parameter only separates this unchecked constructor from the validating
		/// overload. The required members go to the SqlTrimFunction base constructor, and the two
		/// optional ones are assigned here.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTrim(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar, int __filler)
			: base(trim, lpar, operands, rpar, 0)
		{
			_ = InitToken;
			Comma = comma;
			Character = character;
		}

		#region Error SfTrim
		/// <summary>
		///		Constructor that only tries to generate the node when the members are valid and with location info.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal SfTrim(SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(trim, lpar, operands, rpar) ? trim : null, lpar, operands, comma, character, rpar)
		{ }

		[ExcludeFromCodeCoverage]
		protected SfTrim(ref LocationInfo locationInfo, SqlKeyword trim, SqlPunctuator lpar, SqlTrimOperands operands, Option<SqlPunctuator> comma, Option<SqlLiteralExpr> character, SqlPunctuator rpar)
			: base(ref locationInfo, trim, lpar, operands, rpar)
		{
			_ = InitToken;
			Comma = comma;
			Character = character;
		}

		/// <summary>
		/// isError is handed straight to the base, and Comma and Character are left unassigned.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected SfTrim(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{ _ = InitToken; }
		#endregion

		#region CreateErrorNode
		[ExcludeFromCodeCoverage]
		protected internal SfTrim(Sequence<PlainAtom> text)
			: base(text)
		{ _ = InitToken; }

		[ExcludeFromCodeCoverage]
		protected internal SfTrim(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{ _ = InitToken; }
		#endregion

		#region Block
		[ExcludeFromCodeCoverage]
		protected SfTrim(PlainAtom node)
			: base(node)
		{ _ = InitToken; }
		#endregion
		#endregion

		#region Common
		#region Derivation
		[ExcludeFromCodeCoverage]
		protected override int AstType
			=> SfConstants.Trim;
		#endregion

		#region Precedence
		protected override Precedence Precedence
			=> Precedence.Primary;
		#endregion

		#region GetSlot / SlotCount
		/// <summary>
		///		Gets the slot content at the specified index.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow source order; the two Option members fill the slot through their
			// own Fill rather than slot.Fill.
			switch (index)
			{
			case 0: return slot.Fill(Trim);
			case 1: return slot.Fill(Lpar);
			case 2: return slot.Fill(Operands);
			case 3: return Comma.Fill(ref slot);
			case 4: return Character.Fill(ref slot);
			case 5: return slot.Fill(Rpar);
			default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
			=> 6;
		#endregion

		#region Services
		/// <summary>
		/// The NodeFactory is created on first access and then reused from the static factory
		/// field.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<SfTrim, SfTrim.Builder> Factory
			=> factory ?? (factory = new NodeFactory());
		#endregion

		#region Copy
		/// <summary>
		/// Any argument left null keeps this node's member, and Trim, Lpar and Rpar are always
		/// reused. comma has three states: null keeps the current Comma, true supplies a new comma
		/// punctuator, and false makes Comma empty. For example, Copy(comma: false) returns the
		/// same TRIM without its comma. character is a nullable Option, so passing an empty Option
		/// clears Character, while null keeps it. The new node is registered through TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public SfTrim Copy(SqlTrimOperands operands = null, bool? comma = null, Option<SqlLiteralExpr>? character = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = SfEmit.Instance.CreateTrim(Trim, Lpar, operands ?? Operands, comma != null ? (comma.Value ? (Option<SqlPunctuator>)(SqlPunctuator)global::Miberia.AnsiSql.AST.Punctuator.Comma : Option.Empty) : Comma, character != null ? character.Value : Character, Rpar);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// Every member, the optional ones included, passes through the replacer context before a
		/// new node is emitted.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
			=> SfEmit.Instance.CreateTrim(ctx.Apply(Trim), ctx.Apply(Lpar), ctx.Apply(Operands), ctx.Apply(Comma), ctx.Apply(Character), ctx.Apply(Rpar));
		#endregion

		#region Accept
		// Methods inherited from SqlTrimFunction.
		#endregion

		#region Services
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
			=> SfLanguageServices.Instance;
		#endregion
		#endregion

		#region Serializer
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<SfTrim>
		{
			public override long Key { get { return uniqueKey; } }

			/// <summary>
			/// CreateObject reads in exactly this order, and each Option uses its own
			/// Serialize/Read pair; changing one side without the other misreads the stream.
			/// </summary>
			protected override void WriteChildren(SfTrim node, SerializerContext ctx)
			{
				ctx.Write(node.Trim);
				ctx.Write(node.Lpar);
				ctx.Write(node.Operands);
				node.Comma.Serialize(ctx);
				node.Character.Serialize(ctx);
				ctx.Write(node.Rpar);
			}

			/// <summary>
			/// This uses the unchecked filler constructor, so deserialized nodes skip
			/// MemberValidation.
			/// </summary>
			protected override SfTrim CreateObject(SerializerContext ctx)
				=> new
					SfTrim((SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlTrimOperands)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Option<SqlLiteralExpr>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
		}
		#endregion

		public const string NodeName = "Trim";

		private static readonly Nil InitToken;

		private static NodeFactory factory;

		/// <summary>
		/// Key the serializer reports to identify this node type's serialized form.
		/// </summary>
		private const long uniqueKey = 639276724022925780L;

		static SfTrim()
		{
			InitToken = SfLanguageServices.InitToken;
		}
	}
}
