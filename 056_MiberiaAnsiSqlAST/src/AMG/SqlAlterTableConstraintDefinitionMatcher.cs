/*
 * Matches a SqlAlterTableConstraintDefinition node by two properties: its required ConstraintName,
 * tested as a sub-node, and its Characteristics collection, matched as a sequence of
 * ISqlConstraintCharacteristics from index 0. Match checks ConstraintName first and returns the
 * first failing result. For each ConstraintName binding set, MultiMatchCompound yields every
 * binding set that the Characteristics sequence matcher produces from it.
 */
using System.Collections.Generic;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
namespace Miberia.AnsiSql.AST.AMG
{
    public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class SqlAlterTableConstraintDefinitionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Required matcher: ConstraintName is always passed to MatchCompound, with no presence
            /// test.
            /// </summary>
            private Zenletia.Common.Tools.Matching.IMatcher ConstraintNamePropMatcher;
            
            /// <summary>
            /// Matches the Characteristics collection as a sequence starting at index 0.
            /// </summary>
            private Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher;
            
            public SqlAlterTableConstraintDefinitionMatcher(Zenletia.Common.Tools.Matching.IMatcher ConstraintNamePropMatcher, Zenletia.Common.Tools.Matching.ISeqMatcher<ISqlConstraintCharacteristics> CharacteristicsPropMatcher)
            {
                this.ConstraintNamePropMatcher = ConstraintNamePropMatcher;
                this.CharacteristicsPropMatcher = CharacteristicsPropMatcher;
            }
            
            /// <summary>
            /// Checks ConstraintName and then Characteristics. The first failing result is returned
            /// as it is, and other node types get MatchResult.Fail.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                if ((compound is SqlAlterTableConstraintDefinition))
                {
                    SqlAlterTableConstraintDefinition parsedObject = ((SqlAlterTableConstraintDefinition)(compound));
                    IMatchResult result = new MatchResult(true);
                    IMatchResult matchRes;
                    matchRes = ConstraintNamePropMatcher.MatchCompound(parsedObject.ConstraintName);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    matchRes = CharacteristicsPropMatcher.Match(0, parsedObject.Characteristics);
                    if ((matchRes.Success == false))
                    {
                        return matchRes;
                    }
                    result = result.Combine(matchRes);
                    return result;
                }
                return MatchResult.Fail;
            }
            
            /// <summary>
            /// The loops nest, so the results multiply. For example, 2 ConstraintName binding sets
            /// with 2 Characteristics alignments each yield 4 binding sets. A node of another type
            /// yields an empty sequence.
            /// </summary>
            public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                IMatchResult currBSubset = currBs;
                if ((compound is SqlAlterTableConstraintDefinition))
                {
                    SqlAlterTableConstraintDefinition parsedObject = ((SqlAlterTableConstraintDefinition)(compound));
                    foreach (IMatchResult matchRes in ConstraintNamePropMatcher.MultiMatchCompound(parsedObject.ConstraintName, currBSubset, ctxt))
                    {
                        currBSubset = matchRes;
                        foreach (IMatchResult matchRes0 in CharacteristicsPropMatcher.MultiMatch(0, parsedObject.Characteristics, currBSubset, ctxt))
                        {
                            currBSubset = matchRes0;
                            yield return currBSubset;
                        }
                    }
                }
            }
        }
    }
}
