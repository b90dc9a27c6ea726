using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace Teradata SHOW TABLE statement AST node with a Snowflake query using the GET_DDL function.
    /// </summary>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdShowTableReplacer : TdSingleReplaceAstDelegate<Miberia.T12Data.Sql.Ast.TdShowTable, SqlSelect, T12ToSnowReplacerContext>
    {
        /// <inheritdoc />
        protected override SqlSelect NewNode(Miberia.T12Data.Sql.Ast.TdShowTable node, T12ToSnowReplacerContext ctx)
        {
            // Same GET_DDL SELECT as the general SHOW rule, but with the object kind taken from
            // the SHOW TABLE node.
            return TdToSnowTransformationUtilities.GenerateSelectGetDdlObject(node.Table, node.Name);
        }
    }
}
