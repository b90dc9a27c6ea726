/*
 * Defines the syntax-tree node that uses one TdConnector as the target of an insert. Ordinary
 * constructors check the connector for null before assigning, while the serializer and error-node
 * paths use protected overloads that skip the check. The connector is the only slot and the only
 * child the serializer writes and reads back. Copy rewrites the target by copying the connector
 * with new parts, Replace runs the connector through a replacer context, and the nested Builder
 * assembles a new node through TdEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdInsertionTargetConnector : SqlInsertionTarget, IT12DataAst
    {
        public readonly TdConnector Connector;

        /// <summary>
        /// MemberValidation throws or returns true, so connector always passes through; the
        /// trailing 0 picks the unchecked overload that assigns it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInsertionTargetConnector(
            TdConnector connector)
            : this(
            MemberValidation(connector) ? connector : default,
            0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming Connector when the argument is null, otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(
            TdConnector connector)
        {
            var __parameterName__ = connector is null ? nameof(Connector) : default;
            if (__parameterName__ is not null)
            {
                throw new System.ArgumentNullException(__parameterName__, $"{"TdInsertionTargetConnector"} must not contain null members.");
            }
            {
                return true;
            }
        }
        /// <summary>
        /// No null check here; the serializer builds nodes through this overload. Reading InitToken
        /// first makes sure TdLanguageServices is initialized.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdInsertionTargetConnector(
            TdConnector connector,
            int __filler) : base(0)
        {
            _ = InitToken;
            Connector = connector;
        }

        /// <summary>
        /// Checks the connector, then records the source location through the non-error base
        /// constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdInsertionTargetConnector(
            TdConnector connector,
            ref LocationInfo locationInfo)
            : this(ref locationInfo,
            MemberValidation(connector) ? connector : default)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdInsertionTargetConnector(
            ref LocationInfo locationInfo,
            TdConnector connector) : base(ref locationInfo, isError: false)
        {
            _ = InitToken;
            Connector = connector;
        }

        [ExcludeFromCodeCoverage]
        protected TdInsertionTargetConnector(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Text-based error node used by NodeFactory; Connector stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdInsertionTargetConnector(Sequence<PlainAtom> text) : base(text) { _ = InitToken; }

        /// <summary>
        /// Location-only error node: isError is always true and Connector stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdInsertionTargetConnector(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdInsertionTargetConnector(PlainAtom node) : base(node) { _ = InitToken; }


        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.InsertionTargetConnector;

        /// <summary>
        /// Only index 0 is valid, matching SlotCount of 1; anything else throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Connector);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        static Factory<TdInsertionTargetConnector, TdInsertionTargetConnector.Builder> factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TdInsertionTargetConnector, TdInsertionTargetConnector.Builder> Factory
        {
            // Created on first read and cached in the static field, so later reads return the same
            // NodeFactory.
            get { return factory ?? (factory = new TdInsertionTargetConnector.NodeFactory()); }
        }

        /// <summary>
        /// Takes no connector: it forwards the three parts and the tracker source to
        /// Connector.Copy, wraps the copied connector in a new node, then tracks that node too, so
        /// both calls receive trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdInsertionTargetConnector Copy(
            TdForeignTableSubqueryOrName foreignTableName = null,
            SqlExprName name = null,
            Option<SqlAsClause>? asClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = TdEmit.Instance.CreateInsertionTargetConnector(
                this.Connector.Copy(foreignTableName, name, asClause, trackerTokenSource)
            );
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// The connector goes through the replacer context and the result is wrapped in a new node
        /// from TdEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateInsertionTargetConnector(
                ctx.Apply<TdConnector>(this.Connector)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        #region Builder

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TdInsertionTargetConnector>
        {
            BaseBuilder.Member<TdConnector> connector;

            /// <summary>
            /// With an origin, the connector member starts as the origin's connector.
            /// </summary>
            public Builder(TdInsertionTargetConnector origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    connector.Value = origin.Connector;
                }
            }
            public override int TypeId { get => TdConstants.InsertionTargetConnector; }

            public TdConnector Connector
            {
                get { return connector.Value; }
                // Null is rejected here, so the connector can only be replaced, not cleared.
                set
                {
                    connector.SetValue(
                        value ?? throw new ArgumentNullException(nameof(value), "Connector value can't be null."),
                        this
                    );
                }
            }

            public TBuilder GetConnectorBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdConnector
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder(factory, ref connector);

            public TdConnector.Builder GetConnectorBuilder()
                => GetConnectorBuilder(TdConnector.Factory);

            public void SetConnectorBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdConnector
                => connector.SetBuilder(builder, this);

            /// <summary>
            /// The proxy is given a by-ref accessor to this builder's connector field.
            /// </summary>
            public MemberProxy<TdConnector> GetConnectorSlot()
                => CreateMemberProxy<Builder, TdConnector>(this, (builder) => ref builder.connector);

            /// <summary>
            /// There is no origin branch, so an origin only seeds the connector: the node always
            /// comes from TdEmit with the value from connector.GetValue(), and an
            /// ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override TdInsertionTargetConnector BuildImpl()
            {
                try
                {
                    return TdEmit.Instance.InsertionTargetConnector(connector.GetValue());
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as a serializer delegate whose Key is the fixed constant below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdInsertionTargetConnector>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdInsertionTargetConnector node, SerializerContext ctx)
            {
                ctx.Write(node.Connector);
            }

            /// <summary>
            /// Reads back the one child WriteChildren wrote and uses the unchecked filler
            /// constructor, so no null check applies.
            /// </summary>
            protected override TdInsertionTargetConnector CreateObject(SerializerContext ctx)
            {
                return new TdInsertionTargetConnector(
                    (TdConnector)ctx.Read(),
                    0
                );
            }

            private const long uniqueKey = 639276723623903337L;
        }
        #endregion

        /// <summary>
        /// Creates error nodes for a location or for raw text, and builders seeded from an existing
        /// node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<TdInsertionTargetConnector, TdInsertionTargetConnector.Builder>
        {
            protected override TdInsertionTargetConnector CreateErrorNode(ref LocationInfo location)
            {
                return new TdInsertionTargetConnector(ref location);
            }

            protected override TdInsertionTargetConnector CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdInsertionTargetConnector(text);
            }
            public override Builder CreateBuilder(TdInsertionTargetConnector node)
            {
                return new Builder(node);
            }
        }
        public const string NodeName = "InsertionTargetConnector";

        static readonly Nil InitToken;

        /// <summary>
        /// Reading TdLanguageServices.InitToken makes that type initialize as part of this type's
        /// static setup.
        /// </summary>
        static TdInsertionTargetConnector()
        {
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
