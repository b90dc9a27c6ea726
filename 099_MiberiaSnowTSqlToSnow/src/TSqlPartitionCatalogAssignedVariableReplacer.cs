/*
 * Swaps a variable reference for the initializer that TSqlPartitionCatalogAssignmentReplacer
 * attached to it. IsApplicable and NewNode read the same decoration from the conversion's item
 * instance. A plain literal is copied, a national string literal is rebuilt as a string literal,
 * and any other initializer is returned as the same expression object.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a script variable reference with the initializer kept for it by
    /// <seealso cref="TSqlPartitionCatalogAssignmentReplacer"/>.
    /// </summary>
    [Export( "TSql->Snow", typeof( IExtensibleAstDelegate ) )]
    public class TSqlPartitionCatalogAssignedVariableReplacer : TSqlSingleReplaceAstDelegate<TSqlAtNameExpr, SqlExpr, TSqlToSnowContext>
    {
        /// Delegate execution priority level (i.e. order of execution)
        public override PriorityLevel SCPriority => PriorityLevel.VERY_HIGH;

        protected override bool IsApplicable( TSqlAtNameExpr node, TSqlToSnowContext ctx )
        {
            return TSqlPartitionCatalogAssignmentReplacer.GetKeptInitializer( node, ctx.ItemInstance ) != null;
        }

        protected override SqlExpr NewNode( TSqlAtNameExpr node, TSqlToSnowContext ctx )
        {
            SqlExpr? initializer = TSqlPartitionCatalogAssignmentReplacer.GetKeptInitializer( node, ctx.ItemInstance );
            // When no initializer is kept, the node is returned unchanged.
            return initializer switch
            {
                SqlLiteralExpr literal => literal.Copy( null, ctx ),
                SqlNLiteralExpr national => ToSnowflakeStringLiteral( national ),
                null => node,
                _ => initializer
            };
        }

        private static SqlExpr ToSnowflakeStringLiteral( SqlNLiteralExpr national )
        {
            string text = national.LiteralValue.Text;
            // Text too short to hold a prefix and two quotes falls back to a literal built from
            // the node's own literal.
            if ( text.Length < 3 )
            {
                return Sql.LiteralExpr( Sql.Literal( national.GetLiteral(), default ) );
            }
            // Drops the two leading characters and the closing one; for N'abc' the length is 6, so
            // Substring(2, 3) gives abc.
            string value = text.Substring( 2, text.Length - 3 );
            return SqlEmit.Instance.LiteralExpr( SqlEmit.Instance.NlString( value, default ) );
        }
    }
}
