/*
 * Defines the syntax-tree node for an XMLPARSE call: a keyword, an opening parenthesis, a
 * document-or-content keyword, an expression, a preserve-or-strip clause, a whitespace keyword and
 * a closing parenthesis, held as seven read-only children. Nodes are made through validating
 * internal constructors, through the factory's error-node hooks, through the nested Builder, or by
 * the Serializer. Slot access, Replace, serialization writes and deserialization reads all walk
 * the children in the same fixed order, 0 for XmlParse through 6 for Rpar. The Builder edits only
 * the document-content kind, the expression and the preserve-or-strip clause; on Build it either
 * copies its origin node or asks TdEmit for a fresh node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
public class TdXmlParse : SqlExpr, IT12DataAst
{
    /// <summary>
    /// Used as the parameter name in the null-member exception when the leading keyword is missing.
    /// </summary>
    public const string NodeName = "XmlParse";
    /// <summary>
    /// Returned by the Serializer as this node type's key.
    /// </summary>
    private const long uniqueKey = 639276723623663854L;
    private static readonly Nil InitToken;
    public readonly Miberia.T12Data.Sql.Ast.TdKeyword XmlParse;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
    public readonly Miberia.T12Data.Sql.Ast.TdDocumentContentSequenceKeyword DocumentContent;
    public readonly Miberia.AnsiSql.AST.SqlExpr Expr;
    public readonly Miberia.T12Data.Sql.Ast.TdPreserveOrStrip PreserveOrStrip;
    public readonly Miberia.T12Data.Sql.Ast.TdKeyword Whitespace;
    public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;

        /// <summary>
        /// Because this is an explicit static constructor, it runs before the first instance is
        /// created or any static member is touched, so TdLanguageServices.InitToken is read at that
        /// point.
        /// </summary>
        static TdXmlParse()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        protected override Precedence Precedence
        {
            get { return (Precedence)9; }
        }

        /// <summary>
        /// The null check runs inside the argument list of the chained constructor, so it throws
        /// before any field is assigned; the trailing 0 selects the overload that does not validate
        /// again.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlParse(Miberia.T12Data.Sql.Ast.TdKeyword xmlParse,Miberia.AnsiSql.AST.SqlPunctuator lpar,Miberia.T12Data.Sql.Ast.TdDocumentContentSequenceKeyword documentContent,Miberia.AnsiSql.AST.SqlExpr expr,Miberia.T12Data.Sql.Ast.TdPreserveOrStrip preserveOrStrip,Miberia.T12Data.Sql.Ast.TdKeyword whitespace,Miberia.AnsiSql.AST.SqlPunctuator rpar) : this( MemberValidation(xmlParse,lpar,documentContent,expr,preserveOrStrip,whitespace,rpar) ? xmlParse : null,lpar,documentContent,expr,preserveOrStrip,whitespace,rpar, 0) { }

        /// <summary>
        /// Returns true or throws; it never returns false, so the conditional in the calling
        /// constructors always passes the real xmlParse through.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdKeyword xmlParse,AnsiSql.AST.SqlPunctuator lpar,TdDocumentContentSequenceKeyword documentContent,AnsiSql.AST.SqlExpr expr,TdPreserveOrStrip preserveOrStrip,TdKeyword whitespace,AnsiSql.AST.SqlPunctuator rpar)
        {
            // Only the first null child is reported, checked in slot order; for example, with both
            // expr and rpar null the exception names "Expr".
            var nullMember = xmlParse is null ? NodeName : lpar is null ? "Lpar" : documentContent is null ? "DocumentContent" : expr is null ? "Expr" : preserveOrStrip is null ? "PreserveOrStrip" : whitespace is null ? "Whitespace" : rpar is null ? "Rpar" : null;

            if (nullMember != null)
                throw new ArgumentNullException(nullMember, "TdXmlParse must not contain null members.");
            return true;
        }
            /// <summary>
            /// Takes no null checks, so any child may be null here; the unused int only tells this
            /// overload apart from the validating one. The Serializer builds nodes through it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TdXmlParse(Miberia.T12Data.Sql.Ast.TdKeyword xmlParse,Miberia.AnsiSql.AST.SqlPunctuator lpar,Miberia.T12Data.Sql.Ast.TdDocumentContentSequenceKeyword documentContent,Miberia.AnsiSql.AST.SqlExpr expr,Miberia.T12Data.Sql.Ast.TdPreserveOrStrip preserveOrStrip,Miberia.T12Data.Sql.Ast.TdKeyword whitespace,Miberia.AnsiSql.AST.SqlPunctuator rpar,int __filler) : base(0)
        {
            _ = TdXmlParse.InitToken;
            XmlParse = xmlParse;
            Lpar = lpar;
            DocumentContent = documentContent;
            Expr = expr;
            PreserveOrStrip = preserveOrStrip;
            Whitespace = whitespace;
            Rpar = rpar;
        }

        /// <summary>
        /// Same validation as the constructor above, but the node also keeps the caller's source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdXmlParse(Miberia.T12Data.Sql.Ast.TdKeyword xmlParse,Miberia.AnsiSql.AST.SqlPunctuator lpar,Miberia.T12Data.Sql.Ast.TdDocumentContentSequenceKeyword documentContent,Miberia.AnsiSql.AST.SqlExpr expr,Miberia.T12Data.Sql.Ast.TdPreserveOrStrip preserveOrStrip,Miberia.T12Data.Sql.Ast.TdKeyword whitespace,Miberia.AnsiSql.AST.SqlPunctuator rpar,ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(xmlParse,lpar,documentContent,expr,preserveOrStrip,whitespace,rpar) ? xmlParse : null, lpar, documentContent, expr, preserveOrStrip, whitespace, rpar) {}
            /// <summary>
            /// Passes false as the error flag to the base, marking a normal, well-formed node at
            /// the given location.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected TdXmlParse(ref LocationInfo locationInfo,Miberia.T12Data.Sql.Ast.TdKeyword xmlParse,Miberia.AnsiSql.AST.SqlPunctuator lpar,Miberia.T12Data.Sql.Ast.TdDocumentContentSequenceKeyword documentContent,Miberia.AnsiSql.AST.SqlExpr expr,Miberia.T12Data.Sql.Ast.TdPreserveOrStrip preserveOrStrip,Miberia.T12Data.Sql.Ast.TdKeyword whitespace,Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            _ = TdXmlParse.InitToken;
            XmlParse = xmlParse;
            Lpar = lpar;
            DocumentContent = documentContent;
            Expr = expr;
            PreserveOrStrip = preserveOrStrip;
            Whitespace = whitespace;
            Rpar = rpar;
        }

        /// <summary>
        /// Sets no children, so all seven fields stay null whatever isError is.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdXmlParse(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = TdXmlParse.InitToken;
        }

        /// <summary>
        /// Builds a node from raw text without any children; NodeFactory uses it for error nodes
        /// made from text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlParse(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = TdXmlParse.InitToken;
        }

        /// <summary>
        /// Passes true as the error flag and leaves every child null; NodeFactory uses it for error
        /// nodes made from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdXmlParse(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = TdXmlParse.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdXmlParse(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = TdXmlParse.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return Miberia.T12Data.Sql.Ast.TdConstants.XmlParse;
            }
        }

        /// <summary>
        /// Index order must match SlotCount, WriteChildren, CreateObject and Replace; changing one
        /// without the others shifts every child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(XmlParse);
                case 1: return slot.Fill(Lpar);
                case 2: return slot.Fill(DocumentContent);
                case 3: return slot.Fill(Expr);
                case 4: return slot.Fill(PreserveOrStrip);
                case 5: return slot.Fill(Whitespace);
                case 6: return slot.Fill(Rpar);
                // Any index outside 0 to 6 throws.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 7; }
        }

        /// <summary>
        /// Supplies the base Factory with this type's error-node constructors and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdXmlParse, TdXmlParse.Builder>
        {
            protected override TdXmlParse CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdXmlParse(ref location);
            }

            protected override TdXmlParse CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdXmlParse(text);
            }

            public override TdXmlParse.Builder CreateBuilder(TdXmlParse node)
            {
                return new TdXmlParse.Builder(node);
            }

        }

        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<TdXmlParse, TdXmlParse.Builder> Factory
        {
            get
            {
                return TdXmlParse.factory ?? (TdXmlParse.factory = new TdXmlParse.NodeFactory());
            }
        }

        /// <summary>
        /// Only the three editable children can be swapped; the keywords and punctuators are always
        /// taken from this node. An argument left at its default keeps the current child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdXmlParse Copy(
            DocumentContentSequenceKeyword? documentContent = default,
            AnsiSql.AST.SqlExpr expr = default,
            Miberia.T12Data.Sql.Ast.TdPreserveOrStrip preserveOrStrip = default,
            ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // A given document-content kind is turned into a new keyword node through TdEmit; expr
            // and preserveOrStrip fall back to the current children when null.
            var copy = TdEmit.Instance.CreateXmlParse(
                XmlParse,
                Lpar,
                documentContent.HasValue ? TdEmit.Instance.DocumentContentSequenceKeyword(documentContent.Value) : DocumentContent,
                expr ?? Expr,
                preserveOrStrip ?? PreserveOrStrip,
                Whitespace,
                Rpar
            );
            // Records the copy against this node, passing the optional tracker token source.
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the context over every child in slot order and always builds a new node from
            // the results through TdEmit.
            return TdEmit.Instance.CreateXmlParse(
                ctx.Apply(XmlParse),
                ctx.Apply(Lpar),
                ctx.Apply(DocumentContent),
                ctx.Apply(Expr),
                ctx.Apply(PreserveOrStrip),
                ctx.Apply(Whitespace),
                ctx.Apply(Rpar)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlParse>
        {
            /// <summary>
            /// Held as the plain kind, not as a keyword node; it becomes a node again only in
            /// BuildImpl through Copy or TdEmit.
            /// </summary>
            DocumentContentSequenceKeyword documentContent;
            Member<SqlExpr> expr;
            Member<TdPreserveOrStrip> preserveOrStrip;
            /// <summary>
            /// With an origin, the three editable members start from the origin's values; without
            /// one they keep their defaults until set.
            /// </summary>
            public Builder(TdXmlParse origin = default) : base(origin)
            {
                if(origin != null)
                {
                    // The kind is read from the origin's keyword node and cast to the builder's
                    // kind type.
                    documentContent = (DocumentContentSequenceKeyword)origin.DocumentContent.Kind;
                    expr.Value = origin.Expr;
                    preserveOrStrip.Value = origin.PreserveOrStrip;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.XmlParse; }
            }

            public DocumentContentSequenceKeyword DocumentContent
            {
                get { return documentContent; }
                set
                {
                    // Reads Origin before the change and then marks the builder as modified.
                    _ = Origin;
                    documentContent = value;
                    SetModified();
                }
            }

            public SqlExpr Expr
            {
                get { return expr.Value; }
                // Null is rejected at once, so a missing expression shows up when set, not later
                // in BuildImpl.
                set { expr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Expr value can't be null."), this); }
            }

            /// <summary>
            /// Returns a nested builder for the expression slot from the given factory; BuildImpl
            /// later reads the slot through GetValue.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref expr);

            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
                => this.expr.SetBuilder(builder, this);

            /// <summary>
            /// One accessor shared by all Builder instances, created on first use; its static
            /// lambda returns a ref to a builder's expr field, so a proxy reads and writes that
            /// field directly.
            /// </summary>
            static MemberAccessor<SqlExpr, Builder>? fk0;

            public MemberProxy<SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy(this, fk0 ?? (fk0 = new MemberAccessor<SqlExpr, Builder>(static builder => ref builder.expr)));
            }

            public TdPreserveOrStrip PreserveOrStrip
            {
                get { return preserveOrStrip.Value; }
                // Same null rule as Expr.
                set { preserveOrStrip.SetValue(value ?? throw new ArgumentNullException(nameof(value), "PreserveOrStrip value can't be null."), this); }
            }

            public TBuilder GetPreserveOrStripBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdPreserveOrStrip
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref preserveOrStrip);

            public void SetPreserveOrStripBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdPreserveOrStrip
                => this.preserveOrStrip.SetBuilder(builder, this);

            /// <summary>
            /// Shared accessor for the preserveOrStrip field, built lazily like fk0.
            /// </summary>
            static MemberAccessor<TdPreserveOrStrip, Builder>? fk1;

            public MemberProxy<TdPreserveOrStrip> GetPreserveOrStripSlot()
            {
                return CreateMemberProxy(this, fk1 ?? (fk1 = new MemberAccessor<TdPreserveOrStrip, Builder>(static builder => ref builder.preserveOrStrip)));
            }

            /// <summary>
            /// Turns the builder's state into a node, with two paths depending on whether it
            /// started from an existing node.
            /// </summary>
            protected override TdXmlParse BuildImpl()
            {
                // documentContent is a plain value, so Copy always sees HasValue as true and
                // always makes a new document-content keyword node even when the kind is
                // unchanged.
                if(Origin != null)
                    return Origin.Copy(
                        documentContent,
                        expr.GetValue(),
                        preserveOrStrip.GetValue(),
                        CopyTrackerToken
                    );
                else
                {
                    try
                    {
                        // Without an origin, only the three member values and the builder's
                        // comments are passed; the keywords and punctuators are left to TdEmit.
                        return TdEmit.Instance.XmlParse(
                            documentContent,
                            expr.GetValue(),
                            preserveOrStrip.GetValue(),
                            Comments
                        );
                    }
                    catch(ArgumentNullException e)
                    {
                        // A null argument from TdEmit is rethrown as the builder's missing-member
                        // exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }

        /// <summary>
        /// The Export attribute registers this class for composition as an ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdXmlParse>
        {
            public override long Key
            {
                get
                {
                    return TdXmlParse.uniqueKey;
                }
            }

            /// <summary>
            /// Writes all seven children in slot order; CreateObject must read them back in exactly
            /// this order.
            /// </summary>
            protected override void WriteChildren(TdXmlParse node, SerializerContext ctx)
            {
                ctx.Write(node.XmlParse);
                ctx.Write(node.Lpar);
                ctx.Write(node.DocumentContent);
                ctx.Write(node.Expr);
                ctx.Write(node.PreserveOrStrip);
                ctx.Write(node.Whitespace);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Reads the children back in the order WriteChildren wrote them and casts each to its
            /// slot type; it uses the non-validating constructor, so null children are not checked
            /// here.
            /// </summary>
            protected override TdXmlParse CreateObject(SerializerContext ctx)
            {
                return new TdXmlParse(
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    (TdDocumentContentSequenceKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    (TdPreserveOrStrip)ctx.Read(),
                    (TdKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(), 0);
            }

        }
    }
}
