using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// One guarded body while Oracle's NO_DATA_FOUND rule is in scope.
    /// It records the SELECT ... INTO statements reached while the region is
    /// active, together with the facts gathered about its handlers.
    /// </summary>
    public sealed class OraNoDataFoundRegion
    {
        public OraNoDataFoundRegion(
            OraPlBody body,
            List<SqlExceptionHandler> handlers)
        {
            Body = body;
            Handlers = handlers;
        }

        public OraPlBody Body { get; }

        public List<SqlExceptionHandler> Handlers { get; }

        public List<OraStat> SelectIntoStatements { get; } = new();

        public List<OraStat> ShadowedSelectIntoStatements { get; } = new();

        public OraNoDataFoundHandlerFacts Facts { get; set; }

        /// <summary>
        /// Throws if Facts is null, so Facts must be set before this is read.
        /// </summary>
        public bool CallsRoutine =>
            Facts.HasFlag(OraNoDataFoundHandlerFacts.RaisedByCalledRoutine);

        /// <summary>
        /// Reference equality, so two distinct handler nodes that compare equal are still both
        /// kept.
        /// </summary>
        public HashSet<SqlExceptionHandler> HandlersReadingErrorState { get; } =
            new(ReferenceEqualityComparer.Instance);

        public bool ReadsFileLine { get; set; }

        public bool ShadowsNoDataFound { get; set; }

        /// <summary>
        /// Zero means the region records; positive while inside a skipped construct, adjusted
        /// through StepSkipDepth.
        /// </summary>
        public int SkipDepth { get; set; }

        public int ShadowDepth { get; set; }
    }

    /// <summary>
    /// Stack of open NO_DATA_FOUND regions with skip/shadow filtering. Only
    /// <see cref="Active"/> regions (SkipDepth of zero) accept recording; a
    /// region with a non-zero ShadowDepth records statements in its shadowed list.
    /// </summary>
    public sealed class OraNoDataFoundRegionStack
    {
        private readonly Stack<OraNoDataFoundRegion> regions = new();

        public bool IsEmpty => regions.Count == 0;

        public IEnumerable<OraNoDataFoundRegion> All => regions;

        public IEnumerable<OraNoDataFoundRegion> Active =>
            regions.Where(region => region.SkipDepth == 0);

        public void Open(OraNoDataFoundRegion region) => regions.Push(region);

        /// <summary>
        /// Pops the innermost region only when it is the body being left.
        /// </summary>
        public OraNoDataFoundRegion Close(OraPlBody body)
        {
            // Leaving a body that is not the innermost open region pops nothing and returns null,
            // so mismatched closes leave the stack unchanged.
            if (IsEmpty || !ReferenceEquals(regions.Peek().Body, body))
            {
                return null;
            }

            return regions.Pop();
        }

        /// <summary>
        /// Returns the innermost region without removing it.
        /// </summary>
        public OraNoDataFoundRegion Innermost() =>
            IsEmpty ? null : regions.Peek();

        /// <summary>
        /// Applies to every open region, not just active ones; callers pair +1 on entry with -1 on
        /// exit so depths return to zero.
        /// </summary>
        public void StepSkipDepth(int step)
        {
            foreach (var region in regions)
            {
                region.SkipDepth += step;
            }
        }

        /// <summary>
        /// One statement can land in several enclosing active regions at once, each choosing its
        /// list by its own ShadowDepth.
        /// </summary>
        public void AddRowCheckSite(OraStat statement)
        {
            foreach (var region in Active)
            {
                if (region.ShadowDepth > 0)
                {
                    region.ShadowedSelectIntoStatements.Add(statement);
                }
                else
                {
                    region.SelectIntoStatements.Add(statement);
                }
            }
        }

        public void AddFacts(OraNoDataFoundHandlerFacts facts)
        {
            foreach (var region in Active)
            {
                // Requires Facts to be a flags enum; facts only accumulate and are never cleared
                // here.
                region.Facts |= facts;
            }
        }

        public void AddHandlerReadingErrorState(SqlExceptionHandler handler)
        {
            // Checks all regions, including skipped ones, using the list's Contains on each
            // region's handlers.
            foreach (var region in regions)
            {
                if (region.Handlers.Contains(handler))
                {
                    region.HandlersReadingErrorState.Add(handler);
                }
            }
        }
    }
}
