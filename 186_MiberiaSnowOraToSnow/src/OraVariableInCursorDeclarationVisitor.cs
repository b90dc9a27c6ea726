/*
 * A pre-conversion assessment visitor that specialises the shared variable-in-cursor-declaration
 * check for PL/SQL cursor definitions. A node counts as inside a cursor declaration when any
 * parent is an OraPlCursorDefinition. A name counts as a variable or parameter when the base check
 * accepts it, or when it matches a parameter of the current cursor.
 */
using System;
using System.Linq;
using System.Threading;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common.PreConversionAssessment;
using Miberia.Ora.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.OraToSnow;

[Export("PreConversionAssessmentContract ", typeof(IExtensibleAstDelegate))]
public class OraVariableInCursorDeclarationVisitor : SqlAbstractVariableInCursorDeclarationVisitor<OraPreConversionAssessmentContext>
{
	protected override bool IsChildOfCursorDeclaration(OraPreConversionAssessmentContext ctx)
	{
		return ctx.GetParents().HasOfType<OraPlCursorDefinition>(ctx);
	}

	protected override bool IsExpressionVariableOrParameter(SqlExprName node, OraPreConversionAssessmentContext ctx)
	{
		if (base.IsExpressionVariableOrParameter(node, ctx))
		{
			return true;
		}
		// The current cursor is looked up by name through the symbol resolver. A missing symbol,
		// or one that is not a SqlCursorDeclareSymbol, gives false.
		ISymbolKey iSymbolKey = SqlSymbolKeyFactory.Instance.CreateKey(ctx.CurrentCursorName);
		SqlCursorDeclareSymbol cursorSymbol = ctx.SymbolResolver.GetSymbol(iSymbolKey, null, default(CancellationToken)) as SqlCursorDeclareSymbol;
		if (cursorSymbol == null)
		{
			return false;
		}
		// The full name is compared case-insensitively, so the name P_ID matches a cursor
		// parameter declared as p_id.
		return cursorSymbol.Symbols.Any((ISymbol symbol) => symbol is IParameterSymbol parameterSymbol && string.Equals(parameterSymbol.Name, node.GetName(NameFormat.FullName), StringComparison.OrdinalIgnoreCase));
	}
}
