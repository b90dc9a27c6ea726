/*
 * Exports the shared parameter loader for ordinary parameters, with class-parameter handling
 * turned off through IsClassParam.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclParamLoader : SclBaseParamLoader<SclParam>
{
    protected override bool IsClassParam => false;
}
