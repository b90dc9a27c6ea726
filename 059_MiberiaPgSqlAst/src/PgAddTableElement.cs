/*
 * Defines an immutable syntax-tree node for an ADD clause of a table alteration. It extends the
 * base ADD node with an optional IfExists member that sits after Column. The internal constructors
 * reject a null Add or Elements before chaining to the base class, while the other constructors
 * build error nodes from a location or from raw text. GetSlot exposes six children in a fixed
 * order, and the nested Serializer writes and reads them in that same order. Copy and Replace
 * rebuild the node through PgEmit.Instance, and Builder keeps editable member state that BuildImpl
 * turns back into a node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
namespace Miberia.Pg.Sql.Ast
{
    public class PgAddTableElement : SqlAddTableElement, IPgAst
    { // PgAddTableElement

        /// <summary>
        /// The attribute orders IfExists directly after Column, matching slot index 2 in GetSlot
        /// and the position used by the serializer.
        /// </summary>
        [Zenletia.Common.AST.Compound.After("Column")]
        public readonly Option<SqlIfNotExists> IfExists;

        public const string NodeName = "AddTableElement";

        [ExcludeFromCodeCoverage]
        internal PgAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
            : this(MemberValidation(@add, elements) ? @add : null, column, ifExists, lpar, elements, rpar, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @add, Sequence<SqlAddColumnElement, SqlComma> elements) {
            // Add is checked first, so when both members are null the exception names "Add".
            var problemMemberName =
                @add == null ? "Add" :
                elements == null ? "Elements" :
                null;
            if (problemMemberName != null)
                throw new ArgumentNullException(problemMemberName, "PgAddTableElement must not contain null members.");
            // Returning true lets the check sit inside a conditional expression in a constructor
            // initializer. The false branch never yields null in practice, because a failing check
            // throws instead.
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, int __filler)
            : base(@add, column, lpar, elements, rpar, 0) {
            // The discard reads InitToken, which the static constructor copies from
            // PgLanguageServices.InitToken.
            _ = InitToken;
            IfExists = ifExists;
        }

        [ExcludeFromCodeCoverage]
        internal PgAddTableElement(SqlKeyword @add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(@add, elements) ? @add : null, column, ifExists, lpar, elements, rpar) {
        }

        [ExcludeFromCodeCoverage]
        protected PgAddTableElement(ref LocationInfo locationInfo, SqlKeyword @add, Option<SqlKeyword> column, Option<SqlIfNotExists> ifExists, Option<SqlPunctuator> lpar, Sequence<SqlAddColumnElement, SqlComma> elements, Option<SqlPunctuator> rpar)
            : base(ref locationInfo, @add, column, lpar, elements, rpar) {
            _ = InitToken;
            IfExists = ifExists;
        }

        [ExcludeFromCodeCoverage]
        protected PgAddTableElement(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAddTableElement(Sequence<PlainAtom> text)
            : base(text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAddTableElement(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAddTableElement(PlainAtom node)
            : base(node) {
            _ = InitToken;
        }

        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AddTableElement; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            switch (index) {
                case 0: return slot.Fill(Add);
                case 1: return Column.Fill(ref slot);
                case 2: return IfExists.Fill(ref slot);
                case 3: return Lpar.Fill(ref slot);
                case 4: return Elements.Fill(ref slot);
                case 5: return Rpar.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAddTableElement, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public PgAddTableElement Copy(Nullable<bool> column = default, Nullable<Option<SqlIfNotExists>> ifExists = default, Nullable<bool> lpar = default, Sequence<SqlAddColumnElement, SqlComma> elements = null, Nullable<bool> rpar = default, ICopyTrackerTokenSource trackerTokenSource = null) {
            var copy = PgEmit.Instance.CreateAddTableElement(
                Add,
                column.HasValue ? (column.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Column : (Option<SqlKeyword>)Option.Empty) : Column,
                ifExists.HasValue ? ifExists.Value : IfExists,
                lpar.HasValue ? (lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty) : Lpar,
                elements ?? Elements,
                rpar.HasValue ? (rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty) : Rpar);
            // The new node and the optional token source are handed to TrackCopy before the copy
            // is returned.
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // ctx is applied to each child in slot order, and a new node is built from the
            // results.
            return PgEmit.Instance.CreateAddTableElement(ctx.Apply<SqlKeyword>(Add), ctx.Apply<SqlKeyword>(Column), ctx.Apply<SqlIfNotExists>(IfExists), ctx.Apply<SqlPunctuator>(Lpar), ctx.Apply<SqlAddColumnElement, SqlComma>(Elements), ctx.Apply<SqlPunctuator>(Rpar));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

        static PgAddTableElement() {
            InitToken = PgLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAddTableElement, Builder> {

            protected override PgAddTableElement CreateErrorNode(ref LocationInfo location) {
                return new PgAddTableElement(ref location);
            }

            protected override PgAddTableElement CreateErrorNode(Sequence<PlainAtom> text) {
                return new PgAddTableElement(text);
            }

            public override Builder CreateBuilder(PgAddTableElement node) {
                return new Builder(node);
            }

        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<PgAddTableElement> {

            public override long Key => uniqueKey;

            protected override void WriteChildren(PgAddTableElement node, SerializerContext ctx) {
                // This write order must match the read order in CreateObject exactly. Otherwise
                // the fields would be read back into the wrong members.
                ctx.Write(node.Add);
                node.Column.Serialize(ctx);
                node.IfExists.Serialize(ctx);
                node.Lpar.Serialize(ctx);
                node.Elements.Serialize(ctx);
                node.Rpar.Serialize(ctx);
            }

            protected override PgAddTableElement CreateObject(SerializerContext ctx) {
                // Uses the non-validating constructor overload (the trailing 0 is the filler
                // argument).
                return new PgAddTableElement((SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlIfNotExists>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Sequence<SqlAddColumnElement, SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), 0);
            }

            private const long uniqueKey = 639276723731426563;

        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAddTableElement> {

            public Builder(PgAddTableElement origin = null)
                : base(origin) {
                // With no origin, every field stays null or default, and BuildImpl creates the
                // node through PgEmit.Instance.AddTableElement.
                if (origin == null) return;
                // Only the presence of optional tokens is recorded. When the node is built from
                // this origin, Copy receives true and therefore substitutes the standard keyword
                // or punctuator for the origin's own token.
                if (origin.Column.HasValue) {
                    column = true;
                }
                if (origin.IfExists.HasValue) {
                    ifExists.Value = origin.IfExists.Value;
                }
                {
                    if (origin.Lpar.HasValue) {
                        lpar = true;
                    }
                    elements = origin.Elements;
                    if (origin.Rpar.HasValue) {
                        rpar = true;
                    }
                }
            }

            public override int TypeId => PgConstants.AddTableElement;

            /// <summary>
            /// This flag has three states. Null leaves Column as it is in the origin, true adds the
            /// keyword and false removes it.
            /// </summary>
            private Nullable<bool> column;

            public Nullable<bool> Column {
                get { return column; }
                set {
                    column = value;
                    SetModified();
                }
            }

            /// <summary>
            /// The member holds either a node value or a nested builder. BuildImpl prefers the
            /// nested builder's Build result when one exists.
            /// </summary>
            private Member<SqlIfNotExists> ifExists;

            public SqlIfNotExists IfExists {
                get { return ifExists.Value; }
                set { ifExists.SetValue(value, this); }
            }

            public TBuilder GetIfExistsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlIfNotExists
            where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Hands the ifExists member by reference to GetBuilder, so any builder created
                // there is stored in this field.
                return GetBuilder(factory, ref this.ifExists);
            }

            public void SetIfExistsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlIfNotExists {
                this.ifExists.SetBuilder(builder, this);
            }

            public MemberProxy<SqlIfNotExists> GetIfExistsSlot() {
                // The proxy reaches the ifExists field by reference, so edits made through the
                // proxy land on this builder.
                return CreateMemberProxy(this, b => ref b.ifExists);
            }

            /// <summary>
            /// Follows the same three-state rule as column, applied to the left parenthesis.
            /// </summary>
            private Nullable<bool> lpar;

            public Nullable<bool> Lpar {
                get { return lpar; }
                set {
                    lpar = value;
                    SetModified();
                }
            }

            private Sequence<SqlAddColumnElement, SqlComma> elements;

            /// <summary>
            /// Created lazily from elements. Once it exists, BuildImpl uses its Build result
            /// instead of elements.
            /// </summary>
            private SequenceBuilder<SqlAddColumnElement, SqlComma> elementsBuilder;

            public SequenceBuilder<SqlAddColumnElement, SqlComma> ElementsBuilder {
                get { return elementsBuilder ?? (elementsBuilder = CreateSequenceBuilder(elements)); }
            }

            public Sequence<SqlAddColumnElement, SqlComma> Elements {
                get { return elements; }
                set {
                    elements = value;
                    SetModified();
                    // Clearing the sequence builder means the newly assigned sequence is used at
                    // build time. Edits made through an older ElementsBuilder are dropped.
                    elementsBuilder = null;
                }
            }

            /// <summary>
            /// Follows the same three-state rule as column, applied to the right parenthesis.
            /// </summary>
            private Nullable<bool> rpar;

            public Nullable<bool> Rpar {
                get { return rpar; }
                set {
                    rpar = value;
                    SetModified();
                }
            }

            protected override PgAddTableElement BuildImpl() {
                // With an origin, the node is built through Copy, so members left untouched are
                // reused from the origin. CopyTrackerToken is passed along for tracking.
                if (Origin != null)
                    return Origin.Copy(column, Option.New(ifExists.Builder?.Build() ?? ifExists.Value), lpar, elementsBuilder?.Build() ?? elements, rpar, CopyTrackerToken);
                // Without an origin, the members and Comments are passed to
                // PgEmit.Instance.AddTableElement. An ArgumentNullException caused by a missing
                // required member is converted through GetMissingMemberException.
                try {
                    return PgEmit.Instance.AddTableElement(column, ifExists.Builder?.Build() ?? ifExists.Value, lpar, elementsBuilder?.Build() ?? elements, rpar, Comments);
                } catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
            }

        }

    }
}
