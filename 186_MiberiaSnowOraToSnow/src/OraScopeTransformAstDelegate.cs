/*
 * Declares an abstract base for Oracle-to-Snowflake scope transform delegates that adds no members
 * of its own to PostfixScopeTransformAstDelegate.
 */
using System.Buffers;
using System.Runtime.CompilerServices;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.PrettyPrinter;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Delegates;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// The constraints require a context that supports postfix transforms, extensible delegates,
    /// transformer symbol resolution and assessment, so a derived delegate can rely on all four.
    /// </summary>
    public abstract class OraScopeTransformAstDelegate<TDelegator, TContext> : PostfixScopeTransformAstDelegate<TDelegator, TContext>
    where TDelegator : class, ICompound
    where TContext : IPostfixTransformContext, IExtensibleAstDelegateContext, ITransformerSymbolResolverContext, Miberia.Assessment.AssessmentMode.Interfaces.IAssessmentContext
    {
    }
}
