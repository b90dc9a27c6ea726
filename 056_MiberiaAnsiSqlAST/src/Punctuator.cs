/*
 * Punctuators numbered from 0; Lpar2, Rpar2, Comma1 and Comma2 alias Lpar, Rpar and Comma, and the
 * count resumes after them, so Comma is 8 and Colon 9.
 */
#pragma warning disable 0162
#pragma warning disable 1591

using System;

namespace Miberia.AnsiSql.AST {
public enum Punctuator {
	Lbrace, Rbrace, Lbracket, LbracketTri, Rbracket, RbracketTri, Lpar, Rpar, 
	Lpar2 = Lpar, Rpar2 = Rpar, Comma, Comma1 = Comma, Comma2 = Comma, Colon, 
	Semicolon, Ltype, Rtype, Destructor, Nullable, Pointer, Singlequote, Quote, 
	At, QuestionMark, Percent, ExclamationMark, DoubleDollarSign, DoubleLT, 
	DoubleGT, DoubleDot, DollarSign, Or, _last
}
} // namespace Miberia.AnsiSql.AST
