using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This partial class is for providing inside routine validations
	/// to data supplied by users through the Make Convert model or 
	/// the Factory/Builder facilities.
	/// </summary>
	public partial class OraPlQualIterationCtl
	{
		/// <summary>
		/// Throws instead of returning false, so the bool result is only there to let the check run
		/// inside an expression. A null iteration control is the only failure it reports.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraPlIterationControl iterationControl)
		{			
			// The error names the public field IterationControl rather than the parameter, so the
			// exception points at the node member a caller knows.
			var errorArgument = iterationControl is null ? nameof(IterationControl) : null;
			if(errorArgument is not null)
			{
				throw new ArgumentNullException(errorArgument, $"{nameof(OraPlQualIterationCtl)} must not contain null members.");
			}	
			return true;
		}
		
	}
	/// <summary>
	/// This partial class is for providing inside routine validations
	/// to data supplied by users through the Make Convert model or 
	/// the Factory/Builder facilities.
	/// </summary>
	public partial class OraPlRepeatExpr
	{
		/// <summary>
		/// Same pattern as the iteration control check: a null expression throws, and any other
		/// input returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SqlExpr expr)
		{			
			// The reported argument name is the Expr field, not the lowercase parameter.
			var errorArgument = expr is null ? nameof(Expr) : null;
			if(errorArgument is not null)
			{
				throw new ArgumentNullException(errorArgument, $"{nameof(OraPlRepeatExpr)} must not contain null members.");
			}	
			return true;
		}
		
	}
}
