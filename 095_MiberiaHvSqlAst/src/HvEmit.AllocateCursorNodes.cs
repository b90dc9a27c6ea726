/*
 * Builds the three node kinds of an ALLOCATE CURSOR statement: the statement itself and the two
 * forms of its middle part, a PROCEDURE keyword or the RESULT SET keywords. Each public method
 * creates its fixed keywords through Instance.Keyword and hands them, with the caller's parts, to
 * an internal Create method that only calls the node constructor. The same comments value is
 * passed to every keyword one call makes.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public partial class HvEmit
    {
        [ExcludeFromCodeCoverage]
        public HvAllocateCursor AllocateCursor(SqlName cursorName, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName, Comments comments = default)
        {
            // ALLOCATE, CURSOR and FOR are created here in that argument order, while cursorName,
            // procedureOrResult and locatorName pass through unchanged. A caller therefore first
            // builds the middle part with AllocateCursorProcedure or AllocateCursorResult.
            return CreateAllocateCursor
            (
                allocate: Instance.Keyword(Ast.Keyword.Allocate, comments),
                cursorName: cursorName,
                cursor: Instance.Keyword(Ast.Keyword.Cursor, comments),
                @for: Instance.Keyword(Ast.Keyword.For, comments),
                procedureOrResult: procedureOrResult,
                locatorName: locatorName
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursor CreateAllocateCursor(HvKeyword allocate, SqlName cursorName, HvKeyword cursor, HvKeyword @for, HvAllocateCursorProcedureOrResult procedureOrResult, SqlName locatorName)
        {
            return new HvAllocateCursor
            (
                allocate: allocate,
                cursorName: cursorName,
                cursor: cursor,
                @for: @for,
                procedureOrResult: procedureOrResult,
                locatorName: locatorName
            );
        }
        [ExcludeFromCodeCoverage]
        public HvAllocateCursorProcedure AllocateCursorProcedure(Comments comments = default)
        {
            return CreateAllocateCursorProcedure
            (
                procedure: Instance.Keyword(Ast.Keyword.Procedure, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursorProcedure CreateAllocateCursorProcedure(HvKeyword procedure)
        {
            return new HvAllocateCursorProcedure
            (
                procedure: procedure
            );
        }
        [ExcludeFromCodeCoverage]
        public HvAllocateCursorResult AllocateCursorResult(Comments comments = default)
        {
            // RESULT and SET both receive the same comments value, so a comment given once is
            // attached to both keywords.
            return CreateAllocateCursorResult
            (
                result: Instance.Keyword(Ast.Keyword.Result, comments),
                set: Instance.Keyword(Ast.Keyword.Set, comments)
            );
        }
        [ExcludeFromCodeCoverage]
        internal HvAllocateCursorResult CreateAllocateCursorResult(HvKeyword result, HvKeyword set)
        {
            return new HvAllocateCursorResult
            (
                result: result,
                set: set
            );
        }
    }
}
