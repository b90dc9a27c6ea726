/*
 * Defines the syntax tree node for a DB2 statement-information item, which holds a variable name,
 * an equals operator and a keyword, and lets code create, edit, copy, rewrite and serialize it.
 * The nested Builder keeps the editable variable name and keyword enum, and BuildImpl turns them
 * into a node. It does this either by copying the builder's origin node or by asking Db2Emit to
 * emit a new one. The node exposes its three children by slot index in the same order that the
 * Serializer writes and reads them. That order is VariableName, then Equal, then Keyword.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
    /// <summary>
    /// Immutable node: every child is a readonly field that is set once in a constructor, so any
    /// change is made through Builder, Copy or Replace, each of which produces a new node.
    /// </summary>
    public class Db2StatementInformation : SqlDiagnosticsInformation, IDb2Ast
    {
        /// <summary>
        /// Makes the error nodes and builders for this type; Factory hands out a single instance of
        /// it.
        /// </summary>
        new private class NodeFactory : Factory<Db2StatementInformation, Builder>
        {
            protected override Db2StatementInformation CreateErrorNode(ref LocationInfo location)
            {
                return new Db2StatementInformation(ref location);
            }
            protected override Db2StatementInformation CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2StatementInformation(text);
            }
            public override Builder CreateBuilder(Db2StatementInformation node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Holds the editable state for one node. Keyword is stored as a plain enum value rather
        /// than a keyword node, and becomes a node again only in BuildImpl.
        /// </summary>
        new public class Builder : CompoundBuilder<Db2StatementInformation>
        {
            Member<SqlName> variableName;

            StatementInformationKeyword keyword;

            public Builder(Db2StatementInformation origin = null)
                : base(origin)
            {
                // With no origin, the variable name slot is left unset and keyword keeps the
                // enum's default value.
                if (origin != null)
                {
                    variableName.Value = origin.VariableName;
                    // Turns the origin's keyword node back into the enum through its Kind, which
                    // assumes that Kind holds a StatementInformationKeyword value.
                    keyword = (StatementInformationKeyword)origin.Keyword.Kind;
                }
            }

            public override int TypeId
            {
                get
                {
                    return Db2Constants.StatementInformation;
                }
            }

            public SqlName VariableName
            {
                get
                {
                    return variableName.Value;
                }
                set
                {
                    // A null value is rejected here, so the name can't be cleared through this
                    // setter.
                    variableName.SetValue(value ?? throw new ArgumentNullException("value", "VariableName value can't be null."), this);
                }
            }
            public TBuilder GetVariableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlName, TNode, TBuilder>(factory, ref variableName);
            }

            public void SetVariableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                variableName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetVariableNameSlot()
            {
                return CreateMemberProxy<Builder, SqlName>(this, (Builder builder) => ref builder.variableName);
            }

            public StatementInformationKeyword Keyword
            {
                get
                {
                    return keyword;
                }
                set
                {
                    var origin = Origin;
                    keyword = value;
                    SetModified();
                }
            }
            /// <summary>
            /// When an origin exists, the keyword is always passed as a non-null value, so Copy
            /// builds a fresh keyword node from the enum instead of reusing the origin's node.
            /// </summary>
            protected override Db2StatementInformation BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(variableName.GetValue(), keyword, CopyTrackerToken);
                }
                try
                {
                    // Comments gathered on the builder are handed to the newly emitted node; the
                    // copy path above does not pass them.
                    return Db2Emit.Instance.StatementInformation(variableName.GetValue(), keyword, Comments);
                }
                catch (ArgumentNullException exception)
                {
                    // A null child reported by the emitter is turned into the base builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exception);
                }
            }
        }

#pragma warning disable 0414
#pragma warning disable 0169
        /// <summary>
        /// The static initializer of this field reads Db2LanguageServices.InitToken. The
        /// constructors touch the field with "_ = InitToken" so that this initialization has run
        /// before any node exists.
        /// </summary>
        static readonly Nil InitToken = Db2LanguageServices.InitToken;
#pragma warning restore 0414
#pragma warning restore 0169

        public readonly SqlName VariableName;
        public readonly SqlOperator Equal;
        public readonly Db2StatementInformationKeyword Keyword;

        public const string NodeName = "StatementInformation";

        private static NodeFactory factory;

        private const long uniqueKey = 639276723740481518L;

        /// <summary>
        /// MemberValidation runs inside the constructor chaining expression, so a null child throws
        /// before the base constructor is reached. Because it only ever returns true, variableName
        /// is passed on unchanged.
        /// </summary>
        internal Db2StatementInformation(SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword)
            : this(MemberValidation(variableName, equal, keyword) ? variableName : null, equal, keyword, 0)
        {
        }
        /// <summary>
        /// Checks the children in the order VariableName, Equal, Keyword, and throws for the first
        /// null it finds; the parameter name in the exception tells which child was missing.
        /// </summary>
        static bool MemberValidation(SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword)
        {
            if (variableName == null)
            {
                throw new ArgumentNullException("VariableName", "Db2StatementInformation must not contain null members.");
            }
            if (equal == null)
            {
                throw new ArgumentNullException("Equal", "Db2StatementInformation must not contain null members.");
            }
            if (keyword == null)
            {
                throw new ArgumentNullException("Keyword", "Db2StatementInformation must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter picks out this overload, which skips MemberValidation. The
        /// Serializer uses it to rebuild a node from values it reads back.
        /// </summary>
        protected Db2StatementInformation(SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword, int __filler)
            : base(0)
        {
            _ = InitToken;
            VariableName = variableName;
            Equal = equal;
            Keyword = keyword;
        }

        /// <summary>
        /// Same as the validating constructor above, but also records the source location and marks
        /// the node as not being an error.
        /// </summary>
        internal Db2StatementInformation(SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variableName, equal, keyword) ? variableName : null, equal, keyword)
        {
        }

        protected Db2StatementInformation(ref LocationInfo locationInfo, SqlName variableName, SqlOperator equal, Db2StatementInformationKeyword keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            VariableName = variableName;
            Equal = equal;
            Keyword = keyword;
        }

        /// <summary>
        /// Builds a node with no children, and the caller decides whether it is flagged as an
        /// error.
        /// </summary>
        protected Db2StatementInformation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text; NodeFactory uses it when text can't be parsed into this
        /// statement. All three child fields stay null.
        /// </summary>
        protected internal Db2StatementInformation(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location, always flagged as an error, and with null children.
        /// </summary>
        protected internal Db2StatementInformation(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected Db2StatementInformation(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType
        {
            get
            {
                return Db2Constants.StatementInformation;
            }
        }

        /// <summary>
        /// Slot indexes 0, 1 and 2 are VariableName, Equal and Keyword. This order must stay in
        /// line with SlotCount and with the Serializer's write and read order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(VariableName);
                case 1:
                    return slot.Fill(Equal);
                case 2:
                    return slot.Fill(Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        public static Factory<Db2StatementInformation, Builder> Factory
        {
            get
            {
                // The factory is created on first access and stored in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null argument keeps the current child. For example, Copy(keyword: k) keeps
        /// VariableName and builds a new keyword node from k. Equal is always carried over from
        /// this node.
        /// </summary>
        new public Db2StatementInformation Copy(SqlName variableName = null, StatementInformationKeyword? keyword = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = Db2Emit.Instance.CreateStatementInformation(variableName ?? this.VariableName,
                                                                   Equal,
                                                                   keyword == null
                                                                   ? Keyword : Db2Emit.Instance.StatementInformationKeyword(keyword.Value));
            // Links the copy to this node through the optional tracker token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Runs the context over each child in slot order and emits a new node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateStatementInformation(ctx.Apply(VariableName),
                                                               ctx.Apply(Equal),
                                                               ctx.Apply(Keyword));
        }

        /// <summary>
        /// The Export attribute makes this serializer discoverable through MEF as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        new internal class Serializer : CompoundSerializer<Db2StatementInformation>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            /// <summary>
            /// Writes children in slot order; CreateObject reads them back in exactly this
            /// sequence.
            /// </summary>
            protected override void WriteChildren(Db2StatementInformation node, SerializerContext ctx)
            {
                ctx.Write(node.VariableName);
                ctx.Write(node.Equal);
                ctx.Write(node.Keyword);
            }
            protected override Db2StatementInformation CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so children read back as null are stored as
                // they are.
                return new Db2StatementInformation((SqlName)ctx.Read(), (SqlOperator)ctx.Read(), (Db2StatementInformationKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Ties the node to the DB2 language services singleton.
        /// </summary>
        public override LanguageServices Services
        {
            get
            {
                return Db2LanguageServices.Instance;
            }
        }
    }
}
