/*
 * Declares an abstract compound base for column inline ref constraints, which also counts as a
 * column-definition option and an order-sensitive option in the ANSI SQL tree; its protected
 * constructors only forward to OraCompound.
 */
namespace Miberia.Ora.Sql.Ast
{
	using System.ComponentModel.Composition;
	using System.Diagnostics.CodeAnalysis;
	
	public abstract partial class OraColumnInlineRefConstraint : OraCompound, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption, Miberia.AnsiSql.AST.ISqlOrderSensitiveOption
	{
		public const string NodeName = "ColumnInlineRefConstraint";
		
		/// <summary>
		/// The int argument is ignored and only picks this overload; the base always receives 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraColumnInlineRefConstraint(int __filler)
			: base(0)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraColumnInlineRefConstraint(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraColumnInlineRefConstraint(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
			: base(text)
		{
		}
		
		/// <summary>
		/// Unlike the two-argument form, this one always marks the node as an error.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraColumnInlineRefConstraint(ref Zenletia.Common.AST.LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
		}
		
		[ExcludeFromCodeCoverage]
		protected OraColumnInlineRefConstraint(Zenletia.Common.AST.PlainAtom node)
			: base(node)
		{
		}
		
	}
}
