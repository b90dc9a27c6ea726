/*
 * Replaces SERVERPROPERTY calls whose first argument is a string literal with a Snowflake
 * expression chosen by the upper-cased property id, and decorates either outcome with an issue. It
 * shares the SERVERPROPERTY selection key from its base with the non-literal replacer, and the two
 * applicability tests are exact complements.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Maps literal SQL Server SERVERPROPERTY() calls to their Snowflake equivalents.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlServerPropertyFunctionReplacer : TSqlServerPropertyFunctionReplacerBase
    {
        /// <summary>
        /// These ids are compared against the upper-cased literal, so they must stay upper case;
        /// for example 'ProductVersion' becomes PRODUCTVERSION and matches here.
        /// </summary>
        private const string ProductVersion = "PRODUCTVERSION";
        private const string ServerName = "SERVERNAME";
        private const string MachineName = "MACHINENAME";
        private const string InstanceName = "INSTANCENAME";
        private const string Edition = "EDITION";
        /// <summary>
        /// For EDITION this text is emitted as a string literal, not as a function call.
        /// </summary>
        private const string SnowflakeEdition = "Snowflake";

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // A non-literal property id is handled by the non-literal replacer.
            return TSqlPropertyLiteralDispatch.IsStringLiteral(node, 0);
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Upper-casing makes the match case-insensitive: 'ServerName' becomes SERVERNAME and
            // maps to CURRENT_ACCOUNT().
            var propertyId = TSqlPropertyLiteralDispatch.GetLiteral(node, 0).ToUpperInvariant();
            // The three server-identity ids all collapse to CURRENT_ACCOUNT(); any id outside the
            // listed ones yields null.
            SqlExpr replacement = propertyId switch
            {
                ProductVersion => Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_VERSION")),
                ServerName or MachineName or InstanceName => Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_ACCOUNT")),
                Edition => Sql.LiteralExpr(SnowflakeEdition),
                _ => null
            };

            if (replacement == null)
            {
                // An unrecognised literal property id has no stable Snowflake mapping;
                // surface a warning and keep the original call.
                EwiProcessor.AddEwiDecoration(node, ctx, Issues.IssueName.T0028, CommentPos.NodeTop);
                return node;
            }

            // Mapped calls are flagged too, and the issue sits on the new node rather than on the
            // original call.
            EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.DATABASE_ADAPTATION_REQUIRED, CommentPos.NodeTop);
            return replacement;
        }
    }
}
