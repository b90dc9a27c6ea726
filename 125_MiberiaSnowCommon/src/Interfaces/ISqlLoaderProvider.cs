/*
 * Pairs a source language with the repository loader that serves it.
 */
using Zenletia.Common.Store;

namespace Miberia.Snow.Common.Interfaces;

public interface ISqlLoaderProvider
{
    SourceLanguage Language { get; }
    IRepoLoader GetLoader();
}
