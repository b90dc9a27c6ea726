/*
 * Serves as the abstract base for MANAGED BY tablespace options and holds the MANAGED and By
 * keywords its subclasses share. Its constructors are protected and do no null checks. Copy hands
 * the work to CopyManagedBy, so each subclass returns a copy of its own kind.
 */
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Miberia.DB2.Sql.Ast
{

    public abstract class Db2ManagedBy : Db2TablespaceBodyOption
    {
        /// <summary>
        /// The int parameter only tells this overload apart from the location-taking one; this form
        /// passes 0 to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(Miberia.DB2.Sql.Ast.Db2Keyword mANAGED, Miberia.AnsiSql.AST.SqlKeyword by, int __filler) : 
            base(0) 
        {
            this.MANAGED = mANAGED;
            this.By = by;
        }
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.DB2.Sql.Ast.Db2Keyword mANAGED, Miberia.AnsiSql.AST.SqlKeyword by) : 
            base(ref locationInfo, false) 
        {
            this.MANAGED = mANAGED;
            this.By = by;
        }
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
            base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
            base(text) { }
        /// <summary>
        /// Passes true as the error flag, which produces an error node whose keyword fields stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
            base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]     protected Db2ManagedBy(Zenletia.Common.AST.PlainAtom node) : 
            base(node) { }
        public const string NodeName = "ManagedBy";
        public readonly Miberia.DB2.Sql.Ast.Db2Keyword MANAGED;
        public readonly Miberia.AnsiSql.AST.SqlKeyword By;
        /// <summary>
        /// Receives the token source that Copy was given, which is null when Copy is called without
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]       protected abstract Miberia.DB2.Sql.Ast.Db2ManagedBy CopyManagedBy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);
        [ExcludeFromCodeCoverage]     public Miberia.DB2.Sql.Ast.Db2ManagedBy Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return this.CopyManagedBy(trackerTokenSource);
        }
    }
}
