/*
 * Turns unload-option syntax nodes into matchers: each method casts the compound to its node type,
 * prepares a matcher per child and passes them to Factory.
 */
#nullable disable warnings
using Zenletia.Common.Tools.Matching;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;

namespace Miberia.RS.Sql.Ast.AMG;

public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
       public virtual IMatcher PrepareUnloadOptionAsLiteralValueMatcher(ICompound xP, IPrepareContext ctxt) 
    {
        var ctx = (RSUnloadOptionAsLiteralValue)xP;
        return Factory.CreateRSUnloadOptionAsLiteralValueMatcher
        (
            PrepareAtomValueMatcher(ctx.Keyword, ctxt),
            PrepareOptionTypeMatcher(false, ctx.Aas.HasValue ? PrepareAtomValueMatcher(ctx.Aas.Value, ctxt) : null),
            PrepareAtomValueMatcher(ctx.Value, ctxt),
            PrepareOptionTypeMatcher(false, ctx.UnitKeyword.HasValue ? PrepareAtomValueMatcher(ctx.UnitKeyword.Value, ctxt) : null)
        );
    }

       public virtual IMatcher PrepareUnloadOptionWithKeywordMatcher(ICompound xP, IPrepareContext ctxt) 
    {
        // The cast throws InvalidCastException for any other node type.
        var ctx = (RSUnloadOptionWithKeyword)xP;
        return Factory.CreateRSUnloadOptionWithKeywordMatcher(PrepareAtomValueMatcher(ctx.Keyword, ctxt));
    }

}
