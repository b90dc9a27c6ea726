/*
 * Rewrites macro argument declarations for the SQL output. A simple column name is uppercased, and
 * the column type is converted by the shared type transformer when it is numeric or date-time. Any
 * other type is left as it was.
 */
using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;


namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdMacroArgumentReplacer : TdSingleReplaceAstDelegate<TdMacroArgument, TdMacroArgument, T12ToSnowReplacerContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MACRO_ARGUMENT;

        /// <summary>
        /// Matching ignores case, so `integer` and `INTEGER` both qualify.
        /// </summary>
        private static readonly HashSet<string> SupportedTypes = new(StringComparer.OrdinalIgnoreCase)
        {
            "DOUBLE PRECISION", "REAL", "NUMBER", "NUMERIC", "DECIMAL", "DEC", "INTEGER",
            "SMALLINT", "BIGINT", "TINYINT", "BYTEINT", "NUMBER", "FLOAT", "INT"
        };

        protected override TdMacroArgument NewNode(TdMacroArgument node, T12ToSnowReplacerContext ctx)
        {
            // The builder is seeded with the node. Only the column name and column type are
            // assigned below.
            var builder = new TdMacroArgument.Builder(node);
            return BuildParts(node, builder);
        }

        private TdMacroArgument BuildParts(TdMacroArgument node, TdMacroArgument.Builder builder)
        {
            // build the column name
            if (node.ColumnName is SqlSimpleName columnName)
            {
                var cateSqlSimpleName = new SqlSimpleName.Builder(columnName);
                // For example, a column named `amount` becomes the identifier `AMOUNT`.
                cateSqlSimpleName.Name = SqlEmit.Instance.Ident(columnName.GetName(NameFormat.Printable).ToUpper());
                builder.ColumnName = cateSqlSimpleName.Build();
            }

            // The type is compared by its simple name. Any SqlDateTimeType qualifies regardless of
            // its name.
            if (SupportedTypes.Contains(node.ColumnType.GetName(NameFormat.Simple)) || node.ColumnType is SqlDateTimeType)
            {
                // Converts the type the builder already holds, which is the one taken from the
                // node.
                builder.ColumnType = TdToSnowTransformationUtilities.TransformType(builder.ColumnType!);
            }
            
            return builder.Build();
        }
    }

}
