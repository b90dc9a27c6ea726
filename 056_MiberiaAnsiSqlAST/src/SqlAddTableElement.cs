/*
 * Represents the ADD action of an ALTER TABLE statement as an immutable syntax-tree node. The node
 * holds a required ADD keyword, an optional COLUMN keyword, optional parentheses and a
 * comma-separated sequence of added column elements. Parsers use the internal constructors, which
 * validate their input. Serialization and error recovery use the protected constructors, which do
 * not. The child order is fixed in the fields, GetSlot, Copy, Replace and the serializer, and all
 * of these must stay in step. Builder turns presence flags and an element sequence back into a
 * node, either by copying an origin node or through SqlEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.AnsiSql.AST
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;



    /// <summary>
    /// The grammar label comes from GetGrammarElement at run time rather than from a fixed
    /// attribute, because it depends on whether COLUMN was written.
    /// </summary>
    [Category("DDL Content", true)]
    public class SqlAddTableElement : SqlAlterTableAction, IDynamicGrammarElement
    {
        /// <summary>
        /// Required keyword token. Validation rejects null for this field before any other field is
        /// checked.
        /// </summary>
        public readonly SqlKeyword Add;
        /// <summary>
        /// Present only when the source text spelled ADD COLUMN. It decides which label
        /// GetGrammarElement reports.
        /// </summary>
        public readonly Option<SqlKeyword> Column;
        public readonly Option<SqlPunctuator> Lpar;
        /// <summary>
        /// Comma-separated list of added elements. Validation rejects null, though the list itself
        /// may carry any number of items.
        /// </summary>
        public readonly Sequence<SqlAddColumnElement, SqlComma> Elements;
        public readonly Option<SqlPunctuator> Rpar;

        public const string NodeName = "AddTableElement";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer.Key returns this value to tag this node type in serialized data, so it must
        /// stay unique among serializer delegates.
        /// </summary>
        private const long uniqueKey = 639276723485115313L;

        /// <summary>
        /// For example, the text ADD COLUMN c INT yields "ALTER TABLE ADD COLUMN", while ADD (c
        /// INT) yields "ALTER TABLE ADD ELEMENT".
        /// </summary>
        public string GetGrammarElement(IElementsContext elementsContext)
        {
            if (Column.HasValue)
            {
                return "ALTER TABLE ADD COLUMN";
            }

            return "ALTER TABLE ADD ELEMENT";
        }

        [ExcludeFromCodeCoverage]
        internal SqlAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
            : this(MemberValidation(@add, elements) ? @add : null, column, lpar, elements, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @add, Sequence<SqlAddColumnElement, SqlComma> elements)
        {
            // Members are checked in a fixed order, ADD first and then Elements. When both are
            // null, the exception names "Add".
            string missingMember = @add == null ? "Add" : elements == null ? "Elements" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "SqlAddTableElement must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this overload from the validating one. This
        /// constructor stores its arguments as given, with no null checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, int __filler)
            : base(0)
        {
            Add = @add;
            Column = column;
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal SqlAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@add, elements) ? @add : null, column, lpar, elements, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAddTableElement(ref LocationInfo locationInfo, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, false)
        {
            Add = @add;
            Column = column;
            Lpar = lpar;
            Elements = elements;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected SqlAddTableElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAddTableElement(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlAddTableElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlAddTableElement(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.AddTableElement; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow field order, 0 through 4. Optional members fill the slot through
            // Option.Fill, so an absent token is handled by the Option type rather than here.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Add);
                case 1:
                    return Column.Fill(ref slot);
                case 2:
                    return Lpar.Fill(ref slot);
                case 3:
                    return Elements.Fill(ref slot);
                case 4:
                    return Rpar.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must match the number of cases GetSlot accepts. Any index from 5 upward throws.
            get { return 5; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlAddTableElement, Builder> Factory
        {
            // The factory is created on first access and then cached in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SqlAddTableElement Copy(bool? column = null, bool? lpar = null, Sequence<SqlAddColumnElement, SqlComma> elements = null, bool? rpar = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For each bool? argument, null keeps the current token, true inserts a new
            // Keyword.Column or Punctuator token, and false leaves the slot empty. For example,
            // Copy(lpar: false, rpar: false) removes both parentheses and keeps ADD, COLUMN and
            // the elements. The ADD keyword is always carried over.
            SqlAddTableElement copy = SqlEmit.Instance.CreateAddTableElement(
                Add,
                column.HasValue ? column.Value ? (Option<SqlKeyword>)(SqlKeyword)Keyword.Column : (Option<SqlKeyword>)Option.Empty : Column,
                lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : Lpar,
                elements ?? Elements,
                rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : Rpar);
            // Links the copy to this node through the optional tracker token source before it is
            // returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, including absent optional ones, is passed through the replacer context,
            // and a new node is emitted from the results.
            return SqlEmit.Instance.CreateAddTableElement(ctx.Apply<SqlKeyword>(Add), ctx.Apply<SqlKeyword>(Column), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlAddColumnElement, SqlComma>(Elements), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlAddTableElement, Builder>
        {
            protected override SqlAddTableElement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlAddTableElement(ref location);
            }

            protected override SqlAddTableElement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlAddTableElement(text);
            }

            public override Builder CreateBuilder(SqlAddTableElement node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlAddTableElement>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlAddTableElement node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Add);
                node.Column.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                // Write order must match the read order in CreateObject: Add, Column, Lpar,
                // Elements, Rpar.
                SequenceExt.Serialize<SqlAddColumnElement, SqlComma>(node.Elements, ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override SqlAddTableElement CreateObject(SerializerContext ctx)
            {
                // The filler overload is used here, so deserialized nodes bypass the null
                // validation that parser-built nodes get.
                return new SqlAddTableElement((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlAddColumnElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlAddTableElement>
        {
            /// <summary>
            /// A flag is null when the builder has not changed it, and true or false to force the
            /// token's presence.
            /// </summary>
            private bool? column;
            private bool? lpar;
            private Sequence<SqlAddColumnElement, SqlComma> elements;
            private SequenceBuilder<SqlAddColumnElement, SqlComma> elementsBuilder;
            private bool? rpar;

            public Builder(SqlAddTableElement origin = null)
                : base(origin)
            {
                // Flags are set only when the origin has the token. An absent token leaves the
                // flag null rather than false.
                if (origin != null)
                {
                    if (origin.Column.HasValue)
                    {
                        column = origin.Column.HasValue;
                    }

                    if (origin.Lpar.HasValue)
                    {
                        lpar = origin.Lpar.HasValue;
                    }

                    elements = origin.Elements;
                    if (origin.Rpar.HasValue)
                    {
                        rpar = origin.Rpar.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.AddTableElement; }
            }

            public bool? Column
            {
                get { return column; }
                set
                {
                    column = value;
                    SetModified();
                }
            }

            public bool? Lpar
            {
                get { return lpar; }
                set
                {
                    lpar = value;
                    SetModified();
                }
            }

            public SequenceBuilder<SqlAddColumnElement, SqlComma> ElementsBuilder
            {
                // The sequence builder is created from the current elements on first access. Once
                // it exists, its built result takes priority over the elements field in BuildImpl.
                get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder<SqlAddColumnElement, SqlComma>(elements)); }
            }

            public Sequence<SqlAddColumnElement, SqlComma> Elements
            {
                get { return elements; }
                set
                {
                    elements = value;
                    SetModified();
                    // The old sequence builder is dropped so that the newly assigned sequence is
                    // not overridden at build time.
                    elementsBuilder = null;
                }
            }

            public bool? Rpar
            {
                get { return rpar; }
                set
                {
                    rpar = value;
                    SetModified();
                }
            }

            protected override SqlAddTableElement BuildImpl()
            {
                if (Origin != null)
                {
                    // A flag equal to the origin's presence is passed as null, so Copy keeps the
                    // origin's own token instance. For example, if the origin has Lpar and lpar is
                    // true, null is passed and the original parenthesis is reused.
                    return Origin.Copy(
                        column == Origin.Column.HasValue ? null : column,
                        lpar == Origin.Lpar.HasValue ? null : lpar,
                        ((BaseBuilder<Sequence<SqlAddColumnElement, SqlComma>>)elementsBuilder)?.Build() ?? elements,
                        rpar == Origin.Rpar.HasValue ? null : rpar,
                        CopyTrackerToken);
                }

                try
                {
                    // With no origin, the node is emitted from the flags and the current comments.
                    // A missing required member raises ArgumentNullException, which is converted
                    // into the builder's missing-member exception.
                    return SqlEmit.Instance.AddTableElement(column, lpar, ((BaseBuilder<Sequence<SqlAddColumnElement, SqlComma>>)elementsBuilder)?.Build() ?? elements, rpar, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }
}
