/*
 * Rewrites a source file in place so that tab indentation becomes spaces at a scaled width. A tab
 * check runs first: the file is processed only if some line contains a tab and has leading
 * whitespace before its first character, and that character is not '#'. Each indented code line
 * then has its tabs expanded to tab stops and its width rescaled, and all lines are rejoined with
 * the platform newline.
 */
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool;

public static class IndentationManager
{
    private const string MatchLinesStartingWithSpacesAndTabs = @"[^\s\t]";

    public static void NormalizeIndentation(string filePath, int tabSize = 8)
    {
        string[] lines = File.ReadAllLines(filePath);
        
        // Files that fail the tab check are never rewritten, so their line endings are kept as
        // they are.
        if (!HasIndentationWithTabs(lines)) return;

        for (int i = 0; i < lines.Length; i++)
        {
            if (lines[i].Length == 0)
                continue;

            // The pattern matches the first non-whitespace character, so its index equals the
            // length of the leading indentation.
            Match codeMatch = Regex.Match(lines[i], MatchLinesStartingWithSpacesAndTabs);
            string indentation = lines[i][..codeMatch.Index];
            char codeStartChar = lines[i][codeMatch.Index];

            // Whitespace-only, unindented and comment lines keep their original indentation.
            bool isIndentationOnlyLine = 
                (!codeMatch.Success) ||
                (codeMatch.Index == 0) ||
                (codeStartChar.Equals('#'));
            
            if (isIndentationOnlyLine)
                continue;
            
            MatchCollection tabMatches = Regex.Matches(indentation, @"\t");
            int offset = 0;

            foreach (Match match in tabMatches)
            {
                // Match indices refer to the unexpanded string, so offset adds the extra width of
                // tabs already replaced. For example, at tabSize 8 "\t\t" expands the first tab to
                // 8 spaces and offset becomes 7. The second tab, at index 1, is then found at 8
                // and also gets 8 spaces.
                int tabIndex = offset + match.Index;
                int spaces = tabSize - (tabIndex % tabSize);
                indentation = indentation
                    .Remove(tabIndex, 1)
                    .Insert(tabIndex, new string(' ', spaces));
                
                offset += (spaces - 1);
            }
            
            // Indentation width is scaled so tabSize columns become one four-space level, so 16
            // columns at tabSize 8 become 8 spaces and 4 columns become 2.
            indentation = new string(' ', (indentation.Length * 4 + tabSize - 1) / tabSize);
            // Only the indentation is replaced; the text from the first code character on is kept
            // unchanged.
            lines[i] = indentation + lines[i][codeMatch.Index..];
        }
        string formattedScript = string.Join(Environment.NewLine, lines);
        File.WriteAllText(filePath, formattedScript);
    }

    private static bool HasIndentationWithTabs(string[] lines)
    {
        foreach (string line in lines)
        {
            if (line.IndexOf('\t') == -1) 
                continue;

            Match codeMatch = Regex.Match(line, MatchLinesStartingWithSpacesAndTabs);
            char codeStartChar = line[codeMatch.Index];

            bool isIndentationOnlyLine = 
                (codeMatch.Index == 0) ||
                (codeStartChar.Equals('#'));

            if (!isIndentationOnlyLine)
                return true;
        }
        return false;
    }
}
