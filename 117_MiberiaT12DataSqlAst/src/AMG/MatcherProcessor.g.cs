using System.Linq;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using System.Text.RegularExpressions;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using Zenletia.Common.Tools.Matching;
using SnowFlake.Common.Script.Ast;
namespace Miberia.T12Data.Sql.Ast.AMG
{
	public abstract partial class MatcherProcessor : Zenletia.Common.Tools.Matching.BaseMatcherProcessor
	{
		public partial class TdTemporaryMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("" + "TdTemporary" + " " + "_");
				builder.Append(": (");
				builder.Append("" + "(");
				builder.Append("" + "@`_.Temporary`" + " :");
				this.TemporaryPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.TableOrIndexName`" + " :");
				this.TableOrIndexNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class TdTimeDateWZControlMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.IMatcher TimeDateNumberPropMatcher;
			public TdTimeDateWZControlMatcher(Zenletia.Common.Tools.Matching.IMatcher TimeDateNumberPropMatcher)
			{
				this.TimeDateNumberPropMatcher = TimeDateNumberPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeDateWZControl)
				{
					Miberia.T12Data.Sql.Ast.TdTimeDateWZControl _ = ((Miberia.T12Data.Sql.Ast.TdTimeDateWZControl) (compound));
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult tmpResult = TimeDateNumberPropMatcher.MatchAtom(((Zenletia.Common.AST.Atom) (_.TimeDateNumber)));
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					return result;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bs = currBs;
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeDateWZControl)
				{
					Miberia.T12Data.Sql.Ast.TdTimeDateWZControl _ = ((Miberia.T12Data.Sql.Ast.TdTimeDateWZControl) (compound));
					foreach ( var bt in TimeDateNumberPropMatcher.MultiMatchAtom(((Zenletia.Common.AST.Atom) (_.TimeDateNumber)), bs, ctxt))
					{
						bs = bt;
						yield return bs;
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("" + "TdTimeDateWZControl" + " " + "_");
				builder.Append(": (");
				builder.Append("" + "(");
				builder.Append("" + "@`_.TimeDateNumber`" + " :");
				this.TimeDateNumberPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class TdTimeOptionAsOfMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher TimeExpressionPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher QueryExpressionPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher AliasNamePropMatcher;
			public TdTimeOptionAsOfMatcher(Zenletia.Common.Tools.Matching.OptionMatcher AasPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher OfPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TimeExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher QueryExpressionPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AliasNamePropMatcher)
			{
				this.AasPropMatcher = AasPropMatcher;
				this.OfPropMatcher = OfPropMatcher;
				this.TimeExpressionPropMatcher = TimeExpressionPropMatcher;
				this.QueryExpressionPropMatcher = QueryExpressionPropMatcher;
				this.AliasNamePropMatcher = AliasNamePropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf)
				{
					Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf _ = ((Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf) (compound));
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
					if (_.Aas.HasValue && AasPropMatcher.Specified)
					{
						tmpResult = AasPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom) (_.Aas.Value)));
					}
					else if ( ! _.Aas.HasValue && ! AasPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.Of.HasValue && OfPropMatcher.Specified)
					{
						tmpResult = OfPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom) (_.Of.Value)));
					}
					else if ( ! _.Of.HasValue && ! OfPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.TimeExpression.HasValue && TimeExpressionPropMatcher.Specified)
					{
						tmpResult = TimeExpressionPropMatcher.Matcher.MatchCompound(((Zenletia.Common.AST.ICompound) (_.TimeExpression.Value)));
					}
					else if ( ! _.TimeExpression.HasValue && ! TimeExpressionPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
					{
						tmpResult = QueryExpressionPropMatcher.Matcher.MatchCompound(((Zenletia.Common.AST.ICompound) (_.QueryExpression.Value)));
					}
					else if ( ! _.QueryExpression.HasValue && ! QueryExpressionPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.AliasName.HasValue && AliasNamePropMatcher.Specified)
					{
						tmpResult = AliasNamePropMatcher.Matcher.MatchCompound(((Zenletia.Common.AST.ICompound) (_.AliasName.Value)));
					}
					else if ( ! _.AliasName.HasValue && ! AliasNamePropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					return result;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bt = currBs;
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf)
				{
					Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf _ = ((Miberia.T12Data.Sql.Ast.TdTimeOptionAsOf) (compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bt;
					if (_.Aas.HasValue && AasPropMatcher.Specified)
					{
						_bt = AasPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom) (_.Aas.Value)), bt, ctxt);
					}
					else if ( ! _.Aas.HasValue && ! AasPropMatcher.Specified)
					{
						_bt = MatchResult.SingleElementSequence(bt);
					}
					else
					{
						yield break;
					}
					foreach ( var bu in _bt)
					{
						bt = bu;
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bu;
						if (_.Of.HasValue && OfPropMatcher.Specified)
						{
							_bu = OfPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom) (_.Of.Value)), bt, ctxt);
						}
						else if ( ! _.Of.HasValue && ! OfPropMatcher.Specified)
						{
							_bu = MatchResult.SingleElementSequence(bt);
						}
						else
						{
							break;
						}
						foreach ( var bv in _bu)
						{
							bt = bv;
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bv;
							if (_.TimeExpression.HasValue && TimeExpressionPropMatcher.Specified)
							{
								_bv = TimeExpressionPropMatcher.Matcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound) (_.TimeExpression.Value)), bt, ctxt);
							}
							else if ( ! _.TimeExpression.HasValue && ! TimeExpressionPropMatcher.Specified)
							{
								_bv = MatchResult.SingleElementSequence(bt);
							}
							else
							{
								yield break;
							}
							foreach ( var bw in _bv)
							{
								bt = bw;
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bw;
								if (_.QueryExpression.HasValue && QueryExpressionPropMatcher.Specified)
								{
									_bw = QueryExpressionPropMatcher.Matcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound) (_.QueryExpression.Value)), bt, ctxt);
								}
								else if ( ! _.QueryExpression.HasValue && ! QueryExpressionPropMatcher.Specified)
								{
									_bw = MatchResult.SingleElementSequence(bt);
								}
								else
								{
									yield break;
								}
								foreach ( var bx in _bw)
								{
									bt = bx;
									System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bx;
									if (_.AliasName.HasValue && AliasNamePropMatcher.Specified)
									{
										_bx = AliasNamePropMatcher.Matcher.MultiMatchCompound(((Zenletia.Common.AST.ICompound) (_.AliasName.Value)), bt, ctxt);
									}
									else if ( ! _.AliasName.HasValue && ! AliasNamePropMatcher.Specified)
									{
										_bx = MatchResult.SingleElementSequence(bt);
									}
									else
									{
										yield break;
									}
									foreach ( var by in _bx)
									{
										bt = by;
										yield return bt;
									}
								}
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("" + "TdTimeOptionAsOf" + " " + "_");
				builder.Append(": (");
				builder.Append("" + "(");
				builder.Append("" + "@`_.Aas`" + " :");
				this.AasPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.Of`" + " :");
				this.OfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.TimeExpression`" + " :");
				this.TimeExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.QueryExpression`" + " :");
				this.QueryExpressionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.AliasName`" + " :");
				this.AliasNamePropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public class TdTimeOptionExpressionMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher TdTimeOption1PropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher TdTimeOption2PropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher AsOfPropMatcher;
			public TdTimeOptionExpressionMatcher(Zenletia.Common.Tools.Matching.OptionMatcher TdTimeOption1PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AndPropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher TdTimeOption2PropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsOfPropMatcher)
			{
				this.TdTimeOption1PropMatcher = TdTimeOption1PropMatcher;
				this.AndPropMatcher = AndPropMatcher;
				this.TdTimeOption2PropMatcher = TdTimeOption2PropMatcher;
				this.AsOfPropMatcher = AsOfPropMatcher;
			}
			public override Zenletia.Common.Tools.Matching.IMatchResult Match(Zenletia.Common.AST.ICompound compound)
			{
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeOptionExpression)
				{
					Miberia.T12Data.Sql.Ast.TdTimeOptionExpression _ = ((Miberia.T12Data.Sql.Ast.TdTimeOptionExpression) (compound));
					Zenletia.Common.Tools.Matching.IMatchResult result = new Zenletia.Common.Tools.Matching.MatchResult(true);
					Zenletia.Common.Tools.Matching.IMatchResult tmpResult;
					if (_.TdTimeOption1.HasValue && TdTimeOption1PropMatcher.Specified)
					{
						tmpResult = TdTimeOption1PropMatcher.Matcher.MatchCompound(_.TdTimeOption1.Value);
					}
					else if ( ! _.TdTimeOption1.HasValue && ! TdTimeOption1PropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.And.HasValue && AndPropMatcher.Specified)
					{
						tmpResult = AndPropMatcher.Matcher.MatchAtom(((Zenletia.Common.AST.Atom) (_.And.Value)));
					}
					else if ( ! _.And.HasValue && ! AndPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.TdTimeOption2.HasValue && TdTimeOption2PropMatcher.Specified)
					{
						tmpResult = TdTimeOption2PropMatcher.Matcher.MatchCompound(_.TdTimeOption2.Value);
					}
					else if ( ! _.TdTimeOption2.HasValue && ! TdTimeOption2PropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					if (_.AsOf.HasValue && AsOfPropMatcher.Specified)
					{
						tmpResult = AsOfPropMatcher.Matcher.MatchCompound(_.AsOf.Value);
					}
					else if ( ! _.AsOf.HasValue && ! AsOfPropMatcher.Specified)
					{
						tmpResult = new Zenletia.Common.Tools.Matching.MatchResult(true);
					}
					else
					{
						tmpResult = Zenletia.Common.Tools.Matching.MatchResult.Fail;
					}
					if ( ! tmpResult.Success)
					{
						return tmpResult;
					}
					result = result.Combine(tmpResult);
					return result;
				}
				else
				{
					return Zenletia.Common.Tools.Matching.MatchResult.Fail;
				}
			}
			public override System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> MultiMatchCompound(Zenletia.Common.AST.ICompound compound, Zenletia.Common.Tools.Matching.IMatchResult currBs, Zenletia.Common.Tools.Matching.IMatchContext ctxt)
			{
				Zenletia.Common.Tools.Matching.IMatchResult bw = currBs;
				if (compound is Miberia.T12Data.Sql.Ast.TdTimeOptionExpression)
				{
					Miberia.T12Data.Sql.Ast.TdTimeOptionExpression _ = ((Miberia.T12Data.Sql.Ast.TdTimeOptionExpression) (compound));
					System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bw;
					if (_.TdTimeOption1.HasValue && TdTimeOption1PropMatcher.Specified)
					{
						_bw = TdTimeOption1PropMatcher.Matcher.MultiMatchCompound(_.TdTimeOption1.Value, bw, ctxt);
					}
					else if ( ! _.TdTimeOption1.HasValue && ! TdTimeOption1PropMatcher.Specified)
					{
						_bw = MatchResult.SingleElementSequence(bw);
					}
					else
					{
						yield break;
					}
					foreach ( var bx in _bw)
					{
						bw = bx;
						System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bx;
						if (_.And.HasValue && AndPropMatcher.Specified)
						{
							_bx = AndPropMatcher.Matcher.MultiMatchAtom(((Zenletia.Common.AST.Atom) (_.And.Value)), bw, ctxt);
						}
						else if ( ! _.And.HasValue && ! AndPropMatcher.Specified)
						{
							_bx = MatchResult.SingleElementSequence(bw);
						}
						else
						{
							break;
						}
						foreach ( var by in _bx)
						{
							bw = by;
							System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _by;
							if (_.TdTimeOption2.HasValue && TdTimeOption2PropMatcher.Specified)
							{
								_by = TdTimeOption2PropMatcher.Matcher.MultiMatchCompound(_.TdTimeOption2.Value, bw, ctxt);
							}
							else if ( ! _.TdTimeOption2.HasValue && ! TdTimeOption2PropMatcher.Specified)
							{
								_by = MatchResult.SingleElementSequence(bw);
							}
							else
							{
								yield break;
							}
							foreach ( var bz in _by)
							{
								bw = bz;
								System.Collections.Generic.IEnumerable<Zenletia.Common.Tools.Matching.IMatchResult> _bz;
								if (_.AsOf.HasValue && AsOfPropMatcher.Specified)
								{
									_bz = AsOfPropMatcher.Matcher.MultiMatchCompound(_.AsOf.Value, bw, ctxt);
								}
								else if ( ! _.AsOf.HasValue && ! AsOfPropMatcher.Specified)
								{
									_bz = MatchResult.SingleElementSequence(bw);
								}
								else
								{
									yield break;
								}
								foreach ( var ca in _bz)
								{
									bw = ca;
									yield return bw;
								}
							}
						}
					}
				}
			}
			public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
			{
				builder.Append("(");
				builder.Append("" + "TdTimeOptionExpression" + " " + "_");
				builder.Append(": (");
				builder.Append("" + "(");
				builder.Append("" + "@`_.TdTimeOption1`" + " :");
				this.TdTimeOption1PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.And`" + " :");
				this.AndPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.TdTimeOption2`" + " :");
				this.TdTimeOption2PropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append("" + "&");
				builder.Append("" + "(");
				builder.Append("" + "@`_.AsOf`" + " :");
				this.AsOfPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}
		}
		public partial class TdTimeOptionTransactionTimeMatcher : Zenletia.Common.Tools.Matching.BaseTypeMatcher
		{
			private Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher;
			private Zenletia.Common.Tools.Matching.IMatcher TransactiontimePropMatcher;
			private Zenletia.Common.Tools.Matching.OptionMatcher AsOfPropMatcher;
			public TdTimeOptionTransactionTimeMatcher(Zenletia.Common.Tools.Matching.OptionMatcher KeywordPropMatcher, Zenletia.Common.Tools.Matching.IMatcher TransactiontimePropMatcher, Zenletia.Common.Tools.Matching.OptionMatcher AsOfPropMatcher)
			{
				this.KeywordPropMatcher = KeywordPropMatcher;
				this.TransactiontimePropMatcher = TransactiontimePropMatcher;
				this.AsOfPropMatcher = AsOfPropMatcher;
			}
		}
	}
}
