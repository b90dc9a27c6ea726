/*
 * Maps each keyword token to a member of a keyword enum, drawing the tokens from the ANSI,
 * PostgreSQL and extended token sets that the aliases name. Each key pairs a token kind with the
 * name of the enum it is looked up for, so the same kind could map into several enums without a
 * key clash. In every entry the string equals the type name of its value; for example, the key of
 * RANGE with "GPListOrRangeKeywords" gives GPListOrRangeKeywords.Range. The table reaches the
 * generic base class through the TokenToKeyword override.
 */
using Miberia.AnsiSql.Parser.KeywordMapping;
using Miberia.GP.Sql.Ast;
using Miberia.Pg.Sql.Parser;
using Tokens = Miberia.GP.Sql.Parser.Tokens;
using AnsiTokens = Miberia.AnsiSql.Parser.Tokens;
using PgTokens = Miberia.Pg.Sql.Parser.Tokens;
using System;
using System.Collections.Generic;

namespace Miberia.GP.Sql.KeywordMapping
{
    /// <summary>
    /// The class passes itself as the base class's type argument and adds no other members.
    /// </summary>
    public class GPKeywordMapper : SqlKeywordMapperBase<GPKeywordMapper>
    {
        /// <summary>
        /// The getter-only property is set by an initializer, so each new mapper builds its own
        /// dictionary. Adding a repeated token kind and enum name pair makes the initializer throw
        /// as that dictionary is built. A new entry needs its token constant from the matching
        /// alias, because the extended set's kinds are numbered after the PostgreSQL set's kinds.
        /// Its string must also match its value's enum type exactly.
        /// </summary>
        protected override Dictionary<(int tokenKind, string enumName), Enum> TokenToKeyword { get; } = new()
        {
            { (PgTokens._LIST, "GPListOrRangeKeywords"), GPListOrRangeKeywords.List },
            { (AnsiTokens._RANGE, "GPListOrRangeKeywords"), GPListOrRangeKeywords.Range },
            { (PgTokens._DELIMITER, "GPFormatOptionsKeywords"), GPFormatOptionsKeywords.Delimiter },
            { (PgTokens._QUOTE, "GPFormatOptionsKeywords"), GPFormatOptionsKeywords.Quote },
            { (AnsiTokens._NULL, "GPFormatOptionsKeywords"), GPFormatOptionsKeywords.Null },
            { (AnsiTokens._ESCAPE, "GPFormatOptionsKeywords"), GPFormatOptionsKeywords.Escape },
            { (Tokens._NEWLINE, "GPFormatOptionsKeywords"), GPFormatOptionsKeywords.Newline },
            { (AnsiTokens._ANY_, "GPExecuteOptionKeywords"), GPExecuteOptionKeywords.Any },
            { (AnsiTokens._MASTER, "GPExecuteOptionKeywords"), GPExecuteOptionKeywords.Master },
            { (Tokens._COORDINATOR, "GPExecuteOptionKeywords"), GPExecuteOptionKeywords.Coordinator },
            { (Tokens._INITPLAN, "GPExecuteOptionKeywords"), GPExecuteOptionKeywords.Initplan },
            { (Tokens._RANDOMLY, "GPRandomlyOrReplicatedKeywords"), GPRandomlyOrReplicatedKeywords.Randomly },
            { (Tokens._REPLICATED, "GPRandomlyOrReplicatedKeywords"), GPRandomlyOrReplicatedKeywords.Replicated },
            { (PgTokens._EXCLUSIVE, "GPExclusiveOrInclusiveKeywords"), GPExclusiveOrInclusiveKeywords.Exclusive },
            { (Tokens._INCLUSIVE, "GPExclusiveOrInclusiveKeywords"), GPExclusiveOrInclusiveKeywords.Inclusive },
            { (AnsiTokens._START, "GPStartOrEndKeywords"), GPStartOrEndKeywords.Start },
            { (AnsiTokens._END_, "GPStartOrEndKeywords"), GPStartOrEndKeywords.End },
            { (AnsiTokens._ROWS, "GPLogOptionsKeywords"), GPLogOptionsKeywords.Rows },
            { (AnsiTokens._PERCENT, "GPLogOptionsKeywords"), GPLogOptionsKeywords.Percent },
            { (AnsiTokens._LOCAL, "CascadedLocal"), CascadedLocal.Local },
            { (AnsiTokens._CASCADED, "CascadedLocal"), CascadedLocal.Cascaded },
            { (AnsiTokens._WITH, "WithWithoutKeyword"), WithWithoutKeyword.With },
            { (AnsiTokens._WITHOUT, "WithWithoutKeyword"), WithWithoutKeyword.Without },
            { (AnsiTokens._GROUP, "GPGroupQueueKeywords"), GPGroupQueueKeywords.Group },
            { (AnsiTokens._QUEUE, "GPGroupQueueKeywords"), GPGroupQueueKeywords.Queue },
            { (AnsiTokens._PARTITION, "GPPartitionOrSubpartitionKeywords"), GPPartitionOrSubpartitionKeywords.Partition },
            { (Tokens._SUBPARTITION, "GPPartitionOrSubpartitionKeywords"), GPPartitionOrSubpartitionKeywords.Subpartition },
            { (Tokens._WRITABLE, "GPReadableWritableKeywords"), GPReadableWritableKeywords.Writable },
            { (Tokens._READABLE, "GPReadableWritableKeywords"), GPReadableWritableKeywords.Readable }
        };
    }

}
