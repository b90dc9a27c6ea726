/*
 * Represents a parsed keyword paired with an integer literal as an immutable syntax tree node with
 * two children: the keyword in slot 0 and the literal in slot 1. The internal constructors reject
 * null children, while the protected ones store them unchecked for the serializer and subclasses.
 * A node is never mutated. Copy, Replace and the nested Builder each produce a new node through
 * TdsEmit.Instance. The Serializer writes the two children and reads them back in the same order,
 * and NodeFactory supplies error nodes and builders.
 */
namespace Miberia.T12Data.Script.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;

    public class TdsKeywordWithNumericValue : TdsCompound, IBteqAst {

        /// <summary>
        /// Set once by the constructors; when built through the internal constructors, both are
        /// non-null.
        /// </summary>
        public readonly TdsKeyword ConfigurationKeyword;
        public readonly TdsLiteral Integer;

        public const string NodeName = "KeywordWithNumericValue";

        /// <summary>
        /// Cached NodeFactory behind the static Factory property; it is created on first access and
        /// reused after that.
        /// </summary>
        private static NodeFactory factory;

        private const long uniqueKey = 639276723738633618L;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always passes
        /// configurationKeyword through. The check sits in the this(...) argument because a
        /// constructor initializer runs before any body statement.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsKeywordWithNumericValue(TdsKeyword configurationKeyword, TdsLiteral integer)
            : this(MemberValidation(configurationKeyword, integer) ? configurationKeyword : null, integer, 0)
        {
        }

        /// <summary>
        /// Checks the keyword before the literal and throws ArgumentNullException naming the first
        /// null member. The bool result exists only so the call can appear inside an expression.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TdsKeyword configurationKeyword, TdsLiteral integer)
        {
            if (configurationKeyword == null)
            {
                throw new ArgumentNullException("ConfigurationKeyword", $"{nameof(TdsKeywordWithNumericValue)} must not contain null members.");
            }
            if (integer == null)
            {
                throw new ArgumentNullException("Integer", $"{nameof(TdsKeywordWithNumericValue)} must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Stores the children without checks. The unused __filler argument gives this overload a
        /// signature distinct from the internal two-argument one, and the Serializer calls it with
        /// 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdsKeywordWithNumericValue(TdsKeyword configurationKeyword, TdsLiteral integer, int __filler)
            : base(0)
        {
            ConfigurationKeyword = configurationKeyword;
            Integer = integer;
        }

        /// <summary>
        /// Performs the same validation and also records the source location. The protected target
        /// takes the location first, so the two signatures differ.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdsKeywordWithNumericValue(TdsKeyword configurationKeyword, TdsLiteral integer, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(configurationKeyword, integer) ? configurationKeyword : null, integer)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsKeywordWithNumericValue(ref LocationInfo locationInfo, TdsKeyword configurationKeyword, TdsLiteral integer)
            : base(ref locationInfo, false)
        {
            ConfigurationKeyword = configurationKeyword;
            Integer = integer;
        }

        [ExcludeFromCodeCoverage]
        protected TdsKeywordWithNumericValue(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdsKeywordWithNumericValue(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Builds a childless error node at a location; NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdsKeywordWithNumericValue(ref LocationInfo locationInfo)
            : base(ref locationInfo, isError: true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdsKeywordWithNumericValue(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.KeywordWithNumericValue;
            }
        }

        /// <summary>
        /// Index 0 gives ConfigurationKeyword, 1 gives Integer, and any other index throws; the
        /// valid indexes must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(ConfigurationKeyword);
            }
            if (index == 1)
            {
                return slot.Fill(Integer);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdsKeywordWithNumericValue, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// A null integer keeps the current literal, so Copy() duplicates the node and Copy(x)
        /// swaps only the literal. The keyword is always carried over. The copy and the token
        /// source are then passed to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdsKeywordWithNumericValue Copy(TdsLiteral integer = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TdsEmit.Instance.CreateKeywordWithNumericValue(ConfigurationKeyword, integer ?? Integer);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Rebuilds the node from the context's result for each child, keyword first, then literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdsEmit.Instance.CreateKeywordWithNumericValue(
                ctx.Apply(ConfigurationKeyword),
                ctx.Apply(Integer)
                );
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdsKeywordWithNumericValue, Builder>
        {
            protected override TdsKeywordWithNumericValue CreateErrorNode(ref LocationInfo location)
            {
                return new TdsKeywordWithNumericValue(ref location);
            }
            protected override TdsKeywordWithNumericValue CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsKeywordWithNumericValue(text);
            }
            public override Builder CreateBuilder(TdsKeywordWithNumericValue node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, and reports uniqueKey as its Key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsKeywordWithNumericValue>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// Writes the keyword then the literal, the order CreateObject reads them back in.
            /// </summary>
            protected override void WriteChildren(TdsKeywordWithNumericValue node, SerializerContext ctx)
            {
                ctx.Write(node.ConfigurationKeyword);
                ctx.Write(node.Integer);
            }

            /// <summary>
            /// C# evaluates arguments left to right, so the first Read yields the keyword and the
            /// second the literal. The unchecked constructor receives them.
            /// </summary>
            protected override TdsKeywordWithNumericValue CreateObject(SerializerContext ctx)
            {
                return new TdsKeywordWithNumericValue((TdsKeyword)ctx.Read(), (TdsLiteral)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Only the literal is editable here; a given origin preloads its literal.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdsKeywordWithNumericValue>
        {
            private TdsLiteral integer;

            public Builder(TdsKeywordWithNumericValue origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    integer = origin.Integer;
                }
            }

            public override int TypeId
            {
                get
                {
                    return TdsConstants.KeywordWithNumericValue;
                }
            }
            public TdsLiteral Integer
            {
                get
                {
                    return integer;
                }
                set
                {
                    // Null is refused only when there is no origin. With an origin, a null falls
                    // through Copy's ?? to the origin's literal, so setting null restores it.
                    // Every assignment marks the builder modified.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException("value", "Integer value can't be null.");
                    }
                    integer = value;
                    this.SetModified();
                }
            }

            protected override TdsKeywordWithNumericValue BuildImpl()
            {
                // The copy keeps the origin's keyword and uses the builder's literal, tracked
                // through CopyTrackerToken.
                if (Origin != null)
                {
                    return Origin.Copy(integer, CopyTrackerToken);
                }

                // Without an origin the node is created from the literal and the comments. An
                // ArgumentNullException from creation is converted by GetMissingMemberException.
                try
                {
                    return TdsEmit.Instance.KeywordWithNumericValue(integer, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
