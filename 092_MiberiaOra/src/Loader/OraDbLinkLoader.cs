/*
 * Builds a scope symbol for an Oracle CREATE DATABASE LINK statement that records the link name,
 * the connecting user and password, and the server text from the USING clause. CreateScopeData
 * supplies the qualified link name. CreateScope then reads the first property's connection clause
 * through SetUserInformation and turns the USING argument into text with GetExpressionText. Any
 * part that is absent, or that is an expression kind GetExpressionText does not handle, ends up as
 * an empty string rather than null.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.Loader;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Ora.SymbolTable;
using Zenletia.Common.AST;
using System.Linq;

namespace Miberia.Ora.Loader
{
    [Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
    public class OraDbLinkLoader : BaseScopeLoader<OraCreateDatabaseLink, OraSymbolLoaderContext>
    {
        public override int Priority => 1;

        protected override IEnumerable<ScopeData> CreateScopeData(OraCreateDatabaseLink node, OraSymbolLoaderContext ctx)
        {
            var name = node.DbLink.GetName(NameFormat.SimpleQualified);
            // Because of yield return, this is a lazy sequence holding exactly one scope entry per
            // link statement.
            yield return new ScopeData(name, true);
        }

        protected override IScopeSymbol CreateScope(OraCreateDatabaseLink node, OraSymbolLoaderContext ctx, ref ScopeData data)
        {
            var userName = string.Empty;
            var userPassword = string.Empty;
            // Only the first property is read, and any later properties are ignored. With no
            // properties, the user name and password stay empty.
            if (node.Properties.Any())
            {
                var property = node.Properties[0].Property;
                SetUserInformation(property, out userName, out userPassword);
            }

            // The first USING argument is cast to SqlUsingItem and its inner argument is rendered
            // as text. Without a USING clause the server name is empty.
            var serverName = node.UsingClause.HasValue ? GetExpressionText(((SqlUsingItem)node.UsingClause.Value.Arguments[0]).Argument) : string.Empty;
            return new OraDbLinkSymbol(data.Name, userName, userPassword, serverName);
        }

        private string GetExpressionText(SqlExpr expression)
        {
            // A name gives its simple qualified form and a literal gives its token text. An
            // SqlArgument wrapper is unwrapped recursively until one of those kinds is reached.
            // Every other expression kind gives an empty string.
            switch (expression)
            {
                case SqlExprName sqlExprName:
                    return sqlExprName.GetName(NameFormat.SimpleQualified);
                case SqlLiteralExpr sqlLiteralExpr:
                    return sqlLiteralExpr.Literal.Text;
                case SqlArgument sqlArgument:
                    return GetExpressionText(sqlArgument.Expr);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Value1 of the choice is a CONNECT TO clause and Value2 an authentication clause. Both
        /// outputs are reset to empty first, so every branch, including a choice with neither
        /// value, leaves them assigned.
        /// </summary>
        private void SetUserInformation(Choice<OraConnectToClause, OraDbLinkAuthenticationClause> dbLinkConnectionClause, out string userName, out string userPassword)
        {
            userName = string.Empty;
            userPassword = string.Empty;

            if (dbLinkConnectionClause.HasValue1)
            {
                var connectToClause = dbLinkConnectionClause.Value1;
                var user = connectToClause.User;
                // The user part is itself a three-way choice. It is either a token whose text is
                // taken directly, or an identified-by clause carrying both name and password, or
                // an expression holding only the name.
                if (user.HasValue1)
                {
                    userName = user.Value1.Text;
                }
                else if (user.HasValue2)
                {
                    var identifiedByClause = user.Value2;
                    userName = GetExpressionText(identifiedByClause.UserName);
                    var passwordClause = identifiedByClause.IdentifiedByPassword;
                    // The password is either an expression (Value1) or a wrapped value read
                    // through Value2.Value. Both forms go through GetExpressionText.
                    userPassword = passwordClause.Password.HasValue1 ? GetExpressionText(passwordClause.Password.Value1) : GetExpressionText(passwordClause.Password.Value2.Value);
                }
                else if (user.HasValue3)
                {
                    userName = GetExpressionText(user.Value3);
                }
            }
            else if (dbLinkConnectionClause.HasValue2)
            {
                var authClause = dbLinkConnectionClause.Value2;
                userName = GetExpressionText(authClause.UserName);
                var passwordClause = authClause.IdentifiedByPassword;
                userPassword = passwordClause.Password.HasValue1 ? GetExpressionText(passwordClause.Password.Value1) : GetExpressionText(passwordClause.Password.Value2.Value);
            }
        }
    }
}
