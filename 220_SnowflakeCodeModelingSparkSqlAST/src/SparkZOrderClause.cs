/*
 * Represents a ZORDER BY clause node in a Spark SQL syntax tree: the ZOrder and By keywords, a
 * left parenthesis, a comma-separated sequence of column names and a right parenthesis. Internal
 * constructors reject any null child before protected constructors store the five children, with
 * or without a source location; other protected constructors build error nodes. GetSlot, Replace
 * and the nested Serializer all walk the children in this order, with the column sequence filling
 * its own slot and serializing itself. The nested Builder edits only the column list, either
 * directly or through a lazily created sequence builder.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.AnsiSql.AST;
using Snowflake.CodeModeling.Spark.Sql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
#region Category Markers
    [Category("Query", true, false)]
#pragma warning disable 672
#pragma warning restore 672
#endregion
    [GrammarElement("ZORDER BY", true, false)]
    public class SparkZOrderClause : SparkCompound
    {
        public readonly SparkKeyword ZOrder;
        public readonly SqlKeyword By;
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Holds the column names interleaved with their comma separators; it must not be null,
        /// though the shown code does not bound its length.
        /// </summary>
        public readonly Sequence<SqlName, SqlComma> Columns;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "ZOrderClause";

        /// <summary>
        /// Returned by the nested Serializer as its Key, distinguishing this node type from others
        /// such as SparkCreateWidget.
        /// </summary>
        private const long uniqueKey = 638361762796968470L;

        /// <summary>
        /// MemberValidation runs in the initializer, so a null child throws before any field is
        /// set; it returns true, so zOrder is always passed through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkZOrderClause
            ( SparkKeyword zOrder
            , SqlKeyword by
            , SqlPunctuator lpar
            , Sequence<SqlName, SqlComma> columns
            , SqlPunctuator rpar
            )
            : this(MemberValidation(zOrder, by, lpar, columns, rpar) ? zOrder : null, by, lpar, columns, rpar, 0)
        { }

        /// <summary>
        /// Names only the first null child in declaration order; with both lpar and rpar null, for
        /// example, the exception reports "Lpar".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation
            ( SparkKeyword zOrder
            , SqlKeyword by
            , SqlPunctuator lpar
            , Sequence<SqlName, SqlComma> columns
            , SqlPunctuator rpar
            )
        {
            var nullParameterName
              = zOrder == null ? "ZOrder"
              : by == null ? "By"
              : lpar == null ? "Lpar"
              : columns == null ? "Columns"
              : rpar == null ? "Rpar"
              : null;

            if (nullParameterName != null)
            {
                throw new ArgumentNullException(nullParameterName, "SparkZOrderClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks; the unused Int32 parameter only separates this
        /// overload from the validating one, and the Serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkZOrderClause
            ( SparkKeyword zOrder
            , SqlKeyword by
            , SqlPunctuator lpar
            , Sequence<SqlName, SqlComma> columns
            , SqlPunctuator rpar
            , Int32 __filler
            ) : base (0)
            {
                this.ZOrder = zOrder;
                this.By = by;
                this.Lpar = lpar;
                this.Columns = columns;
                this.Rpar = rpar;
            }

        /// <summary>
        /// Validates the children, then records the source location through the ref-based protected
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SparkZOrderClause
            ( SparkKeyword zOrder
            , SqlKeyword by
            , SqlPunctuator lpar
            , Sequence<SqlName, SqlComma> columns
            , SqlPunctuator rpar
            , ref LocationInfo locationInfo
            )
            : this(ref locationInfo, MemberValidation(zOrder, by, lpar, columns, rpar) ? zOrder : null, by, lpar, columns, rpar)
        { }

        [ExcludeFromCodeCoverage]
        protected SparkZOrderClause
            ( ref LocationInfo locationInfo
            , SparkKeyword zOrder
            , SqlKeyword by
            , SqlPunctuator lpar
            , Sequence<SqlName, SqlComma> columns
            , SqlPunctuator rpar
            ) : base (ref locationInfo, false)
            {
                this.ZOrder = zOrder;
                this.By = by;
                this.Lpar = lpar;
                this.Columns = columns;
                this.Rpar = rpar;
            }

        /// <summary>
        /// Leaves all children null, including Columns; the caller picks the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SparkZOrderClause(ref LocationInfo locationInfo, bool isError) : base (ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SparkZOrderClause(Sequence<PlainAtom> text) : base (text) { }
        [ExcludeFromCodeCoverage]
        protected internal SparkZOrderClause(ref LocationInfo locationInfo) : base (ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SparkZOrderClause(PlainAtom node) : base (node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SparkConstants.ZOrderClause;

        /// <summary>
        /// Maps indices 0 to 4 onto the children in source order and throws ArgumentException for
        /// any other index.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.ZOrder);
                case 1: return slot.Fill(this.By);
                case 2: return slot.Fill(this.Lpar);
                // The sequence fills the slot itself, through its own Fill method, instead of
                // being passed to slot.Fill as a single child.
                case 3: return this.Columns.Fill(ref slot);
                case 4: return slot.Fill(this.Rpar);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        /// <summary>
        /// The factory is created on first access and cached in the static field; error nodes come
        /// from the location and text constructors, and CreateBuilder seeds a Builder from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SparkZOrderClause, Builder> Factory { get { return factory ?? (factory = new Factory1167()); } } private static Factory1167 factory; [ExcludeFromCodeCoverage] private class Factory1167 : Factory<SparkZOrderClause, Builder> { protected override SparkZOrderClause CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location) { return new SparkZOrderClause(ref location); } protected override SparkZOrderClause CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) { return new SparkZOrderClause(text); } public override Builder CreateBuilder(SparkZOrderClause node) { return new Builder(node); } }

        /// <summary>
        /// A null columns argument keeps the current sequence; the keywords and parentheses are
        /// always reused, and TrackCopy links the result to this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SparkZOrderClause Copy
            ( Sequence<SqlName, SqlComma> columns = null
            , Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
            )
        {
            var result = SparkEmit.Instance.CreateZOrderClause(ZOrder, By, Lpar, columns ?? Columns, Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        /// <summary>
        /// Applies ctx to every child, including the whole column sequence, and passes the results
        /// to SparkEmit in slot order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SparkEmit.Instance.CreateZOrderClause
                ( ctx.Apply(this.ZOrder)
                , ctx.Apply(this.By)
                , ctx.Apply(this.Lpar)
                , ctx.Apply(this.Columns)
                , ctx.Apply(this.Rpar)
                );
        }
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; WriteChildren and CreateObject must
        /// agree on order because each read is positional.
        /// </summary>
        [ExcludeFromCodeCoverage]
#pragma warning disable 659
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SparkZOrderClause>
        {
            public override long Key { get { return uniqueKey; } }
            protected override void WriteChildren(SparkZOrderClause node, SerializerContext ctx)
            {
                ctx.Write(node.ZOrder);
                ctx.Write(node.By);
                ctx.Write(node.Lpar);
                // The sequence writes itself, so CreateObject has to read it back with
                // Sequence.Read at the same position rather than with a single ctx.Read().
                node.Columns.Serialize<SqlName, SqlComma>(ctx);
                ctx.Write(node.Rpar);
            }
            /// <summary>
            /// Uses the unchecked storing constructor, so the node is built from exactly what was
            /// read and carries no location.
            /// </summary>
            protected override SparkZOrderClause CreateObject(SerializerContext ctx)
            {
                return new SparkZOrderClause
                    ( (SparkKeyword)ctx.Read()
                    , (SqlKeyword)ctx.Read()
                    , (SqlPunctuator)ctx.Read()
                    , Sequence<SqlName, SqlComma>.Read(ctx)
                    , (SqlPunctuator)ctx.Read()
                    , 0
                    );
            }
        }
#pragma warning restore 659

        /// <summary>
        /// Mutable builder whose only editable member is the column sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkZOrderClause>
        {
            /// <summary>
            /// With an origin, starts from the origin's sequence, so an untouched builder copies
            /// the same columns.
            /// </summary>
            public Builder(SparkZOrderClause origin = null)
            : base (origin) { if (origin != null) { this.columns = origin.Columns; } }

            public override int TypeId { get { return SparkConstants.ZOrderClause; } }

            // Start of 'SparkZOrderClause.Columns.Builder'
            // member 'Columns' is sequence ...
            private Sequence<SqlName, SqlComma> columns;
            /// <summary>
            /// Stays null until ColumnsBuilder is first read or after Columns is assigned.
            /// </summary>
            private SequenceBuilder<SqlName, SqlComma> columnsBuilder;
            /// <summary>
            /// Created on first access from the current columns value, so edits made through it
            /// start from that sequence.
            /// </summary>
            public SequenceBuilder<SqlName, SqlComma> ColumnsBuilder { get { return this.columnsBuilder ?? (this.columnsBuilder = this.CreateSequenceBuilder(this.columns)); } }
            /// <summary>
            /// Assigning replaces the sequence, marks the builder modified and drops any sequence
            /// builder, so earlier edits made through ColumnsBuilder are not applied on Build.
            /// </summary>
            public Sequence<SqlName, SqlComma> Columns { get { return columns; } set { columns = value; SetModified(); columnsBuilder = null; } }
            // End of 'SparkZOrderClause.Columns.Builder'

            protected override SparkZOrderClause BuildImpl()
            {
                // The sequence builder's result wins over the stored columns whenever one exists;
                // with an origin, that result goes to Copy, where a null value keeps the origin's
                // columns.
                if (Origin != null) return Origin.Copy(this.columnsBuilder?.Build() ?? this.columns, CopyTrackerToken);
                else {
                    try {
                        // Without an origin, SparkEmit gets only the columns and Comments; an
                        // ArgumentNullException from it is replaced by the exception from
                        // GetMissingMemberException.
                        return SparkEmit.Instance.ZOrderClause
                        (this.columnsBuilder?.Build() ?? this.columns, Comments); }
                    catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); } }
            }
        }
    } // class SparkZOrderClause
}
