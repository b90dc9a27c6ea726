namespace Miberia.Snow.T12ToSnow
{
    using System.Collections.Generic;
    using System.Linq;

    using Miberia.AnsiSql.AST;
    using static Miberia.AnsiSql.AST.SqlEmit;
    using static Miberia.SnowFlake.Sql.Ast.SfEmit;
    using Miberia.Snow.Common;
    using Miberia.SnowFlake.Sql.Ast;

    using Zenletia.Common.AST;
    using Miberia.T12Data.Script.Ast;

    /// <summary>
    /// Marks standalone formatting commands inside IF branches as no-op
    /// placeholders, and makes sure a block built from such branches still
    /// holds at least one executable statement.
    /// </summary>
    public static class BteqFormattingNoOpGuard
    {
        private static SqlEmit Sql => SqlEmit.Instance;
        private static SfEmit Sf => SfEmit.Instance;

        /// <summary>
        /// Inspects the statements of every label and the statements before
        /// the labels; each IF whose instruction is a formatting command gets
        /// that instruction marked as a formatting no-op placeholder.
        /// </summary>
        public static void MarkIfBranches(
            IEnumerable<ITdsScriptStatement> statsBeforeLabels,
            IEnumerable<LabelValue> labels,
            T12ScriptsToSnowTransformerContext ctx)
        {
            // Label statements are visited before the statements that precede the labels, but
            // every statement is checked on its own, so the order only changes the sequence of
            // markings.
            foreach (ITdsScriptStatement block in labels.SelectMany(label => label.LabelStats).Concat(statsBeforeLabels))
            {
                // Two shapes are accepted: a statement wrapping an IF, and a bare IF. Only an IF
                // instruction that is itself a statement is considered; an IF without one is left
                // unmarked.
                TdsStatementSColon? stat = (block as TdsStatementSColon)?.Statement is TdsIf outer
                    ? outer.Instruction as TdsStatementSColon
                    : (block as TdsIf)?.Instruction as TdsStatementSColon;

                if (stat is not null && IsFormattingCommand(stat))
                {
                    TdDecorations.MarkBteqFormattingNoOpPlaceholder(stat, ctx.ItemInstance);
                }
            }
        }

        /// <summary>
        /// True when any statement in the block is a formatting command. Only statements of the
        /// semicolon-terminated shape are examined.
        /// </summary>
        public static bool HasFormattingCommand(IEnumerable<ITdsScriptStatement> blockStats) =>
            blockStats.OfType<TdsStatementSColon>().Any(IsFormattingCommand);

        /// <summary>
        /// Appends a marked null statement when every entry of the block is
        /// non-executable, so the block never ends up empty.
        /// </summary>
        public static void EnsureExecutable(
            ISequenceBuilder<ISqlStatement> block,
            IDecorable instance)
        {
            // One executable entry is enough to leave the block unchanged. An empty block skips
            // the loop, so it always gets the null statement.
            for (int i = 0; i < block.Count; i++)
            {
                if (!IsNonExecutableEntry(block, i, instance))
                {
                    return;
                }
            }

            // Reached only when no entry is executable, including when the block is empty.
            block.Add(Sf.Stat(Sql.NullStatement(), true));
        }

        private static bool IsNonExecutableEntry(
            ISequenceBuilder<ISqlStatement> block,
            int index,
            IDecorable instance)
        {
            // An entry may be either a finished statement or a builder that has not been built
            // yet. Both forms must be checked, or pending statements would be treated as missing.
            if (block[index] is { } stat)
            {
                return EmptyBranchGuard.IsNonExecutable(stat, instance);
            }

            // The block's indexer builds a pending builder, so only a missing entry reaches here;
            // it counts as executable, so the block is not padded.
            return false;
        }

        private static bool IsFormattingCommand(TdsStatementSColon stat) =>
            TdsBteqExportCleanupTransformer.GetFormattingCommandName(stat.Statement) is not null;
    }
}
