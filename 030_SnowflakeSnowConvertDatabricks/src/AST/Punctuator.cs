using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Databricks.AST;

/// <summary>
/// Represents the punctuators used in Databricks notebook headers.
/// </summary>
public enum Punctuator
{
    Quote, // "
    LBracket, // [
    RBracket, // ]
    Colon, // :
    /// <summary>
    /// Used to start a magic command in a cell header.
    /// </summary>
    Percentage, // %
}
