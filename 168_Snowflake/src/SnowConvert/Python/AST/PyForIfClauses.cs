/*
 * Models a Python node that holds an ordered sequence of PyForIfClause nodes, as an immutable
 * compound with a single slot. The internal constructors reject a null sequence before chaining to
 * protected constructors that store it. The serializer and the error factory use the protected
 * constructors directly. Copy and the nested Builder produce new nodes through PyEmit, and the
 * builder goes through Copy when it starts from an existing node.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyForIfClauses : PyCompound
    {
        #region Members
        
        /// <summary>
        /// The only member; the validating constructors reject null here.
        /// </summary>
        public readonly Sequence<PyForIfClause> ForIfClause;

        #endregion

        public const string NodeName = "ForIfClauses";

        /// <summary>
        /// The node has no name of its own and always reports null.
        /// </summary>
        public override string GetName() => null;

        #region Constructors

        /// <summary>
        /// MemberValidation throws on a null sequence, so the null branch of the ternary is never
        /// taken. The check runs before chaining to the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PyForIfClauses(Sequence<PyForIfClause> forIfClause) : this(MemberValidation(forIfClause) ? forIfClause : null, 0)
        {
        }
        
        /// <summary>
        /// Returns true, or throws an ArgumentNullException that names ForIfClause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<PyForIfClause> forIfClause)
        {
            string argName =
                forIfClause == null ? "ForIfClause" :
                null;
            if (argName != null)
                throw new ArgumentNullException(argName, "PyForIfClauses must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this non-validating overload from the validating internal one.
        /// The serializer calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PyForIfClauses(Sequence<PyForIfClause> forIfClause, int __filler)
            : base(0)
        {
            ForIfClause = forIfClause;
        }

        [ExcludeFromCodeCoverage]
        internal PyForIfClauses(Sequence<PyForIfClause> forIfClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(forIfClause) ? forIfClause : null)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyForIfClauses(ref LocationInfo locationInfo, Sequence<PyForIfClause> forIfClause)
            : base(ref locationInfo, false)
        {
            ForIfClause = forIfClause;
        }

        [ExcludeFromCodeCoverage]
        protected PyForIfClauses(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyForIfClauses(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal PyForIfClauses(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected PyForIfClauses(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Internals

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.ForIfClauses;

        /// <summary>
        /// Slot 0 is the clause sequence, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case (0): return ForIfClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        #endregion

        #region Factory

        /// <summary>
        /// Created on the first access and cached for later calls.
        /// </summary>
        private static Factory335 factory;

        [ExcludeFromCodeCoverage]
        public static Factory<PyForIfClauses, Builder> Factory => factory ?? (factory = new Factory335());

        [ExcludeFromCodeCoverage]
        private class Factory335 : Factory<PyForIfClauses, Builder>
        {
            protected override PyForIfClauses CreateErrorNode(ref LocationInfo location) => new PyForIfClauses(ref location);
            protected override PyForIfClauses CreateErrorNode(Sequence<PlainAtom> text) => new PyForIfClauses(text);
            public override Builder CreateBuilder(PyForIfClauses node) => new Builder(node);
        }

        #endregion

        #region Copy and Replace

        /// <summary>
        /// A null forIfClause keeps this node's sequence, and the result is recorded through
        /// TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PyForIfClauses Copy(Sequence<PyForIfClause> forIfClause = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = PyEmit.Instance.CreateForIfClauses(
                forIfClause ?? ForIfClause);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node from the replacer's result for the clause sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PyEmit.Instance.CreateForIfClauses(
                ctx.Apply<PyForIfClause>(ForIfClause));
        }

        #endregion

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PyForIfClauses>
        {
            /// <summary>
            /// A fixed constant that this serializer reports as its Key.
            /// </summary>
            const long uniqueKey = 638309936253202170L;
            public override long Key => uniqueKey;

            protected override void WriteChildren(PyForIfClauses node, SerializerContext ctx)
            {
                node.ForIfClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads back the sequence written by WriteChildren and uses the non-validating
            /// constructor.
            /// </summary>
            protected override PyForIfClauses CreateObject(SerializerContext ctx) =>
                new PyForIfClauses(
                    Sequence<PyForIfClause>.Read(ctx),

            __filler: 0);
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PyForIfClauses>
        {
            public Builder(PyForIfClauses origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Starts from the origin's sequence. Later edits go through either ForIfClause
                    // or ForIfClauseBuilder.
                    forIfClause = origin.ForIfClause;
                }
            }

            public override int TypeId => PyConstants.ForIfClauses;

            #region ForIfClause

            Sequence<PyForIfClause> forIfClause;
            SequenceBuilder<PyForIfClause> forIfClauseBuilder;
        
            public SequenceBuilder<PyForIfClause> ForIfClauseBuilder
            {
                get
                {
                    // Built lazily from the current sequence and cached until ForIfClause is set
                    // again.
                    return forIfClauseBuilder ?? (forIfClauseBuilder = CreateSequenceBuilder(this.forIfClause));
                }
            }

            public Sequence<PyForIfClause> ForIfClause
            {
                get
                {
                    return forIfClause;
                }
                set
                {
                    forIfClause = value;
                    SetModified();
                    // Clearing the cached builder makes BuildImpl use the newly assigned sequence.
                    forIfClauseBuilder = null;
                }
            }

            #endregion
        
            /// <summary>
            /// When a sequence builder was created, its result wins over forIfClause. With an
            /// origin the node is built by Copy; otherwise PyEmit builds it, and an
            /// ArgumentNullException becomes the missing-member exception.
            /// </summary>
            protected override PyForIfClauses BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(forIfClauseBuilder?.Build() ?? forIfClause, CopyTrackerToken);

                try
                {
                    return PyEmit.Instance.ForIfClauses(forIfClauseBuilder?.Build() ?? forIfClause);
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
