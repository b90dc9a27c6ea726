using System.Linq;

namespace Miberia.AnsiSql.AST
{
    public partial class SqlSelect : ISqlReferencingElement, ISqlDataInsertionQuery, ISqlCoverableElement
    {
        /// <summary>
        /// Gets the category of the code unit.
        /// </summary>
        public string CodeUnitCategory { get { return "DQL"; } }

        /// <summary>
        /// Gets the kind of the element.
        /// </summary>
        public ElementKind GetElementKind()
        {
            return ElementKind.Select;
        }

        /// <summary>
        /// Tries to get the <c>INTO</c> clause of the select, either from the body or from its start options.
        /// </summary>
        /// <param name="into">The <c>INTO</c> clause, when found.</param>
        /// <returns><c>true</c> when the select has an <c>INTO</c> clause.</returns>
        public bool TryGetIntoClause(out SqlInto into)
        {
            // The body's own INTO clause takes precedence; the start options are searched only
            // when the body has none.
            into = SelectBody.IntoClause;
            if (into is null)
                into = (SqlInto)SelectBody.StartOptions.FirstOrDefault(x => x is SqlInto);
            return into is not null;
        }

        /// <summary>
        /// Determines whether the select returns exactly one column that is not an asterisk.
        /// </summary>
        public bool IsSingleColumnQuery()
        {
            // Zero columns and two or more columns both count as not single-column.
            if (SelectBody.Columns.Count != 1)
                return false;
            // A lone column that selects all columns through an asterisk can expand to many
            // columns, so it does not count as a single column.
            return !(SelectBody.Columns.First is ISqlSelectAllColumns allColumns && allColumns.HasAsterisk);
        }

        /// <summary>
        /// Gets the coverage kind of the node.
        /// </summary>
        public CoverageKind? CoverageKind { get { return Miberia.AnsiSql.AST.CoverageKind.DQL_SELECT; } }

        /// <summary>
        /// Gets the coverage traits of the node.
        /// </summary>
        public CoverageTraits CoverageTraits { get { return CoverageTraits.Query; } }
    }
}
