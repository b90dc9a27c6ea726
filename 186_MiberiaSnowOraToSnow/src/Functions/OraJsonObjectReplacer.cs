/*
 * Rewrites an Oracle JSON_OBJECT call as a Snowflake object-construct call, choosing the construct
 * variant from the ON NULL clause so that null-valued members are either kept or dropped as in the
 * source.
 */
using System;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using SqlFunctionExpr = Zenletia.Common.AST.ICompound;
using Zenletia.Common.AST;
using Miberia.Snow.Assessment.Decorations;

namespace Miberia.Snow.OraToSnow.Functions
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraJsonObjectReplacer : OraSingleReplaceAstDelegate<OraJsonObjectFunction, SqlExpr, OraToSnowContext>
    {
        private const string Absent = "ABSENT";
        /// <summary>
        /// NewNode reads JsonObjectContent.Value without checking it, so it relies on this check.
        /// </summary>
        protected override bool IsApplicable(OraJsonObjectFunction node, OraToSnowContext context)
        {
            return node.JsonObjectContent.HasValue;
        }

        protected override SqlExpr NewNode(OraJsonObjectFunction node, OraToSnowContext ctx)
        {
            // With no ON NULL clause this is null and the keep-null default stands; "absent on
            // null" matches ABSENT case-insensitively and selects the plain construct.
            string nullHandling = node.JsonObjectContent.Value.JsonOnNullClause.Value?.AbsentOrNullKeyword.Text;
            var objectContructType = ObjectConstructName.Object_Construct_Keep_Null;
            if (Absent.Equals(nullHandling, StringComparison.OrdinalIgnoreCase))
            {
                objectContructType = ObjectConstructName.Object_Construct;
            }
            return Sf.ObjectConstruct((SfObjectConstructKeyword)objectContructType, node.JsonObjectContent.Value.JsonObjectExpr);
        }
    }
}
