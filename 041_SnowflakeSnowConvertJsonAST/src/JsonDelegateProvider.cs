using Zenletia.Common.Tools.PrettyPrinter;

namespace Snowflake.SnowConvert.Json.AST
{

    /// <summary>
    /// A delegate provider that contains all the special handling of each
    /// AST in the JsonLanguage model.
    /// </summary>
    /// 
    public partial class JsonDelegateProvider<Ctx> : BaseDelegateProvider<Ctx> where Ctx : PrettyPrinterContext
    {
       
    }
}
