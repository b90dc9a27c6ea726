/*
 * Enumerates the Go keyword, the semicolon punctuator and statement termination.
 */
namespace Miberia.Transact.Script.Ast;

public enum Keyword
{
    Go,
    LAST
}

public enum Punctuator
{
    Semicolon,
    LAST
}

public enum StatementTerminationEnum
{
    Semicolon
};
