using Miberia.Assessment.AssessmentMode.Attributes;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System.Linq;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Base type for constraints that appear in ALTER TABLE; the concrete constraint kinds derive
    /// from it.
    /// </summary>
    [Category("DDL", true, false)]
    [GrammarElement("ALTER TABLE table_constraint", true)]
    public abstract class SqlTableConstraint : SqlCompound
    {
        public const string NodeName = "TableConstraint";

        /// <summary>
        /// Default reports no constraint kind and no columns; subclasses that carry columns
        /// override it.
        /// </summary>
        public virtual (SqlConstraintType Kind, IEnumerable<string> Columns) GetConstraintInfo()
            => (SqlConstraintType.None, Enumerable.Empty<string>());

                [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlTableConstraint"/> instance with the specified tracker token.</summary>
        protected SqlTableConstraint(int __filler)
            : base(0)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new error node instance of type <see cref="SqlTableConstraint"/> with the specified location information and an optional tracker token.</summary>
        protected SqlTableConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlTableConstraint"/> instance as an error node from unmatched text.</summary>
        protected SqlTableConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlTableConstraint"/> error node instance with source code location.</summary>
        protected SqlTableConstraint(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        /// <summary>Initializes a new <see cref="SqlTableConstraint"/> instance from an atom.</summary>
        protected SqlTableConstraint(PlainAtom node)
            : base(node)
        {
        }
    }
}
