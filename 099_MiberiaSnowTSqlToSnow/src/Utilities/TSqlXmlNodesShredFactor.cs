using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utilities
{
    /// <summary>
    /// The {@code NODES} column-list factor a <c>cross apply nodes('/..') as T(alias)</c>
    /// shred evaluates: its selected column name and the correlation name it produces.
    /// </summary>
    public class TSqlXmlNodesShredFactor
    {
        public string ColumnName { get; private set; } = string.Empty;

        public string CorrelationName { get; private set; } = string.Empty;

        /// <summary>
        /// Parameterless form exists only for the serializer, which creates the instance empty and
        /// fills both names in Deserialize.
        /// </summary>
        private TSqlXmlNodesShredFactor()
        {
        }

        private TSqlXmlNodesShredFactor(string columnName, string correlationName)
        {
            ColumnName = columnName;
            CorrelationName = correlationName;
        }

        /// <summary>
        /// Reads the column name and correlation name of a {@code NODES} factor, or returns
        /// <c>null</c> when the factor is not a {@code NODES} evaluation.
        /// </summary>
        public static TSqlXmlNodesShredFactor TryRead(SqlTableFactor factor)
        {
            if (!IsNodesCall(factor))
            {
                return null;
            }

            // A NODES shred yields exactly one column; zero or several listed names is not this
            // idiom, so no factor is read.
            var columnNames = factor.GetOption<SqlColumnNameList>();
            if (columnNames == null || columnNames.ColumnNames == null || columnNames.ColumnNames.Count != 1)
            {
                return null;
            }

            // Without an AS alias the correlation name stays empty rather than null, the same
            // default the deserializer applies.
            var correlationName = string.Empty;
            var asAlias = factor.GetOption<SqlAsCorrelationName>();
            if (asAlias is { CorrelationName.HasValue: true })
            {
                correlationName = asAlias.CorrelationName.Value.GetName(NameFormat.Basic);
            }

            return new TSqlXmlNodesShredFactor(columnNames.ColumnNames.First.GetName(NameFormat.Basic), correlationName);
        }

        private static bool IsNodesCall(SqlTableFactor factor)
        {
            // A variable-resident XML document evaluates {@code NODES} as a method call on the
            // variable; a column-resident one surfaces as a dotted table-valued function call.
            if (factor is TSqlVariableFactor variableFactor)
            {
                return variableFactor.Variable is TSqlAtName { RightName.HasValue: true } atName
                       && atName.RightName.Value.GetName(NameFormat.Basic).Equals("nodes", System.StringComparison.OrdinalIgnoreCase);
            }

            return factor is SqlTableValuedFunctionCall { Name: SqlDotName dotName }
                   && dotName.Right.GetName(NameFormat.Basic).Equals("nodes", System.StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Serializes a <see cref="TSqlXmlNodesShredFactor"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class TSqlXmlNodesShredFactorSerializer : SerializerDelegate<TSqlXmlNodesShredFactor>
        {
            /// <summary>
            /// This key identifies the serialized type; changing it stops previously written data
            /// from resolving to this delegate.
            /// </summary>
            public override long Key => 639881600000000001L;

            protected override TSqlXmlNodesShredFactor CreateObject(SerializerContext ctx)
            {
                return new TSqlXmlNodesShredFactor();
            }

            protected override void Serialize(TSqlXmlNodesShredFactor node, SerializerContext ctx)
            {
                // Field order here must match the reads in Deserialize: column name first, then
                // correlation name.
                ctx.Write(node.ColumnName);
                ctx.Write(node.CorrelationName);
            }

            protected override void Deserialize(TSqlXmlNodesShredFactor node, SerializerContext ctx)
            {
                // A missing or non-string value falls back to empty, keeping both names non-null
                // after a round trip.
                node.ColumnName = ctx.Read() as string ?? string.Empty;
                node.CorrelationName = ctx.Read() as string ?? string.Empty;
            }
        }
    }
}
