/*
 * Rewrites a one-argument CREATEXML call on the built-in XML type into PARSE_XML with the argument
 * list converted, and marks it with a constructor-transformation issue. It also deletes the call's
 * name from the missing-object set recorded on the enclosing code unit. Without that step, the
 * rewritten call would still be reported as a missing dependency.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.OraToSnow;
using Miberia.Snow.OraToSnow.Utilities;
using Miberia.SnowFlake.Sql.Ast;
using System.ComponentModel.Composition;


namespace Miberia.Snow.OraToSnow.Functions 
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraXmlTypeCreateXmlReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        private const string MethodName = "CREATEXML";

        protected override object SelectionKey => MethodName;

        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Normal;

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            // Only the one-argument form is handled here. Other counts go to
            // OraXmlTypeCreateXmlNotSupportedReplacer.
            return node.ArgumentList.Arguments.Count == 1 &&
                node.Name is ISqlName sqlName &&
                OraCustomTypeUsageTransformationUtils.IsBuiltInXmlTypeMember(sqlName, MethodName);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var replacement = OraXmlFunctionCallBuilder.Call("PARSE_XML", node.ArgumentList.Copy(null, ctx));
            // The original node is passed because its name is the one that appears in the
            // missing-object set.
            RemoveFalseMissingDependency(node, ctx);
            EwiProcessor.AddEwiDecoration(replacement, ctx, Snow.Issues.IssueName.ConstructorTransformationNotSupported);
            return replacement;
        }

        /// <summary>
        /// Missing-object entries are read from the current code unit's original compound node and
        /// changed in place.
        /// </summary>
        private static void RemoveFalseMissingDependency(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            if (node.Name is not ISqlName sqlName)
                return;

            // Without a current code unit, or when its original node is not a compound, there is
            // no set to clean.
            if (ctx.CodeUnitInformationHierarchy?.GetCurrentCodeUnit()?.OriginalNode is not ICompound currCompound)
                return;

            var missingObjects = Snow.Common.Decorations.GetMissingObjects(currCompound, ctx.ItemInstance);
            // Null means no missing objects were recorded for this compound.
            if (missingObjects == null)
                return;

            // Double quotes are stripped from both sides and case is ignored, so quoted and
            // unquoted spellings in any case compare equal. Every matching entry is removed.
            string normalizedName = Snow.Common.NameManipulationUtils.RemoveDoubleQuotes(sqlName.GetName(NameFormat.Source));
            missingObjects.RemoveWhere(entry =>
                string.Equals(Snow.Common.NameManipulationUtils.RemoveDoubleQuotes(entry), normalizedName, System.StringComparison.OrdinalIgnoreCase));
        }
    }
}
