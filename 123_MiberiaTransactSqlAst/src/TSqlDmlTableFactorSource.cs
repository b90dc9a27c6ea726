/*
 * Models a parenthesized DML statement used as a table source: a left punctuator, the ISqlDml
 * statement and a right punctuator, all required at construction. Construction, slot access,
 * serialization and the builder follow the same pattern as TSqlDmlTableFactor: validating internal
 * constructors feed storing protected ones, and error constructors leave every member null. Only
 * Dml can be changed through Copy and the Builder; Copy carries the punctuators over from the
 * existing node. A Builder without an origin hands only the statement and its Comments to
 * TSqlEmit.DmlTableFactorSource.
 */
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlDmlTableFactorSource : TSqlCompound
    {
        /// <summary>
        /// Readonly, like Dml and Rpar, and null on error nodes.
        /// </summary>
        public readonly SqlPunctuator Lpar;

        public readonly ISqlDml Dml;

        public readonly SqlPunctuator Rpar;

        public const string NodeName = "DmlTableFactorSource";

        /// <summary>
        /// Returned by Serializer.Key to tie serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723842315518L;

        [ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactorSource(SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar)
            : this(MemberValidation(lpar, dml, rpar) ? lpar : default(SqlPunctuator), dml, rpar, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar)
        {
            string argumentName;
            // Checks run left to right, so the first null wins. With lpar set and both dml and
            // rpar null, the exception names "Dml".
            if ((argumentName = lpar == null ? "Lpar": dml == null ? "Dml": rpar == null ? "Rpar": null) != null)
            {
                throw new ArgumentNullException(argumentName, $"{nameof(TSqlDmlTableFactorSource)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this non-validating signature from the internal one; the
        /// Serializer's CreateObject relies on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactorSource(SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            Lpar = lpar;

            Dml = dml;

            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlDmlTableFactorSource(SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(lpar, dml, rpar) ? lpar : default(SqlPunctuator), dml, rpar)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactorSource(ref LocationInfo locationInfo, SqlPunctuator lpar, ISqlDml dml, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {
            Lpar = lpar;

            Dml = dml;

            Rpar = rpar;
        }

        /// <summary>
        /// Error-node constructors from here on set no members, so Lpar, Dml and Rpar read as null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactorSource(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlDmlTableFactorSource(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Location-only error node with isError forced to true; NodeFactory uses it for
        /// location-based errors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlDmlTableFactorSource(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlDmlTableFactorSource(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.DmlTableFactorSource;
            }
        }

        /// <summary>
        /// Slots follow the order of the punctuators around the statement: 0 is Lpar, 1 is Dml and
        /// 2 is Rpar. Any other index throws, matching SlotCount 3.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Lpar);
                case 1:
                    return slot.Fill(Dml);
                case 2:
                    return slot.Fill(Rpar);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        /// <summary>
        /// Lets generic code create error nodes and builders for this type without access to the
        /// protected constructors.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlDmlTableFactorSource, TSqlDmlTableFactorSource.Builder>
        {
            protected override TSqlDmlTableFactorSource CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlDmlTableFactorSource(ref location);
            }

            protected override TSqlDmlTableFactorSource CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlDmlTableFactorSource(text);
            }

            public override Builder CreateBuilder(TSqlDmlTableFactorSource node)
            {
                return new TSqlDmlTableFactorSource.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlDmlTableFactorSource, TSqlDmlTableFactorSource.Builder> Factory
        {
            get
            {
                // Created on first access with no locking, so concurrent first calls may each
                // create an instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        public TSqlDmlTableFactorSource Copy(ISqlDml dml = default(ISqlDml), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Only the statement can be swapped. Lpar and Rpar always come from this node, and a
            // null dml keeps the current one.
            var result = TSqlEmit.Instance.CreateDmlTableFactorSource(Lpar, dml ?? Dml, Rpar);
            // Links the copy to this node under the optional tracker token.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Unlike Copy, Replace runs the context over all three children, so the punctuators
            // can change too.
            return TSqlEmit.Instance.CreateDmlTableFactorSource(ctx.Apply(Lpar), ctx.Apply(Dml), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlDmlTableFactorSource>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(TSqlDmlTableFactorSource node, SerializerContext ctx)
            {
                // Three writes in slot order; CreateObject must read them back in exactly this
                // order.
                ctx.Write(node.Lpar);
                ctx.Write(node.Dml);
                ctx.Write(node.Rpar);
            }

            protected override TSqlDmlTableFactorSource CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds a punctuator, a DML node and a punctuator in
                // that order. Members are not null-checked because the filler constructor is used.
                return new TSqlDmlTableFactorSource((SqlPunctuator)ctx.Read(), (ISqlDml)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlDmlTableFactorSource>
        {
            /// <summary>
            /// Shared, lazily created accessor that gives GetDmlSlot by-ref access to the dml
            /// field.
            /// </summary>
            private static MemberAccessor<ISqlDml, TSqlDmlTableFactorSource.Builder> dmlAccessor;

            private Member<ISqlDml> dml;

            /// <summary>
            /// Only Dml is copied from the origin; the builder holds no punctuators.
            /// </summary>
            public Builder(TSqlDmlTableFactorSource origin = null) : base(origin)
            {
                if (origin is object)
                {
                    this.dml.Value = origin.Dml;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.DmlTableFactorSource;
                }
            }

            public ISqlDml Dml
            {
                get
                {
                    return this.dml.Value;
                }

                set
                {
                    // Null is rejected on assignment, so an unset Dml is only detected at build
                    // time.
                    this.dml.SetValue(value ?? throw new ArgumentNullException("value", $"{nameof(Dml)} value can't be null."), this);
                }
            }

            public TBuilder GetDmlBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, ISqlDml
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dml);
            }

            public void SetDmlBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : class, ISqlDml
            {
                this.dml.SetBuilder(builder, this);
            }

            public MemberProxy<ISqlDml> GetDmlSlot()
            {
                return CreateMemberProxy(this, dmlAccessor ?? (dmlAccessor = new MemberAccessor<ISqlDml, TSqlDmlTableFactorSource.Builder>(builder => ref builder.dml)));
            }

            protected override TSqlDmlTableFactorSource BuildImpl()
            {
                // With an origin, building is a Copy, which keeps the origin's punctuators. A null
                // from GetValue falls back to the origin's Dml.
                if (this.Origin is object)
                {
                    return this.Origin.Copy(this.dml.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    // With no origin, TSqlEmit receives only the statement and the builder's
                    // Comments.
                    return TSqlEmit.Instance.DmlTableFactorSource(this.dml.GetValue(), this.Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null-argument failure, such as an unassigned Dml, into the base
                    // builder's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
