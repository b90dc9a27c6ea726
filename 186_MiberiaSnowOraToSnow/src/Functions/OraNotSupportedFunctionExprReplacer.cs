/*
 * Flags calls to unsupported functions. The XML function names from OracleXmlFunctions plus five
 * fixed names are returned as selection keys, and calls from built-in packages are excluded by
 * IsApplicable. An issue is added only when a decoration marks the call for transformation: XML
 * function names get the XMLTYPE-member issue, and the rest get the generic unsupported-function
 * issue. The node itself is always returned unchanged.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.Snow.OraToSnow.Functions
{
    /// <summary>
    /// Replaces functions that contained elements with custom decorations
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraNotSupportedFunctionExprReplacer : OraSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, OraToSnowContext>
    {
        /// <summary>
        /// Case-insensitive, so the upper-cased name from NewNode matches entries stored in any
        /// case.
        /// </summary>
        private static readonly HashSet<string> XmlFunctions =
            OracleXmlFunctions.XmlFunctions.ToHashSet(StringComparer.OrdinalIgnoreCase);

        private static readonly string[] NonXmlUnsupported =
        [
            "ORA_HASH", "CUBE_TABLE", "VALUE", "NUMTODSINTERVAL", "NUMTOYMINTERVAL"
        ];

        /// <summary>
        /// Must stay declared after XmlFunctions and NonXmlUnsupported: static initializers run in
        /// textual order, so BuildSelectionKeys would otherwise read null fields.
        /// </summary>
        private static readonly object[] Unsupported = BuildSelectionKeys();

        /// <summary>
        /// Optional import; IsApplicable calls it without a null check.
        /// </summary>
        private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

        [ImportingConstructor]
        public OraNotSupportedFunctionExprReplacer([Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
        {
            OraBuiltInPackageUtils = oraBuiltInPackageUtils;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Medium;

        protected override object[] GetSelectionKeys()
        {
            return Unsupported;
        }

        protected override bool IsApplicable(SqlFunctionExpr node, OraToSnowContext context)
        {
            return !OraBuiltInPackageUtils.IsFunctionFromBuiltInPkg(node, context);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, OraToSnowContext ctx)
        {
            var result = node;
            // Without this decoration the call gets no issue.
            if (node.GetDecorationShouldTransformFunction(ctx.ItemInstance))
            {
                if (node.Name is SqlExprName nameExpr)
                {
                    // Upper-cased, e.g. ora_hash becomes ORA_HASH, which is also the issue
                    // argument.
                    var name = nameExpr.GetName().ToUpper();
                    GetWarningMessage(ctx, name, result);
                }
            }

            return result;
        }

        private void GetWarningMessage(OraToSnowContext ctx, string name, SqlFunctionExpr node)
        {
            IssueName issueToApply = XmlFunctions.Contains(name)
                ? IssueName.XmlTypeMemberNotSupported
                : IssueName.FunctionNotSupported;
            EwiProcessor.AddEwiDecoration(node, ctx, issueToApply, args: name);
        }

        private static object[] BuildSelectionKeys() =>
            XmlFunctions.Concat(NonXmlUnsupported).Cast<object>().ToArray();
    }
}
