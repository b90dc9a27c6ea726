/*
 * Marks Oracle C and Java call specifications with the ObjectTypeUnsupported issue through the
 * base replacer, but only when the context targets Snowflake Scripting.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
	[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
	public class OraToSSCallSpecificationReplacer :
		BaseCommentOutEwiReplacer<OraPlCallSpecification, OraToSnowContext>
	{
		public override PriorityLevel SCPriority => PriorityLevel.High;

		protected override bool IsApplicable(OraPlCallSpecification node, OraToSnowContext context)
		{
			// Any other call specification kind is rejected here, whatever the target.
			if (node is not OraPlCDeclaration and not OraPlJavaDeclaration)
			{
				return false;
			}

			return context.IsSnowScriptTarget();
		}

		protected override IssueName IssueToApply(OraPlCallSpecification node, OraToSnowContext ctx)
			=> IssueName.ObjectTypeUnsupported;
	}
}
