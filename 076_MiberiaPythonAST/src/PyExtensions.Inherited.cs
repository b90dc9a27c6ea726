/*
 * Finds the first or last atom of optional members and of two-way choice members. When an option
 * is empty, it falls back to an atom the caller supplies, or to the end of the node or sequence
 * that came before. The private overloads dispatch on node kind. An atom is its own start and end,
 * a compound uses its own GetStart or GetEnd, and any other node gives null. For a sequence, the
 * end is the end of its last element, and a null or empty sequence gives null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    internal static partial class PyExtensions
    {
        /// <summary>
        /// Returns the end of the option's value when it has one, and otherwise returns the end
        /// argument unchanged, which may itself be null.
        /// </summary>
        public static IAtom GetEnd<T>(Option<T> option, IAtom end) where T : class, IPy
        {
            if (option.HasValue)
            {
                return GetEnd(option.Value);
            }
            else
                return end;
        }

        /// <summary>
        /// When the option is empty, the end comes from the last element of the previous sequence,
        /// so an absent trailing member ends where the earlier siblings ended.
        /// </summary>
        public static IAtom GetEnd<T, TS>(Option<T> option, Sequence<TS> previous)
            where T : class, IPy
            where TS : class, ICompound
        {
            if (option.HasValue)
            {
                return GetEnd(option.Value);
            }
            else
            {
                return GetEnd(previous);
            }
        }

        public static IAtom GetEnd<T>(this Option<T> option, IPy previous) where T : class, IPy
        {
            if (option.HasValue)
            {
                return GetEnd(option.Value);
            }
            else
            {
                return GetEnd(previous);
            }
        }

        /// <summary>
        /// Reads Value1 when HasValue1 is true and otherwise reads Value2, so the start always
        /// comes from whichever alternative the choice holds.
        /// </summary>
        public static IAtom GetStart<T1, T2>(this Choice<T1, T2> choice)
            where T1 : class, IPy
            where T2 : class, IPy
        {
            if (choice.HasValue1)
            {
                return GetStart(choice.Value1);
            }
            else
            {
                return GetStart(choice.Value2);
            }
        }

        public static IAtom GetEnd<T1, T2>(this Choice<T1, T2> choice)
            where T1 : class, IPy
            where T2 : class, IPy
        {
            if (choice.HasValue1)
            {
                return GetEnd(choice.Value1);
            }
            else
            {
                return GetEnd(choice.Value2);
            }
        }

        /// <summary>
        /// The atom case is tested first, so a type that implements both interfaces is treated as
        /// an atom and returned as is.
        /// </summary>
        private static IAtom GetStart(IPy item)
        {
            switch (item)
            {
                case IPyAtom a:
                    return a;
                case IPyCompound c:
                    return c.GetStart();
                default:
                    return null;
            }
        }

        private static IAtom GetEnd(IPy item)
        {
            switch (item)
            {
                case IPyAtom a:
                    return a;
                case IPyCompound c:
                    return c.GetEnd();
                default:
                    return null;
            }
        }

        /// <summary>
        /// The null check lets callers pass a sequence that was never created, and the result is
        /// then null, as it is for an empty one.
        /// </summary>
        private static IAtom GetEnd<T>(Sequence<T> seq) where T : class, ICompound
        {
            if (seq != null && !seq.IsEmpty)
            {
                return seq.Last.GetEnd();
            }
            else
                return null;
        }
    }
}
