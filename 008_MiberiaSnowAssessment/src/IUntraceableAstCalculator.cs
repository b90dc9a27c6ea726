/*
 * Accumulates untraceable ASTs, keeps totals for lines, characters and elements, and summarizes
 * them per file extension.
 */
using Miberia.Snow.Assessment.Interfaces;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.Assessment
{
    public interface IUntraceableAstCalculator
    {
        ulong TotalLinesOfCode { get; }

        ulong TotalCharacters { get; }

        int TotalElements { get; }

        void Add(IUntraceableAst untraceableAst);

        SummarizedUntraceableAst Get(FileExtensions extension);

        /// <summary>
        /// The callback receives a file extension and its summary and returns nothing.
        /// </summary>
        void Summarize(Action<FileExtensions, SummarizedUntraceableAst> predicate);

        IEnumerable<Interfaces.IUntraceableAst> UntraceableAsts { get; }
    }
}
