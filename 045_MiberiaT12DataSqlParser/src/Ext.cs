/*
 * Adds a Get extension for token fragments that returns null instead of indexing past the
 * fragment's count.
 */
using SyntaxTree=Zenletia.Parsers.Coco;
using Zenletia.Matchine.Runtime.Collections;

namespace Miberia.T12Data.Sql.Parser
{
    static class Ext {
        public static SyntaxTree::Token Get(this Fragment<SyntaxTree::Token> s, int index) {
            // GetCount is passed index+1, and any index not below the count it returns gives null.
            if(index >= s.GetCount(index+1)) {
                return null;
            }
            return s[index];
        }
    }
}
