/*
 * Rewrites DBMS_LOB.SUBSTR(value, amount, offset) into SUBSTR(value, offset, amount), swapping the
 * last two arguments and filling in a literal 1 when no offset is given. When the solved type of
 * the first argument is CLOB, NCLOB or BLOB, the new call still replaces the old one, but it gets
 * an issue and the context's original node is marked with a pending migration status.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Ora.SymbolTable;

namespace Miberia.Snow.OraToSnow.Functions;

[Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
public class OraDbmsLobSubstrFunctionReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
{
	private const string DotPunctuator = ".";
	private const int LobOrStringArgPosition = 0;
	private const int LengthArgumentPosition = 1;
	private const int OffsetArgumentPosition = 2;

	protected override object SelectionKey => Substr;
	private static string DbmsLob => "DBMS_LOB.SUBSTR".Split(DotPunctuator)[0];
	private static string Substr => "DBMS_LOB.SUBSTR".Split(DotPunctuator)[1];

	protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
		=> node.Name is SqlMemberAccessExpr accessExpr &&
		   accessExpr.Names.FirstOrDefault().Equals(DbmsLob, StringComparison.OrdinalIgnoreCase);
	protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
	{
		int argCount = node.ArgumentList.Arguments.Count;
		var lobOrStringVal = node.ArgumentList.Arguments[LobOrStringArgPosition];
		var lengthArgument = argCount > LengthArgumentPosition
			? node.ArgumentList.Arguments[LengthArgumentPosition]
			: null;
		var pos = argCount > OffsetArgumentPosition
			? node.ArgumentList.Arguments[OffsetArgumentPosition]
			: Sql.Argument(Sql.SignedNumericLiteral(Sql.Literal(1, default), null), null, default);
		// Example: DBMS_LOB.SUBSTR(c, 10) becomes SUBSTR(c, 1, 10), and DBMS_LOB.SUBSTR(c, 10, 5)
		// becomes SUBSTR(c, 5, 10).
		List<SqlArgumentBase> newArgs = new() { lobOrStringVal, pos};
		if (lengthArgument != null)
			newArgs.Add(lengthArgument);
		var newNode = Sql.FunctionExpr(Sql.SingleNameExpr(Substr),
			Sql.ArgumentList(newArgs, default));

		var receiverType = OraTypeSolver.Instance.GetType(lobOrStringVal, key => ctx.SymbolResolver.GetSymbol(key));
		if (receiverType == SqlType.Clob || receiverType == SqlType.NClob || receiverType == SqlType.Blob)
		{
			EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SubstrReceiverContainsCharAndLob);
			// The status goes on the context's original node rather than on the new call.
			AssessmentDecorations.SetMigrationStatus((SqlFunctionExpr)ctx.OriginalNode, ctx.ItemInstance, FunctionMigrationStatus.Pending);
		}

		return newNode;
	}
}
