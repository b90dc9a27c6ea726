/*
 * Maps the tokens of several tablespace options to syntax-tree nodes, one factory per option: file
 * system caching, transfer rate, data tag, dropped table recovery, overhead, buffer pool and
 * prefetch size. Each factory tags its tokens with the keyword they must stand for and passes any
 * already parsed expression or name straight through. Options that accept either a value or a
 * fixed word have two overloads, and the caller picks one by argument type.
 */
using Miberia.DB2.Sql.Ast;
using Zenletia.Parsers.Coco;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Keyword = Miberia.AnsiSql.AST.Keyword;
using Db2Keyword = Miberia.DB2.Sql.Ast.Keyword;

namespace Miberia.DB2.Sql.Parser
{
    public partial class Db2Parser
    {
        #region file system caching
        protected virtual Db2FileSystemCaching CreateFileSystemCaching(
            Token no, Token file, Token system, Token caching)
        {
            // Keyword here is the ANSI keyword set, so NO, FILE and SYSTEM come from it, while
            // CACHING comes from the DB2-specific Ast.Keyword set.
            var nokw = ToAtom(no, Keyword.No);
            return new Db2FileSystemCaching(nokw, ToAtom(file, Keyword.File), ToAtom(system, Keyword.System), ToAtom(caching, Ast.Keyword.CACHING));
        }
        #endregion file system caching

        #region transferrate

        protected virtual Db2Transferrate CreateTransferrate(Token transferrate, SqlExpr expr)
        {
            return new Db2Transferrate(ToAtom(transferrate, Ast.Keyword.TRANSFERRATE), expr);
        }

        /// <summary>
        /// Used for TRANSFERRATE INHERIT: the second token becomes an INHERIT atom in the slot
        /// where the other overload takes a value expression.
        /// </summary>
        protected virtual Db2Transferrate CreateTransferrate(Token transferrate, Token inherit)
        {
            return new Db2Transferrate(ToAtom(transferrate, Ast.Keyword.TRANSFERRATE), ToAtom(inherit, Ast.Keyword.INHERIT));
        }

        #endregion transferrate

        #region data tag

        protected virtual Db2DataTag CreateDataTag(Token data, Token tag, SqlExpr expr)
        {
            return new Db2DataTag(ToAtom(data, Keyword.Data), ToAtom(tag, Ast.Keyword.TAG), expr);
        }

        /// <summary>
        /// The third token goes through CreateInheritNoneKeyword, which maps its text to an
        /// InheritNone value and returns null when the token is null.
        /// </summary>
        protected virtual Db2DataTag CreateDataTag(Token data, Token tag, Token tk)
        {
            return new Db2DataTag(ToAtom(data, Keyword.Data), ToAtom(tag, Ast.Keyword.TAG), CreateInheritNoneKeyword(tk));
        }

        #endregion data tag

        #region drop recovery
        /// <summary>
        /// The ON or OFF part arrives already built as an SqlOnOffKeyword, so only DROPPED, TABLE
        /// and RECOVERY are converted here.
        /// </summary>
        protected virtual Db2DroppedTableRecovery CreateDroppedTableRecovery(
            Token dropped, Token table, Token recovery, SqlOnOffKeyword OnOrOff)
        {
            var droppedkw = ToAtom(dropped, Ast.Keyword.DROPPED);
            var recoverykw = ToAtom(recovery, Ast.Keyword.RECOVERY);
            return new Db2DroppedTableRecovery(droppedkw, ToAtom(table, Keyword.Table), recoverykw, OnOrOff);
        }
        #endregion drop recovery

        #region overhead
        protected virtual Db2Overhead CreateOverhead(Token overhead, Token inherit)
        {
            return new Db2Overhead(ToAtom(overhead, Ast.Keyword.OVERHEAD), ToAtom(inherit, Ast.Keyword.INHERIT));
        }

        protected virtual Db2Overhead CreateOverhead(Token overhead, SqlExpr expr)
        {
            return new Db2Overhead(ToAtom(overhead, Ast.Keyword.OVERHEAD), expr);
        }

        #endregion overhead

        protected virtual Db2BufferPool CreateBufferPool(Token bufferpool, SqlName name)
        {
            return new Ast.Db2BufferPool(ToAtom(bufferpool, Ast.Keyword.BUFFERPOOL), name);
        }

        protected virtual Db2PrefetchSize CreatePrefetchSize(Token prefetch, SqlExpr expr, Token sizeKind)
        {
            return new Ast.Db2PrefetchSize(ToAtom(prefetch, Db2Keyword.PREFETCHSIZE), expr, CreateSizeKindKeyword(sizeKind));
        }

        protected virtual Db2PrefetchSize CreatePrefetchSize(Token prefetch, Token automatic)
        {
            // PREFETCHSIZE AUTOMATIC has no size unit, so Option.Empty fills the slot where the
            // expression overload passes a size-kind keyword.
            return new Ast.Db2PrefetchSize(ToAtom(prefetch, Db2Keyword.PREFETCHSIZE), ToAtom(automatic, Ast.Keyword.AUTOMATIC), Option.Empty);
        }
    }
}
