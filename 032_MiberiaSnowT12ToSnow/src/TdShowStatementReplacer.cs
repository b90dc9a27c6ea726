using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Replace Teradata SHOW statement AST node with a
    /// Snowflake query using the GET_DDL function, since there is no Snowflake equivalent SHOW command.
    /// </summary>
    [Export(T12ToSnowChain.TdTransformations, typeof(IExtensibleAstDelegate))]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S101:Types should be named in camel case", Justification = "Generated file")]
    public class TdShowStatementReplacer : TdSingleReplaceAstDelegate<Miberia.T12Data.Sql.Ast.TdShowStatement, SqlSelect, T12ToSnowReplacerContext>
    {
        /// <inheritdoc />
        protected override SqlSelect NewNode(Miberia.T12Data.Sql.Ast.TdShowStatement node, T12ToSnowReplacerContext ctx)
        {
            // Delegates to the shared GET_DDL SELECT builder with the object kind and name from
            // the SHOW statement.
            return TdToSnowTransformationUtilities.GenerateSelectGetDdlObject(node.Object, node.Name);
        }
    }
}
