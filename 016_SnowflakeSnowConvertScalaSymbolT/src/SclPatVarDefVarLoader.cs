/*
 * Uses MEF to export a loader under the "SymbolLoader" contract, which reuses the inherited
 * loading for SclPatVarDefVar nodes.
 */
using Snowflake.SnowConvert.Scala.AST;

namespace Snowflake.SnowConvert.Scala.SymbolTable;

using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

[Export("SymbolLoader", typeof(IExtensibleAstDelegate))]
public class SclPatVarDefVarLoader : SclBaseValVarLoader<SclPatVarDefVar>
{
    /// <summary>
    /// Always false for this loader, unlike a val loader.
    /// </summary>
    public override bool IsVal => false;
}
