/*
 * A script compound exposing its inner statement node through GetStat.
 */
using Zenletia.Common.AST;

namespace SnowFlake.Common.Script.Ast;

public interface IScriptSql : IScriptCompound
{
    ICompound GetStat();
}
