using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.Pg.Sql.Ast.AMG
{
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
    public partial class PgExtractSubObjectOperatorMatcher : BaseTypeMatcher
    {
        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgExtractSubObjectOperator)
            {
                PgExtractSubObjectOperator concreteCompound = (PgExtractSubObjectOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgExtractSubObjectOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgExtractSubObjectTextOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgExtractSubObjectTextOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgExtractSubObjectTextOperator)
            {
                PgExtractSubObjectTextOperator concreteCompound = (PgExtractSubObjectTextOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgExtractSubObjectTextOperator)
            {
                PgExtractSubObjectTextOperator concreteCompound = (PgExtractSubObjectTextOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgExtractSubObjectTextOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgIsAboveOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgIsAboveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgIsAboveOperator)
            {
                PgIsAboveOperator concreteCompound = (PgIsAboveOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgIsAboveOperator)
            {
                PgIsAboveOperator concreteCompound = (PgIsAboveOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgIsAboveOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgIsBelowOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgIsBelowOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgIsBelowOperator)
            {
                PgIsBelowOperator concreteCompound = (PgIsBelowOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgIsBelowOperator)
            {
                PgIsBelowOperator concreteCompound = (PgIsBelowOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgIsBelowOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgIsTopKeyOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgIsTopKeyOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgIsTopKeyOperator)
            {
                PgIsTopKeyOperator concreteCompound = (PgIsTopKeyOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgIsTopKeyOperator)
            {
                PgIsTopKeyOperator concreteCompound = (PgIsTopKeyOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgIsTopKeyOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgLeftContainedOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgLeftContainedOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgLeftContainedOperator)
            {
                PgLeftContainedOperator concreteCompound = (PgLeftContainedOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgLeftContainedOperator)
            {
                PgLeftContainedOperator concreteCompound = (PgLeftContainedOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgLeftContainedOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgMatchInsensitiveOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgMatchInsensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgMatchInsensitiveOperator)
            {
                PgMatchInsensitiveOperator concreteCompound = (PgMatchInsensitiveOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgMatchInsensitiveOperator)
            {
                PgMatchInsensitiveOperator concreteCompound = (PgMatchInsensitiveOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgMatchInsensitiveOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgMatchQueryOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgMatchQueryOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgMatchQueryOperator)
            {
                PgMatchQueryOperator concreteCompound = (PgMatchQueryOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgMatchQueryOperator)
            {
                PgMatchQueryOperator concreteCompound = (PgMatchQueryOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgMatchQueryOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgMatchSensitiveOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgMatchSensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgMatchSensitiveOperator)
            {
                PgMatchSensitiveOperator concreteCompound = (PgMatchSensitiveOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgMatchSensitiveOperator)
            {
                PgMatchSensitiveOperator concreteCompound = (PgMatchSensitiveOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgMatchSensitiveOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public class PgNotMatchInsensitiveOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;


        public PgNotMatchInsensitiveOperatorMatcher(IMatcher LeftPropMatcher, IMatcher RightPropMatcher)
        {
            this.LeftPropMatcher = LeftPropMatcher;
            this.RightPropMatcher = RightPropMatcher;
        }


        public override IMatchResult Match(ICompound compound)
        {
            IMatchResult ret;
            if (compound is PgNotMatchInsensitiveOperator)
            {
                PgNotMatchInsensitiveOperator concreteCompound = (PgNotMatchInsensitiveOperator)compound;


                ret = new MatchResult(true);

                IMatchResult res;

                res = LeftPropMatcher.MatchCompound(concreteCompound.Left);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);

                res = RightPropMatcher.MatchCompound(concreteCompound.Right);
                if (!res.Success)

                {
                    return res;
                }

                ret = ret.Combine(res);


            }
            else
            {
                ret = MatchResult.Fail;
            }
            return ret;
        }

        public override System.Collections.Generic.IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
        {
            IMatchResult nextBs = currBs;
            if (compound is PgNotMatchInsensitiveOperator)
            {
                PgNotMatchInsensitiveOperator concreteCompound = (PgNotMatchInsensitiveOperator)compound;

                foreach (var res1 in LeftPropMatcher.MultiMatchCompound(concreteCompound.Left, nextBs, ctxt))
                {
                    nextBs = res1;
                    
                    foreach (var res2 in RightPropMatcher.MultiMatchCompound(concreteCompound.Right, nextBs, ctxt))
                    {
                        nextBs = res2;
                        
                        yield return nextBs;
                    }
                }
            }
            
            yield break;
        }

        public override void GenerateMatchinePattern(StringBuilder builder)
        {

            builder.Append("(");
            builder.Append("PgNotMatchInsensitiveOperator _");
            builder.Append(": (");

            builder.Append("(");
            builder.Append("@`_.Left` :");
            LeftPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");
            builder.Append("&");

            builder.Append("(");
            builder.Append("@`_.Right` :");
            RightPropMatcher.GenerateMatchinePattern(builder);
            builder.Append(")");

            builder.Append(")");
            builder.Append(")");
        }
    }

    public partial class PgNotMatchSensitiveOperatorMatcher : BaseTypeMatcher
    {
        private IMatcher LeftPropMatcher;
        private IMatcher RightPropMatcher;
    }
}
}
