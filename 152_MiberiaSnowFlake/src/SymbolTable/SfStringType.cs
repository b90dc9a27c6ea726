/*
 * String and binary type names; Char and Character share one value.
 */
using Miberia.Common.SymbolTable.Interfaces;
using System;

namespace Miberia.SnowFlake.SymbolTable;

public enum SfStringType
{
    String = 536,
    Binary = 41,
    Varbinary = 615,
    Char = 67,
    Character = 67,
    Varchar = 617,
    Text = 556,
}
