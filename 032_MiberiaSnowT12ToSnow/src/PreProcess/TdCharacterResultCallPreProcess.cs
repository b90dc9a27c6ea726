using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    /// <summary>
    /// Marks calls of unqualified character built-ins whose VARCHAR results are blank-padded by
    /// Teradata, so the emission step can restore the padded result. Only unqualified
    /// spellings resolve to the Teradata built-ins; qualified calls are not marked.
    /// </summary>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TdCharacterResultCallPreProcess : BaseSearchAstDelegate<SqlFunctionExpr, T12PreProcessContext>
    {
        /// <summary>
        /// Name lookup ignores case, so Left and left match the same entry.
        /// </summary>
        private static readonly HashSet<string> CharacterResultFunctions =
            new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "OREPLACE",
            "OTRANSLATE",
            "REGEXP_REPLACE",
            "REGEXP_SUBSTR",
            "STRTOK",
            "LEFT",
            "TO_CHAR"
        };

        protected override bool IsApplicable(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            return IsUnqualifiedCharacterResult(node);
        }

        /// <summary>
        /// The repeated check keeps Visit from marking a node when it is reached without
        /// IsApplicable having run first.
        /// </summary>
        protected override void Visit(SqlFunctionExpr node, T12PreProcessContext ctx)
        {
            if (!IsUnqualifiedCharacterResult(node))
            {
                return;
            }

            TdDecorations.SetCharacterResultCall(node, ctx.ItemInstance);
        }

        private static bool IsUnqualifiedCharacterResult(SqlFunctionExpr node)
        {
            // Only a single-name call matches, so a qualified spelling of the same function is
            // never marked.
            return node.Name is SqlSingleNameExpr name
                && CharacterResultFunctions.Contains(name.Name.Text);
        }
    }
}
