using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Replacer for T12 LOCKING query statement.
/// As SqlSnow does not support this clause, this replacer removes it entirely to preserve syntactic validity.
///
/// This is a best effort replacer
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdLockingReplacer
    : BaseRemoveNodeReplacer<TdLocking, T12ToSnowReplacerContext>
{

}
