/*
 * Matches a SclTemplateStatImport node by checking its type and then matching its Import child
 * with the sub-matcher passed to the constructor. Match returns one result, MultiMatchCompound
 * yields every binding the child allows, and GenerateMatchinePattern produces the equivalent
 * pattern text.
 */
using Zenletia.Common.Tools.Matching;
using System.Text;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Scala.AST.AMG;
public abstract partial class MatcherProcessor
{
    /// <summary>
    /// Matches an object of type <see cref="Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport"/>.
    /// </summary>
    public class SclTemplateStatImportMatcher : BaseTypeMatcher
    {

        /// <summary>
        /// Sub-matcher for the Import child, assigned once and shared by all three methods.
        /// </summary>
        private IMatcher ImportPropMatcher;

        public SclTemplateStatImportMatcher(IMatcher ImportPropMatcher)
        {
            this.ImportPropMatcher = ImportPropMatcher;
        }

        /// <summary>
        /// Nodes that are not SclTemplateStatImport get MatchResult.Fail. Otherwise success rests
        /// on the Import child alone, and its result is combined onto an initial success.
        /// </summary>
        public override Zenletia.Common.Tools.Matching.IMatchResult Match(ICompound compound)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport _SclTemplateStatImport = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport)compound;
                res = new Zenletia.Common.Tools.Matching.MatchResult(true);
                Zenletia.Common.Tools.Matching.IMatchResult subMatch_0 = this.ImportPropMatcher.MatchCompound(_SclTemplateStatImport.Import);
                if ((subMatch_0.Success == false))
                {
                    return subMatch_0;
                }
                res = res.Combine(subMatch_0);
            }
            else
            {
                res = Zenletia.Common.Tools.Matching.MatchResult.Fail;
            }
            return res;
        }

        /// <summary>
        /// Streams each binding from matching Import on top of currBs. A node of another type
        /// produces no results.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
        {
            Zenletia.Common.Tools.Matching.IMatchResult res = currBs;
            if ((compound is Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport))
            {
                Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport _SclTemplateStatImport = (Snowflake.SnowConvert.Scala.AST.SclTemplateStatImport)compound;
                foreach (Zenletia.Common.Tools.Matching.IMatchResult subBs_0 in this.ImportPropMatcher.MultiMatchCompound(_SclTemplateStatImport.Import, res, ctxt))
                {
                    res = subBs_0;
                    yield return res;
                }
            }
        }

        /// <summary>
        /// For an Import pattern I, this writes (SclTemplateStatImport _: ((@`_.Import` :I))),
        /// closing every parenthesis it opened.
        /// </summary>
        public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
        {
            builder.Append("(");
            builder.Append("SclTemplateStatImport _");
            builder.Append(": (");
            builder.Append("(");
            builder.Append("@`_.Import` :");
            this.ImportPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append(")");
            builder.Append(")");
        }
    }
}
