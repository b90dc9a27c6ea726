namespace Miberia.T12Data.Script.Ast
{
    public enum LiteralKind
    {
        String,
        Integer,
        Real,
        Null,
        NlString,
        // The kinds the script parser gives literals that are not strings: Number for integer and
        // hexadecimal constants, Ident for names, Other for the rest.
        Number,
        Ident,
        Other,
    }

    /// <summary>
    /// Members are implicit from zero, so Deference is the default. LAST equals the operator count
    /// and must stay last.
    /// </summary>
    public enum Operator
    {
        // Added: the script parser gives this to an operator token its map does not hold; -1 keeps
        // Deference at zero and every other member where it was.
        _IDENTITY = -1,
        Deference,
        Concatenation,
        Equals,
        LessThan,
        GreaterThan,
        LtEquals,
        GtEquals,
        NonEquals,
        Star,
        Point,
        Or,
        And,
        Not,
        Plus,
        Minus,
        Multiply,
        Divide,
        /// <summary>
        /// In is also a Keyword member. The two enums are unrelated numerically.
        /// </summary>
        In,
        LAST,
    }

    /// <summary>
    /// Members run from zero. LAST equals the number of distinct values, not the number of names.
    /// </summary>
    public enum Punctuator
    {
        Dollar,
        Slash,
        Comma,
        /// <summary>
        /// Comma1 and Comma2 are aliases with the same value as Comma. Lpar therefore follows Comma
        /// directly, and ToString on any of the three may give any of the three names.
        /// </summary>
        Comma1 = Comma,
        Comma2 = Comma,
        Lpar,
        Rpar,
        Lbrack,
        Rbrack,
        Semicolon,
        Apostrophe,
        Dot,
        Pipe,
        Colon,
        LAST,
    }
}
