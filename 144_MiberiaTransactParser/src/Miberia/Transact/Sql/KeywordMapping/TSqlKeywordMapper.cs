/*
 * Maps parser token codes to T-SQL keyword enum values for a keyword mapper built on
 * SqlKeywordMapperBase. Each key pairs a token code with the simple name of the target enum type,
 * and each value is a member of that enum. Token codes come from both the AnsiSql and Transact
 * token classes, so shared ANSI keywords such as ADD, DROP and TABLE map next to T-SQL-only ones.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.Parser;
using Miberia.AnsiSql.Parser.KeywordMapping;
using Sql = Miberia.Transact.Sql.Ast;
using Miberia.Transact.Parser;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Transact.Sql.KeywordMapping
{
    /// <summary>
    /// Adds no members of its own and only supplies the table consumed by the base class, which
    /// takes this type as its own type argument.
    /// </summary>
    public class TSqlKeywordMapper : SqlKeywordMapperBase<TSqlKeywordMapper>
    {

        /// <summary>
        /// A lookup needs both parts of the key; for example, (_TABLE,
        /// "TSqlLockEscalationMethodKeywordEnum") gives Table. The keys hold nameof results, which
        /// are simple type names with no namespace. The initializer uses Add, so a repeated key
        /// pair throws ArgumentException when the property is first built.
        /// </summary>
        protected override Dictionary<ValueTuple<int,string>, Enum> TokenToKeyword { get; } = new Dictionary<ValueTuple<int, string>, Enum>()
        {
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._ADD, nameof(TSqlAddDropKeywordEnum)),TSqlAddDropKeywordEnum.Add },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._AUTO, nameof(TSqlLockEscalationMethodKeywordEnum)),TSqlLockEscalationMethodKeywordEnum.Auto },
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._DISABLE, nameof(TSqlLockEscalationMethodKeywordEnum)),TSqlLockEscalationMethodKeywordEnum.Disable },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._DISK, nameof(TSqlBackupDeviceOption)),TSqlBackupDeviceOption.Disk },
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._DROP, nameof(TSqlAddDropKeywordEnum)),TSqlAddDropKeywordEnum.Drop },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._HIDDEN, nameof(TSqlPropertyKeywordEnum)),TSqlPropertyKeywordEnum.Hidden },
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._MERGE, nameof(TSqlSplitOrMerge)),TSqlSplitOrMerge.Merge },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._PERSISTED, nameof(TSqlPropertyKeywordEnum)),TSqlPropertyKeywordEnum.Persisted },
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._OFF, nameof(TSqlOffWithoutDataRecovery)),TSqlOffWithoutDataRecovery.Off },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._OFF_WITHOUT_DATA_RECOVERY, nameof(TSqlOffWithoutDataRecovery)),TSqlOffWithoutDataRecovery.Off_Without_Data_Recovery },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._ROWGUIDCOL, nameof(TSqlPropertyKeywordEnum)),TSqlPropertyKeywordEnum.Rowguidcol },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._SPARSE, nameof(TSqlPropertyKeywordEnum)),TSqlPropertyKeywordEnum.Sparse },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._SPLIT, nameof(TSqlSplitOrMerge)),TSqlSplitOrMerge.Split },
            {new ValueTuple<int, string>(Miberia.AnsiSql.Parser.Tokens._TABLE, nameof(TSqlLockEscalationMethodKeywordEnum)),TSqlLockEscalationMethodKeywordEnum.Table },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._TAPE, nameof(TSqlBackupDeviceOption)),TSqlBackupDeviceOption.Tape },
            {new ValueTuple<int, string>(Miberia.Transact.Parser.Tokens._URL, nameof(TSqlBackupDeviceOption)),TSqlBackupDeviceOption.Url },
        };
    }
}
