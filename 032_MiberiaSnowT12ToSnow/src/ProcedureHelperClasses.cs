/*
 * Holds helper state for procedure conversion. LabelSection is a plain holder pairing a label name
 * with its statements and a flag for a trailing return. CursorsWithReturnInformation tracks
 * cursors by name in several sets: cursors declared with return, opened cursors, role catalog
 * cursors, and inline declarations for dynamic SQL statements. A cursor becomes returnable only
 * when RegisterReturnableCursor runs after AddCursorWithReturn has recorded the same name, so the
 * order of those calls matters.
 */
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.Snow.T12ToSnow
{
    public class LabelSection
    {
        public LabelSection(string labelName, ISqlStatement[] labelSectionStats, bool returnStatementNeedsToBeAddedAtLast)
        {
            this.LabelName = labelName;
            this.LabelSectionStats = labelSectionStats;
            this.ReturnStatementNeedsToBeAddedAtLast = returnStatementNeedsToBeAddedAtLast;
        }

        public string LabelName { get; set; }
        public bool ReturnStatementNeedsToBeAddedAtLast { get; set; }
        public ISqlStatement[] LabelSectionStats { get; set; }
    }

    public class CursorsWithReturnInformation
    {
        /// <summary>
        /// Keyed by statement name with the default, case-sensitive string comparer, unlike the two
        /// cursor sets below.
        /// </summary>
        private readonly Dictionary<string, SfInlineDeclaration> dynamicSQLcursorDeclarations;
        private HashSet<string> OpenedCursors { get; }
        private HashSet<string> RoleCatalogCursors { get; }

        public CursorsWithReturnInformation()
        {
            CursorsWithReturn = new List<string>();
            CursorsWithReturnAndOpen = new List<string>();
            ReturnableCursor = null;
            dynamicSQLcursorDeclarations = new Dictionary<string, SfInlineDeclaration>();
            OpenedCursors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            RoleCatalogCursors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        }

        public List<string> CursorsWithReturnAndOpen { get; set; }
        /// <summary>
        /// True once two or more names have been promoted; registering the same name twice also
        /// counts twice.
        /// </summary>
        public bool HasMultipleReturnableCursors => this.CursorsWithReturnAndOpen.Count > 1;
        public bool HasReturnableCursors => this.CursorsWithReturnAndOpen.Any();
        public string ReturnableCursor { get; private set; }
        private List<string> CursorsWithReturn { get; set; }

        /// <summary>
        /// A later declaration for the same statement name replaces the earlier one.
        /// </summary>
        public void AddCursorWithDynamicSql(string statementName, SfInlineDeclaration cursorDeclaration)
        {
            dynamicSQLcursorDeclarations[statementName] = cursorDeclaration;
        }

        public void AddCursorWithReturn(string cursorWithReturnObject)
        {
            CursorsWithReturn.Add(cursorWithReturnObject);
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unknown name, so callers check
        /// IsReturnableCursorDynamicSqlStatement first.
        /// </summary>
        public SfInlineDeclaration GetCursorDeclaration(string statementName)
        {
            return dynamicSQLcursorDeclarations[statementName];
        }

        public bool IsReturnableCursorDynamicSqlStatement(string statementName)
        {
            return dynamicSQLcursorDeclarations.ContainsKey(statementName);
        }

        public void RegisterOpenedCursor(string cursorName)
        {
            OpenedCursors.Add(cursorName);
        }

        public bool IsOpenedCursor(string cursorName)
        {
            return OpenedCursors.Contains(cursorName);
        }

        public void RegisterRoleCatalogCursor(string cursorName)
        {
            RoleCatalogCursors.Add(cursorName);
        }

        public bool IsRoleCatalogCursor(string cursorName)
        {
            return RoleCatalogCursors.Contains(cursorName);
        }

        /// <summary>
        /// Matches case-insensitively against names from AddCursorWithReturn, but stores the casing
        /// passed here. A name never added with AddCursorWithReturn is ignored.
        /// </summary>
        public void RegisterReturnableCursor(string cursorName)
        {
            if (this.CursorsWithReturn.Contains(cursorName, StringComparer.OrdinalIgnoreCase))
                this.CursorsWithReturnAndOpen.Add(cursorName);
        }


    }
}
