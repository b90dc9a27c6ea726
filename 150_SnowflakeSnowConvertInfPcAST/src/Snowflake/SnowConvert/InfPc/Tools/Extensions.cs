// Added: the PowerCenter AST's helper class that InfPcSapVariable and InfPcSapFuncParam name
// (Snowflake.SnowConvert.InfPc.Tools.Extensions) but the first commit does not hold; written from those
// callers after the DTSX AST's Extensions (037).
using System;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.Tools
{
    public static class Extensions
    {
        /// <summary>
        /// Runs the action only when the option holds a value; an empty option does nothing.
        /// </summary>
        public static void IfSome<T>(Option<T> option, Action<T> action)
            where T : class, IAst
        {
            if (option.HasValue)
            {
                action(option.Value);
            }
        }
    }
}
