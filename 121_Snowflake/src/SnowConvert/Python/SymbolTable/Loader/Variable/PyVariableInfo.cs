/*
 * Holds one target's name (with any star stripped), its star flag, its Index among Length targets,
 * and a FromStart flag. The defaults fit a single unstarred target at index 0.
 */
using System;

namespace Snowflake.SnowConvert.Python.SymbolTable.Loader.Variable
{
    public class PyVariableInfo
    {
        public PyVariableInfo(string name, bool isStar = false, int index = 0, int length = 1, bool fromStart = true)
        {
            Name = name;
            IsStar = isStar;
            Index = index;
            Length = length;
            FromStart = fromStart;
        }

        public string Name { get; set; }
        public bool IsStar { get; set; }
        public int Index { get; set; }
        public int Length { get; set; }
        public bool FromStart { get; set; }
    }
}
