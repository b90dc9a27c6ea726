/*
 * Shared base for transform delegates whose ProcessIdentifier turns an identifier into an unquoted
 * form with each # replaced by _HashTag_.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow
{
    public abstract class IdentifierBaseTransformAstDelegate<TDelegator, TContext> : TdBaseTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, IAst
        where TContext : IPrefixTransformContext, IAssessmentContext
    {
        /// <summary>
        /// Trim removes every leading and trailing double quote but keeps inner ones, so "\"A#B\""
        /// becomes A_HashTag_B. A null identifier throws on Trim.
        /// </summary>
        public string ProcessIdentifier(string identifier)
        {
            var identifierProccessed = identifier.Trim('"');

            if (identifierProccessed.Contains("#"))
            {
                identifierProccessed = identifierProccessed.Replace("#", "_HashTag_");
            }

            return identifierProccessed;
        }
    }
}
