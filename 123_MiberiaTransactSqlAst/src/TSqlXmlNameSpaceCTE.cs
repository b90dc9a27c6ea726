/*
 * Represents one element of a WITH clause holding an XML namespaces declaration, which is its
 * single required child. The element's name is the text of the declaration's Xmlnamespaces token.
 * Validating constructors reject a null declaration, and Copy and Replace rebuild through
 * TSqlEmit. The Serializer writes and reads the one child. The Builder accepts either a finished
 * declaration or a nested declaration builder, and the factory makes error nodes from a location
 * or raw text.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;
using Zenletia.Common.Serialization;
using Zenletia.Common.Text;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlXmlNameSpaceCTE : SqlWithElement
    {
        /// <summary>
        /// Sole child and slot 0; the validating constructors and the Builder setter both refuse
        /// null.
        /// </summary>
        public readonly SqlXmlNamespacesDeclaration XmlNamespacesDeclaration;

        public const string NodeName = "XmlNameSpaceCTE";

        private static readonly Nil InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Constant returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842634048L;

        /// <summary>
        /// Takes the name from the text of the declaration's Xmlnamespaces token.
        /// </summary>
        public override string GetName() => XmlNamespacesDeclaration.Xmlnamespaces.Text;

        /// <summary>
        /// MemberValidation runs inside the initializer and either throws or returns true, so the
        /// declaration passes unchanged to the __filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlXmlNameSpaceCTE(SqlXmlNamespacesDeclaration xmlNamespacesDeclaration)
            : this(MemberValidation(xmlNamespacesDeclaration) ? xmlNamespacesDeclaration : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlXmlNamespacesDeclaration xmlNamespacesDeclaration)
        {
            string missing = xmlNamespacesDeclaration is null ? "XmlNamespacesDeclaration" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TSqlXmlNameSpaceCTE must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The __filler parameter only distinguishes this unchecked overload; the Serializer calls
        /// it with whatever it read.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlXmlNameSpaceCTE(SqlXmlNamespacesDeclaration xmlNamespacesDeclaration, int __filler)
            : base(0)
        {
            _ = InitToken;
            XmlNamespacesDeclaration = xmlNamespacesDeclaration;
        }

        /// <summary>
        /// Validates, then chains to the location-aware constructor, which passes false as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlXmlNameSpaceCTE(SqlXmlNamespacesDeclaration xmlNamespacesDeclaration, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(xmlNamespacesDeclaration) ? xmlNamespacesDeclaration : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlXmlNameSpaceCTE(ref LocationInfo locationInfo, SqlXmlNamespacesDeclaration xmlNamespacesDeclaration)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            XmlNamespacesDeclaration = xmlNamespacesDeclaration;
        }

        /// <summary>
        /// Error-node constructors leave XmlNamespacesDeclaration null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlXmlNameSpaceCTE(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlXmlNameSpaceCTE(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlXmlNameSpaceCTE(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlXmlNameSpaceCTE(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Copies the language-wide InitToken once for the type before any instance constructor
        /// body runs.
        /// </summary>
        static TSqlXmlNameSpaceCTE()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.XmlNameSpaceCTE;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Only index 0 exists, matching SlotCount of 1; any other index throws.
            if (index == 0)
            {
                return slot.Fill(XmlNamespacesDeclaration);
            }

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlXmlNameSpaceCTE, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// The new namespace list and the tracker source go to the declaration's own Copy. The
        /// resulting declaration is wrapped in a fresh node, which is tracked as well.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlXmlNameSpaceCTE Copy(Sequence<SqlXmlNamespacesValue, SqlComma> namespacesValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TSqlXmlNameSpaceCTE copy = TSqlEmit.Instance.CreateXmlNameSpaceCTE(XmlNamespacesDeclaration.Copy(namespacesValue, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context may substitute the declaration; the result is wrapped in a new
            // node.
            return TSqlEmit.Instance.CreateXmlNameSpaceCTE(ctx.Apply<SqlXmlNamespacesDeclaration>(XmlNamespacesDeclaration));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Makes error nodes from a location or raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlXmlNameSpaceCTE, TSqlXmlNameSpaceCTE.Builder>
        {
            protected override TSqlXmlNameSpaceCTE CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlXmlNameSpaceCTE(ref location);
            }

            protected override TSqlXmlNameSpaceCTE CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlXmlNameSpaceCTE(text);
            }

            public override TSqlXmlNameSpaceCTE.Builder CreateBuilder(TSqlXmlNameSpaceCTE node)
            {
                return new TSqlXmlNameSpaceCTE.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlXmlNameSpaceCTE>
        {
            public override long Key => TSqlXmlNameSpaceCTE.uniqueKey;

            protected override void WriteChildren(TSqlXmlNameSpaceCTE node, SerializerContext ctx)
            {
                // With a single child, this write and the read in CreateObject must both handle
                // exactly one object.
                ctx.Write<SqlXmlNamespacesDeclaration>(node.XmlNamespacesDeclaration);
            }

            protected override TSqlXmlNameSpaceCTE CreateObject(SerializerContext ctx)
            {
                // The __filler overload skips the null check on the declaration read from the
                // stream.
                return new TSqlXmlNameSpaceCTE((SqlXmlNamespacesDeclaration)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlXmlNameSpaceCTE>
        {
            /// <summary>
            /// Holds a finished declaration or a nested builder; BuildImpl builds the nested one
            /// when present.
            /// </summary>
            private BaseBuilder.Member<SqlXmlNamespacesDeclaration> xmlNamespacesDeclaration;

            public Builder(TSqlXmlNameSpaceCTE origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    xmlNamespacesDeclaration.Value = origin.XmlNamespacesDeclaration;
                }
            }

            public override int TypeId => TSqlConstants.XmlNameSpaceCTE;

            public SqlXmlNamespacesDeclaration XmlNamespacesDeclaration
            {
                get => xmlNamespacesDeclaration.Value;
                // Null is rejected even when the builder has an origin.
                set => xmlNamespacesDeclaration.SetValue(value ?? throw new ArgumentNullException(nameof(value), "XmlNamespacesDeclaration value can't be null."), this);
            }

            public TBuilder GetXmlNamespacesDeclarationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlXmlNamespacesDeclaration
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlXmlNamespacesDeclaration, TNode, TBuilder>(factory, ref xmlNamespacesDeclaration);
            }

            /// <summary>
            /// Convenience overload that uses the declaration's default factory and builder type.
            /// </summary>
            public SqlXmlNamespacesDeclaration.Builder GetXmlNamespacesDeclarationBuilder()
            {
                return GetXmlNamespacesDeclarationBuilder<SqlXmlNamespacesDeclaration, SqlXmlNamespacesDeclaration.Builder>(SqlXmlNamespacesDeclaration.Factory);
            }

            public void SetXmlNamespacesDeclarationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlXmlNamespacesDeclaration
            {
                xmlNamespacesDeclaration.SetBuilder((IAstBuilder<SqlXmlNamespacesDeclaration>)builder, this);
            }

            public MemberProxy<SqlXmlNamespacesDeclaration> GetXmlNamespacesDeclarationSlot()
            {
                // The proxy reaches the field by reference, so edits made through it change this
                // builder's member directly.
                return BaseBuilder.CreateMemberProxy<Builder, SqlXmlNamespacesDeclaration>(this, (Builder builder) => ref builder.xmlNamespacesDeclaration);
            }

            /// <summary>
            /// There is no origin branch: even a builder seeded from a node constructs a fresh node
            /// through TSqlEmit. A missing declaration becomes the builder's missing-member
            /// exception.
            /// </summary>
            protected override TSqlXmlNameSpaceCTE BuildImpl()
            {
                try
                {
                    return TSqlEmit.Instance.XmlNameSpaceCTE(((IBuilder<SqlXmlNamespacesDeclaration>)xmlNamespacesDeclaration.Builder)?.Build() ?? xmlNamespacesDeclaration.Value);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
