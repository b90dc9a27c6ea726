using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Matching;
using Snowflake.SnowConvert.Python.AST;

namespace Snowflake.SnowConvert.Python.AST.AMG;

[ExcludeFromCodeCoverage]
public abstract partial class MatcherProcessor : BaseMatcherProcessor
{
	public partial class PyTryExceptStarMatcher : BaseTypeMatcher
	{
		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyTryExceptStar c)
			{
				foreach (var b in BodyPropMatcher.MultiMatchCompound(c.Body, bs, ctxt))
				{
					bs = b;
					foreach (var b2 in ExceptsPropMatcher.MultiMatch(0, c.Excepts, bs, ctxt))
					{
						bs = b2;
						IEnumerable<IMatchResult> vseqb2;
						if (c.Else.HasValue && this.ElsePropMatcher.Specified)
						{
							vseqb2 = this.ElsePropMatcher.Matcher.MultiMatchCompound(c.Else.Value, bs, ctxt);
						}
						else if (!c.Else.HasValue && !this.ElsePropMatcher.Specified)
						{
							vseqb2 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}
						foreach (var b3 in vseqb2)
						{
							bs = b3;
							IEnumerable<IMatchResult> vseqb3;
							if (c.Finally.HasValue && this.FinallyPropMatcher.Specified)
							{
								vseqb3 = this.FinallyPropMatcher.Matcher.MultiMatchCompound(c.Finally.Value, bs, ctxt);
							}
							else if (!c.Finally.HasValue && !this.FinallyPropMatcher.Specified)
							{
								vseqb3 = MatchResult.SingleElementSequence(bs);
							}
							else
							{
								yield break;
							}
							foreach (var b4 in vseqb3)
							{
								bs = b4;
								yield return bs;
							}
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyTryExceptStar _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Body` :");
			this.BodyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Excepts` :");
			this.ExceptsPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Else` :");
			this.ElsePropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Finally` :");
			this.FinallyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyTryFinallyMatcher : BaseTypeMatcher
	{
		IMatcher BodyPropMatcher;

		IMatcher FinallyPropMatcher;

		public PyTryFinallyMatcher(IMatcher BodyPropMatcher, IMatcher FinallyPropMatcher)
		{
			this.BodyPropMatcher = BodyPropMatcher;
			this.FinallyPropMatcher = FinallyPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyTryFinally c)
			{
				res = new MatchResult(true);
				var mr = BodyPropMatcher.MatchCompound(c.Body);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);

				mr = FinallyPropMatcher.MatchCompound(c.Finally);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyTryFinally c)
			{
				foreach (var b in BodyPropMatcher.MultiMatchCompound(c.Body, bs, ctxt))
				{
					bs = b;
					foreach (var b2 in FinallyPropMatcher.MultiMatchCompound(c.Finally, bs, ctxt))
					{
						bs = b2;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyTryFinally _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Body` :");
			this.BodyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Finally` :");
			this.FinallyPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyAsStarTargetMatcher : BaseTypeMatcher
	{
		IMatcher StarTargetPropMatcher;

		public PyAsStarTargetMatcher(IMatcher StarTargetPropMatcher)
		{
			this.StarTargetPropMatcher = StarTargetPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyAsStarTarget c)
			{
				res = new MatchResult(true);
				var mr = StarTargetPropMatcher.MatchCompound(c.StarTarget);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyAsStarTarget c)
			{
				foreach (var b in StarTargetPropMatcher.MultiMatchCompound(c.StarTarget, bs, ctxt))
				{
					bs = b;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyAsStarTarget _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.StarTarget` :");
			this.StarTargetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyWithCommaMatcher : BaseTypeMatcher
	{
		OptionMatcher AsyncPropMatcher;

		ISeqMatcher<PyWithItem> WithItemPropMatcher;

		OptionMatcher TypeCommentPropMatcher;

		IMatcher BlockPropMatcher;

		public PyWithCommaMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher TypeCommentPropMatcher, IMatcher BlockPropMatcher)
		{
			this.AsyncPropMatcher = AsyncPropMatcher;
			this.WithItemPropMatcher = WithItemPropMatcher;
			this.TypeCommentPropMatcher = TypeCommentPropMatcher;
			this.BlockPropMatcher = BlockPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyWithComma c)
			{
				res = new MatchResult(true);
				IMatchResult mr;
				if (c.Async.HasValue && this.AsyncPropMatcher.Specified)
				{
					mr = this.AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value);
				}
				else if (!c.Async.HasValue && !this.AsyncPropMatcher.Specified)
				{mr = new MatchResult(true);}
				else
				{mr = MatchResult.Fail;}
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				mr = WithItemPropMatcher.Match(0, c.WithItem);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				if (c.TypeComment.HasValue && this.TypeCommentPropMatcher.Specified)
				{
					mr = this.TypeCommentPropMatcher.Matcher.MatchCompound(c.TypeComment.Value);
				}
				else if (!c.TypeComment.HasValue && !this.TypeCommentPropMatcher.Specified)
				{mr = new MatchResult(true);}
				else
				{mr = MatchResult.Fail;}
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				mr = BlockPropMatcher.MatchCompound(c.Block);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyWithComma c)
			{
				IEnumerable<IMatchResult> vseqb;
				if (c.Async.HasValue && this.AsyncPropMatcher.Specified)
				{
					vseqb = this.AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, bs, ctxt);
				}
				else if (!c.Async.HasValue && !this.AsyncPropMatcher.Specified)
				{vseqb = MatchResult.SingleElementSequence(bs);}
				else
				{yield break;}
				foreach (var b in vseqb)
				{
					bs = b;
					foreach (var b2 in WithItemPropMatcher.MultiMatch(0, c.WithItem, bs, ctxt))
					{
						bs = b2;
						IEnumerable<IMatchResult> vseqb2;
						if (c.TypeComment.HasValue && this.TypeCommentPropMatcher.Specified)
						{
							vseqb2 = this.TypeCommentPropMatcher.Matcher.MultiMatchCompound(c.TypeComment.Value, bs, ctxt);
						}
						else if (!c.TypeComment.HasValue && !this.TypeCommentPropMatcher.Specified)
						{
							vseqb2 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}
						foreach (var b3 in vseqb2)
						{
							bs = b3;
							foreach (var b4 in BlockPropMatcher.MultiMatchCompound(c.Block, bs, ctxt))
							{
								bs = b4;
								yield return bs;
							}
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyWithComma _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Async` :");
			this.AsyncPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.WithItem` :");
			this.WithItemPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.TypeComment` :");
			this.TypeCommentPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Block` :");
			this.BlockPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyWithItemMatcher : BaseTypeMatcher
	{
		IMatcher ExprPropMatcher;

		OptionMatcher StarTargetPropMatcher;

		public PyWithItemMatcher(IMatcher ExprPropMatcher, OptionMatcher StarTargetPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
			this.StarTargetPropMatcher = StarTargetPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyWithItem c)
			{
				res = new MatchResult(true);
				var mr = ExprPropMatcher.MatchCompound(c.Expr);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				if (c.StarTarget.HasValue && this.StarTargetPropMatcher.Specified)
				{
					mr = this.StarTargetPropMatcher.Matcher.MatchCompound(c.StarTarget.Value);
				}
				else if (!c.StarTarget.HasValue && !this.StarTargetPropMatcher.Specified)
				{mr = new MatchResult(true);}
				else
				{mr = MatchResult.Fail;}
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyWithItem c)
			{
				foreach (var b in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
				{
					bs = b;
					IEnumerable<IMatchResult> vseqb2;
					if (c.StarTarget.HasValue && this.StarTargetPropMatcher.Specified)
					{
						vseqb2 = this.StarTargetPropMatcher.Matcher.MultiMatchCompound(c.StarTarget.Value, bs, ctxt);
					}
					else if (!c.StarTarget.HasValue && !this.StarTargetPropMatcher.Specified)
					{
						vseqb2 = MatchResult.SingleElementSequence(bs);
					}
					else
					{
						yield break;
					}
					foreach (var b2 in vseqb2)
					{
						bs = b2;
						yield return bs;
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyWithItem _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			this.ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.StarTarget` :");
			this.StarTargetPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyWithParMatcher : BaseTypeMatcher
	{
		OptionMatcher AsyncPropMatcher;

		ISeqMatcher<PyWithItem> WithItemPropMatcher;

		OptionMatcher CommaPropMatcher;

		IMatcher BlockPropMatcher;

		public PyWithParMatcher(OptionMatcher AsyncPropMatcher, ISeqMatcher<PyWithItem> WithItemPropMatcher, OptionMatcher CommaPropMatcher, IMatcher BlockPropMatcher)
		{
			this.AsyncPropMatcher = AsyncPropMatcher;
			this.WithItemPropMatcher = WithItemPropMatcher;
			this.CommaPropMatcher = CommaPropMatcher;
			this.BlockPropMatcher = BlockPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyWithPar c)
			{
				res = new MatchResult(true);
				IMatchResult mr;
				if (c.Async.HasValue && this.AsyncPropMatcher.Specified)
				{
					mr = this.AsyncPropMatcher.Matcher.MatchAtom(c.Async.Value);
				}
				else if (!c.Async.HasValue && !this.AsyncPropMatcher.Specified)
				{mr = new MatchResult(true);}
				else
				{mr = MatchResult.Fail;}
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				mr = WithItemPropMatcher.Match(0, c.WithItem);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
				{
					mr = this.CommaPropMatcher.Matcher.MatchAtom(c.Comma.Value);
				}
				else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
				{mr = new MatchResult(true);}
				else
				{mr = MatchResult.Fail;}
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
				mr = BlockPropMatcher.MatchCompound(c.Block);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyWithPar c)
			{
				IEnumerable<IMatchResult> vseqb;
				if (c.Async.HasValue && this.AsyncPropMatcher.Specified)
				{
					vseqb = this.AsyncPropMatcher.Matcher.MultiMatchAtom(c.Async.Value, bs, ctxt);
				}
				else if (!c.Async.HasValue && !this.AsyncPropMatcher.Specified)
				{vseqb = MatchResult.SingleElementSequence(bs);}
				else
				{yield break;}
				foreach (var b in vseqb)
				{
					bs = b;
					foreach (var b2 in WithItemPropMatcher.MultiMatch(0, c.WithItem, bs, ctxt))
					{
						bs = b2;
						IEnumerable<IMatchResult> vseqb2;
						if (c.Comma.HasValue && this.CommaPropMatcher.Specified)
						{
							vseqb2 = this.CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, bs, ctxt);
						}
						else if (!c.Comma.HasValue && !this.CommaPropMatcher.Specified)
						{
							vseqb2 = MatchResult.SingleElementSequence(bs);
						}
						else
						{
							yield break;
						}
						foreach (var b3 in vseqb2)
						{
							bs = b3;
							foreach (var b4 in BlockPropMatcher.MultiMatchCompound(c.Block, bs, ctxt))
							{
								bs = b4;
								yield return bs;
							}
						}
					}
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyWithPar _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Async` :");
			this.AsyncPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.WithItem` :");
			this.WithItemPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Comma` :");
			this.CommaPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append("&");
			builder.Append("(");
			builder.Append("@`_.Block` :");
			this.BlockPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyAnnotationMatcher : BaseTypeMatcher
	{
		IMatcher TypeHintPropMatcher;

		public PyAnnotationMatcher(IMatcher TypeHintPropMatcher)
		{
			this.TypeHintPropMatcher = TypeHintPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyAnnotation c)
			{
				res = new MatchResult(true);
				var mr = TypeHintPropMatcher.MatchCompound(c.TypeHint);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyAnnotation c)
			{
				foreach (var b in TypeHintPropMatcher.MultiMatchCompound(c.TypeHint, bs, ctxt))
				{
					bs = b;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyAnnotation _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.TypeHint` :");
			this.TypeHintPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public class PyDefaultMatcher : BaseTypeMatcher
	{
		IMatcher ExprPropMatcher;

		public PyDefaultMatcher(IMatcher ExprPropMatcher)
		{
			this.ExprPropMatcher = ExprPropMatcher;
		}

		public override IMatchResult Match(ICompound compound)
		{
			IMatchResult res;
			if (compound is PyDefault c)
			{
				res = new MatchResult(true);
				var mr = ExprPropMatcher.MatchCompound(c.Expr);
				if (!mr.Success)
				{
					return mr;
				}
				res = res.Combine(mr);
			}
			else
			{
				res = MatchResult.Fail;
			}
			return res;
		}

		public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		{
			var bs = currBs;
			if (compound is PyDefault c)
			{
				foreach (var b in ExprPropMatcher.MultiMatchCompound(c.Expr, bs, ctxt))
				{
					bs = b;
					yield return bs;
				}
			}
		}

		public override void GenerateMatchinePattern(StringBuilder builder) 
		{
			 builder.Append("(");
			builder.Append("PyDefault _");
			builder.Append(": (");
			builder.Append("(");
			builder.Append("@`_.Expr` :");
			this.ExprPropMatcher.GenerateMatchinePattern(builder);
			builder.Append(")");
			builder.Append(")");
			builder.Append(")");
		
		}
	}
	public partial class PyKwdsMatcher : BaseTypeMatcher
	{
		IMatcher ParamNoDefaultPropMatcher;

		public PyKwdsMatcher(IMatcher ParamNoDefaultPropMatcher)
		{
			this.ParamNoDefaultPropMatcher = ParamNoDefaultPropMatcher;
		}
	}
}
