/*
 * Turns Scala modifier nodes into symbol-table facts: an access level and an optional implicit
 * modifier.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable
{
    public static class ModifierHelper
    {
        /// <summary>
        /// Private and Protected keywords are combined with |= and other access keywords are
        /// ignored. When neither keyword is present, including for null input, the result is
        /// Public.
        /// </summary>
        public static AccessModifier GetAccessModifier(IEnumerable<SclModifier> modifiers)
        {
            var modifier = AccessModifier.None;
            if (modifiers != null)
            {
                foreach (var accessKeyword in modifiers.OfType<SclModifierAccess>()
                             .Select(m => m.AccessModifier.GetAccessModifier()))
                {
                    switch (accessKeyword.Kind)
                    {
                        case Keyword.Private:
                            modifier |= AccessModifier.Private;
                            break;
                        case Keyword.Protected:
                            modifier |= AccessModifier.Protected;
                            break;
                    }
                }
            }

            if (modifier == AccessModifier.None)
            {
                modifier = AccessModifier.Public;
            }

            return modifier;
        }

        /// <summary>
        /// Returns the first local modifier whose keyword is Implicit, or null if there is none.
        /// Each keyword is cast to SclKeyword.
        /// </summary>
        internal static SclModifierLocal? GetImplicitModifier(Zenletia.Common.AST.Sequence<SclModifier> sclModifiers)
        {
            return sclModifiers.OfType<SclModifierLocal>().FirstOrDefault(x => ((SclKeyword)x.Keyword).Kind == Keyword.Implicit);
        }
    }
}
