/*
 * Gives source-iterating tasks the symbol table and transformation visitors, and requires each
 * subclass to name a Contract. CreateSymbolResolverForSource builds a fresh resolver for each
 * source and opens the source's implicit scope when it has one. The PL target language comes from
 * an optional import and defaults to SnowScript.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Constants;
using Microsoft.Extensions.Logging;

namespace Miberia.Snow.Common.Tasks
{
    public abstract class SnowConvertSourceIterator : SnowConvertTask
    {
        protected SnowConvertSourceIterator(TransformationVisitors transformationVisitors, ISqlSymbolTable symbolTable,
            ITaskExecutionHandler taskExecutionHandler,
            IAssessmentConfigurationProvider configurationProvider) : base(taskExecutionHandler, configurationProvider)
        {
            TransformationVisitors = transformationVisitors;
            SymbolTable = symbolTable;
        }

        protected ISqlSymbolTable SymbolTable { get; }
        protected TransformationVisitors TransformationVisitors { get; }

        protected virtual IAnsiSymbolResolver CreateSymbolResolverForSource(AstSource source)
        {
            // The cast needs the table's resolver to implement IAnsiSymbolResolver, or it throws.
            var symbolResolver = (IAnsiSymbolResolver)SymbolTable.CreateSymbolResolver();
            string? implicitScope = AssessmentDecorations.GetImplicitScope(source);
            // When the scope cannot be opened, a warning is logged and the resolver is still
            // returned without that scope.
            if (implicitScope is not null && !symbolResolver.OpenScope(implicitScope))
            {
                Logger?.LogWarning("Implicit scope could not be opened: {scope}", implicitScope);
            }
            return symbolResolver;
        }

        /// <summary>
        /// This stays SnowScript when no "PLTargetLanguage" value is exported.
        /// </summary>
        [Import("PLTargetLanguage", AllowDefault = true)]
        protected internal TargetLanguages PLTargetLanguage { get; set; } = TargetLanguages.SnowScript;
        protected abstract string Contract { get; }
    }
}
