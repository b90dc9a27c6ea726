// GetIndent of TSqlScriptParser (first commit: TSqlScriptParser.cs), kept apart: it reads the horizontal and
// vertical spacing of node locations (Location.HSpacing/VSpacing, HSpacingFactory, Scanner.GetLocatorToken),
// which the framework stand-in does not model yet, and nothing calls it.
using Zenletia.Common.AST;
using Miberia.Transact.Script.Ast;

namespace Miberia.Transact.Script.Parser {
	public partial class TSqlScriptParser
	{
        /// <summary>
        /// Attempts to guess the indentation of a SQL source Unit.
        /// </summary>
        /// <remarks>
       	/// The guess is based on the indentation of the first line of a compound.
        /// Note that the first thing that could have whitespace is that line break token
        /// that precedes a node, on the other hand if a node is empty the node could have
        /// no whitespace at all; for those cases the guess is made based on the node that
        /// goes after the one that failed.
        /// </remarks>
        /// <param name="unit">The SQL source Unit.</param>
        /// <returns>The indentation, if successful, or null if it fails.</returns>
		private string? GetIndent(TSqlsUnit? unit)
        {
			var d = Scanner.GetLocatorToken();
			foreach(var c in ((Compound)unit!).DescendentCompounds()) {

				Location loc;
				// Only compounds that start on a new line and have horizontal spacing count; the
				// first one that is all spaces or a single tab wins.
				if(c.GetLocation(d, out loc) && loc.VSpacing > 0 && loc.HSpacing != HSpacingFactory.Empty) {

					var hspacing = loc.HSpacing.GetText('\t');

                	// For example "    " gives i == k == 4 and is returned as is; "\t " fits
                	// neither rule, so the search goes on.
                	int k = hspacing.Length, i = 0;
                	while(i < k && hspacing[i] == ' ') {
						i = i+1;
					}

                	if(i == k) { // hspacing = " *"
						return hspacing;
					}

					if(hspacing[0] == '\t' && k == 1) { // hspacing = "\t"
						return "\t";
					}
				}

			}

			return null;
        }
	}
}
