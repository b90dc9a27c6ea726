/*
 * Matches a SqlXmlTableFunction node property by property and backtracks through every combination
 * of sub-matches. XmlNamespace and Comma are optional, and Expr and Options are always matched.
 * Each nested loop passes the bindings from the previous property on to the next one, and each
 * complete pass yields one result. GenerateMatchinePattern writes this structure as text.
 */
using System.Collections.Generic;
using System.Text;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.AnsiSql.AST.AMG
{
	public abstract partial class MatcherProcessor : BaseMatcherProcessor
	{
		public partial class SqlXmlTableFunctionMatcher : BaseTypeMatcher
		{
			/// <summary>
			/// Other types and null yield nothing.
			/// </summary>
			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
			{
				IMatchResult auxBs = currBs;
				if(compound is SqlXmlTableFunction)
				{
					var c = (SqlXmlTableFunction)compound;
					
					IEnumerable<IMatchResult> xmlNamespaceSeq;	
						// A present value needs a specified sub-matcher and an absent value an
						// unspecified one. Absent plus unspecified passes the bindings through
						// once. Any other pairing ends the whole sequence.
						if(c.XmlNamespace.HasValue && XmlNamespacePropMatcher.Specified)
						{
							xmlNamespaceSeq = XmlNamespacePropMatcher.Matcher.MultiMatchCompound(c.XmlNamespace.Value, auxBs, ctxt);
						}
						else if(!c.XmlNamespace.HasValue &&  XmlNamespacePropMatcher.Specified == false)
						{
							xmlNamespaceSeq = MatchResult.SingleElementSequence(auxBs);
						}
						else yield break;
					foreach ( IMatchResult auxBs0 in xmlNamespaceSeq )
					{
					// auxBs is reset from each loop variable, so an outer loop's next candidate
					// never sees bindings left behind by inner loops.
					auxBs = auxBs0;

					IEnumerable<IMatchResult> commaSeq;	
						if(c.Comma.HasValue && CommaPropMatcher.Specified)
						{
							commaSeq = CommaPropMatcher.Matcher.MultiMatchAtom(c.Comma.Value, auxBs, ctxt);
						}
						else if(!c.Comma.HasValue &&  CommaPropMatcher.Specified == false)
						{
							commaSeq = MatchResult.SingleElementSequence(auxBs);
						}
						else yield break;
					foreach ( IMatchResult auxBs1 in commaSeq )
					{
					auxBs = auxBs1;
					// Example: two namespace results, one comma result, three Expr results and one
					// Options result produce six yields.
					foreach ( IMatchResult auxBs2 in ExprPropMatcher.MultiMatchCompound(c.Expr, auxBs, ctxt) )
					{
					auxBs = auxBs2;
					foreach ( IMatchResult auxBs3 in OptionsPropMatcher.MultiMatch(0, c.Options, auxBs, ctxt) )
					{
					auxBs = auxBs3;
					yield return auxBs;
					} // options sequence
					}
					} //comma
					} //xml namespace
				} // end is
			} // end MultiMatchCompound

			/// <summary>
			/// Produces "(SqlXmlTableFunction _: (...&amp;...&amp;...&amp;...))". Each part binds
			/// one property, as in @`_.Expr`, and the parts are joined with &amp;.
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder)
			{
				builder.Append("(");
					builder.Append("SqlXmlTableFunction _");
					builder.Append(": (");
						builder.Append("(");builder.Append("@`_.XmlNamespace` :");XmlNamespacePropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
						builder.Append("&");builder.Append("(");builder.Append("@`_.Comma` :");CommaPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
						builder.Append("&");builder.Append("(");builder.Append("@`_.Expr` :");ExprPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
						builder.Append("&");builder.Append("(");builder.Append("@`_.Options` :");OptionsPropMatcher.GenerateMatchinePattern(builder);builder.Append(")");
					builder.Append(")");
				builder.Append(")");
			} // end GenerateMatchinePattern
		}
	}
}
