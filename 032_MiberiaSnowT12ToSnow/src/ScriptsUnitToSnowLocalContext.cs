/*
 * Holds together, in one struct, a builder for Snowflake compound statements, a builder for a
 * declaration sequence, and a list of builders for formatting command blocks.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public struct ScriptsUnitToSnowLocalContext
    {
        public CompoundBuilder<SfCompoundStat> CompoundBuilder { get; set; }

        public ISequenceBuilder<SqlDeclarationItemWithSemiColon> DeclarationBuilder { get; set; }

        public List<ISequenceBuilder<ISqlStatement>> FormattingCommandBlocks { get; set; }
    }
}
