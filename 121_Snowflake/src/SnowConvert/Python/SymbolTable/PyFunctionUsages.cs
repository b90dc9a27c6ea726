/*
 * Records one parameter-type combination seen for a function, with its iteration and count.
 */
namespace Snowflake.SnowConvert.Python.SymbolTable 
{
    public class PyFunctionUsages
    {
        public string[] ParameterTypeFullNames {get;set;}
        public int Iteration { get; set; }
        public int Count { get; set; }
    }
}
