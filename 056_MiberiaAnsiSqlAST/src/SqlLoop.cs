/*
 * Models a LOOP statement as an immutable syntax-tree node whose single required child is a
 * SqlLoopBody. It follows the same construction pattern as other nodes: validated internal
 * constructors, unvalidated protected ones, error-node constructors, Replace, a MEF-exported
 * Serializer and a Builder. GetScope lets scope analysis treat the body as a loop body owned by
 * this node. Copy takes no body argument; it forwards its statement, end and end-label arguments
 * to Body.Copy and wraps the resulting body in a new loop.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using static Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("LOOP")]
    [Category("Statement - Control of Flow")]
    public class SqlLoop : SqlStat, ISqlLoopStatement, ISqlControlOfFlowStatement, ISqlTopLevelStatement, ISqlCompound, IScopeDefining
    {
        public readonly SqlLoopBody Body;

        public const string NodeName = "Loop";
        private static NodeFactory factory;
        private const long uniqueKey = 639276723486465192L;

        #region IScopeDefining IMPLEMENTATION

        /// <inheritdoc />
        public (CoverageKind, ICompound)? GetScope(ICompound childBelow)
        {
            // Compares by reference, so an equal but distinct body instance, like any other child,
            // gets null, meaning this node defines no scope for it.
            if (!ReferenceEquals(childBelow, Body))
            {
                return null;
            }

            return (CoverageKind.LOOP_BODY, this);
        }

        #endregion

        [ExcludeFromCodeCoverage]
        internal SqlLoop(SqlLoopBody body)
            : this(MemberValidation(body) ? body : null, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlLoopBody body)
        {
            // Body is the only required member, so it is the only name this check can ever report.
            string missing = body is null ? "Body" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlLoop must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns without validation; used by the Serializer when recreating nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlLoop(SqlLoopBody body, int __filler)
            : base(0)
        {
            Body = body;
        }

        [ExcludeFromCodeCoverage]
        internal SqlLoop(SqlLoopBody body, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(body) ? body : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLoop(ref LocationInfo locationInfo, SqlLoopBody body)
            : base(ref locationInfo, false)
        {
            Body = body;
        }

        [ExcludeFromCodeCoverage]
        protected SqlLoop(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlLoop(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node for a location: isError is true and Body stays null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlLoop(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlLoop(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.Loop; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                // The body is a compound node, so it is cast to ICompound rather than to Atom as
                // keyword children are.
                return slot.Fill((ICompound)Body);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlLoop, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// The parameters mirror SqlLoopBody.Copy, and a null argument leaves that part of the body
        /// unchanged. The token source is used both for the body copy and for tracking this loop's
        /// copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlLoop Copy(Sequence<ISqlStatement> statements = null, bool? end_ = null, Option<SqlName>? endLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            SqlLoop copy = SqlEmit.Instance.CreateLoop(Body.Copy(statements, end_, endLabelName, trackerTokenSource));
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the body goes through the replacer; the new loop wraps whatever the context
            // returns for it.
            return SqlEmit.Instance.CreateLoop(ctx.Apply<SqlLoopBody>(Body));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlLoop, Builder>
        {
            protected override SqlLoop CreateErrorNode(ref LocationInfo location)
            {
                return new SqlLoop(ref location);
            }

            protected override SqlLoop CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlLoop(text);
            }

            public override Builder CreateBuilder(SqlLoop node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SqlLoop>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlLoop node, SerializerContext ctx)
            {
                // Writes the single child; CreateObject must read exactly one value back.
                ctx.Write<SqlLoopBody>(node.Body);
            }

            protected override SqlLoop CreateObject(SerializerContext ctx)
            {
                return new SqlLoop((SqlLoopBody)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlLoop>
        {
            private BaseBuilder.Member<SqlLoopBody> body;

            public Builder(SqlLoop origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    body.Value = origin.Body;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.Loop; }
            }

            public SqlLoopBody Body
            {
                get { return body.Value; }
                // Null is rejected here, not only at build time, because a loop cannot exist
                // without a body.
                set { body.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Body value can't be null."), this); }
            }

            public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLoopBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlLoopBody, TNode, TBuilder>(factory, ref body);
            }

            /// <summary>
            /// Uses SqlLoopBody's own factory, so the returned builder edits the stored body.
            /// </summary>
            public SqlLoopBody.Builder GetBodyBuilder()
            {
                return GetBodyBuilder<SqlLoopBody, SqlLoopBody.Builder>(SqlLoopBody.Factory);
            }

            public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLoopBody
            {
                body.SetBuilder((IAstBuilder<SqlLoopBody>)builder, this);
            }

            public MemberProxy<SqlLoopBody> GetBodySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlLoopBody>(this, builder => ref builder.body);
            }

            /// <summary>
            /// No origin branch exists here: even a builder created from an existing loop produces
            /// a fresh node through SqlEmit.Loop instead of a Copy. The body's sub-builder result
            /// wins over the stored value.
            /// </summary>
            protected override SqlLoop BuildImpl()
            {
                try
                {
                    return SqlEmit.Instance.Loop(body.Builder?.Build() ?? body.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // An unset body surfaces as ArgumentNullException and is rethrown as the
                    // builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
