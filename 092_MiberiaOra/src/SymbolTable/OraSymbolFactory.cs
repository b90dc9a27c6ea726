/*
 * Oracle-specific symbol factory. It supplies the Oracle key factory and type analyzer, builds
 * procedure symbols with extra Oracle flags, and attaches partition metadata to table symbols. It
 * also maps Oracle collection type definitions to nested-table, associative-array or varray type
 * symbols. Each override either builds its own symbol or falls back to the SqlSymbolFactory
 * behaviour.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.SymbolTable
{
    public class OraSymbolFactory : SqlSymbolFactory
    {
        public override SqlSymbolKeyFactory KeyFactory { get; } = OraSymbolKeyFactory.Instance;

        protected override SqlTypeAnalyzer TypeAnalyzer { get;  } = OraTypeAnalyzer.Instance;

        public override IProcedureSymbol CreateProcedure(ISymbolKey key, SqlCreateProcedure node, SqlSymbolLoaderContext ctx)
        {
            // The parameter list is computed once and used both by the symbol and by the
            // no-data-found analysis.
            var parameters = GetProcedureParameters(node);
            return new OraProcedureSymbol(
                key,
                ctx.CurrentTopLevelName,
                ctx.CurrentTopLevelSchema,
                parameters,
                ctx.CurrentTopLevelDatabase,
                node.ContainsCommit(),
                OraNoDataFoundSourceAnalysis.RaisesOnlyFromOwnStatements(
                    node.RoutineBody, ctx.CurrentTopLevelName, parameters));
        }

        public override ITableSymbol CreateTable(ISymbolKey key, SqlCreateTable node, SqlSymbolLoaderContext ctx)
        {
            // The base table symbol is built first and then extended, so tables without a
            // supported partition layout come back exactly as the base built them.
            var symbol = base.CreateTable(key, node, ctx);
            var partitions = OraPartitionCapture.TryGetPartitions(node, out var keyColumn);
            if (partitions is not null && symbol is SqlTableSymbol tableSymbol)
            {
                tableSymbol.SetPartitions(partitions);
                // The range and bounds are read from the symbol after SetPartitions has run and
                // passed back together with the captured key column.
                tableSymbol.SetPartitionInfo(keyColumn, tableSymbol.PartitionRange, tableSymbol.PartitionBounds);
            }

            return symbol;
        }

        /// <summary>
        /// Any other CREATE TYPE shape, including a type body that is not an Oracle body, goes to
        /// the base implementation.
        /// </summary>
        protected override ISqlSymbolType GetCustomTypeKind(SqlCreateType node)
        {
            // CREATE TYPE ... AS TABLE OF / VARRAY (an Oracle type body) gives a collection kind.
            if (node.CreateTypeBody.GetValueOrDefault() is OraCreateTypeBody body
                && body.TypeDefinition.GetValueOrDefault()?.DefinitionBody is OraCreateTypeArrayOrTableDefinition collection)
            {
                return CreateCollectionCustomType(collection);
            }
            return base.GetCustomTypeKind(node);
        }

        /// <summary>
        /// Chooses among three kinds: the first DefinitionStart alternative gives an associative
        /// array when INDEX BY is present and a nested table otherwise; the second gives a varray
        /// sized from its limit.
        /// </summary>
        private SqlCollectionCustomSymbolType CreatePlCollectionCustomType(OraPlCollectionTypeDefinition node)
        {
            var tp = ((OraTypeAnalyzer)TypeAnalyzer).CreateType(node.DefinitionValue.DefinitionDatatype);
            SqlCollectionCustomSymbolType type;
            if (node.DefinitionValue.DefinitionStart.HasValue1)
            {
                if (node.IndexByClause.HasValue)
                {
                    // The INDEX BY data type becomes the key type and the element type goes
                    // second.
                    var itp = ((OraTypeAnalyzer)TypeAnalyzer).CreateType(node.IndexByClause.Value.DataType);
                    type = new OraPlAssocArrayCustomTypeSymbol(null, string.Empty, itp, tp);
                }
                else
                {
                    type = new OraPlNestedTableCustomTypeSymbol(null, string.Empty, tp);
                }
            }
            else
            {
                var size = node.DefinitionValue.DefinitionStart.Value2.SizeLimit.Text;
                // int.Parse throws when the size limit text is not a plain integer, so a limit of
                // 10 gives a varray of at most 10 elements.
                type = new OraPlVarrayCustomTypeSymbol(null, string.Empty, tp, int.Parse(size));
            }

            return type;
        }

        /// <summary>
        /// Same nested-table or varray choice as the PL form but with no INDEX BY case; the varray
        /// limit is first turned into a literal expression and its literal text parsed.
        /// </summary>
        private SqlCollectionCustomSymbolType CreateCollectionCustomType(OraCreateTypeArrayOrTableDefinition node)
        {
            SqlSymbolType tp = ((OraTypeAnalyzer)TypeAnalyzer).CreateType(node.DefinitionDatatype);
            SqlCollectionCustomSymbolType type;
            if (node.DefinitionStart.HasValue1)
            {
                type = new OraPlNestedTableCustomTypeSymbol(null, string.Empty, tp);
            }
            else
            {
                var size = SqlEmit.Instance.LiteralExpr(node.DefinitionStart.Value2.SizeLimit);
                type = new OraPlVarrayCustomTypeSymbol(null, string.Empty, tp, int.Parse(size.Literal.Text));
            }

            return type;
        }
    }
}
