/*
 * Abstract base for Python comments, joining the shared custom-comment type to the IPyComment
 * interface. Its static field reads PyLanguageServices.InitToken, so the language services type is
 * initialized once this type is.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common;
namespace Snowflake.SnowConvert.Python.AST
{
    public abstract class PyComment: Zenletia.Common.AST.CustomComment, IPyComment
    {
        static readonly Zenletia.Common.Nil InitToken = PyLanguageServices.InitToken;
        protected PyComment(): 
                base()
        {
        }
        /// <summary>
        /// Forwards the leading spaces and the location to the base comment unchanged.
        /// </summary>
        internal PyComment(string spaces, ref Zenletia.Common.AST.LocationInfo loc): 
                base(spaces, ref loc)
        {
        }
    }
}
