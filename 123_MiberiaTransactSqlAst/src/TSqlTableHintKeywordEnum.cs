/*
 * Table hint keywords, including lock hints and options such as KEEPIDENTITY; every member except
 * Serializable reuses a Keyword value, so hints that also appear in TSqlStandaloneHintEnum share
 * their numbers.
 */
using System;

namespace Miberia.Transact.Sql.Ast
{
    public enum TSqlTableHintKeywordEnum
    {
        Forcescan = Keyword.Forcescan,
        HoldLock = Keyword.Holdlock,
        Nolock = Keyword.Nolock,
        Nowait = Keyword.Nowait,
        Paglock = Keyword.Paglock,
        Readuncommitted = Keyword.Readuncommitted,
        ReadcommittedBlock = Keyword.Readcommittedlock,
        /// <summary>
        /// ReadcommittedBlock takes its value from Keyword.Readcommittedlock.
        /// </summary>
        Readpast = Keyword.Readpast,
        Repeatableread = Keyword.Repeatableread,
        Rowlock = Keyword.Rowlock,
        Serializable = 504,
        Snapshot = Keyword.Snapshot,
        Readcommitted = Keyword.Readcommitted,
        Tablock = Keyword.Tablock,
        Tablockx = Keyword.Tablockx,
        Updlock = Keyword.Updlock,
        Xlock = Keyword.Xlock,
        Keepidentity = Keyword.Keepidentity,
        Keepdefaults = Keyword.Keepdefaults,
        /// <summary>
        /// Ignoreconstraints and Ignoretriggers map to the underscore-spelled Keyword members
        /// Ignore_Constraints and Ignore_Triggers.
        /// </summary>
        Ignoreconstraints = Keyword.Ignore_Constraints,
        Ignoretriggers = Keyword.Ignore_Triggers
    }
}
