/*
 * Builds and runs matchers for the document node. The MatcherProcessor constructor puts
 * PrepareDocumentMatcher into a function table indexed by node-type constant. That method prepares
 * one sub-matcher for Root and one for XmlDeclaration, then asks Factory to wrap them in a
 * TblDocumentMatcher. The matcher checks Root first and XmlDeclaration second. Single matching
 * stops at the first failure. Multi-matching passes each partial result into the next property, so
 * it yields one result per combination.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Seldavex.AST.AMG;

[ExcludeFromCodeCoverage]
public abstract class MatcherProcessor : BaseMatcherProcessor
{
    
public virtual IMatcher PrepareDocumentMatcher(Zenletia.Common.AST.ICompound xP, IPrepareContext ctxt)
    {
        // The direct cast throws InvalidCastException when the table sends a compound that is not
        // a TblDocument.
        var n = (TblDocument)xP;
        return Factory.CreateTblDocumentMatcher(PrepareTypeMatcher(n.Root, ctxt), PrepareTypeMatcher(n.XmlDeclaration, ctxt));
    }
/// <summary>
/// Because CreateTblDocumentMatcher is virtual, a derived factory put here changes which matcher
/// class every prepared document gets.
/// </summary>
public ASTMatcherFactory Factory = new ASTMatcherFactory();

    public MatcherProcessor()
    {
        // The table has two slots, so TblConstants.Document must be 0 or 1. Any slot that is not
        // assigned stays null.
        functions = new System.Func<Zenletia.Common.AST.ICompound, IPrepareContext, IMatcher>[2];
        functions[TblConstants.Document] = PrepareDocumentMatcher;
    }

    public class TblDocumentMatcher : BaseTypeMatcher
    {
        IMatcher RootPropMatcher;
        IMatcher XmlDeclarationPropMatcher;
        public TblDocumentMatcher(
            IMatcher RootPropMatcher,
            IMatcher XmlDeclarationPropMatcher
        )
        {
            this.RootPropMatcher = RootPropMatcher;
            this.XmlDeclarationPropMatcher = XmlDeclarationPropMatcher;
        }
        public override IMatchResult Match(Zenletia.Common.AST.ICompound compound)
        {
            if (compound is TblDocument node)
            {
                // Matching starts from a successful result so that each property result can be
                // folded in with Combine.
                IMatchResult result = new MatchResult(true), nresult;

                nresult = RootPropMatcher.MatchCompound(node.Root);
                // On failure the sub-matcher's own result is returned as it is, not
                // MatchResult.Fail, and XmlDeclaration is never tried.
                if (!nresult.Success) { return nresult; }
                result = result.Combine(nresult);

                nresult = XmlDeclarationPropMatcher.MatchCompound(node.XmlDeclaration);
                if (!nresult.Success) { return nresult; }
                result = result.Combine(nresult);

                return result;
            }
            else
            {
                // Any compound that is not a document fails here without running either
                // sub-matcher.
                return MatchResult.Fail;
            }
        }
        public override IEnumerable<IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            var curr = currBs;
            if (compound is TblDocument node)
            {
                // The loops are nested, so every Root result is passed as the starting result for
                // XmlDeclaration matching. If Root gives 2 results and XmlDeclaration gives 3 for
                // each, 6 are yielded. If either gives none, nothing is yielded, and a node that
                // is not a document yields an empty sequence.
                foreach (var Root in RootPropMatcher.MultiMatchCompound(node.Root, curr, ctxt))
                {
                    curr = Root;
                    foreach (var XmlDeclaration in XmlDeclarationPropMatcher.MultiMatchCompound(node.XmlDeclaration, curr, ctxt))
                    {
                        curr = XmlDeclaration;
                        yield return curr;
                    }
                }
            }
        }
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            // For sub-patterns R and X this writes "(TblDocument _: ((@`_.Root`
            // :R)&(@`_.XmlDeclaration` :X)))".
            builder.Append("(");
            builder.Append("TblDocument _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Root` :");
            RootPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");
            builder.Append("(");
            builder.Append("@`_.XmlDeclaration` :");
            XmlDeclarationPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
[ExcludeFromCodeCoverage]
public class ASTMatcherFactory

{
    public virtual IMatcher CreateTblDocumentMatcher(
        Zenletia.Common.Tools.Matching.IMatcher RootPropMatcher,
        Zenletia.Common.Tools.Matching.IMatcher XmlDeclarationPropMatcher
    )
    {
        return new MatcherProcessor.TblDocumentMatcher(RootPropMatcher, XmlDeclarationPropMatcher);
    }
}
