/*
 * Creates the nested matcher classes of MatcherProcessor, one virtual method per node type, each
 * passing its property matchers straight to the constructor. MatcherProcessor calls these through
 * its Factory field, so overriding one method replaces the matcher built for that node type.
 */
using Zenletia.Common.Tools.Matching;
using Miberia.Transact.Script.Ast.AMG;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Transact.Script.Ast;

[ExcludeFromCodeCoverage]
public class ASTMatcherFactory
{
    public virtual IMatcher CreateTSqlsBatchMatcher(
        ISeqMatcher<IScriptStat> StatementsPropMatcher,
        ISeqMatcher<TSqlsGo> GoPropMatcher
        )
    {
        return new MatcherProcessor.TSqlsBatchMatcher(
            StatementsPropMatcher,
            GoPropMatcher
            );
    }

    public virtual IMatcher CreateTSqlsEmptyStatMatcher(
        OptionMatcher TerminationPropMatcher
        )
    {
        return new MatcherProcessor.TSqlsEmptyStatMatcher(
            TerminationPropMatcher
            );
    }

    /// <summary>
    /// Takes no arguments, since a Go matcher has no properties to check.
    /// </summary>
    public virtual IMatcher CreateTSqlsGoMatcher()
    {
        return new MatcherProcessor.TSqlsGoMatcher();
    }

    public virtual IMatcher CreateTSqlsStatMatcher(
        IMatcher StatementPropMatcher,
        OptionMatcher TerminationPropMatcher
        )
    {
        return new MatcherProcessor.TSqlsStatMatcher(
            StatementPropMatcher,
            TerminationPropMatcher
            );
    }

    public virtual IMatcher CreateTSqlsUnitMatcher(
        ISeqMatcher<TSqlsBatch> BatchesPropMatcher
        )
    {
        return new MatcherProcessor.TSqlsUnitMatcher(
            BatchesPropMatcher
            );
    }
}
