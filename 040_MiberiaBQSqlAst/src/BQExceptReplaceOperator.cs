/*
 * Represents a column-list operator node that pairs a qualified expression with a function-call
 * node, and reports which column names that call excludes when it is named EXCEPT. The node
 * forwards HasAsterisk and ReferencedTable to the qualified expression whenever that expression is
 * itself an ISqlSelectAllColumns. The public-facing constructors first run MemberValidation, which
 * throws on a null child, and then chain to protected constructors that assign the fields. The
 * tree framework reads the two children through GetSlot in a fixed order, and Serializer writes
 * and reads them in that same order. Copy and Replace build their new nodes through BQEmit.
 */
namespace Miberia.BQ.Sql.Ast
{
    using System.Collections.Immutable;
    using System.Linq;
    using Miberia.AnsiSql.AST;

    public partial class BQExceptReplaceOperator : SqlExpr, ISqlSelectAllColumns
    {
        /// <summary>
        /// The expression in front of the operator. HasAsterisk and ReferencedTable are read from
        /// it, but only when it implements ISqlSelectAllColumns.
        /// </summary>
        public readonly SqlExpr QualifiedExpr;
        /// <summary>
        /// The function-call node. Its simple name decides whether IgnoredColumns returns anything,
        /// and only the name EXCEPT does.
        /// </summary>
        public readonly SqlFunctionExpr ExceptReplaceFunction;
        public const string NodeName = "ExceptReplaceOperator";

        /// <summary>
        /// The property pattern matches only when the qualified expression is an
        /// ISqlSelectAllColumns that reports true, so any other expression type gives false.
        /// </summary>
        public bool HasAsterisk => QualifiedExpr is ISqlSelectAllColumns { HasAsterisk: true };

        /// <summary>
        /// This falls back to an empty string when the qualified expression is not an
        /// ISqlSelectAllColumns or reports a null table.
        /// </summary>
        public string ReferencedTable => (QualifiedExpr as ISqlSelectAllColumns)?.ReferencedTable ?? string.Empty;

        public System.Collections.Generic.ISet<string> IgnoredColumns
        {
            get
            {
                // The name is compared in its simple form and without regard to case, so "except"
                // also matches. Any other name, for example REPLACE, gives an empty set.
                if (!ExceptReplaceFunction.GetName().GetName(NameFormat.Simple)
                    .Equals("EXCEPT", System.StringComparison.OrdinalIgnoreCase))
                {
                    return System.Collections.Immutable.ImmutableHashSet<string>.Empty;
                }

                // Only arguments that implement ISqlExpressionWithValue contribute, and all other
                // arguments are skipped. The comparer ignores case, so "Col" and "col" become a
                // single entry, and Contains lookups also ignore case.
                return ExceptReplaceFunction.ArgumentList.Arguments
                    .OfType<ISqlExpressionWithValue>()
                    .Select(x => x.GetValue())
                    .ToImmutableHashSet(System.StringComparer.OrdinalIgnoreCase);
            }
        }

        protected override Precedence Precedence => Precedence.Primary;
    }

    public partial class BQExceptReplaceOperator
    {
        /// <summary>
        /// MemberValidation runs inside the chaining expression. It either throws or returns true,
        /// so qualifiedExpr always passes through unchanged, and the check completes before any
        /// base construction begins.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal BQExceptReplaceOperator(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction)
            : this(MemberValidation(qualifiedExpr, exceptReplaceFunction) ? qualifiedExpr : default, exceptReplaceFunction, default(int))
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private static bool MemberValidation(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction)
        {
            // QualifiedExpr is tested first, so when both arguments are null the exception names
            // QualifiedExpr.
            var s_nullMember = qualifiedExpr == null
                ? nameof(QualifiedExpr)
                : exceptReplaceFunction == null
                    ? nameof(ExceptReplaceFunction)
                    : null;
            if (s_nullMember != null)
            {
                throw new System.ArgumentNullException(s_nullMember, "BQExceptReplaceOperator must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The int parameter exists only to give this overload a different signature. It assigns
        /// the fields without any null check, and Serializer.CreateObject relies on it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQExceptReplaceOperator(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction, int __filler)
            : base(0)
        {
            _ = InitToken;
            QualifiedExpr = qualifiedExpr;
            ExceptReplaceFunction = exceptReplaceFunction;
        }

        /// <summary>
        /// This constructor applies the same null check as the two-argument one, then passes the
        /// location to the base with isError set to false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        internal BQExceptReplaceOperator(SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(qualifiedExpr, exceptReplaceFunction) ? qualifiedExpr : default, exceptReplaceFunction)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQExceptReplaceOperator(ref Zenletia.Common.AST.LocationInfo locationInfo, SqlExpr qualifiedExpr, SqlFunctionExpr exceptReplaceFunction)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            QualifiedExpr = qualifiedExpr;
            ExceptReplaceFunction = exceptReplaceFunction;
        }

        /// <summary>
        /// With this overload both children stay null, and the isError flag goes to the base
        /// unchanged.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQExceptReplaceOperator(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node from raw text. No children are
        /// set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal BQExceptReplaceOperator(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// NodeFactory uses this constructor to build an error node at a location. It always passes
        /// isError true and leaves both children null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected internal BQExceptReplaceOperator(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected BQExceptReplaceOperator(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int AstType => BQConstants.ExceptReplaceOperator;

        /// <summary>
        /// Index 0 is QualifiedExpr and index 1 is ExceptReplaceFunction, which matches SlotCount
        /// 2. Any other index throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(QualifiedExpr);
                case 1: return slot.Fill(ExceptReplaceFunction);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override int SlotCount => 2;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQExceptReplaceOperator, Builder>
        {
            protected override BQExceptReplaceOperator CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new BQExceptReplaceOperator(ref location);
            }

            protected override BQExceptReplaceOperator CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new BQExceptReplaceOperator(text);
            }

            public override Builder CreateBuilder(BQExceptReplaceOperator node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this value so that this node type is identified in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = 639276723730128388;

        /// <summary>
        /// The NodeFactory is created on first access and then reused from the factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public static Zenletia.Common.AST.Factory<BQExceptReplaceOperator, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// A null argument keeps the current child, so Copy cannot clear a child. The new node
        /// comes from BQEmit, and TrackCopy then records the link from this node to the copy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public BQExceptReplaceOperator Copy(
            SqlExpr qualifiedExpr = default,
            SqlFunctionExpr exceptReplaceFunction = default,
            Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var newNode = BQEmit.Instance.CreateExceptReplaceOperator(
                qualifiedExpr: qualifiedExpr ?? QualifiedExpr, 
                exceptReplaceFunction: exceptReplaceFunction ?? ExceptReplaceFunction);
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        /// <summary>
        /// The context is applied to each child in slot order, and the results are rebuilt into a
        /// new node through BQEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateExceptReplaceOperator(
                ctx.Apply(QualifiedExpr), 
                ctx.Apply(ExceptReplaceFunction));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        public override Zenletia.Common.AST.LanguageServices Services => BQLanguageServices.Instance;

        private static NodeFactory factory;

        /// <summary>
        /// Reading BQLanguageServices.InitToken makes that type initialize before any node of this
        /// type is constructed.
        /// </summary>
        static BQExceptReplaceOperator()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        private static readonly Zenletia.Common.Nil InitToken;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverageAttribute]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<BQExceptReplaceOperator>
        {
            public override long Key => BQExceptReplaceOperator.uniqueKey;

            /// <summary>
            /// The write order is QualifiedExpr first, then ExceptReplaceFunction, and CreateObject
            /// must read the children in that same order.
            /// </summary>
            protected override void WriteChildren(BQExceptReplaceOperator node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.QualifiedExpr);
                ctx.Write(node.ExceptReplaceFunction);
            }

            protected override BQExceptReplaceOperator CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // C# evaluates arguments from left to right, so the first Read yields
                // QualifiedExpr. The filler overload skips the null check and attaches no
                // location.
                return new BQExceptReplaceOperator((SqlExpr)ctx.Read(), (SqlFunctionExpr)ctx.Read(), default(int));
            }
        }
    }
}
