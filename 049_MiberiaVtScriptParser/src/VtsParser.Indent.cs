// GetIndent of VtsParser, moved here unchanged from VtsParser.cs (kept out of the build: see the csproj).
using Zenletia.Common.AST;
using Miberia.Vt.Script.Ast;

namespace Miberia.Vt.Script.Parser;

public partial class VtsParser
{
    /// <summary>
    /// Returns the horizontal spacing of the first compound that starts a new line, when that
    /// spacing is only spaces (for example four spaces) or exactly one tab; for " \t" the search
    /// moves on, and null means no compound qualified.
    /// </summary>
    private string GetIndent(VtsUnit unit)
    {
        foreach (var compound in unit.DescendentCompounds(false))
        {
            if (compound.GetLocation(Scanner.GetLocatorToken(), out var location)
                && location.VSpacing > 0
                && location.HSpacing != HSpacingFactory.Empty)
            {
                var text = location.HSpacing.GetText(' ', '\t');
                var length = text.Length;
                var i = 0;
                while (i < length && text[i] == ' ')
                {
                    i++;
                }

                if (i == length)
                {
                    return text;
                }

                // A tab indent counts only when it is a single tab.
                if (text[0] == '\t' && length == 1)
                {
                    return "\t";
                }
            }
        }

        return null;
    }
}
