/*
 * Defines a Teradata SQL syntax-tree node that holds one comma-separated list of SQL expressions,
 * and the ways to create, copy, rewrite, serialize and rebuild it. The internal constructors
 * reject a null list and then chain to protected constructors that store it. The error
 * constructors leave Expr null. Copy and Replace both create the new node through TdEmit. The
 * nested Builder either copies an origin node or calls TdEmit, and the Serializer writes Expr and
 * reads it back through the unvalidated constructor.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// SampleSequence compound (Teradata)
    /// </summary>
    public class TdSampleSequence : SqlCompound, IT12DataAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Expr member
        /// </summary>
        public readonly Sequence<SqlExpr, SqlComma> Expr;

        #region Ctors & Factory

        /// <summary>
        /// Node Name
        /// </summary>
        public const string NodeName = "SampleSequence";

        /// <summary>
        /// Every constructor passes this token to GC.KeepAlive, so each construction reads this
        /// static field.
        /// </summary>
        private static readonly Nil InitToken = TdLanguageServices.InitToken;

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to match serialized data with this node type.
        /// </summary>
        private const long uniqueKey = 639276723624260348L;

        /// <summary>
        /// MemberValidation runs inside the chained argument, so a null expr throws
        /// ArgumentNullException before any base constructor runs; otherwise the ternary passes
        /// expr through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSampleSequence(Sequence<SqlExpr, SqlComma> expr) : this(MemberValidation(expr) ? expr : null, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, never false; the bool exists only so the check can sit inside a
        /// constructor-chain expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<SqlExpr, SqlComma> expr)
        {
            string missing = expr == null ? "Expr" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdSampleSequence must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Unvalidated constructor: the int parameter only gives it a signature distinct from the
        /// internal one, and the Serializer uses it, so deserialized nodes skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSampleSequence(Sequence<SqlExpr, SqlComma> expr, int __filler) : base(0)
        {
            GC.KeepAlive(InitToken);
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        internal TdSampleSequence(Sequence<SqlExpr, SqlComma> expr, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(expr) ? expr : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleSequence(ref LocationInfo locationInfo, Sequence<SqlExpr, SqlComma> expr) : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
            this.Expr = expr;
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleSequence(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected internal TdSampleSequence(Sequence<PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Error node at a source location: passes isError true and leaves Expr null;
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSampleSequence(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected TdSampleSequence(PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TdConstants.SampleSequence; }
        }

        /// <summary>
        /// Only index 0 exists, matching SlotCount 1; the sequence fills the slot itself rather
        /// than through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {                  
            if (index == 0) return this.Expr.Fill(ref slot);

            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        /// <summary>
        /// Created on first access and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<TdSampleSequence, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null expr means "keep the current one", so Copy cannot clear Expr; the new node then
        /// goes to TrackCopy along with the tracker token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSampleSequence Copy(Sequence<SqlExpr, SqlComma> expr = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = TdEmit.Instance.CreateSampleSequence(expr ?? this.Expr);
            base.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {                  
            return TdEmit.Instance.CreateSampleSequence(ctx.Apply(this.Expr));
        }

        /// <summary>
        /// Gets the Language Services for this concrete node
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSampleSequence, Builder>
        {
            protected override TdSampleSequence CreateErrorNode(ref LocationInfo location)
            {
                return new TdSampleSequence(ref location);
            }

            protected override TdSampleSequence CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdSampleSequence(text);
            }

            public override TdSampleSequence.Builder CreateBuilder(TdSampleSequence node)
            {
                return new TdSampleSequence.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof (ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdSampleSequence>
        {
            public override long Key
            {
                get { return TdSampleSequence.uniqueKey; }
            }

            /// <summary>
            /// The write order must match what CreateObject reads; here that is the single
            /// sequence.
            /// </summary>
            protected override void WriteChildren(TdSampleSequence node, SerializerContext ctx)
            {
                node.Expr.Serialize(ctx);
            }

            protected override TdSampleSequence CreateObject(SerializerContext ctx)
            {
                return new TdSampleSequence(Sequence<SqlExpr, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSampleSequence>
        {
            public Builder(TdSampleSequence origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.expr = origin.Expr;
                }
            }

            public override int TypeId { get { return TdConstants.SampleSequence; } }

            private SequenceBuilder<SqlExpr, SqlComma> exprBuilder;
            private Sequence<SqlExpr, SqlComma> expr;

            /// <summary>
            /// Created lazily from the current expr; once it exists, BuildImpl prefers its output
            /// over the stored expr.
            /// </summary>
            public SequenceBuilder<SqlExpr, SqlComma> ExprBuilder { get { return this.exprBuilder ?? (this.exprBuilder = CreateSequenceBuilder(this.expr)); } }

            public Sequence<SqlExpr, SqlComma> Expr
            {
                get { return this.expr; }
                set 
                { 
                    // Dropping the sequence builder keeps its stale output from overriding the
                    // newly assigned value at build time.
                    this.expr = value; SetModified();
                    this.exprBuilder = null;
                }
            }

            /// <summary>
            /// With an origin, the builder copies it, so a null Expr keeps the origin's. Without
            /// one, a null Expr makes TdEmit throw ArgumentNullException, which is rethrown as the
            /// builder's missing-member exception.
            /// </summary>
            protected override TdSampleSequence BuildImpl()
            {
                if ((object)this.Origin != null) return this.Origin.Copy(this.exprBuilder?.Build() ?? this.expr, this.CopyTrackerToken);

                try
                {
                    return TdEmit.Instance.SampleSequence(this.exprBuilder?.Build() ?? this.expr);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
