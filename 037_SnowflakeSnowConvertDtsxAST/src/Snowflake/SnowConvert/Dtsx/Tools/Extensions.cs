/*
 * Fluent helpers: Let feeds a value to a function and returns the result, and IfSome runs an
 * action only when the Option holds a value.
 */
using System;

using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dtsx.Tools
{
    public static class Extensions
    {
        public static K Let<T, K> (this T t, Func<T, K> func)
        {
            return func (t);
        }

        public static void IfSome<T> (this Option<T> option, Action<T> action)
            where T : class, IAst
        {
            if (option.HasValue)
            {
                action (option.Value);
            }
        }
    }
}
