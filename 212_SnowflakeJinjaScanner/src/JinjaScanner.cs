/*
 * Turns a whole template string into one lazy token stream, treating null as empty. The input is
 * split into blocks. Text and raw-body blocks become single Text tokens. Expression and statement
 * blocks become an open token, their inner tokens from JinjaBlockTokenizer, and a close token.
 * Comment blocks become open, text and close tokens. The stream always ends with an Eof token at
 * the input's length.
 */
namespace Snowflake.Jinja.Scanner;

public static class JinjaScanner
{
    public static IEnumerable<JinjaToken> Scan(string? text)
    {
        string input = text ?? string.Empty;
        int lastEndLine = 1;
        int lastEndCol = 1;
        foreach (var block in JinjaBlockSplitter.Split(input))
        {
            lastEndLine = block.EndLine;
            lastEndCol = block.EndColumn;
            // Block kinds not listed in this switch produce no tokens.
            switch (block.Kind)
            {
                case JinjaBlockKind.Text:
                case JinjaBlockKind.RawBody:
                    // Empty text is skipped rather than emitted as a zero-length token.
                    if (block.RawText.Length > 0)
                    {
                        yield return new JinjaToken(
                            JinjaTokenKind.Text,
                            block.RawText,
                            block.Position,
                            block.Line,
                            block.Column,
                            false,
                            false);
                    }
                    break;
                case JinjaBlockKind.Expression:
                    foreach (var t in EmitDelimited(block,
                        JinjaTokenKind.ExprOpen, JinjaTokenKind.ExprClose))
                        yield return t;
                    break;
                case JinjaBlockKind.Statement:
                    foreach (var t in EmitDelimited(block,
                        JinjaTokenKind.StmtOpen, JinjaTokenKind.StmtClose))
                        yield return t;
                    break;
                case JinjaBlockKind.Comment:
                    foreach (var t in EmitComment(block))
                        yield return t;
                    break;
            }
        }

        yield return new JinjaToken(
            JinjaTokenKind.Eof,
            string.Empty,
            input.Length,
            lastEndLine,
            lastEndCol,
            false,
            false);
    }

    private static IEnumerable<JinjaToken> EmitDelimited(
        JinjaBlock block, JinjaTokenKind openKind, JinjaTokenKind closeKind)
    {
        // The open token carries TrimLeft and the close token carries TrimRight, so each trim flag
        // stays on the delimiter it belongs to.
        var openText = block.RawText[..block.OpenLen];
        yield return new JinjaToken(openKind, openText, block.Position,
            block.Line, block.Column, block.TrimLeft, false);

        foreach (var t in JinjaBlockTokenizer.TokenizeInner(block))
            yield return t;

        if (block.CloseLen > 0)
        {
            int closeStart = block.RawText.Length - block.CloseLen;
            var closeText = block.RawText.Substring(closeStart, block.CloseLen);
            // The close column steps back CloseLen from the block's end column, which assumes the
            // closing delimiter lies on the block's last line.
            yield return new JinjaToken(closeKind, closeText,
                block.Position + closeStart,
                block.EndLine, block.EndColumn - block.CloseLen, false,
                block.TrimRight);
        }
        else
        {
            // With no closing delimiter, a zero-length close token with no trim flag is still
            // emitted at the block's end, so every open token is followed by a close token.
            yield return new JinjaToken(closeKind, string.Empty,
                block.Position + block.RawText.Length,
                block.EndLine, block.EndColumn, false, false);
        }
    }

    private static IEnumerable<JinjaToken> EmitComment(JinjaBlock block)
    {
        // When the block has no opening length, "{#" is used as the lexeme while position and
        // column still come from the block start.
        yield return new JinjaToken(JinjaTokenKind.CommentOpen,
            block.OpenLen > 0 ? block.RawText[..block.OpenLen] : "{#",
            block.Position, block.Line, block.Column, false, false);

        if (block.InnerText.Length > 0)
        {
            // The body's column is offset from the block start by OpenLen, which assumes the
            // opening delimiter holds no line break.
            yield return new JinjaToken(JinjaTokenKind.Text, block.InnerText,
                block.Position + block.OpenLen,
                block.Line,
                block.Column + block.OpenLen,
                false, false);
        }

        if (block.CloseLen > 0)
        {
            int closeStart = block.RawText.Length - block.CloseLen;
            var closeText = block.RawText.Substring(closeStart, block.CloseLen);
            yield return new JinjaToken(JinjaTokenKind.CommentClose, closeText,
                block.Position + closeStart,
                block.EndLine, block.EndColumn - block.CloseLen, false, false);
        }
        else
        {
            yield return new JinjaToken(JinjaTokenKind.CommentClose, string.Empty,
                block.Position + block.RawText.Length,
                block.EndLine, block.EndColumn, false, false);
        }
    }
}
