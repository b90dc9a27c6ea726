/*
 * Adds an extension on SclEmit that splits text into non-empty lines and emits them as a Scala
 * block comment.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using System.Collections.Generic;
using System;
namespace Snowflake.SnowConvert.Scala.AST;

public static class SclExternalEmit
{
    public static BlockComment BlockComment(this SclEmit emit, string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            throw new ArgumentException("Text can't be null");
        }

        // Blank lines vanish: "a\r\n\r\nb" yields just "a" and "b".
        var splitLines = new List<string>(text.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries));
        
        return Zenletia.Common.AST.BlockComment.Emit(SclLanguageServices.Instance, splitLines);
    }
}
