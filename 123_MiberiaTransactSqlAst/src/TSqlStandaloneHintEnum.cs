/*
 * Hint words that are written on their own; every member except Serializable takes the value of a
 * Keyword member.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlStandaloneHintEnum
    {
        Nolock = Keyword.Nolock,
        Readuncommited = Keyword.Readuncommitted,
        Updlock = Keyword.Updlock,
        Repeatableread = Keyword.Repeatableread,
        /// <summary>
        /// Serializable is the literal 504, the same value TSqlTableHintKeywordEnum uses, so the
        /// two enums agree for this hint.
        /// </summary>
        Serializable = 504,
        Readcommitted = Keyword.Readcommitted,
        Tablock = Keyword.Tablock,
        Tablockx = Keyword.Tablockx,
        Paglock = Keyword.Paglock,
        Rowlock = Keyword.Rowlock,
        Nowait = Keyword.Nowait,
        Readpast = Keyword.Readpast,
        Xlock = Keyword.Xlock,
        Snapshot = Keyword.Snapshot,
        Noexpand = Keyword.Noexpand
    }
}
