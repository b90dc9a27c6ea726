using System.ComponentModel.Composition;

using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Assessment.Interfaces;

using System.Collections.Generic;
using Miberia.Snow.AnsiToSnow;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.PgToSnow;

namespace Miberia.Snow.RSToSnow
{
    /// <summary>
    /// Replaces refcursor out parameters with temporary tables
    /// Also collects refcursor types for processing in a later stage
    /// </summary>
    [Export("RS->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    public class RSCursorOutParameterReplacer
        : SingleReplaceAstDelegate<SqlParameterDeclarationValue, SqlParameterDeclarationValue, RSToSnowContext>
    {

        /// <summary>
        /// Collects cursor types for processing in a later stage
        /// </summary>
        private readonly IOutCursorTypeCollector CursorTypeCollector;

        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.High + 1;

        [ImportingConstructor]
        public RSCursorOutParameterReplacer(
            [Import(AllowDefault = true)] IOutCursorTypeCollector cursorTypeCollector
            )
        {
            // May be null when no collector is composed; BeforeChildren then skips collection.
            this.CursorTypeCollector = cursorTypeCollector;
        }

        /// <inheritdoc />
        protected override bool IsApplicable(SqlParameterDeclarationValue node, RSToSnowContext context)
        {
            // Both conditions are needed: IN refcursor parameters and OUT parameters of other
            // types stay unchanged.
            return node.IsInOutOrOut() && IsRefcursorType(node);
        }

        /// <inheritdoc />
        protected override void BeforeChildren(SqlParameterDeclarationValue node, RSToSnowContext ctx)
        {
            //Adding all cursor types to collector which will output in a later stage
            CursorTypeCollector?.AddCursor(node.ColumnType.GetTypeName());
        }

        /// <inheritdoc />
        protected override SqlParameterDeclarationValue NewNode(SqlParameterDeclarationValue node, RSToSnowContext ctx)
        {
            // Only the type changes; the parameter keeps its name so the body's references still
            // resolve, now to a temp table name.
            var tempTableType = Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.VARCHAR));
            return Sql.ParameterDeclarationValue(tempTableType, name: node.Name.Value);
        }

        /// <summary>
        /// Checks if a node has cursor type or is an alias to cursor type based on Cursor Types Mappings array
        /// </summary>
        /// <param name="node">node to be checked</param>
        /// <returns>a boolean value indicating result</returns>
        private static bool IsRefcursorType(SqlParameterDeclarationValue node)
        {
            return CursorTypes.Contains(node.ColumnType.GetTypeName());
        }

        /// <summary>
        /// Case-insensitive, so REFCURSOR and RefCursor match too; user type aliases of these names
        /// are not in this set and are not detected.
        /// </summary>
        private static readonly HashSet<string> CursorTypes = new (System.StringComparer.OrdinalIgnoreCase) { "sys_refcursor", "cursor", "refcursor" };
    }
}
