/*
 * Models the starred wildcard pattern as a compound node with two required children, a star
 * operator and an underscore punctuator, and reports an empty name. The validating constructors
 * reject a null child, while the int-tagged constructor used by deserialization stores the
 * children unchecked. Walkers see the children as slots 0 and 1, and Replace lets a context
 * substitute either one. Copy and the nested Builder have no members to change, so they either
 * reproduce this node's children or emit a new node from comments alone.
 */
using System;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyStarWildcard : PyStarPattern
    {
        public readonly PyOperator Star;
        public readonly PyPunctuator Underscore;

        public const string NodeName = "StarWildcard";

        /// <summary>
        /// Returns an empty string rather than null, since a `*_` wildcard binds no name, unlike a
        /// star capture pattern, which returns its capture's name.
        /// </summary>
        public override string GetName()
        {
            return string.Empty;
        }

        #region auto-generated

        #region constructor
        [ExcludeFromCodeCoverage]
        internal PyStarWildcard(PyOperator star, PyPunctuator underscore) : this(MemberValidation(star, underscore) ? star : null, underscore, 0)
        {
        }

        /// <summary>
        /// Star is checked before underscore, so when both are null the exception names Star.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(PyOperator star, PyPunctuator underscore)
        {
            string name =
                star == null ? nameof(Star) :
                underscore == null ? nameof(Underscore) :
                null;

            if (name != null)
                throw new ArgumentNullException(name, "PyStarWildcard must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only selects this overload; it skips validation and is the one the
        /// serializer calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarWildcard(PyOperator star, PyPunctuator underscore, int __filler) : base(0)
        {
            this.Star = star;
            this.Underscore = underscore;
        }

        [ExcludeFromCodeCoverage]
        internal PyStarWildcard(PyOperator star, PyPunctuator underscore, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(star, underscore) ? star : null, underscore)
        {
        }

        /// <summary>
        /// Passes isError false to mark a real node, whereas the dummy constructor passes true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarWildcard(ref LocationInfo locationInfo, PyOperator star, PyPunctuator underscore) : base(ref locationInfo, false)
        {
            this.Star = star;
            this.Underscore = underscore;
        }

        #region Null location constructors
        [ExcludeFromCodeCoverage]
        protected PyStarWildcard(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Creates an error node from parsed text. Used by the grammar.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarWildcard(Sequence<PlainAtom> text) : base(text)
        {
        }

        /// <summary>
        /// Creates a dummy node to permit incomplete definitions.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PyStarWildcard(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Copy constructor
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyStarWildcard(PlainAtom node) : base(node)
        {
        }
        #endregion
        #endregion

        #region IAst implementation
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.StarWildcard; }
        }

        /// <summary>
        /// Slot 0 is Star and slot 1 is Underscore, matching SlotCount of 2, and any other index
        /// throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0) return slot.Fill(Star);
            if (index == 1) return slot.Fill(Underscore);
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }
        #endregion

        #region IFactoryCreator implementation
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        static Factory415 factory;
        [ExcludeFromCodeCoverage]
        private class Factory415 : Factory<PyStarWildcard, PyStarWildcard.Builder>
        {
            protected override PyStarWildcard CreateErrorNode(ref LocationInfo location)
            {
                return new PyStarWildcard(ref location);
            }

            protected override PyStarWildcard CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PyStarWildcard(text);
            }

            #region BuilderFactory

            public override Builder CreateBuilder(PyStarWildcard node)
            {
                return new Builder(node);
            }
            #endregion
        }

        [ExcludeFromCodeCoverage]
        public static Factory<PyStarWildcard, Builder> Factory
        {
            get { return factory ?? (factory = new Factory415()); }
        }
        #endregion

        #region Copy methods
        /// <summary>
        /// Copy takes no member arguments: it always reuses this node's Star and Underscore and
        /// adds only copy tracking through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyStarWildcard Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = PyEmit.Instance.CreateStarWildcard(Star, Underscore);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// This is the only path here that can change the children, by running ctx.Apply on each
        /// one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateStarWildcard(ctx.Apply(Star), ctx.Apply(Underscore));
        }
        #endregion

        #region Serialization
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyStarWildcard>
        {
            /// <summary>
            /// Key reports this fixed constant, distinct from the other serializer keys shown here.
            /// </summary>
            const long uniqueKey = 638309936253282650L;

            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Star is written before Underscore, and CreateObject must read them in this same
            /// order for its casts to line up.
            /// </summary>
            protected override void WriteChildren(PyStarWildcard node, SerializerContext ctx)
            {
                ctx.Write(node.Star);
                ctx.Write(node.Underscore);
            }

            /// <summary>
            /// Reads both children in write order and builds the node through the unchecked
            /// int-tagged constructor.
            /// </summary>
            protected override PyStarWildcard CreateObject(SerializerContext ctx)
            {
                return new PyStarWildcard((PyOperator)ctx.Read(), (PyPunctuator)ctx.Read(), 0);
            }
        }
        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyStarWildcard>
        {
            /// <summary>
            /// This builder has no fields of its own and relies on what the base holds, such as the
            /// Comments that BuildImpl passes on.
            /// </summary>
            public Builder(PyStarWildcard origin = null) : base(origin)
            {
            }

            public override int TypeId
            {
                get { return PyConstants.StarWildcard; }
            }

            /// <summary>
            /// With an origin, this returns a tracked copy of it; otherwise
            /// PyEmit.Instance.StarWildcard builds a node from Comments alone, and an
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override PyStarWildcard BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }

                try
                {
                    return PyEmit.Instance.StarWildcard(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion

        #endregion
    }
}
