/*
 * Models one starred argument in a Python syntax tree: a required starred expression plus an
 * optional trailing backslash punctuator, both set once at construction. Tree walkers reach the
 * two children through numbered slots, and the exported serializer writes and reads them back in
 * that same order. Changed versions are always new nodes, made by Copy, by Replace, or by the
 * nested Builder, which keeps the backslash only as a yes/no flag. Constructors that take real
 * members reject a null starred expression, while the error-node constructors used by the factory
 * carry only a location or raw text.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyArgStarExpr : PyArgExpr
    {
        /// <summary>
        /// Required child: the validating constructors and the builder setter both reject null, so
        /// GetName can delegate to it without a check.
        /// </summary>
        public readonly PyStarredExpr StarredExpr;
        /// <summary>
        /// Empty when the argument has no backslash; Copy and the builder reduce it to a
        /// true/false/unset flag.
        /// </summary>
        public readonly Option<PyPunctuator> BackSlash;

        public const string NodeName = "ArgStarExpr";

        public override String GetName()
        {
            return StarredExpr.GetName();
        }

        #region Auto-generated
        /// <summary>
        /// Validating entry point: MemberValidation either throws or returns true, so the
        /// conditional always passes starredExpr through unchanged to the storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyArgStarExpr(PyStarredExpr starredExpr, Option<PyPunctuator> backSlash)
            : this(MemberValidation(starredExpr) ? starredExpr : null, backSlash, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static Boolean MemberValidation(PyStarredExpr starredExpr)
        {
            {
                var paramName = starredExpr == null ? "StarredExpr" : null;
                if (paramName != null) throw new ArgumentNullException(paramName, "PyArgStarExpr must not contain null members.");
            }
            // Returning true is what lets the check run inside a constructor initializer, where no
            // statement is allowed.
            return true;
        }

        /// <summary>
        /// The unused Int32 only gives this overload a different signature from the internal one;
        /// it stores members without validation, and the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgStarExpr(PyStarredExpr starredExpr, Option<PyPunctuator> backSlash, Int32 __filler)
            : base(0)
        {
            this.StarredExpr = starredExpr;
            this.BackSlash = backSlash;
        }

        [ExcludeFromCodeCoverage]
        internal PyArgStarExpr(PyStarredExpr starredExpr, Option<PyPunctuator> backSlash, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(starredExpr) ? starredExpr : null, backSlash)
        {
        }

        /// <summary>
        /// Reached after validation by the overload above; isError false marks a real node with a
        /// source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyArgStarExpr(ref LocationInfo locationInfo, PyStarredExpr starredExpr, Option<PyPunctuator> backSlash)
            : base(ref locationInfo, false)
        {
            this.StarredExpr = starredExpr;
            this.BackSlash = backSlash;
        }

        [ExcludeFromCodeCoverage]
        protected PyArgStarExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyArgStarExpr(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node with only a location: isError is true and StarredExpr stays null; the
        /// factory's CreateErrorNode uses this and the text overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyArgStarExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyArgStarExpr(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 AstType => PyConstants.ArgStarExpr;



        /// <summary>
        /// Slot 0 is StarredExpr and slot 1 is BackSlash; any other index throws, so SlotCount and
        /// this method must change together.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(this.StarredExpr);
            if (index == 1) return this.BackSlash.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override Int32 SlotCount => 2;



        /// <summary>
        /// Built on first access and then cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PyArgStarExpr, PyArgStarExpr.Builder> Factory => factory ?? (factory = new Factory259());

        private static PyArgStarExpr.Factory259 factory;

        [ExcludeFromCodeCoverage]
        private class Factory259 : Factory<PyArgStarExpr, PyArgStarExpr.Builder>
        {
            protected override PyArgStarExpr CreateErrorNode(ref LocationInfo location)
            {
                return new PyArgStarExpr(ref location);
            }

            protected override PyArgStarExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyArgStarExpr(text);
            }

            public override PyArgStarExpr.Builder CreateBuilder(PyArgStarExpr node)
            {
                return new PyArgStarExpr.Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate; Key tells readers which node type a serialized
        /// record holds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PyArgStarExpr>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// CreateObject reads StarredExpr first and the option second, so both methods must
            /// keep this order.
            /// </summary>
            protected override void WriteChildren(PyArgStarExpr node, SerializerContext ctx)
            {
                ctx.Write(node.StarredExpr);
                node.BackSlash.Serialize(ctx);
            }

            protected override PyArgStarExpr CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, so a deserialized node skips the null check.
                return new PyArgStarExpr(((PyStarredExpr)ctx.Read()), Option<PyPunctuator>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 638309936253098550L;

        [ExcludeFromCodeCoverage]
        #region Builder
        public new class Builder : CompoundBuilder<PyArgStarExpr>
        {
            private BaseBuilder.Member<PyStarredExpr> starredExpr;
            /// <summary>
            /// Null means unset, true means a backslash is wanted; an origin without a backslash
            /// leaves this null, not false.
            /// </summary>
            private Boolean? backSlash;

            public Builder(PyArgStarExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    starredExpr.Value = origin.StarredExpr;
                    // Inside this branch HasValue is always true, so the flag is only ever set to
                    // true here.
                    if (origin.BackSlash.HasValue) backSlash = origin.BackSlash.HasValue;
                }
            }

            public override Int32 TypeId { get { return PyConstants.ArgStarExpr; } }

            public PyStarredExpr StarredExpr { get { return starredExpr.Value; } set { starredExpr.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StarredExpr value can't be null."), this); } }

            public TBuilder GetStarredExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : PyStarredExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<PyStarredExpr, TNode, TBuilder>(factory, ref starredExpr);
            }

            public void SetStarredExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PyStarredExpr
            {
                starredExpr.SetBuilder(builder, this);
            }

            public MemberProxy<PyStarredExpr> GetStarredExprSlot()
            {
                return CreateMemberProxy<Builder, PyStarredExpr>(this, b => ref b.starredExpr);
            }

            /// <summary>
            /// True adds a backslash on build, false removes one, and null keeps whatever the
            /// origin had.
            /// </summary>
            public Boolean? BackSlash { get { return backSlash; } set { backSlash = value; SetModified(); } }


            /// <summary>
            /// With an origin, the node is copied, and a null flag keeps the origin's backslash;
            /// without one, PyEmit builds a fresh node with the collected comments, and an
            /// ArgumentNullException for a missing member is rethrown via
            /// GetMissingMemberException.
            /// </summary>
            protected override PyArgStarExpr BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(starredExpr.GetValue(), backSlash, CopyTrackerToken);
                try
                {
                    return PyEmit.Instance.ArgStarExpr(starredExpr.GetValue(), backSlash, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        /// <summary>
        /// A null argument keeps this node's value; backSlash true inserts a new BackSlash
        /// punctuator and false empties it. Example: Copy(backSlash: false) on a node with a
        /// backslash returns the same StarredExpr without one. TrackCopy then records the copy with
        /// the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyArgStarExpr Copy(PyStarredExpr starredExpr = null, Boolean? backSlash = default(Boolean?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateArgStarExpr(starredExpr ?? this.StarredExpr, backSlash.HasValue ? (backSlash.Value ? (Option<PyPunctuator>)(PyPunctuator)Punctuator.BackSlash : Option.Empty) : this.BackSlash);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Builds a new node from the context's result for each child, leaving this node unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateArgStarExpr(ctx.Apply(StarredExpr), ctx.Apply(BackSlash));
        }
        #endregion
    }
}
