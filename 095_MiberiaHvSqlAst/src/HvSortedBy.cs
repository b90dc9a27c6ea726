/*
 * Defines an immutable syntax-tree node for a SORTED_BY clause, held as a keyword, BY, a left
 * parenthesis, a comma-separated column list and a right parenthesis. The internal constructors
 * validate all five members and throw ArgumentNullException naming the first null one. The
 * protected constructors assign fields without checks and serve deserialization and error nodes.
 * GetSlot exposes the children in source order, and the Serializer writes and reads them in that
 * same order. Copy, Replace and the Builder never mutate a node; they build a new one through
 * HvEmit, and the Builder can change only the column list.
 */
namespace Miberia.Hv.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.Assessment.AssessmentMode.Attributes;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Visitor;
    using System.Diagnostics.CodeAnalysis;


    [ExcludeFromCodeCoverage]
    [Category("DDL Content", true, false)]
    [GrammarElement("SORTED_BY", true, false)]
    public class HvSortedBy: HvCompound
    {
        public readonly HvKeyword Sorted;
        public readonly SqlKeyword By;
        public readonly SqlPunctuator Lpar;
        public readonly Sequence<SqlColumnNameElement, SqlComma> Columns;
        public readonly SqlPunctuator Rpar;
        public const string NodeName = "SortedBy";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723729400188L;

        #region Constructors

        /// <summary>
        /// The validation runs inside the this(...) argument list, so it happens before any base
        /// constructor; it either throws or returns true, so the ternary always passes sorted
        /// through, and the trailing 0 only selects the unchecked overload.
        /// </summary>
        internal HvSortedBy(HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar)
            : this(MemberValidation(sorted, by, lpar, columns, rpar) ? sorted : null, by, lpar, columns, rpar, 0)
        {
        }

        private static bool MemberValidation(HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar)
        {
			// Members are tested in declaration order and only the first null is reported: with by
			// and rpar both null, the exception names "By".
			var nullMember = sorted == null? "Sorted": by == null? "By": lpar == null? "Lpar": columns == null? "Columns": rpar == null? "Rpar": null;
			if (nullMember != null)
				throw new ArgumentNullException(nullMember, "HvSortedBy must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler exists only to give this unchecked constructor a signature distinct from the
        /// validating one; CreateObject relies on it, so deserialized nodes skip null checks.
        /// </summary>
        protected HvSortedBy(HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Sorted = sorted;
            By = by;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
        }

        internal HvSortedBy(HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(sorted, by, lpar, columns, rpar) ? sorted : null, by, lpar, columns, rpar)
        {
        }

        /// <summary>
        /// Same unchecked assignment, but with location info and isError passed to the base as
        /// false.
        /// </summary>
        protected HvSortedBy(ref LocationInfo locationInfo, HvKeyword sorted, SqlKeyword by, SqlPunctuator lpar, Sequence<SqlColumnNameElement, SqlComma> columns, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Sorted = sorted;
            By = by;
            Lpar = lpar;
            Columns = columns;
            Rpar = rpar;
        }

        /// <summary>
        /// Builds a node whose isError flag comes from the caller; no members are assigned, so all
        /// five fields stay null.
        /// </summary>
        protected HvSortedBy(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to make an error node from raw text; the member fields stay null.
        /// </summary>
        protected internal HvSortedBy(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error-node constructor used by NodeFactory: isError is forced to true and every member
        /// field stays null.
        /// </summary>
        protected internal HvSortedBy(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected HvSortedBy(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        protected override int AstType => HvConstants.SortedBy;

        /// <summary>
        /// The index order must agree with SlotCount and with the Serializer's write order; Columns
        /// fills the slot through the sequence itself rather than through slot.Fill.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Sorted);
                case 1: return slot.Fill(By);
                case 2: return slot.Fill(Lpar);
                case 3: return Columns.Fill(ref slot);
                case 4: return slot.Fill(Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount => 5;

        /// <summary>
        /// The factory is created on first access and then cached in the static field.
        /// </summary>
        public static Factory<HvSortedBy, Builder> Factory => factory ?? (factory = new NodeFactory());

        private class NodeFactory : Factory<HvSortedBy, Builder>
        {
            protected override HvSortedBy CreateErrorNode(ref LocationInfo location)
            {
                return new HvSortedBy(ref location);
            }

            protected override HvSortedBy CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvSortedBy(text);
            }

            public override Builder CreateBuilder(HvSortedBy node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Only the column list can be replaced; the keywords and punctuators are reused from this
        /// node, and a null argument keeps the current Columns, so the list cannot be cleared this
        /// way.
        /// </summary>
        public HvSortedBy Copy(Sequence<SqlColumnNameElement, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = HvEmit.Instance.CreateSortedBy(Sorted, By, Lpar, columns ?? Columns, Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child is passed through the replacer context and a fresh node is emitted, so
        /// replacements anywhere below this node produce a new SortedBy.
        /// </summary>
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateSortedBy(
                ctx.Apply<HvKeyword>(Sorted),
                ctx.Apply<SqlKeyword>(By),
                ctx.Apply<SqlPunctuator>(Lpar),
                ctx.Apply<SqlColumnNameElement, SqlComma>(Columns),
                ctx.Apply<SqlPunctuator>(Rpar)
            );
        }

        /// <summary>
        /// Exported through MEF as a serializer delegate and keyed by the class's uniqueKey
        /// constant.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvSortedBy>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(HvSortedBy node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Sorted);
                ctx.Write(node.By);
                ctx.Write(node.Lpar);
                node.Columns.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            protected override HvSortedBy CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads must follow WriteChildren exactly: keyword, keyword, punctuator, sequence,
                // punctuator.
                return new HvSortedBy((HvKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), Sequence<SqlColumnNameElement, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<HvSortedBy>
        {
            /// <summary>
            /// The builder keeps either a finished column sequence or a sequence builder; the
            /// builder, when present, wins at build time.
            /// </summary>
            Sequence<SqlColumnNameElement, SqlComma> columns;
            SequenceBuilder<SqlColumnNameElement, SqlComma> columnsBuilder;

            public Builder(HvSortedBy origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    columns = origin.Columns;
                }
            }

            public override int TypeId => HvConstants.SortedBy;

            public SequenceBuilder<SqlColumnNameElement, SqlComma> ColumnsBuilder
            {
                get
                {
                    // Created on first access from whatever columns currently holds, which is the
                    // origin's list when editing an existing node.
                    return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
                }
            }

            public Sequence<SqlColumnNameElement, SqlComma> Columns
            {
                get { return columns; }
                // Setting the list discards any sequence builder, so edits made earlier through
                // ColumnsBuilder are dropped in favour of the assigned value.
                set { columns = value; SetModified(); columnsBuilder = null; }
            }

            protected override HvSortedBy BuildImpl()
            {
                if (Origin != null)
                {
                    // With an origin, the node is rebuilt through Copy, so the original keywords
                    // and punctuators are kept and a null column list keeps the origin's list.
                    return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, HvEmit supplies everything except the columns and
                    // comments; a null-member failure is rethrown as the builder's missing-member
                    // exception.
                    return HvEmit.Instance.SortedBy(columnsBuilder?.Build() ?? columns, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
