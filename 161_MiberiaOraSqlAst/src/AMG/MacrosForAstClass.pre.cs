/*
 * Adds to the partial ASTMatcherFactory one creator that builds the wrapped type heading matcher
 * from three option matchers and a name matcher.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.DataAnnotations;
using Zenletia.Common.Tools.Matching;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public partial class ASTMatcherFactory
    {
		
			/// <summary>
			/// Being virtual, a subclass may return another matcher for the same four arguments,
			/// which pass on in order.
			/// </summary>
			public virtual IMatcher CreateOraWrappedTypeHeadingMatcher(OptionMatcher OrPropMatcher,OptionMatcher REPLACEPropMatcher,OptionMatcher EditionableKeywordPropMatcher,IMatcher NamePropMatcher)
                {return new MatcherProcessor.OraWrappedTypeHeadingMatcher(OrPropMatcher,REPLACEPropMatcher,EditionableKeywordPropMatcher,NamePropMatcher);}
		}
}
