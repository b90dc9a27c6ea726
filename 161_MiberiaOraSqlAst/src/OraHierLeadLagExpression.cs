/*
 * Models a complete hierarchical lead/lag call as an immutable syntax node: the lead-or-lag
 * keyword, a left parenthesis, an OraHierLeadLagClause and a right parenthesis. The internal
 * constructors reject any null part and then hand off to protected constructors that only assign
 * fields; the serializer and the error-node paths also call those directly. GetSlot, Replace, Copy
 * and the serializer all treat the four parts in the same order. The nested Builder lets a caller
 * swap the keyword or the clause, while Copy carries the parentheses over from an origin node.
 */
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// The parentheses are stored as child tokens beside the keyword and clause, so slot walks and
    /// serialization include them.
    /// </summary>
    public class OraHierLeadLagExpression : OraHierNavigationExpression
    {
        public readonly OraHierLeadLagKeyword LeadOrLag;
        public readonly SqlPunctuator Lpar;
        public readonly OraHierLeadLagClause Clause;
        public readonly SqlPunctuator Rpar;

        public const string NodeName = "HierLeadLagExpression";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this constant, so changing it changes the key under which this
        /// node type is serialized.
        /// </summary>
        private const long uniqueKey = 639276723780106088L;

        /// <summary>
        /// MemberValidation either throws or returns true, so leadOrLag is always forwarded
        /// unchanged to the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraHierLeadLagExpression(OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar)
            : this(MemberValidation(leadOrLag, lpar, clause, rpar)
                    ? leadOrLag
                    : null,
                    lpar,
                    clause,
                    rpar,
                    0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar)
        {
            // The first null wins, in the order LeadOrLag, Lpar, Clause, Rpar; a node with only
            // Rpar null gets an exception whose parameter name is "Rpar".
            var errorParameters = leadOrLag == null
                ? "LeadOrLag"
                : lpar == null
                    ? "Lpar"
                    : clause == null
                        ? "Clause"
                        : rpar == null
                            ? "Rpar"
                            : null
            ;
            if (errorParameters != null)
            {
                throw new ArgumentNullException(errorParameters, $"OraHierLeadLagExpression must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Assigns fields with no null check; the extra int parameter only selects this overload,
        /// which the serializer uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagExpression(OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar, int __filler)
            : base(0)
        {
            LeadOrLag = leadOrLag;
            Lpar = lpar;
            Clause = clause;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        internal OraHierLeadLagExpression(OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(leadOrLag, lpar, clause, rpar)
                    ? leadOrLag
                    : null,
                    lpar,
                    clause,
                    rpar)
        { }

        /// <summary>
        /// Passes false as the error flag, so the base records a well-formed node at this location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagExpression(ref LocationInfo locationInfo, OraHierLeadLagKeyword leadOrLag, SqlPunctuator lpar, OraHierLeadLagClause clause, SqlPunctuator rpar)
            : base(ref locationInfo, false)
        {            
            LeadOrLag = leadOrLag;
            Lpar = lpar;
            Clause = clause;
            Rpar = rpar;
        }

        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagExpression(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }

        [ExcludeFromCodeCoverage]
        protected internal OraHierLeadLagExpression(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Error node at a location; the four parts keep their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraHierLeadLagExpression(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        { }

        [ExcludeFromCodeCoverage]
        protected OraHierLeadLagExpression(PlainAtom node)
            : base(node)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.HierLeadLagExpression; } }

        /// <summary>
        /// Indexes 0 to 3 follow field order and must stay in step with SlotCount; any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0: return slot.Fill(LeadOrLag);
            case 1: return slot.Fill(Lpar);
            case 2: return slot.Fill(Clause);
            case 3: return slot.Fill(Rpar);
            default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary> Provides a factory for OraHierLeadLagExpression class. </summary>
        /// <remarks>
        /// This is an implementation of the <see cref="IFactory"/> pattern
        /// designed to decouple the construction details of OraHierLeadLagExpression objects from 
        /// the application logic, and ultimately make the application independant from 
        /// the actual implementation of the tree nodes.
        /// </remarks>
        [ExcludeFromCodeCoverage]
        public static Factory<OraHierLeadLagExpression, OraHierLeadLagExpression.Builder> Factory
        {
            // Lazily creates the NodeFactory on first read; later reads return the same instance.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary> Creates a copy of the current OraHierLeadLagExpression instance. </summary>
        [ExcludeFromCodeCoverage]
        public OraHierLeadLagExpression Copy(OraHierLeadLagKeyword leadOrLag = null, OraHierLeadLagClause clause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The conditional on leadOrLag acts like the null-coalescing fallback used for clause,
            // and both parentheses always come from this node, so Copy(clause: c) keeps the
            // keyword and parentheses and wraps them around c.
            var obj = OraEmit.Instance.CreateHierLeadLagExpression(leadOrLag == null ? LeadOrLag : leadOrLag, Lpar, clause ?? Clause, Rpar);
            TrackCopy(obj, trackerTokenSource);
            return obj;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four parts, the parentheses included, go through the replacer context, unlike
            // Copy.
            return OraEmit.Instance.CreateHierLeadLagExpression(ctx.Apply(LeadOrLag), ctx.Apply(Lpar), ctx.Apply(Clause), ctx.Apply(Rpar));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraHierLeadLagExpression, OraHierLeadLagExpression.Builder>
        {
            protected override OraHierLeadLagExpression CreateErrorNode(ref LocationInfo location)
            {
                return new OraHierLeadLagExpression(ref location);
            }

            protected override OraHierLeadLagExpression CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraHierLeadLagExpression(text);
            }

            public override OraHierLeadLagExpression.Builder CreateBuilder(OraHierLeadLagExpression node)
            {
                return new OraHierLeadLagExpression.Builder(node);
            }
        }

        /// <summary> Provides a serializer for OraHierLeadLagExpression class. </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraHierLeadLagExpression>
        {
            public override long Key { get { return OraHierLeadLagExpression.uniqueKey; } }

            /// <summary>
            /// Write order must match the read order in CreateObject: keyword, left parenthesis,
            /// clause, right parenthesis.
            /// </summary>
            protected override void WriteChildren(OraHierLeadLagExpression node, SerializerContext ctx)
            {
                ctx.Write<OraHierLeadLagKeyword>(node.LeadOrLag);
                ctx.Write<SqlPunctuator>(node.Lpar);
                ctx.Write<OraHierLeadLagClause>(node.Clause);
                ctx.Write<SqlPunctuator>(node.Rpar);
            }

            protected override OraHierLeadLagExpression CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, matching WriteChildren, and go to the
                // assigning constructor without MemberValidation.
                return new OraHierLeadLagExpression((OraHierLeadLagKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraHierLeadLagClause)ctx.Read(), (SqlPunctuator)ctx.Read(), 0);
            }
        }

        /// <summary> Provides a builder for OraHierLeadLagExpression class. </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraHierLeadLagExpression>
        {
            /// <summary>
            /// A plain field rather than a BaseBuilder.Member, so the keyword has no child builder
            /// or slot proxy, and its setter must call SetModified itself.
            /// </summary>
            private OraHierLeadLagKeyword leadOrLag;
            private BaseBuilder.Member<OraHierLeadLagClause> clause;

            public Builder(OraHierLeadLagExpression origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    leadOrLag = origin.LeadOrLag;
                    clause.Value = origin.Clause;
                }
            }

            public override int TypeId { get { return OraConstants.HierLeadLagExpression; } }

            /* LeadOrLag */

            public OraHierLeadLagKeyword LeadOrLag
            {
                get { return leadOrLag; }
                set
                {
                    // Null is allowed only when editing an origin: BuildImpl then passes null to
                    // Copy, which falls back to the origin's keyword, so setting null on an edit
                    // builder restores the original keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", $"LeadOrLag value can't be null.");
                    }
                    leadOrLag = value;
                    SetModified();
                }
            }

            /* Clause */

            public OraHierLeadLagClause Clause
            {
                get { return this.clause.Value; }
                // Null is rejected at assignment instead of surfacing later in BuildImpl.
                set { this.clause.SetValue(value ?? throw new ArgumentNullException("value", $"Clause value can't be null."), this); }
            }

            public TBuilder GetClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraHierLeadLagClause
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref clause);
            }

            public void SetClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraHierLeadLagClause
            {
                this.clause.SetBuilder(builder, this);
            }

            public MemberProxy<OraHierLeadLagClause> GetClauseSlot()
            {
                // The ref-returning lambda gives the proxy access to the builder's own member
                // field rather than a copy of it.
                return CreateMemberProxy(this, a => ref a.clause);
            }

            protected override OraHierLeadLagExpression BuildImpl()
            {
                if (Origin != null)
                {
                    // Origin path: Copy supplies both parentheses from the origin.
                    return Origin.Copy(leadOrLag, clause.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // New-node path passes only the keyword, the clause and the collected
                    // Comments; no punctuators are passed.
                    return OraEmit.Instance.HierLeadLagExpression(leadOrLag, clause.GetValue(), Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // Turns a missing-argument failure from the emit call into the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
