using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.AnsiToSnow;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Pg.Sql.Ast;
using Miberia.RS.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Replaces OPEN statements for refcursor out parameters with a temporary table for the cursor query.
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    public class RSOpenRefcursorOutParameterReplacer
        : SingleReplaceAstDelegate<RSStat, RSStat, RSToSnowContext>
    {
        private readonly IOutParameterHelper OutParameterHelper;
        private static RSEmit RS => RSEmit.Instance;

        [ImportingConstructor]
        public RSOpenRefcursorOutParameterReplacer(
            [Import(AllowDefault = true)] IOutParameterHelper outParameterHelper)
        {
            this.OutParameterHelper = outParameterHelper;
        }

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High + 1;

        /// <inheritdoc />
        protected override bool IsApplicable(RSStat node, RSToSnowContext context)
        {
            var pgOpen = node.Stat as PgCursorOpen;
            if ( pgOpen == null )
                return false;

            // Check if FOR query is SELECT (not EXECUTE)
            var forClause = pgOpen.ForQueryOrExecute.ForQueryOrExecute;
            // OPEN ... FOR EXECUTE has no static query to materialise, so it is left for other
            // handling.
            if ( forClause is not SqlSelect )
                return false;

            // Check if cursor is an out parameter
            return IsOutParameter(pgOpen.CursorName, context);
        }

        /// <inheritdoc />
        protected override RSStat NewNode(RSStat node, RSToSnowContext ctx)
        {
            var openCursor = (PgCursorOpen) node.Stat;
            var cursorName = openCursor.CursorName;
            // The cast holds because IsApplicable only accepts a SqlSelect here.
            var query = (SqlQuery) openCursor.ForQueryOrExecute.ForQueryOrExecute;

            // Build temp table for the cursor query
            var sqlStat = OutParameterHelper.BuildTempTableForCursor(cursorName, query);

            return RS.Stat(sqlStat);
        }

        private static bool IsOutParameter(SqlName name, RSToSnowContext context)
        {
            // Resolve cursor name to parameter symbol
            var paramName = name.GetName(NameFormat.SimpleQualified);
            var parameterSymbol = context.SymbolResolver.GetSymbol<IParameterSymbol>(paramName);
            // IN parameters and local cursor variables fall through to false and keep their OPEN
            // statement; an unresolved name also gives false.
            return parameterSymbol?.Mode is ParameterModeKind.Out or ParameterModeKind.InOut;
        }
    }

}
