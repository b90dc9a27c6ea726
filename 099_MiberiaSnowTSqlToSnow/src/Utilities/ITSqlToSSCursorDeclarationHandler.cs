/*
 * Declares two operations on a converted cursor node and its original counterpart. Each also takes
 * the TSqlToSnowContext and a comment map from CommentPos to comment lists.
 */
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.Common;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.AnsiToSnow.Interfaces;
using Zenletia.Common.AST;
using Zenletia.Matchine.Runtime;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.TSqlToSnow.Utilities;

/// <summary>The contract of <see cref="TSqlToSSCursorDeclarationHandler"/>, as its callers use it.</summary>
public interface ITSqlToSSCursorDeclarationHandler
{
    /// <summary>
    /// This one reports a bool for an SqlCursorDeclare pair.
    /// </summary>
    bool FileDeclaration( SqlCursorDeclare cursorDeclare, SqlCursorDeclare originalCursor, TSqlToSnowContext context, Dictionary<CommentPos, List<IComment>> comments);
    /// <summary>
    /// This one returns nothing, so any effect goes through the context, the comment map or other
    /// state.
    /// </summary>
    void FileAssignedDeclaration( TSqlSetCursor cursorSet, TSqlSetCursor originalCursorSet, TSqlToSnowContext context, Dictionary<CommentPos, List<IComment>> comments);
}
