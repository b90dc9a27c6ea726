using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using Miberia.Transact.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.ENG;
using Miberia.AnsiSql.AST;
using Miberia.Sybase.Sql.Script.Ast.Data.Dml;
using Miberia.Sybase.Sql.Script.Ast.Data;
using Miberia.Sybase.Sql.Script.Ast.Data.Creating;
using Miberia.Sybase.Sql.Script.Ast.Database;
using Miberia.Sybase.Sql.Script.Ast.Procedure;
using Zenletia.Common.AST;
using Miberia.Sybase.Sql.Script.Ast.Procedure.Processing;
using Miberia.Sybase.Sql.Script.Ast.Procedure.Processing.Data;
using Miberia.Sybase.Sql.Script.Ast.Procedure.Processing.Data.Updating;
using Miberia.Sybase.Sql.Script.Ast.Database.Altering;
using Miberia.Sybase.Sql.Script.Ast.Data.Creating.temp;
using Miberia.AnsiSql.AST.BinaryOperators;
using Miberia.Sybase.Sql.Script.Ast.Procedure.Control;
using Miberia;

using Miberia.Transact;
using Miberia.Transact.AST.Sql.Keywords;
namespace Miberia.Sybase.Sql.Ast
{
    public enum SyTypeAlias
    {
        FIRST = 232}
}
