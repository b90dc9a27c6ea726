/*
 * Matches OraModifyStorageClauseItem nodes through a single sub-matcher for the Storage property.
 * The node type is checked first. Match then returns the Storage result, either failed or combined
 * with an empty success, while MultiMatchCompound re-yields each binding set the Storage matcher
 * builds from the caller's bindings. GenerateMatchinePattern describes the same test as text.
 */
#pragma warning disable 1591
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools.Matching;
using Zenletia.Common.AST;
using SqlSeq = Zenletia.Common.AST.ISequence<Miberia.AnsiSql.AST.SqlClause>;

namespace Miberia.Ora.Sql.Ast.AMG
{
    public abstract partial class MatcherProcessor
    {
        // -----------------------------------------------------------------------

            public class OraModifyStorageClauseItemMatcher : BaseTypeMatcher
            {

                /// <summary>
                /// Storage is matched as a compound in both Match and MultiMatchCompound.
                /// </summary>
                private IMatcher StoragePropMatcher;

                public OraModifyStorageClauseItemMatcher(IMatcher StoragePropMatcher)
                {
                    this.StoragePropMatcher = StoragePropMatcher;
                }

                public override IMatchResult Match(ICompound compound)
                {
                    IMatchResult result;
                    // Other node types give MatchResult.Fail, and the sub-matcher is never called.
                    if (compound is OraModifyStorageClauseItem)
                    {
                        var modifyStorageClauseItem = (OraModifyStorageClauseItem)compound;
                        result = new MatchResult(true);
                        IMatchResult tmp;
                        tmp = this.StoragePropMatcher.MatchCompound(modifyStorageClauseItem.Storage);
                        if (!tmp.Success)
                        {
                            return tmp;
                        }
                        // With a single property, the result is the Storage result combined into
                        // the initial success.
                        result = result.Combine(tmp);
                    }
                    else
                    {
                        result = MatchResult.Fail;
                    }
                    return result;
                }

                /// <summary>
                /// Being an iterator, the body runs only once the caller starts enumerating; a node
                /// of another type yields an empty sequence.
                /// </summary>
                public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
                {
                    var currentBindings = currBs;
                    if (compound is OraModifyStorageClauseItem)
                    {
                        var modifyStorageClauseItem = (OraModifyStorageClauseItem)compound;
                        foreach (var storageBinding in this.StoragePropMatcher.MultiMatchCompound(modifyStorageClauseItem.Storage, currentBindings, ctxt))
                        {
                            currentBindings = storageBinding;
                            yield return currentBindings;
                        }
                    }
                }


        

                /// <summary>
                /// Produces (OraModifyStorageClauseItem _: ((@`_.Storage` :S))), with S written by
                /// the Storage matcher.
                /// </summary>
                public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
                {
                    builder.Append("(");
                    builder.Append("OraModifyStorageClauseItem _");
                    builder.Append(": (");
                    builder.Append("(");
                    builder.Append("@`_.Storage` :");this.StoragePropMatcher.GenerateMatchinePattern(builder);
                    builder.Append(")");
                    builder.Append(")");
                    builder.Append(")");
                }
            }

        // -----------------------------------------------------------------------

    }
}
