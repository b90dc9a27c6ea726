/*
 * Represents a DROP column action in a Snowflake ALTER TABLE statement as an immutable node. The
 * node holds the DROP keyword and a comma-separated list of column names. Instances come from
 * internal constructors that check both children, from an unchecked path used by the serializer,
 * and from error constructors; Copy, Replace and the Builder get theirs from SfEmit. The Builder
 * edits only the column list, either as a whole sequence or through a sequence builder created on
 * first use. When it copies from an origin, the origin's DROP keyword is kept.
 */
namespace Miberia.SnowFlake.Sql.Ast
{
    using System;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SfAlterTableDropColumn :
        SfColumnAction
    {
        /// <summary>
        /// Required; MemberValidation rejects null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Drop;

        /// <summary>
        /// Holds the column names together with the commas between them. It is required, but only
        /// null is rejected here, so an empty sequence passes.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> Columns;

        public const string NodeName = "AlterTableDropColumn";

        static NodeFactory factory;

        const long uniqueKey = 639276724022804663L;

        /// <summary>
        /// Validates before chaining. The conditional forwards drop unchanged because
        /// MemberValidation either returns true or throws.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterTableDropColumn(Miberia.AnsiSql.AST.SqlKeyword drop, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns)
            : this(MemberValidation(drop, columns) ? drop : null, columns, 0)
        {
        }
        /// <summary>
        /// Names Drop when both children are null, because Drop is checked first.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword drop, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns)
        {
            var memberName =
                drop == null ? "Drop" :
                (columns == null ? "Columns" : null);

            if (memberName != null)
            {
                throw new System.ArgumentNullException(memberName, "SfAlterTableDropColumn must not contain null members.");
            }

            return true;
        }
        /// <summary>
        /// Stores the children without checks; Serializer.CreateObject relies on this path.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableDropColumn(Miberia.AnsiSql.AST.SqlKeyword drop, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, int __filler)
            : base(0)
        {
            this.Drop = drop;
            this.Columns = columns;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SfAlterTableDropColumn(Miberia.AnsiSql.AST.SqlKeyword drop, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(drop, columns) ? drop : null, columns)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableDropColumn(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword drop, Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns)
            : base(ref locationInfo, false)
        {
            this.Drop = drop;
            this.Columns = columns;
        }
        /// <summary>
        /// This constructor and the error constructors that follow it leave both Drop and Columns
        /// null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableDropColumn(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterTableDropColumn(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SfAlterTableDropColumn(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SfAlterTableDropColumn(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SfConstants.AlterTableDropColumn; }
        }

        /// <summary>
        /// Slot 0 is the keyword. Slot 1 is filled by the sequence itself, which supplies its names
        /// and separators. SlotCount must stay at 2 to match these cases.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Drop);
                case 1: return this.Columns.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static new Zenletia.Common.AST.Factory<SfAlterTableDropColumn, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Always reuses this node's DROP keyword. A null columns argument keeps the current list,
        /// so Copy cannot set the list to null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SfAlterTableDropColumn Copy(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateAlterTableDropColumn(this.Drop, columns ?? this.Columns);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds a new node from the keyword and the list after the replacer context has been
        /// applied to each.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateAlterTableDropColumn(ctx.Apply(this.Drop), ctx.Apply(this.Columns));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        class NodeFactory : Zenletia.Common.AST.Factory<SfAlterTableDropColumn, Builder>
        {
            protected override SfAlterTableDropColumn CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SfAlterTableDropColumn(ref location);
            }

            protected override SfAlterTableDropColumn CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SfAlterTableDropColumn(text);
            }

            public override Builder CreateBuilder(SfAlterTableDropColumn node)
            {
                return new Builder(node);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SfAlterTableDropColumn>
        {
            public override long Key
            {
                get { return SfAlterTableDropColumn.uniqueKey; }
            }

            /// <summary>
            /// Writes the keyword first and then the sequence; CreateObject reads them back in the
            /// same order.
            /// </summary>
            protected override void WriteChildren(SfAlterTableDropColumn node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Drop);
                Zenletia.Common.AST.SequenceExt.Serialize(node.Columns, ctx);
            }

            protected override SfAlterTableDropColumn CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the unchecked constructor, so nothing read from the stream is validated
                // here.
                return new SfAlterTableDropColumn((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<SfAlterTableDropColumn>
        {
            /// <summary>
            /// columns holds a whole sequence. Once columnsBuilder has been created, its result
            /// takes precedence at build time.
            /// </summary>
            Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columns;

            Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> columnsBuilder;

            /// <summary>
            /// Copies only the list from the origin; the DROP keyword is taken from the origin
            /// later, inside Copy.
            /// </summary>
            public Builder(SfAlterTableDropColumn origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.columns = origin.Columns;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SfConstants.AlterTableDropColumn;
                }
            }

            /// <summary>
            /// Created on first access from the current columns, so edits start from the origin's
            /// list when there is one.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder
            {
                get { return this.columnsBuilder ?? (this.columnsBuilder = CreateSequenceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma>(this.columns)); }
            }

            public Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlComma> Columns
            {
                get { return this.columns; }
                // Discards any existing sequence builder, so its pending edits cannot override the
                // list just set.
                set
                {
                    this.columns = value;
                    this.SetModified();
                    this.columnsBuilder = null;
                }
            }

            /// <summary>
            /// Prefers the sequence builder's result over the stored list. With an origin, Copy
            /// keeps the origin's DROP keyword. Without an origin, SfEmit receives only the list
            /// and Comments, and an ArgumentNullException from that call becomes the builder's
            /// missing-member exception.
            /// </summary>
            protected override SfAlterTableDropColumn BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(columnsBuilder?.Build() ?? columns, CopyTrackerToken);
                }

                try
                {
                    return SfEmit.Instance.AlterTableDropColumn(columnsBuilder?.Build() ?? columns, Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}
