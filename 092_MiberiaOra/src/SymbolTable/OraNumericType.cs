namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Enum for the Numeric Types of PL/SQL
    /// </summary>
    public enum OraNumericType
    {
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Bigint.
        /// </summary>
        Bigint = 40,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Bit.
        /// </summary>
        Bit = 44,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Decimal.
        /// </summary>
        Decimal = 145,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is an Integer.
        /// </summary>
        Int = 270,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Numeric.
        /// </summary>
        Numeric = 192,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Smallint.
        /// </summary>
        Smallint = 516,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Tinyint.
        /// </summary>
        Tinyint = 568,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Float.
        /// </summary>
        Float = 213,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Real.
        /// </summary>
        Real = 451,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Decimal Floating Point Type.
        /// </summary>
        DecFloat = 144,
        /// <summary>
        /// The Abstract Syntax Tree (AST) node is a Number.
        /// </summary>
        Number = 379
    }
}
