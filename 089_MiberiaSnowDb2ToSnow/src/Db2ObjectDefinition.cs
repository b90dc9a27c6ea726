/*
 * Maps DB2 AST node type names to assessment categories. The script unit is the root, create
 * statements are top-level objects, and statements that change or read data are top-level queries.
 * Keys come from nameof, so they hold short type names and stay in step if a node class is
 * renamed.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.DB2.SymbolTable;
using Miberia.Snow.Assessment;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("DB2", typeof(IObjectDefinition))]
    public class DB2ObjectDefinition : ObjectDefinition
    {
        public override string SourceLanguage => "DB2";

        /// <summary>
        /// The getter builds a new set on every call, so changes made to a returned set do not
        /// persist.
        /// </summary>
        public override HashSet<string> RootType { get => new() { nameof(Miberia.DB2.Script.Ast.Db2sUnit) }; }

        public override Dictionary<string, TopLevelType> TopLevelObjectTypeNames { get; } = new()
        {
            {nameof(Miberia.AnsiSql.AST.SqlCreateTable), TopLevelType.Table},
            {nameof(Miberia.AnsiSql.AST.SqlCreateView), TopLevelType.View},
            {nameof(Miberia.AnsiSql.AST.SqlCreateProcedure), TopLevelType.Procedure},
            {nameof(Miberia.AnsiSql.AST.SqlCreateFunction), TopLevelType.Function},
            {nameof(Miberia.DB2.Sql.Ast.Db2CreateTablespace), TopLevelType.Tablespace},
            {nameof(Miberia.AnsiSql.AST.SqlCreateIndex), TopLevelType.Index},
            {nameof(Miberia.AnsiSql.AST.SqlCreateType), TopLevelType.Type}
        };

        /// <summary>
        /// The ANSI and DB2-specific forms of each statement map to the same category. Set
        /// operations and VALUES clauses both count as Select.
        /// </summary>
        public override Dictionary<string, TopLevelType> TopLevelQueryTypeNames { get; } = new()
        {
             {nameof(Miberia.AnsiSql.AST.SqlInsertStatement), TopLevelType.Insert},
             {nameof(Miberia.DB2.Sql.Ast.Db2InsertStatement), TopLevelType.Insert},
             {nameof(Miberia.AnsiSql.AST.SqlDeleteStatement), TopLevelType.Delete},
             {nameof(Miberia.DB2.Sql.Ast.Db2DeleteStatement), TopLevelType.Delete},
             {nameof(Miberia.AnsiSql.AST.SqlUpdateStatement), TopLevelType.Update},
             {nameof(Miberia.DB2.Sql.Ast.Db2UpdateStatement), TopLevelType.Update},
             {nameof(Miberia.AnsiSql.AST.SqlSelect), TopLevelType.Select},
             {nameof(Miberia.DB2.Sql.Ast.Db2Select), TopLevelType.Select},
             {nameof(Miberia.AnsiSql.AST.SqlSetOperation), TopLevelType.Select},
             {nameof(Miberia.DB2.Sql.Ast.Db2ValuesClause), TopLevelType.Select},
        };

        /// <summary>
        /// Triggers and grants are counted as supported top-level code units.
        /// </summary>
        public override HashSet<string> SupportedTopLevelCodeUnitNodes { get; } = new()
        {
            nameof(Miberia.AnsiSql.AST.SqlCreateTrigger),
            nameof(Miberia.AnsiSql.AST.SqlGrantStatement)
        };

        /// <summary>
        /// No node type is listed as an unsupported top-level code unit.
        /// </summary>
        public override HashSet<string> UnsupportedTopLevelCodeUnitNodes { get; } = new() { };
    }
}
