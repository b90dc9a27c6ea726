/*
 * Defines a syntax-tree statement node with read-only fields for a Td keyword, a SQL keyword, a
 * comma-separated column list and an optional from-table part, along with the code to create,
 * copy, serialize and rebuild it. The validating constructors check the three required members for
 * null and then chain to protected constructors that store them. Deserialization and error nodes
 * use other constructors that skip that check. GetSlot, Replace and the serializer all walk the
 * members in the same order: Help, Column, Columns, From. The nested Builder keeps editable copies
 * of the list and the optional part. It produces a node either by copying an origin node or
 * through TdEmit.
 */
namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;

    /// <summary/>
    public class TdHelpColumn : SqlStat, IT12DataAst
    {
        #region Fields
        // -------------------

        /// <summary/>
        public readonly TdKeyword Help;

        /// <summary/>
        public readonly SqlKeyword Column;

        /// <summary/>
        public readonly Sequence<TdExprOrNameAsterisk, SqlComma> Columns;

        /// <summary/>
        public readonly Option<TdFromHelpTable> From;

        /// <summary/>
        public const string NodeName = "HelpColumn";

        /// <summary>
        /// Set once by the static constructor, then read by every instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Cached factory, created the first time Factory is read.
        /// </summary>
        private static NodeFactory factory;

        // -------------------
        #endregion

        #region Constructors
        // -------------------

        static TdHelpColumn()
        {
            // Reading TdLanguageServices.InitToken makes that class's static initialization run no
            // later than this type's own.
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary/>
        internal TdHelpColumn(TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns, Option<TdFromHelpTable> from)
            : this(MemberValidation(help, column, columns) ? help : help, column, columns, from, 0)
        {
        }

        /// <summary>
        /// Runs inside the constructor initializer as "MemberValidation(...) ? help : help", so the
        /// check happens before the chained constructor stores anything. It either throws or
        /// returns true, and help passes through unchanged. Members are checked in the order Help,
        /// Column, Columns, so if both Help and Columns are null, the exception names "Help". From
        /// is not checked because Option is a struct (Copy takes it as a nullable), so it cannot be
        /// null.
        /// </summary>
        private static bool MemberValidation(TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns)
        {
            var memberName =
                help == null ? "Help" :
                column == null ? "Column" :
                columns == null ? "Columns"
                : null;
            if (memberName != null) throw new ArgumentNullException(memberName, "TdHelpColumn must not contain null members.");
            return true;
        }

        /// <summary/>
        protected TdHelpColumn(TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns, Option<TdFromHelpTable> from, int __filler)
            : base(0)
        {
            // Stores the members without any null check. The serializer calls this constructor
            // directly with a 0 filler, which only keeps this overload apart from the validating
            // four-argument one.
            _ = InitToken;
            Help = help;
            Column = column;
            Columns = columns;
            From = from;
        }

        /// <summary/>
        internal TdHelpColumn(TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns, Option<TdFromHelpTable> from, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(help, column, columns) ? help : help, column, columns, from)
        { }

        /// <summary/>
        protected TdHelpColumn(ref LocationInfo locationInfo, TdKeyword help, SqlKeyword column, Sequence<TdExprOrNameAsterisk, SqlComma> columns, Option<TdFromHelpTable> from)
            : base(ref locationInfo, false)
        {
            // The base receives false for isError, so this is a regular node tied to the given
            // location.
            _ = InitToken;
            Help = help;
            Column = column;
            Columns = columns;
            From = from;
        }

        /// <summary/>
        protected TdHelpColumn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary/>
        protected internal TdHelpColumn(Sequence<PlainAtom> text)
            : base(text)
        {
            // Error node built from raw text by NodeFactory; all member fields keep their
            // defaults.
            _ = InitToken;
        }

        /// <summary/>
        protected internal TdHelpColumn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            // Error node for a location only, also made by NodeFactory; the base gets true for
            // isError and no members are set.
            _ = InitToken;
        }

        /// <summary/>
        protected TdHelpColumn(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        // -------------------
        #endregion

        #region Mid-level interface
        // -------------------

        /// <summary/>
        protected override int AstType => TdConstants.HelpColumn;

        /// <summary/>
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes follow the field order: 0 Help, 1 Column, 2 Columns, 3 From, which must
            // agree with SlotCount of 4. The two keywords go into the slot directly, while the
            // sequence and the option fill it themselves. Any other index throws.
            switch (index)
            {
                case 0: return slot.Fill(Help);
                case 1: return slot.Fill(Column);
                case 2: return Columns.Fill(ref slot);
                case 3: return From.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary/>
        protected override int SlotCount => 4;

        /// <summary/>
        public static Factory<TdHelpColumn, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary/>
        public override LanguageServices Services => TdLanguageServices.Instance;

        // -------------------
        #endregion
        #region High-level interface

        /// <summary/>
        public TdHelpColumn Copy(Sequence<TdExprOrNameAsterisk, SqlComma> columns = null, Option<TdFromHelpTable>? from = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Help and Column always come from this node, and a null columns keeps the current
            // list. Because from is a nullable Option, leaving it null keeps the current From,
            // while passing any Option, even one without a value, replaces it.
            var __result = TdEmit.Instance.CreateHelpColumn(Help, Column, columns ?? Columns, from.HasValue ? from.Value : From);
            // Links the new node back to this one through the tracker token source, which may be
            // null.
            TrackCopy(__result, trackerTokenSource);
            return __result;
        }

        /// <summary/>
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the four members goes through the replacer context before a new node is
            // built, so the result keeps the same shape with every child replaced as the context
            // decides.
            return TdEmit.Instance.CreateHelpColumn(ctx.Apply(Help), ctx.Apply(Column), ctx.Apply(Columns), ctx.Apply(From));
        }

        // -------------------
        #endregion
        #region Inner NodeFactory class

        private class NodeFactory : Factory<TdHelpColumn, Builder>
        {
            protected override TdHelpColumn CreateErrorNode(ref LocationInfo location)
            {
                return new TdHelpColumn(ref location);
            }

            protected override TdHelpColumn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdHelpColumn(text);
            }

            public override Builder CreateBuilder(TdHelpColumn node)
            {
                return new Builder(node);
            }
        }

        // -------------------
        #endregion
        #region Serialization support

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdHelpColumn>
        {
            /// <summary>
            /// Identifies this node type in a serialized stream; changing it would stop data
            /// written earlier from reading back as this type.
            /// </summary>
            public override long Key => TdHelpColumn.uniqueKey;
            protected override void WriteChildren(TdHelpColumn node, SerializerContext ctx)
            {
                // The write order Help, Column, Columns, From must match the read order in
                // CreateObject.
                ctx.Write(node.Help);
                ctx.Write(node.Column);
                node.Columns.Serialize(ctx);
                node.From.Serialize(ctx);
            }

            protected override TdHelpColumn CreateObject(SerializerContext ctx)
            {
                // Read back in the write order. The keywords come back untyped and are cast, so a
                // stream that is out of step fails here with an InvalidCastException.
                var __help = (TdKeyword)ctx.Read();
                var __column = (SqlKeyword)ctx.Read();
                var __columns = Sequence<TdExprOrNameAsterisk, SqlComma>.Read(ctx);
                var __from = Option<TdFromHelpTable>.Read(ctx);

                // Uses the filler constructor, so deserialized nodes skip the null check.
                return new TdHelpColumn(__help, __column, __columns, __from, 0);
            }
        }

        /// <summary/>
        private const long uniqueKey = 639276723624054619L;

        // -------------------
        #endregion
        #region BuilderClass
        /// <summary/>
        public class Builder : CompoundBuilder<TdHelpColumn>
        {
            /// <summary>
            /// Holds the list until ColumnsBuilder is first read; from then on, BuildImpl prefers
            /// the builder's output.
            /// </summary>
            private Sequence<TdExprOrNameAsterisk, SqlComma> columns;
            private SequenceBuilder<TdExprOrNameAsterisk, SqlComma> columnsBuilder;
            /// <summary>
            /// Member that can hold either a plain From value or a nested builder for it.
            /// </summary>
            private BaseBuilder.Member<TdFromHelpTable> from;

            /// <summary/>
            public Builder(TdHelpColumn origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    columns = origin.Columns;
                    // From is copied only when the origin has one, so an origin without From
                    // leaves this member empty.
                    if (origin.From.HasValue) from.Value = origin.From.Value;
                }
            }

            /// <summary/>
            public override int TypeId => TdConstants.HelpColumn;

            /// <summary/>
            public SequenceBuilder<TdExprOrNameAsterisk, SqlComma> ColumnsBuilder
            {
                // Created on first read from the current columns and kept until Columns is
                // assigned again.
                get => columnsBuilder ?? (columnsBuilder = CreateSequenceBuilder(columns));
            }

            /// <summary/>
            public Sequence<TdExprOrNameAsterisk, SqlComma> Columns
            {
                get => columns;
                set
                {
                    columns = value;
                    SetModified();
                    // Dropping the builder makes the new value the one BuildImpl uses; otherwise
                    // the content of an earlier ColumnsBuilder would override it.
                    columnsBuilder = null;
                }
            }

            /// <summary/>
            public TdFromHelpTable From
            {
                get => from.Value;
                set => from.SetValue(value, this);
            }

            /// <summary/>
            public TBuilder GetFromBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdFromHelpTable
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref from);
            }

            /// <summary/>
            public void SetFromBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdFromHelpTable
            {
                from.SetBuilder(builder, this);
            }

            /// <summary/>
            public MemberProxy<TdFromHelpTable> GetFromSlot()
            {
                // The proxy reaches the from field by reference, so writes through it change this
                // builder's member in place.
                return CreateMemberProxy(this, b => ref b.from);
            }

            /// <summary/>
            protected override TdHelpColumn BuildImpl()
            {
                // With an origin, the result is a Copy of it: the origin keeps its Help and
                // Column, and the list and From come from this builder, with sub-builders built
                // first. Option.New is always passed, so the copy's From is always taken from this
                // builder, even when nothing was set here.
                if (Origin != null)
                {

                    return Origin.Copy(
                        columnsBuilder?.Build() ?? columns, 
                        Option.New(from.Builder?.Build() ?? from.Value), 
                        CopyTrackerToken);
                }

                try
                {
                    // Without an origin, only the list, From and Comments are passed, so the
                    // keyword members are left to TdEmit.HelpColumn.
                    return TdEmit.Instance.HelpColumn(columnsBuilder?.Build() ?? columns, from.Builder?.Build() ?? from.Value, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // A null-member failure from the emitter is reported as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }

        }

        // -------------------
        #endregion
    }
}
