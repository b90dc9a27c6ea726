using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Default implementation context to <see cref="ICompound"/> is <see cref="PgToSnowContext"/>.
/// </summary>
/// <typeparam name="TDelegator">The removed element after the changelist</typeparam>
/// <typeparam name="TResult">The element that will remain after the changelist</typeparam>
public abstract class PgTopLevelObjectReplaceAstDelegate<TDelegator, TResult>
    : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, PgToSnowContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
{
}
