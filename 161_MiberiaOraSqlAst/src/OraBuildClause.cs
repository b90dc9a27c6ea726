/*
 * Represents a materialized view BUILD clause as an immutable syntax node holding the BUILD
 * keyword and an immediate-or-deferred keyword. The internal constructors check both children for
 * null before storing them, while the serializer and the error paths use protected constructors
 * that skip that check. A nested Builder holds a replacement ImmediateOrDeferred and produces a
 * node either by copying an origin node or by asking OraEmit.Instance to create one. The static
 * NodeFactory supplies builders and error nodes, and GetSlot and SlotCount expose the two children
 * by position in the same order the serializer writes and reads them.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// <code>
    /// &lt;materialized_view_build_clause&gt; ::=
    ///                     BUILD &lt;<see cref="OraImmediateOrDeferredKeyword"/>&gt;
    ///
    /// Terminals:
    ///            BUILD
    /// </code>
    /// </summary>
    public class OraBuildClause : OraClause
    {
        /// <summary>
        /// Assigned only in a constructor, so any change goes through Copy, Replace or Builder,
        /// each of which produces a new node.
        /// </summary>
        public readonly SqlKeyword Build;
        public readonly OraImmediateOrDeferredKeyword ImmediateOrDeferred;

        public const string NodeName = "BuildClause";

        private static NodeFactory factory;

        /// <summary>
        /// Value returned by Serializer.Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723778454407L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards build
        /// unchanged. Because the call sits inside the chained argument list, the check runs before
        /// any base constructor does. The trailing 0 only selects the non-validating overload
        /// below.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraBuildClause
        (
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred
        )
            : this
            (
                MemberValidation(build, immediateOrDeferred) ? build : default,
                immediateOrDeferred,
                0
            )
        {
        }

        /// <summary>
        /// Throws ArgumentNullException naming the first null child in declaration order, so when
        /// both children are null the message names Build. It returns true otherwise, which lets
        /// the constructors use it inside a conditional expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation
        (
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred
        )
        {
            var whoIsNull = (build, immediateOrDeferred) switch
            {
                (null, _) => "Build",
                (_, null) => "ImmediateOrDeferred",
                _ => default(string)
            };
            if (whoIsNull != default(string))
            {
                throw new ArgumentNullException(whoIsNull, $"{nameof(OraBuildClause)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without any null check, and the serializer calls it directly. The
        /// Int32 argument is ignored and only separates this signature from the validating one.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBuildClause
        (
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred,
            Int32 __filler
        )
            : base(0)
        {
            this.Build = build;
            this.ImmediateOrDeferred = immediateOrDeferred;
        }

        /// <summary>
        /// Runs the same validation as the first constructor, but the node also records a source
        /// location that is passed by reference.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraBuildClause
        (
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred,
            ref LocationInfo locationInfo
        )
            : this
            (
                ref locationInfo,
                MemberValidation(build, immediateOrDeferred) ? build : default,
                immediateOrDeferred
            )
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBuildClause
        (
            ref LocationInfo locationInfo,
            SqlKeyword build,
            OraImmediateOrDeferredKeyword immediateOrDeferred
        )
            : base(ref locationInfo, false)
        {
            this.Build = build;
            this.ImmediateOrDeferred = immediateOrDeferred;
        }

        /// <summary>
        /// Forwards isError to the base and sets no children, so Build and ImmediateOrDeferred stay
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBuildClause
        (
            ref LocationInfo locationInfo,
            bool isError
        )
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// NodeFactory.CreateErrorNode uses this for raw text, and the children are left null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraBuildClause(Sequence<PlainAtom> text)
            : base(text)
        { }

        /// <summary>
        /// Always builds an error node at the given location, and NodeFactory uses it through
        /// CreateErrorNode.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraBuildClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraBuildClause(PlainAtom node)
            : base(node) { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 AstType { get { return OraConstants.BuildClause; } }

        /// <summary>
        /// Position 0 is Build and 1 is ImmediateOrDeferred, which matches the SlotCount of 2, and
        /// any other index throws ArgumentException. When adding a child, keep this order in step
        /// with SlotCount and the serializer.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Build);
                case 1: return slot.Fill(this.ImmediateOrDeferred);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Int32 SlotCount { get { return 2; } }

        /// <summary>
        /// The factory is created on first access and kept in the static field, so later calls
        /// return the same NodeFactory.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraBuildClause, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Creates a new node and leaves this one unchanged. Build is always taken from this node,
        /// and a null immediateOrDeferred keeps the current keyword, so Copy() with no arguments
        /// yields a node with both of this node's children. The result is passed to TrackCopy with
        /// the optional token source before it is returned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraBuildClause Copy
        (
            OraImmediateOrDeferredKeyword immediateOrDeferred = default,
            ICopyTrackerTokenSource trackerTokenSource = default
        )
        {
            var copyResult = OraEmit.Instance.CreateBuildClause
            (
                this.Build,
                immediateOrDeferred == null ? this.ImmediateOrDeferred : immediateOrDeferred
            );
            this.TrackCopy(copyResult, trackerTokenSource);
            return copyResult;
        }

        /// <summary>
        /// Rebuilds the node from both children, in slot order, after passing each one through
        /// ctx.Apply.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateBuildClause
            (
                ctx.Apply<SqlKeyword>(this.Build),
                ctx.Apply<OraImmediateOrDeferredKeyword>(this.ImmediateOrDeferred)
            );
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraBuildClause, OraBuildClause.Builder>
        {
            protected override OraBuildClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraBuildClause(ref location);
            }

            protected override OraBuildClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraBuildClause(text);
            }

            public override OraBuildClause.Builder CreateBuilder(OraBuildClause node)
            {
                return new OraBuildClause.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute registers this class with MEF as an ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraBuildClause>
        {
            public override Int64 Key
            { get { return uniqueKey; } }

            /// <summary>
            /// Writes Build and then ImmediateOrDeferred, and CreateObject reads them back in that
            /// same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren
            (
                OraBuildClause node,
                SerializerContext ctx
            )
            {
                ctx.Write(node.Build);
                ctx.Write(node.ImmediateOrDeferred);
            }

            /// <summary>
            /// Named arguments are evaluated left to right, so build is read before
            /// immediateOrDeferred, which matches WriteChildren. The filler constructor skips
            /// MemberValidation.
            /// </summary>
            protected override OraBuildClause CreateObject(SerializerContext ctx)
            {
                return new OraBuildClause
                (
                    build: (SqlKeyword) ctx.Read(),
                    immediateOrDeferred: (OraImmediateOrDeferredKeyword) ctx.Read(),
                    0
                );
            }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraBuildClause>
        {
            #region Data Members

            /// <summary>
            /// Build has no field here. With an origin, Copy takes Build from the origin; without
            /// one, only ImmediateOrDeferred and Comments are passed to
            /// OraEmit.Instance.BuildClause.
            /// </summary>
            private OraImmediateOrDeferredKeyword immediateOrDeferred;
            #endregion

            #region Constructors

            /// <summary>
            /// Constructs the builder using an optional origin.
            /// </summary>
            /// <param name="origin">Optional origin node. May be null.</param>
            public Builder(OraBuildClause origin = null)
            : base(origin)
            {
                // Takes the starting value from the origin, so BuildImpl reproduces the origin
                // when nothing is changed.
                if (origin != null)
                {
                    this.immediateOrDeferred = origin.ImmediateOrDeferred;
                }
            }
            #endregion

            #region Properties

            public override Int32 TypeId
            {
                get { return OraConstants.BuildClause; }
            }

            public OraImmediateOrDeferredKeyword ImmediateOrDeferred
            {
                get
                {
                    return this.immediateOrDeferred;
                }
                set
                {
                    // Null is rejected only when there is no origin. With an origin, null is
                    // stored and later makes Copy keep the origin's keyword, so setting null on a
                    // builder made from an existing clause still builds that clause's keyword.
                    if (this.Origin == null && value is null)
                    {
                        throw new ArgumentNullException("value", "ImmediateOrDeferred value can't be null.");
                    }
                    this.immediateOrDeferred = value;
                    // Runs after every accepted assignment, including one that stores null.
                    SetModified();
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// With an origin, copies it using the pending keyword and the builder's copy tracker
            /// token; Comments are not passed on this path. Without an origin, creates a fresh node
            /// through OraEmit.Instance.BuildClause from the pending keyword and the collected
            /// comments. Any ArgumentNullException from that call is rethrown as the exception
            /// returned by GetMissingMemberException.
            /// </summary>
            protected override OraBuildClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy
                    (
                        immediateOrDeferred : this.immediateOrDeferred,
                        trackerTokenSource : this.CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        return OraEmit.Instance.BuildClause
                        (
                            immediateOrDeferred : this.immediateOrDeferred,
                            comments : this.Comments
                        );
                    }
                    catch (System.ArgumentNullException e)
                    {
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
            #endregion
        }
    }
}
