using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    /// <summary>
    /// Marks <c>OPENQUERY(&lt;linked server&gt;, '&lt;pass-through query&gt;')</c>
    /// references that can be unwrapped into their self-contained pass-through
    /// query, so the code generator prints a plain derived table instead.
    /// </summary>
    /// <remarks>
    /// <para>
    /// <c>FROM OPENQUERY(src, 'SELECT a, b FROM dbo.t WHERE a > 1') AS t</c> is
    /// semantically identical to <c>FROM (SELECT a, b FROM dbo.t WHERE a > 1) AS t</c>.
    /// Only the pass-through string is used.
    /// </para>
    /// <para>
    /// Only the self-contained shape is taken. A pass-through query that cannot
    /// be extracted, parsed or recognised as self-contained is left untouched.
    /// </para>
    /// </remarks>
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class TSqlOpenQueryUnwrapPreProcess : BaseSearchAstDelegate<SqlTableValuedFunctionCall, TSqlPreProcessContext>
    {
        /// <summary>
        /// Null when no customizer is exported, because the import allows a default.
        /// </summary>
        private readonly ISqlParsingErrorMessageCustomizer errorMessageCustomizer;

        [ImportingConstructor]
        public TSqlOpenQueryUnwrapPreProcess(
            [Import(AllowDefault = true)] ISqlParsingErrorMessageCustomizer errorMessageCustomizer)
        {
            this.errorMessageCustomizer = errorMessageCustomizer;
        }

        protected override bool IsApplicable(SqlTableValuedFunctionCall node, TSqlPreProcessContext ctx)
        {
            // Only the function identity is checked here; the argument shape is checked in
            // EnterNodeLogic.
            return TSqlOpenQueryUnwrapUtils.IsOpenQueryCall(node);
        }

        protected override void EnterNodeLogic(SqlTableValuedFunctionCall node, TSqlPreProcessContext ctx)
        {
            string passThroughQuery;
            // Each failed step returns before marking, so the call is printed as written.
            if (!TSqlOpenQueryUnwrapUtils.TryGetPassThroughQuery(node, out passThroughQuery))
            {
                return;
            }

            IAst parsedQuery;
            if (!TSqlOpenQueryUnwrapUtils.TryParsePassThroughQuery(passThroughQuery, errorMessageCustomizer, out parsedQuery))
            {
                return;
            }

            // Only a query that stands alone becomes a derived table; parsing it is not enough.
            if (!TSqlOpenQueryUnwrapUtils.IsSelfContainedQuery(parsedQuery))
            {
                return;
            }

            // Only the mark is set here; the code generator does the rewrite.
            TSqlDecorations.MarkAsUnwrappableOpenQuery(node, ctx.ItemInstance);
        }
    }
}
