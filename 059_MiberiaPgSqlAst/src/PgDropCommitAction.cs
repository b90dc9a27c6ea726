/*
 * Defines the syntax-tree node for a DROP commit action, a compound with a single SqlKeyword
 * child. Nodes come from the validating internal constructors, from the error-node constructors
 * called by the nested NodeFactory, or from the Serializer, which reads the keyword back through
 * the unvalidated filler constructor. Copy, Replace and the Builder never change an existing node;
 * each produces a new one through PgEmit.Instance. GetSlot together with SlotCount exposes the one
 * child by index.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Zenletia.Common;

using u64 = System.UInt64;
using u128 = System.Numerics.BigInteger;
using i32 = System.Int32;
using i64 = System.Int64;
using i128 = System.Numerics.BigInteger;
using f32 = System.Single;
using f64 = System.Double;
namespace Miberia.Pg.Sql.Ast
{
    #region AST Node

    using Int32 = System.Int32;
    using ISqlCommitAction = Miberia.AnsiSql.AST.ISqlCommitAction;
    using SqlKeyword = Miberia.AnsiSql.AST.SqlKeyword;

    public class PgDropCommitAction : PgCompound, ISqlCommitAction
    {

        /// <summary>
        /// The only child. The two member-taking protected constructors set it, and the error-node
        /// constructors never assign it, so it stays null in error nodes.
        /// </summary>
        public readonly SqlKeyword Drop; // [B]Member[/B][SqlKeyword]DROP[/SqlKeyword][/B]

        public new const string NodeName = "DropCommitAction";

        private static NodeFactory factory;

        /// <summary>
        /// Returns the fixed text DROP whatever the node's state, error nodes included.
        /// </summary>
        public string GetFriendlyName()
        {
            return "DROP";
        }

        /// <summary>
        /// A constructor initializer can hold only expressions, so the check runs inside the
        /// conditional. A null drop throws before the protected constructor stores anything, and
        /// the trailing 0 selects the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgDropCommitAction(SqlKeyword drop) : this(MemberValidation(drop) ? drop : null, 0)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the member Drop when drop is null and otherwise
        /// returns true. It never returns false, so the callers' conditionals always take the drop
        /// branch.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword drop)
        {
            var drop_param = drop == null ? "Drop" : null;
            if (drop_param != null)
            {
                throw new System.ArgumentNullException(drop_param, "PgDropCommitAction must not contain null members.");
            }
            return true;

        }

        /// <summary>
        /// Stores drop without a null check. The Int32 argument only tells this overload apart from
        /// the internal one with the same first parameter, and the Serializer calls it directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgDropCommitAction(SqlKeyword drop, Int32 __filler) : base(0)
        {
            this.Drop = drop;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node records locationInfo and
        /// the base is told it is not an error.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal PgDropCommitAction(SqlKeyword drop, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(drop) ? drop : null)
        {
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgDropCommitAction(ref LocationInfo locationInfo, SqlKeyword drop) : base(ref locationInfo, false)
        {
            this.Drop = drop;
        }

        /// <summary>
        /// Passes isError straight to the base and leaves Drop unassigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgDropCommitAction(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {

        }

        /// <summary>
        /// Error node built from raw atoms, which NodeFactory uses for text; Drop stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgDropCommitAction(Sequence<PlainAtom> text) : base(text)
        {

        }

        /// <summary>
        /// Error node at a location: it always passes isError true and leaves Drop null.
        /// NodeFactory uses it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal PgDropCommitAction(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected PgDropCommitAction(PlainAtom node) : base(node)
        {

        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.DropCommitAction;
            }
        }

        /// <summary>
        /// Maps slot 0 to Drop; any other index throws ArgumentException, so callers must stay
        /// below SlotCount, which is 1.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Drop);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The factory is created on first access and cached in the static field, so later reads
        /// return the same NodeFactory.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<PgDropCommitAction, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Create a copy of the current node
        /// </summary>
        /// <param name="trackerTokenSource">
        /// If not null, indicates the token source to use to track the current node
        /// with it's copy transformation
        /// </param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public PgDropCommitAction Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds through PgEmit with the same keyword instance, then TrackCopy links the
            // result to this node.
            var @return = PgEmit.Instance.CreateDropCommitAction(this.Drop);
            this.TrackCopy(@return, trackerTokenSource);
            return @return;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // ctx.Apply maps the child through the replacer, and a fresh node is emitted around
            // the result while this node stays unchanged.
            return PgEmit.Instance.CreateDropCommitAction(ctx.Apply(this.Drop));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgDropCommitAction, Builder>
        {
            protected override PgDropCommitAction CreateErrorNode(ref LocationInfo location)
            {
                return new PgDropCommitAction(ref location);
            }

            protected override PgDropCommitAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgDropCommitAction(text);
            }

            public override Builder CreateBuilder(PgDropCommitAction node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Per-type constant reported through the Serializer's Key; the other node in this document
        /// reports a different one.
        /// </summary>
        const long uniqueKey = 639276723731730936L;

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgDropCommitAction>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PgDropCommitAction node, SerializerContext ctx)
            {
                ctx.Write(node.Drop);
            }

            protected override PgDropCommitAction CreateObject(SerializerContext ctx)
            {
                // Reads one value and casts it to SqlKeyword, so a non-null value of another type
                // throws InvalidCastException; the filler constructor does no null check.
                return new PgDropCommitAction((SqlKeyword)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// PgDropCommitAction Builder
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgDropCommitAction>
        {
            public Builder(PgDropCommitAction origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get
                {
                    return PgConstants.DropCommitAction;
                }
            }

            protected override PgDropCommitAction BuildImpl()
            {
                // With an origin, building yields a tracked copy of it, because this builder holds
                // no members of its own.
                if (Origin != null)
                {
                    return Origin.Copy
                    (
                        trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                    try
                    {
                        // Without an origin only the builder's Comments are passed, and an
                        // ArgumentNullException from emitting is rethrown as the exception
                        // GetMissingMemberException returns.
                        return PgEmit.Instance.DropCommitAction(this.Comments);
                    }
                    catch (System.ArgumentNullException nex)
                    {
                        throw GetMissingMemberException(nex);
                    }
            }
        }
    }
    #endregion
}
