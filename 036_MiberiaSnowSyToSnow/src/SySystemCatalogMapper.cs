using System.Collections.Immutable;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.AST.Expressions;
using Miberia.AnsiSql.AST.Expressions.LikeExpressions;
using Miberia.AnsiSql.AST.Expressions.Operators;
using Miberia.AnsiSql.AST.Statements;
using Miberia.AnsiSql.SymbolTable.Symbols;
using Miberia.DataSource.Metadata.Connection;
using Miberia.Snow.Common;
using Miberia.Snow.Orchestrator.SystemCatalogs.FilteringResolvers;
using Miberia.Sybase.Sql.Ast;
using Miberia.Sybase.Sql.Ast.Expressions;
using Miberia.Transact.Ast;
using Miberia.Transact.Ast.Expressions;
using Miberia.Transact.Ast.Expressions.Operators;
using Miberia.Transact.Ast.Expressions.Variables;
using Miberia.Transact.Ast.Statements;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.SyToSnow
{
    using System.ComponentModel.Composition;
    using Zenletia.Common.Tools.Composition;
    using Miberia.Snow.TSqlToSnow;

    /// <summary>
    /// Exported under "Sy-&gt;Snow", the same contract as the translation rules.
    /// </summary>
    [Export("Sy->Snow", typeof(ISystemCatalogMapper))]
    public class SySystemCatalogMapper : TSqlSystemCatalogMapper
    {
        /// <summary>
        /// Adds IQ_DUMMY to DUAL on top of the T-SQL mappings. Add throws ArgumentException if the
        /// base already has this key under its comparer, and the dictionary is rebuilt on each
        /// read.
        /// </summary>
        public override ImmutableDictionary<string, ISystemCatalogMapper.ObjectMapping> EquivalenceMapping =>
            base.EquivalenceMapping.Add(
                "IQ_DUMMY",
                new ISystemCatalogMapper.ObjectMapping("DUAL"));
    }
}
