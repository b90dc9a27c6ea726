/*
 * Matches a PgExtractSubObjectOperator node by running one child matcher on its Left property and
 * another on its Right, and combines both results into one. The children are tested in a fixed
 * order, Left first, and the first failure ends the match with that child's result.
 */
namespace Miberia.Pg.Sql.Ast.AMG
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using System.Diagnostics.CodeAnalysis;
    
    public abstract partial class MatcherProcessor
    {
        public partial class PgExtractSubObjectOperatorMatcher
                                        :
                            global::Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher;
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher;
            
            /// <summary>
            /// Keeps both child matchers as given and checks neither for null, so a null one only
            /// fails when Match reaches it.
            /// </summary>
            public PgExtractSubObjectOperatorMatcher(
            global::Zenletia.Common.Tools.Matching.IMatcher LeftPropMatcher,
            
            global::Zenletia.Common.Tools.Matching.IMatcher RightPropMatcher)
            {
                this.LeftPropMatcher = LeftPropMatcher;
                
                this.RightPropMatcher = RightPropMatcher;
            }
            
            public override global::Zenletia.Common.Tools.Matching.IMatchResult Match(global::Zenletia.Common.AST.ICompound compound)
            {
                global::Zenletia.Common.Tools.Matching.IMatchResult retorno;
                
                // A null compound fails this test too, so null and other node types get
                // MatchResult.Fail without either child being called.
                if(compound is PgExtractSubObjectOperator)
                {
                    global::Zenletia.Common.Tools.Matching.IMatchResult propertyResult;
                    
                    PgExtractSubObjectOperator castedObject = (PgExtractSubObjectOperator)compound;
                    // Base success result that both child results are folded into.
                    retorno = new global::Zenletia.Common.Tools.Matching.MatchResult(true);
                    
                    propertyResult = LeftPropMatcher.MatchCompound(castedObject.Left);
                    if (!propertyResult.Success)
                    {
                        // The Left child's own failing result is returned, and the Right child is
                        // then never tested.
                        return propertyResult;
                    }
                    retorno = retorno.Combine(propertyResult);
                    
                    propertyResult = RightPropMatcher.MatchCompound(castedObject.Right);
                    if (!propertyResult.Success)
                    {
                        // Only reached after Left succeeded; a Right failure drops the partly
                        // combined result.
                        return propertyResult;
                    }
                    retorno = retorno.Combine(propertyResult);
                    
                }
                else
                {
                    retorno = global::Zenletia.Common.Tools.Matching.MatchResult.Fail;
                }
                
                return retorno;
            }
        }
    }
}
