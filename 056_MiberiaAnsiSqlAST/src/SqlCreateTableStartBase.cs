/*
 * Abstract base for the opening of a table-creating statement node, holding the optional OR
 * REPLACE, table scope and IF NOT EXISTS parts around a TABLE keyword. Subclasses set these
 * members through the member-taking constructors. The public Copy forwards to the abstract
 * CopyCreateTableStartBase hook, so code typed against the base still gets a copy of the concrete
 * node type. The constructors that take only a location, an error flag, raw text or a single atom
 * leave all four members at their defaults.
 */
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    public abstract class SqlCreateTableStartBase : SqlCompound, ISqlCreateTableStart {
        public readonly /*?*/Option<SqlOrReplace> OrReplace;
        public readonly /*?*/Option<SqlTableScope> TableScope;
        public readonly SqlKeyword Table;
        public readonly /*?*/Option<SqlIfNotExists> IfNotExists;

        public const string NodeName = "CreateTableStartBase";

        /// <summary>
        /// Returns the wrapped value without checking HasValue, so callers test OrReplace.HasValue
        /// first when the clause may be absent.
        /// </summary>
        public SqlOrReplace GetOrReplace() {
            return this.OrReplace.Value;
        }

        public SqlIfNotExists GetIfNotExists() {
            return this.IfNotExists.Value;
        }

        [ExcludeFromCodeCoverage]
        public SqlCreateTableStartBase Copy(Option<SqlOrReplace>? orReplace = null, Option<SqlTableScope>? tableScope = null, Option<SqlIfNotExists>? ifNotExists = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            return this.CopyCreateTableStartBase(orReplace, tableScope, ifNotExists, trackerTokenSource);
        }
        [ExcludeFromCodeCoverage]
        protected abstract SqlCreateTableStartBase CopyCreateTableStartBase(Option<SqlOrReplace>? orReplace, Option<SqlTableScope>? tableScope, Option<SqlIfNotExists>? ifNotExists, ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(/*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists, int __filler) : base(0) {
            OrReplace = orReplace;
            TableScope = tableScope;
            Table = table;
            IfNotExists = ifNotExists;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(ref LocationInfo locationInfo, /*?*/Option<SqlOrReplace> orReplace, /*?*/Option<SqlTableScope> tableScope, SqlKeyword table, /*?*/Option<SqlIfNotExists> ifNotExists)
          : base(ref locationInfo, false) {
            OrReplace = orReplace;
            TableScope = tableScope;
            Table = table;
            IfNotExists = ifNotExists;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(Sequence<PlainAtom> text)
          : base(text) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
        }

        [ExcludeFromCodeCoverage]
        protected SqlCreateTableStartBase(PlainAtom node)
          : base(node) {
        }
    }

}
