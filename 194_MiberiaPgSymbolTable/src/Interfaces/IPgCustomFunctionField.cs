using Miberia.AnsiSql.AST;

namespace Miberia.Pg.SymbolTable.Interfaces
{
    /// <summary>
    /// Interface that declares fields expecting to be a <see cref="SqlParameterList"/>
    /// and <see cref="SqlLanguageName"/>.
    /// </summary>
    public interface IPgCustomFunctionField
    {
        /// <summary>
        /// Gets or sets the list of parameters in the current object.
        /// </summary>
        SqlParameterList Parameters { get; set; }

        /// <summary>
        /// Gets or sets the language name associated with this instance.
        /// </summary>
        SqlLanguageName Language { get; set; }
    }
}
