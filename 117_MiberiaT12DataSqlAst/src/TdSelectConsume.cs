using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    ///    Represents a SELECT AND CONSUME query in the abstract syntax tree.
    /// </summary>
    [GrammarElementAttribute("SELECT AND CONSUME")]
    [CategoryAttribute("Query")]
    public partial class TdSelectConsume : SqlSelect, IT12DataAst
    {
        /// <summary>
        ///    Gets the SqlKeyword token after the SELECT keyword. Always "And".
        /// </summary>
        [AfterAttribute("Select")]
        public readonly AnsiSql.AST.SqlKeyword And;

        /// <summary>
        ///   Gets the TdKeyword token after the AND keyword. Always "Consume".
        /// </summary>
        [AfterAttribute("And")]
        public readonly TdKeyword Consume;

        /// <summary>
        ///   Gets the TdKeyword token after the CONSUME keyword. Always "Top".
        /// </summary>
        [AfterAttribute("Consume")]
        public readonly TdKeyword Top;

        /// <summary>
        ///    Gets the SqlExpr token representing the 'One' value in the SELECT AND CONSUME statement.
        /// </summary>
        [AfterAttribute("Top")]
        public readonly AnsiSql.AST.SqlExpr One;

        /// <summary>
        ///    Constant for the SelectConsume NodeName.
        /// </summary>
        public const string NodeName = "SelectConsume";
    }
}
