using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Snow.TSqlToSnow.Utilities;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Recognizes the exact shape of the existence probe
    ///
    /// <code>
    /// EXISTS (
    /// 	SELECT * FROM sys.all_parameters
    /// 	WHERE object_id = OBJECT_ID(N'dbo.sp_MSrepl_raiserror')
    /// 	AND name = '@param3'
    /// )
    /// </code>
    ///
    /// with or without enclosing parentheses; see
    /// <seealso cref="TSqlMsReplRaiseErrorProbeIfReplacer"/> and
    /// <seealso cref="TSqlMsReplRaiseErrorProbeExistsReplacer"/>.
    /// </summary>
    public static class TSqlMsReplRaiseErrorParameterProbe
    {
        private const string AllParametersViewName = "all_parameters";
        private const string ObjectIdColumnName = "object_id";
        private const string NameColumnName = "name";
        private const string ProbedParameterName = "@param3";

        /// <summary>
        /// Number of select body clauses the probe's subquery carries.
        /// </summary>
        private const int ProbeClauseCount = 2;

        /// <summary>
        /// Whether <paramref name="condition"/> is the probe itself, with or without the
        /// outer <c>(</c>...<c>)</c> the source wraps it in.
        /// </summary>
        public static bool IsProbeCondition( SqlExpr condition )
        {
            if ( condition is SqlExistsPredicate exists )
            {
                return IsProbe( exists );
            }

            // Only a parenthesized list with exactly one expression is unwrapped; nested
            // parentheses are peeled one level per recursive call.
            if ( condition is SqlParenthesizedExpr parenthesized && parenthesized.Expr != null
                && parenthesized.Expr.Count == 1 )
            {
                return IsProbeCondition( parenthesized.Expr.First );
            }

            return false;
        }

        /// <summary>
        /// Whether <paramref name="exists"/> is the probe. Exact structural match rather than
        /// raw-text matching.
        /// </summary>
        public static bool IsProbe( SqlExistsPredicate exists )
        {
            // Only a plain SELECT with no start options (such as DISTINCT or TOP) and exactly two
            // body clauses matches, so a probe with any extra clause is left for the general
            // conversion.
            if ( exists.TableSubQuery.QueryExpression is SqlSelect { SelectBody: SqlSelectBody { StartOptions.Count: 0 } body }
                && body.SelectBodyClauses.Count == ProbeClauseCount
                && body.FromClause is { Tables.Count: 1, Tables.First: SqlTableOrQueryFactor { Options.Count: 0 } from }
                && IsAllParametersView( from.TableOrQuery )
                && body.WhereClause?.Condition is SqlAnd conjunction )
            {
                // The two conjuncts may come in either order, but a third condition turns the
                // WHERE into a nested AND, so the left side is no longer an equality and the match
                // fails.
                return IsObjectIdEquality( conjunction.Left ) && IsNameEquality( conjunction.Right )
                    || IsNameEquality( conjunction.Left ) && IsObjectIdEquality( conjunction.Right );
            }

            return false;
        }

        /// <summary>
        /// Whether <paramref name="name"/> denotes <c>sys.all_parameters</c>.
        /// </summary>
        private static bool IsAllParametersView( SqlName name )
        {
            // The view must be named with exactly two parts, so a three-part name or a bare
            // all_parameters does not match.
            string[] parts = TSqlBuiltInProcedureSignatures.UnquotedNameParts(
                name.GetName( NameFormat.WithoutVariableAt ) );
            return parts.Length == 2
                && "sys".Equals( parts[ 0 ], System.StringComparison.OrdinalIgnoreCase )
                && AllParametersViewName.Equals( parts[ 1 ], System.StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// whether <paramref name="expression"/> is <c>object_id = OBJECT_ID( N'...' )</c> with
        /// the argument naming <c>sp_MSrepl_raiserror</c>.
        /// </summary>
        private static bool IsObjectIdEquality( SqlExpr expression )
        {
            return expression is SqlEql eql
                && ( IsColumn( eql.Left, ObjectIdColumnName ) && IsObjectIdOfReplRaiseError( eql.Right )
                    || IsColumn( eql.Right, ObjectIdColumnName ) && IsObjectIdOfReplRaiseError( eql.Left ) );
        }

        /// <summary>
        /// whether <paramref name="expression"/> is <c>name = '@param3'</c>.
        /// </summary>
        private static bool IsNameEquality( SqlExpr expression )
        {
            return expression is SqlEql eql
                && ( IsColumn( eql.Left, NameColumnName ) && IsProbedParameterLiteral( eql.Right )
                    || IsColumn( eql.Right, NameColumnName ) && IsProbedParameterLiteral( eql.Left ) );
        }

        /// <summary>
        /// whether <paramref name="expression"/> is the column named
        /// <paramref name="columnName"/>.
        /// </summary>
        private static bool IsColumn( SqlExpr expression, string columnName )
        {
            // Delimiters are stripped before comparing, so [object_id] and object_id both match,
            // case-insensitively.
            return expression is TSqlSingleNameExpr name
                && columnName.Equals(
                    Common.CommonUtils.StripIdentifierDelimiters( name.GetName( NameFormat.WithoutVariableAt ) ),
                    System.StringComparison.OrdinalIgnoreCase );
        }

        /// <summary>
        /// whether <paramref name="expression"/> is <c>OBJECT_ID( '...' )</c> over a name
        /// of <c>sp_MSrepl_raiserror</c>.
        /// </summary>
        private static bool IsObjectIdOfReplRaiseError( SqlExpr expression )
        {
            // OBJECT_ID must take exactly one argument, which must be a quoted literal; a variable
            // or a second argument such as an object type fails the match.
            return expression is SqlFunctionExpr function
                && function.ArgumentList is { Arguments.Count: 1 } arguments
                && arguments.Arguments[ 0 ] is SqlArgument argument
                && "OBJECT_ID".Equals(
                    FunctionArgumentUtils.GetFunctionName( function, NameFormat.WithMaclessAndWithoutBrackets ),
                    System.StringComparison.OrdinalIgnoreCase )
                && TSqlObjectNameStaticName.TryGetQuotedLiteral( argument.Expr, out string objectName )
                && TSqlMsReplRaiseErrorSignature.IsProcedureName( objectName );
        }

        private static bool IsProbedParameterLiteral( SqlExpr expression )
        {
            // The literal is compared case-insensitively against @param3, so '@PARAM3' also
            // matches.
            return TSqlObjectNameStaticName.TryGetQuotedLiteral( expression, out string literal )
                && ProbedParameterName.Equals( literal, System.StringComparison.OrdinalIgnoreCase );
        }
    }
}
