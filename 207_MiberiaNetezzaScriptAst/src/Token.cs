using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

using Zenletia.Common.AST;

namespace Miberia.Netezza.Script.Ast;

/// <summary>
/// Defines the different kinds of Keywords.
/// </summary>
public enum Keyword : int
{
    LAST = 1 // 1
}

/// <summary>
/// Defines the different kinds of Literals.
/// </summary>
public enum LiteralKind : int
{
    /// <summary>
    /// LAST is set apart from the named kinds, and the values from 4 to 5 are unused.
    /// </summary>
    LAST = 6, // 6
    String = 0, // 0
    Integer = 1, // 1
    Real = 2, // 2
    Null = 3 // 3
}

/// <summary>
/// Defines the different kinds of Operators.
/// </summary>
public enum Operator : int
{
    LAST = 1 // 1
}

/// <summary>
/// Defines the different kinds of Punctuators.
/// </summary>
public enum Punctuator : int
{
    /// <summary>
    /// Punctuator kinds run from 0 to 8, and LAST sits above them.
    /// </summary>
    LAST = 10, // 10
    Dollar = 0, // 0
    Slash = 1, // 1
    Comma = 2, // 2
    Lpar = 3, // 3
    Rpar = 4, // 4
    Lbrack = 5, // 5
    Rbrack = 6, // 6
    Semicolon = 7, // 7
    Apostrophe = 8 // 8
}
