/*
 * Matches a TdsFLDataEncryption node through its single compound DataEncryption property, using
 * one injected matcher. Match gets a single result, MultiMatchCompound gets a lazy sequence of
 * alternatives, and GenerateMatchinePattern produces the pattern text.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Miberia.T12Data.Script.Ast.AMG {
	public abstract partial class MatcherProcessor : BaseMatcherProcessor{
		public class TdsFLDataEncryptionMatcher: BaseTypeMatcher {
			private IMatcher DataEncryptionPropMatcher;
			public TdsFLDataEncryptionMatcher(IMatcher DataEncryptionPropMatcher) {
				this.DataEncryptionPropMatcher = DataEncryptionPropMatcher;
			}

			public override IMatchResult Match(ICompound compound) {
				IMatchResult mr;
				if (compound is TdsFLDataEncryption) {
					TdsFLDataEncryption c = (TdsFLDataEncryption)compound;
					mr = new MatchResult(true);
					IMatchResult cmrDataEncryptionProp = DataEncryptionPropMatcher.MatchCompound(c.DataEncryption);
					// The child's own failure result is returned, so the caller sees what the
					// child reported rather than MatchResult.Fail.
					if(!cmrDataEncryptionProp.Success) { return cmrDataEncryptionProp; }
					mr = mr.Combine(cmrDataEncryptionProp);
				} else mr = MatchResult.Fail;
				return mr;
			}


			public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt){
				IMatchResult nextBs = currBs;
				if (compound is TdsFLDataEncryption) {
					TdsFLDataEncryption c = (TdsFLDataEncryption)compound;
					// Each child result is forwarded as soon as it is produced. A node of another
					// type yields an empty sequence.
					foreach (IMatchResult mr in DataEncryptionPropMatcher.MultiMatchCompound(c.DataEncryption, nextBs, ctxt)) {
						nextBs = mr;
						yield return nextBs;
					}
				}
			}
			/// <summary>
			/// Output has the shape "(TdsFLDataEncryption _: ((@`_.DataEncryption` : &lt;child
			/// pattern&gt;)))".
			/// </summary>
			public override void GenerateMatchinePattern(StringBuilder builder) {				builder.Append("("); 
				builder.Append("TdsFLDataEncryption _");
				builder.Append(": (");
				builder.Append("("); 
				builder.Append("@`_.DataEncryption` :");
				DataEncryptionPropMatcher.GenerateMatchinePattern(builder);
				builder.Append(")");
				builder.Append(")");
				builder.Append(")");
			}

			
		}

	}

}
