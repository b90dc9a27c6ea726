/*
 * Contract for converting a parsed AstSource into text or into a builder, with position offsets
 * and a cell id, and for parsing raw code with or without semantic loading.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.SnowConvert.API;

public interface ISnowConvertLight
{
    bool Convert(AstSource source, out string output, int lineOffset = 0, int columnOffset = 0, int cellId = 0);
    bool Convert(AstSource source, out AstSourceBuilder outputBuilder, int lineOffset = 0, int columnOffset = 0, int cellId = 0);
    bool ParseAndLoad(string code, out AstSource source, string fileName);
    bool Parse(string code, out AstSource source, string fileName);
}
