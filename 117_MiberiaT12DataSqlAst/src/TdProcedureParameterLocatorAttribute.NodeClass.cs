/*
 * Immutable node holding one LocatorIndication child. The internal constructors validate the child
 * within the chained-constructor argument, so a null child throws ArgumentNullException before the
 * base constructor runs. The protected constructors they chain to assign the field without any
 * check. The constructors that take a location, text or atom alone never set LocatorIndication, so
 * it stays null in those nodes.
 */
using Zenletia.Common.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
	public partial class TdProcedureParameterLocatorAttribute : TdProcedureParameterAttribute
	{
		public readonly global::Miberia.AnsiSql.AST.SqlLocatorIndication LocatorIndication;

		public const string NodeName = "ProcedureParameterLocatorAttribute";

		/// <summary>
		/// MemberValidation returns true or throws, so the ternary never actually passes null; the
		/// 0 selects the unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterLocatorAttribute(global::Miberia.AnsiSql.AST.SqlLocatorIndication locatorIndication) : this(TdProcedureParameterLocatorAttribute.MemberValidation(locatorIndication) ? locatorIndication : null, 0) { }

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlLocatorIndication locatorIndication)
		{
			// The missing member's name is passed as the exception's ParamName.
			var __missingMember = locatorIndication == null ? "LocatorIndication" : null;
			if (__missingMember != null)
			    throw new ArgumentNullException(__missingMember, "TdProcedureParameterLocatorAttribute must not contain null members.");
			return true;
		}

		/// <summary>
		/// __filler exists only to make this signature distinct; the serializer builds nodes
		/// through this unchecked overload.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterLocatorAttribute(global::Miberia.AnsiSql.AST.SqlLocatorIndication locatorIndication, int __filler) : base(0)
		{
			this.LocatorIndication = locatorIndication;
		}

		/// <summary>
		/// This overload validates like the one above but keeps the location, and it chains to the
		/// overload that passes false as the base's error flag.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdProcedureParameterLocatorAttribute(global::Miberia.AnsiSql.AST.SqlLocatorIndication locatorIndication, ref LocationInfo locationInfo) : this(ref locationInfo, TdProcedureParameterLocatorAttribute.MemberValidation(locatorIndication) ? locatorIndication : null) { }

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterLocatorAttribute(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlLocatorIndication locatorIndication) : base(ref locationInfo, false)
		{
			this.LocatorIndication = locatorIndication;
		}

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterLocatorAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

		[ExcludeFromCodeCoverage]
		protected internal TdProcedureParameterLocatorAttribute(Sequence<PlainAtom> text) : base(text) { }

		/// <summary>
		/// This constructor serves CreateErrorNode: true marks an error node with no child.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdProcedureParameterLocatorAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected TdProcedureParameterLocatorAttribute(PlainAtom node) : base(node) { }
	}
}
