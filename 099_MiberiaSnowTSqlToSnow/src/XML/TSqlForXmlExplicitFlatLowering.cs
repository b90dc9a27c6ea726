using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Declarations;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;
using Miberia.Transact.Script.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.XML
{
    /// <summary>
    /// Decides whether a <c>FOR XML EXPLICIT</c> flat select body was admitted for lowering.
    /// </summary>
    public static class TSqlForXmlExplicitFlatLowering
    {
        /// <summary>
        /// Mode keyword for FOR XML; kept here so callers compare against one spelling.
        /// </summary>
        internal const string ExplicitMode = "EXPLICIT";

        /// <summary>
        /// True for a non-null Transact node carrying the admitted decoration when no declaration is superseded.
        /// </summary>
        public static bool IsLowered(ICompound node, TSqlToSnowContext ctx, ITSqlSupersededDeclarationCensus census)
        {
            // Every condition must hold; a superseded declaration or a non-Transact source leaves
            // the node unlowered even when the admitted decoration is present.
            return node is not null
                && !census.HasSupersededDeclaration
                && string.Equals(ctx.SourceLanguage, "Transact", StringComparison.OrdinalIgnoreCase)
                && TSqlDecorations.GetFlatForXmlExplicitAdmitted(node, ctx.ItemInstance);
        }
    }
}
