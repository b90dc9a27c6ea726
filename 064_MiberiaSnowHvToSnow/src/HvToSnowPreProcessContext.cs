/*
 * Preprocessing context for Hive. Both constructors pass null as the first base argument. The
 * public one uses the shared HvBindingManager.Instance, and the protected one accepts another
 * binding manager. It sets the format clause name to "USING" and the type solver to
 * HvTypeSolver.Instance. It also maps six file-format names to FileType values, ignoring case, so
 * "parquet" and "PARQUET" both give FileType.Parquet and any other name has no entry.
 */
using System;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Hv.Sql.Ast;
using Miberia.Hv.SymbolTable;
using Miberia.Snow.Common;
using Zenletia.Common.Tools;
using System.Collections.Generic;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Issues;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.HvToSnow
{
    public class HvToSnowPreProcessContext : PreProcessContext
    {
        /// <summary>
        /// Meant for subclasses that need a binding manager other than the shared Hive instance
        /// that the public constructor uses.
        /// </summary>
        protected HvToSnowPreProcessContext(BindingManager bindingManager) : base(null, bindingManager)
        {
        }
        
        public HvToSnowPreProcessContext() : base(null, HvBindingManager.Instance)
        {
        }
        
        /// <summary>
        /// Hive clause format name
        /// </summary>
        public override string FormatClauseName { get; set; } = "USING";

        /// <inheritdoc/>
        public override AnsiTypeSolver TypeSolver { get; set; } = HvTypeSolver.Instance;

        /// <inheritdoc/>
        public override Dictionary<string, FileType> FileTypeMappings { get; set; } = new Dictionary<string, FileType>(StringComparer.OrdinalIgnoreCase)
        {
            { "CSV", FileType.Csv },
            { "PARQUET", FileType.Parquet },
            { "ORC", FileType.Orc },
            { "XML", FileType.Xml },
            { "JSON", FileType.Json },
            { "AVRO", FileType.Avro },
        };
    }
}
