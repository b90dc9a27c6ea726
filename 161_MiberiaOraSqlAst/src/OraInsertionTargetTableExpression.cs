/*
 * Immutable Oracle AST node for an insertion target that wraps one table-factor child, held in the
 * read-only TableExpression field. The internal constructors validate that the child is non-null
 * and then delegate to protected constructors that store it. The remaining constructors build
 * error nodes from a location or from raw text and leave the child null. Slot access, copying and
 * replacement all work on that one child, and copies and replacements are produced through
 * OraEmit. The static constructor reads OraLanguageServices.InitToken, which forces that class's
 * static initialization before any node of this type is created.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System.Diagnostics.CodeAnalysis;

    public partial class OraInsertionTargetTableExpression
        : Miberia.AnsiSql.AST.SqlInsertionTarget, IOraAst
, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
    {
        public readonly Miberia.AnsiSql.AST.SqlTableFactor TableExpression;
        public new const string NodeName = "InsertionTargetTableExpression";
        private static readonly Zenletia.Common.Nil InitToken;
        /// <summary>
        /// Returned as the serializer's Key, identifying this node type to the serialization layer.
        /// </summary>
        private const long uniqueKey = 639276723780175507L;

        static OraInsertionTargetTableExpression()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation throws on null, so the ternary's null branch is never taken; the call
        /// exists to run validation inside the constructor-chaining expression, and the 0 only
        /// selects the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraInsertionTargetTableExpression(Miberia.AnsiSql.AST.SqlTableFactor tableExpression)
            : this(MemberValidation(tableExpression) ? tableExpression : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlTableFactor tableExpression)
        {
            if (tableExpression is null)
            {
                throw new System.ArgumentNullException("TableExpression", "OraInsertionTargetTableExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// __filler only distinguishes this unvalidated storing overload from the internal one with
        /// the same child parameter; the serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInsertionTargetTableExpression(Miberia.AnsiSql.AST.SqlTableFactor tableExpression, int __filler)
            : base(0)
        {
            _ = InitToken;
            TableExpression = tableExpression;
        }

        [ExcludeFromCodeCoverage]
        internal OraInsertionTargetTableExpression(Miberia.AnsiSql.AST.SqlTableFactor tableExpression, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(tableExpression) ? tableExpression : null)
        {
        }

        /// <summary>
        /// Stores the child on a non-error node; the parameter order is swapped relative to the
        /// internal overload so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInsertionTargetTableExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlTableFactor tableExpression)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            TableExpression = tableExpression;
        }

        /// <summary>
        /// Lets the caller choose the error flag; TableExpression stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraInsertionTargetTableExpression(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node built from raw text, called by NodeFactory's text overload; TableExpression
        /// stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInsertionTargetTableExpression(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always marks the node as an error and leaves TableExpression null; NodeFactory's
        /// location overload calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraInsertionTargetTableExpression(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraInsertionTargetTableExpression(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.InsertionTargetTableExpression;
            }
        }

        /// <summary>
        /// Exactly one slot exists: index 0 yields the table child, cast to ICompound for
        /// Slot.Fill, and any other index, such as 1 or -1, throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill((Zenletia.Common.AST.ICompound)TableExpression);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// A null argument keeps the current child, so Copy() with no arguments duplicates the node
        /// and null cannot clear the child; the copy is then recorded through TrackCopy with the
        /// given token source, which may itself be null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraInsertionTargetTableExpression Copy(Miberia.AnsiSql.AST.SqlTableFactor tableExpression = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraInsertionTargetTableExpression copy = OraEmit.Instance.CreateInsertionTargetTableExpression(tableExpression ?? TableExpression);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Applies the replacer context to the single child and emits a new node from the result;
        /// unlike Copy, no copy tracking is done.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateInsertionTargetTableExpression(ctx.Apply<Miberia.AnsiSql.AST.SqlTableFactor>(TableExpression));
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
    }
}
