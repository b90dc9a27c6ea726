/*
 * Represents a parenthesised, comma-separated list of expressions as a syntax-tree node with three
 * readonly children: an opening punctuator, a sequence of expressions and a closing punctuator.
 * The internal constructors check that no child is null before storing it. The protected error
 * constructors build placeholder nodes from a location or raw text, and these nodes have no
 * children. Tree walkers read the children through GetSlot in source order, and the serializer
 * writes and reads them in that same order. Copy, Replace and the nested Builder all produce new
 * nodes through SfEmit rather than changing this one.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfCopyIntoColNames : SfCompound
    {
        // NOTE: AST class members are define as public readonly fields to allow
        //       direct access to children.
        //
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// The comma separators are stored inside this sequence along with the expressions, so slot
        /// filling and serialization let the sequence handle its own items.
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Columns;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = @"CopyIntoColNames";
        /// <summary>
        /// Validation runs as part of the argument to the chained constructor, so a null child
        /// throws ArgumentNullException before the base constructor runs. MemberValidation either
        /// returns true or throws, so lpar is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoColNames(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar) : this(MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar)
        {
            // Reports only the first null child in declaration order. For example, if both Lpar
            // and Rpar are null, the exception names Lpar.
            var nullMemberName = lpar == null ? @"Lpar" : columns == null ? @"Columns" : rpar == null ? @"Rpar" : null;
            if (nullMemberName != null)
            {
                throw new ArgumentNullException(nullMemberName, "SfCopyIntoColNames must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only separates this overload from the validating one. This constructor
        /// stores children without null checks, and the serializer relies on it to rebuild nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoColNames(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar, int __filler)
            :   base(0)
        {
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
        }
        [ExcludeFromCodeCoverage]
        internal SfCopyIntoColNames(SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar, ref LocationInfo locationInfo)
            :   this(ref locationInfo, MemberValidation(lpar, columns, rpar) ? lpar : null, columns, rpar) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoColNames(ref LocationInfo locationInfo, SqlPunctuator lpar, Sequence<SqlExpr, SqlComma> columns, SqlPunctuator rpar)
            :   base(ref locationInfo, false)
        {
            this.Lpar = lpar;
            this.Columns = columns;
            this.Rpar = rpar;
        }
        /// <summary>
        /// The error and raw-text constructors assign none of the three fields, so Lpar, Columns
        /// and Rpar stay null on those nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoColNames(ref LocationInfo locationInfo, bool isError)
            :   base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoColNames(Sequence<PlainAtom> text) : base(text) { }
        /// <summary>
        /// Passing true to the base constructor marks the node as an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SfCopyIntoColNames(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SfCopyIntoColNames(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SfConstants.CopyIntoColNames; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow source order: 0 is the opening punctuator, 1 is the column sequence
            // and 2 is the closing punctuator. Any other index throws, which matches SlotCount of
            // 3.
            switch (index)
            {
            case 0: return slot.Fill(Lpar);
            // The sequence fills the slot itself instead of being stored as one plain child.
            case 1: return Columns.Fill(ref slot);
            case 2: return slot.Fill(Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }
        [ExcludeFromCodeCoverage]
        public new static Factory<SfCopyIntoColNames, Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public SfCopyIntoColNames Copy(Sequence<SqlExpr, SqlComma> columns = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the column list can be replaced. A null argument keeps the current columns, and
            // both punctuators are always taken from this node.
            var copy = SfEmit.Instance.CreateCopyIntoColNames(Lpar, columns ?? Columns, Rpar);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through ctx.Apply in slot order, and a new node is built from
            // the results.
            return SfEmit.Instance.CreateCopyIntoColNames(
                ctx.Apply(Lpar),
                ctx.Apply(Columns),
                ctx.Apply(Rpar)
               );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SfCopyIntoColNames, Builder>
        {
            protected override SfCopyIntoColNames CreateErrorNode(ref LocationInfo location)
            {
                return new SfCopyIntoColNames(ref location);
            }
            protected override SfCopyIntoColNames CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfCopyIntoColNames(text);
            }
            public override Builder CreateBuilder(SfCopyIntoColNames node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfCopyIntoColNames>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject: Lpar, then Columns, then
            /// Rpar.
            /// </summary>
            protected override void WriteChildren(SfCopyIntoColNames node, SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                node.Columns.Serialize(ctx);
                ctx.Write(node.Rpar);
            }
            protected override SfCopyIntoColNames CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so the children are stored exactly as they
                // were read.
                return new SfCopyIntoColNames((SqlPunctuator)ctx.Read(), Sequence<SqlExpr, SqlComma>.Read(ctx), (SqlPunctuator)ctx.Read(), 0);
            }
        }
        /// <summary>
        /// This value is what the serializer reports as its Key, so changing it changes the Key for
        /// every serialized node of this type.
        /// </summary>
        const long uniqueKey = 639276724022865012L;

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SfCopyIntoColNames>
        {
            private Sequence<SqlExpr, SqlComma> columns;
            /// <summary>
            /// Created lazily, and discarded whenever Columns is assigned.
            /// </summary>
            private SequenceBuilder<SqlExpr, SqlComma> columnsBuilder;
            public Builder(SfCopyIntoColNames origin = null)
                :   base(origin)
            {
                if (origin != null)
                {
                    columns = origin.Columns;
                }
            }
            public override int TypeId { get { return SfConstants.CopyIntoColNames; } }
            public SequenceBuilder<SqlExpr, SqlComma> ColumnsBuilder
            {
                // Built from whatever columns holds at the moment of first access.
                get { return columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns)); }
            }
            public Sequence<SqlExpr, SqlComma> Columns
            {
                get { return columns; }
                // Dropping the builder on assignment stops a builder made from the old value from
                // overriding the new sequence at build time.
                set { this.columns = value; SetModified(); columnsBuilder = null; }
            }

            protected override SfCopyIntoColNames BuildImpl()
            {
                if (Origin != null)
                {
                    // A ColumnsBuilder that has been started takes priority over columns. If its
                    // Build returns null, columns is used instead, and a null there makes Copy
                    // keep the origin's columns.
                    return Origin.Copy((columnsBuilder != null ? columnsBuilder.Build() : null) ?? columns, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, only the columns and the collected Comments are
                        // passed in. An ArgumentNullException raised during creation is rethrown
                        // as the builder's missing-member exception.
                        return SfEmit.Instance.CopyIntoColNames((columnsBuilder != null ? columnsBuilder.Build() : null) ?? columns, Comments);
                    }
                    catch (ArgumentNullException x) { throw GetMissingMemberException(x); }
                }
            }
        }
    }
}
