/*
 * Immutable node holding one CharacterSetPhrase child, with two kinds of construction. The
 * internal constructors run MemberValidation inside the chained-constructor argument, so a null
 * child throws ArgumentNullException before any base constructor runs. The protected constructors
 * they chain to assign the field without any check. The remaining constructors pass a location,
 * text or atom to the base and never set CharacterSetPhrase, so it stays null there.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterCharacterSetAttribute : TdProcedureParameterAttribute
	{
		public readonly global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType CharacterSetPhrase;

		public const string NodeName = "ProcedureParameterCharacterSetAttribute";

		/// <summary>
		/// MemberValidation either returns true or throws, so the ternary always passes
		/// characterSetPhrase through; the trailing 0 selects the unchecked overload below.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterCharacterSetAttribute(global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase) : this(TdProcedureParameterCharacterSetAttribute.MemberValidation(characterSetPhrase) ? characterSetPhrase : null, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase)
		{
			// The missing member's name becomes the exception's ParamName.
			var __missingMember = characterSetPhrase == null ? "CharacterSetPhrase" : null;
			if (__missingMember != null)
			    throw new ArgumentNullException(__missingMember, "TdProcedureParameterCharacterSetAttribute must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler only gives this overload a distinct signature, and its value is ignored; the
		/// serializer calls this overload directly.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterCharacterSetAttribute(global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase, int __filler) : base(0)
		{
			this.CharacterSetPhrase = characterSetPhrase;
		}

		/// <summary>
		/// Same validation as above, but it keeps the source location and chains to the overload
		/// that passes false as the base's error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterCharacterSetAttribute(global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase, ref LocationInfo locationInfo) : this(ref locationInfo, TdProcedureParameterCharacterSetAttribute.MemberValidation(characterSetPhrase) ? characterSetPhrase : null) { }

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterCharacterSetAttribute(ref LocationInfo locationInfo, global::Miberia.T12Data.Sql.Ast.TdAbstractCharacterDataType characterSetPhrase) : base(ref locationInfo, false)
		{
			this.CharacterSetPhrase = characterSetPhrase;
		}

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterCharacterSetAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdProcedureParameterCharacterSetAttribute(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// The factory's CreateErrorNode uses this overload; true marks the node as an error node
		/// that has no child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdProcedureParameterCharacterSetAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterCharacterSetAttribute(PlainAtom node) : base(node) { }
	}
}
