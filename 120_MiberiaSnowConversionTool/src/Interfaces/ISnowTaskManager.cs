/*
 * Declares a disposable contract for running an ICodeProcessor through the conversion tool. The
 * full run reports progress through five phases: preprocessing, parsing, processing, writing
 * results and post-processing. The two arrange-only variants take only a preprocessing progress
 * descriptor.
 */
using Miberia.Common.Contracts.CodeProcessor;
using Miberia.Common.Utils.Progress;
using System;

namespace Miberia.Snow.ConversionTool.Interfaces;

public interface ISnowTaskManager : IDisposable
{
    CodeProcessorExecutionResult Execute(SingleProgressDescriptor preprocessingProgressDescriptor, SingleProgressDescriptor parsingProgressDescriptor, SingleProgressDescriptor processingProgressDescriptor, SingleProgressDescriptor writeResultsProgressDescriptor, SingleProgressDescriptor postProcessProgressDescriptor, ICodeProcessor executedCodeProcessorWorker);
    /// <summary>
    /// Takes the same processor as Execute but tracks only the preprocessing phase; the ETL variant
    /// below has the same shape.
    /// </summary>
    CodeProcessorExecutionResult ExecuteArrangeOnly(SingleProgressDescriptor preprocessingProgressDescriptor, ICodeProcessor executedCodeProcessorWorker);
    CodeProcessorExecutionResult ExecuteEtlArrangeOnly(SingleProgressDescriptor preprocessingProgressDescriptor, ICodeProcessor executedCodeProcessorWorker);
}
