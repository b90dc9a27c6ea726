/*
 * Defines a syntax-tree node with a single SqlKeyword child, Default, plus a serializer, slot
 * access, copying and a builder. The internal constructors validate the child and then chain to
 * protected constructors that store it. Deserialization goes through the unvalidated protected
 * constructor, while Copy and Replace build new nodes through TdEmit. A lazily created factory
 * supplies error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public
    class TdDataBlockSizeLimitDefault
        : TdDataBlockSizeLimit
    {
        /// <summary>
        /// The only child; it is set once in a constructor and read by GetSlot, WriteChildren, Copy
        /// and Replace.
        /// </summary>
        public readonly SqlKeyword Default;
        public new const string NodeName = "DataBlockSizeLimitDefault";

        /// <summary>
        /// MemberValidation runs inside the initializer and either throws or returns true, so the
        /// ternary always passes Default through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitDefault(SqlKeyword Default)
            : this(MemberValidation(Default) ? Default : null, 0)
        {}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword Default)
        {
            // Yields the name to report, or null when the child is present; a null Default throws
            // ArgumentNullException naming Default.
            var nullMemberName = Default == null ? "Default" : null;
            if (nullMemberName != null)
                throw new ArgumentNullException(nullMemberName, "TdDataBlockSizeLimitDefault must not contain null members.");
            return true;
        }

        /// <summary>
        /// The int parameter only separates this signature from the validating one; Default is
        /// stored without a null check, and the serializer uses this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitDefault(SqlKeyword Default, int __filler)
            : base(0)
        {
            this.Default = Default;

        }

        [ExcludeFromCodeCoverage]
        internal TdDataBlockSizeLimitDefault(SqlKeyword Default, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(Default) ? Default : null)
        {}

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitDefault(ref LocationInfo locationInfo, SqlKeyword Default)
            : base(ref locationInfo, false)
        {
            this.Default = Default;

        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitDefault(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitDefault(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        [ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdDataBlockSizeLimitDefault>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdDataBlockSizeLimitDefault node, SerializerContext ctx)
            {
                ctx.Write(node.Default);
            }

            protected override TdDataBlockSizeLimitDefault CreateObject(SerializerContext ctx)
            {
                // Reads back the one child that WriteChildren wrote and builds through the
                // unchecked constructor, so no null check runs on the read value.
                return new TdDataBlockSizeLimitDefault((SqlKeyword)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723624181110L;
        /// <summary>
        /// Builds an error node at a source location: it passes isError true to the base and leaves
        /// Default null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdDataBlockSizeLimitDefault(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdDataBlockSizeLimitDefault(PlainAtom node)
            : base(node)
        {
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.DataBlockSizeLimitDefault; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, which matches SlotCount of 1; any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(Default);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static Factory<TdDataBlockSizeLimitDefault, Builder> Factory
        {
            // The factory is created on first access and cached in the static field for later
            // calls.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public TdDataBlockSizeLimitDefault Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Rebuilds the node through TdEmit with the same child rather than calling a
            // constructor, then TrackCopy links the result to the token source, which may be null.
            var result = TdEmit.Instance.CreateDataBlockSizeLimitDefault(
                Default
            );
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The child passes through the replacer context, so any substitution ends up in a
            // newly emitted node and this node is left as it was.
            return TdEmit.Instance.CreateDataBlockSizeLimitDefault(
                ctx.Apply(Default)
            );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdDataBlockSizeLimitDefault, Builder>
        {
            /// <summary>
            /// Both overloads call the error constructors, so nodes made here have no Default
            /// child.
            /// </summary>
            protected override TdDataBlockSizeLimitDefault CreateErrorNode(ref LocationInfo location)
            {
                return new TdDataBlockSizeLimitDefault(ref location);
            }
            protected override TdDataBlockSizeLimitDefault CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdDataBlockSizeLimitDefault(text);
            }
            public override Builder CreateBuilder(TdDataBlockSizeLimitDefault node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : CompoundBuilder<TdDataBlockSizeLimitDefault>
        {
            public Builder(TdDataBlockSizeLimitDefault origin = null) : base(origin)
            {                
            }

            public override int TypeId
            {
                get { return TdConstants.DataBlockSizeLimitDefault; }
            }

            protected override TdDataBlockSizeLimitDefault BuildImpl()
            {
                // With an origin, the builder returns a tracked copy of it; otherwise it emits a
                // node from the builder's Comments alone.
                if (Origin != null)
                    return Origin.Copy(CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.DataBlockSizeLimitDefault(
                        Comments
                    );
                }
                catch (ArgumentNullException e)
                {
                    // A null-argument failure from TdEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
