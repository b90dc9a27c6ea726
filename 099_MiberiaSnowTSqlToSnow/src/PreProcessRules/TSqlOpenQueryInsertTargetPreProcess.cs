using System.ComponentModel.Composition;
using System.Collections.Generic;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

    /// <summary>
    /// Lifts a table reference hidden inside an <c>INSERT INTO OPENQUERY</c>
    /// target into an ordinary insert target.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <c>INSERT INTO OPENQUERY(src, 'pass-through query') (...) SELECT</c> hides
    /// its real target in a quoted string inside the grammar's
    /// <c>SqlTableValuedFunctionCall</c> slot. This rule extracts the
    /// pass-through query, parses it, resolves its base table and records it
    /// on the insert with a decoration, so the code generator can print a plain
    /// <c>INSERT INTO &lt;table&gt;</c>.
    /// </para>
    /// <para>
    /// A target that cannot be established is left untouched.
    /// </para>
    /// </remarks>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenQueryInsertTargetPreProcess : BaseSearchAstDelegate<TSqlInsertIntoBodyStatement, TSqlPreProcessContext>
    {
        /// <summary>
        /// Null when no customizer is exported, because the import allows a default; it is handed
        /// to the pass-through parser as is.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public TSqlOpenQueryInsertTargetPreProcess(
            [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        /// <summary>
        /// Runs the same target check as EnterNodeLogic, so only inserts into an OPENQUERY target
        /// reach the logic below.
        /// </summary>
        protected override bool IsApplicable(TSqlInsertIntoBodyStatement node, TSqlPreProcessContext ctx)
        {
            SqlTableValuedFunctionCall call;
            return TSqlOpenQueryInsertTargetUtils.TryGetOpenQueryInsertTarget(node, out call);
        }

        protected override void EnterNodeLogic(TSqlInsertIntoBodyStatement node, TSqlPreProcessContext ctx)
        {
            SqlTableValuedFunctionCall openQueryCall;
            // Rechecked here because the call itself is needed and IsApplicable does not hand it
            // over.
            if (!TSqlOpenQueryInsertTargetUtils.TryGetOpenQueryInsertTarget(node, out openQueryCall))
            {
                return;
            }

            List<string> explicitColumns;
            // Returning false means the explicit column list cannot be read, which leaves the
            // insert untouched; an empty list means there is none.
            if (!TSqlOpenQueryInsertTargetUtils.TryGetTargetColumnList(openQueryCall, out explicitColumns))
            {
                return;
            }

            string passThroughQuery;
            if (!TSqlOpenQueryUnwrapUtils.TryGetPassThroughQuery(openQueryCall, out passThroughQuery))
            {
                return;
            }

            IAst parsedQuery;
            if (!TSqlOpenQueryUnwrapUtils.TryParsePassThroughQuery(passThroughQuery, errorMessageCustomizer, out parsedQuery))
            {
                return;
            }

            string targetTableName;
            List<string> projectedColumns;
            // The projected columns come from the pass-through select and are used only when
            // neither column list is written.
            if (!TSqlOpenQueryInsertTargetUtils.TryResolveBaseTable(parsedQuery, out targetTableName, out projectedColumns))
            {
                return;
            }

            // Columns written inside OPENQUERY win. If the outer insert has its own column list,
            // an empty list is recorded so that list is kept. Otherwise the pass-through
            // projection is used, so OPENQUERY(s, 'SELECT a, b FROM t') gives a and b.
            var targetColumns = explicitColumns.Count > 0
                ? explicitColumns
                : node.GetInsertColumnList() != null
                    ? new List<string>()
                    : projectedColumns;

            TSqlDecorations.SetOpenQueryInsertTarget(node, ctx.ItemInstance, targetTableName, targetColumns);
        }
    }
