/*
 * Defines the shared base for modify-column clause nodes and holds their Modify keyword. Its
 * public Copy forwards to the abstract CopyModifyColumnClauses, so a caller holding only the base
 * type still gets a copy of the concrete subclass. The constructors mirror the subclasses' regular
 * and error-node forms.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;

    public abstract partial class OraModifyColumnClauses : OraColumnClausesActionSequenceItem
    {
        [Zenletia.Common.AST.Compound.First]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Modify;
        public const string NodeName = "ModifyColumnClauses";

        /// <summary>
        /// Each subclass copies itself here; OraModifyColSubstituable passes null overrides so
        /// every member is kept.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected abstract OraModifyColumnClauses CopyModifyColumnClauses(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource);

        [ExcludeFromCodeCoverage]
        public OraModifyColumnClauses Copy(Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            return CopyModifyColumnClauses(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(Miberia.AnsiSql.AST.SqlKeyword modify, int __filler)
            : base(0)
        {
            Modify = modify;
        }

        /// <summary>
        /// Regular node at a location; isError is passed as false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword modify)
            : base(ref locationInfo, false)
        {
            Modify = modify;
        }

        /// <summary>
        /// This and the remaining error forms leave Modify null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraModifyColumnClauses(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
    }
}
