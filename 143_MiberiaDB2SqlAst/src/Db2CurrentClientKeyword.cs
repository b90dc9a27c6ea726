/*
 * Represents an SQL expression node with two children, a SqlKeyword Current and a
 * Db2CurrentClientKeywordValue Keyword. The internal constructors check both children through
 * MemberValidation and then chain to protected constructors that store them. Constructors that
 * take only a location, parsed text or a PlainAtom leave both children null; NodeFactory uses two
 * of them to create error nodes. Traversal reads children through GetSlot in Current, Keyword
 * order, and the nested Serializer writes and reads them in that same order. The children are
 * readonly, so Copy, Replace and Builder.BuildImpl each produce a new node through
 * Db2Emit.Instance.
 */
#pragma warning disable AD0001
#pragma warning disable CS0612
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Text;
using Miberia.AnsiSql.AST;
using SCheck = System.Diagnostics.Contracts.Contract;

namespace Miberia.DB2.Sql.Ast
{
    public class Db2CurrentClientKeyword : SqlExpr, IDb2Ast, ILocatable
    {
        /// <summary>
        /// First child, slot 0. It is null in nodes made by the constructors that take no children.
        /// </summary>
        public readonly SqlKeyword Current;
        /// <summary>
        /// Second child, slot 1. Copy and Builder can put a different value here, but they always
        /// carry Current over unchanged.
        /// </summary>
        public readonly Db2CurrentClientKeywordValue Keyword;
        public const string NodeName = "CurrentClientKeyword";
        /// <summary>
        /// Set once by the static constructor from Db2LanguageServices.InitToken, and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Backing cache for the Factory property; it stays null until the property is first read.
        /// </summary>
        private static NodeFactory factory;

        protected override Precedence Precedence { get { return Precedence.Atomic; } }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, and its true result selects
        /// current. A null child therefore throws ArgumentNullException before the chained
        /// constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentClientKeyword(SqlKeyword current, Db2CurrentClientKeywordValue keyword)
            : this(MemberValidation(current, keyword) ? current : default, keyword, 0)
        {
        }

        /// <summary>
        /// Names the first null child in declaration order, so when both are null the exception
        /// names Current. It returns true or throws, and never returns false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword current, Db2CurrentClientKeywordValue keyword)
        {
            var paramNull = current == null ? "Current"
                          : keyword == null ? "Keyword"
                          : default(string);

            if (paramNull != null)
                throw new ArgumentNullException(paramNull, "Db2CurrentClientKeyword must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the children with only Contract.Assert checks and no MemberValidation. The int
        /// parameter does nothing except tell this overload apart, and the Serializer passes 0 for
        /// it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentClientKeyword(SqlKeyword current
                              , Db2CurrentClientKeywordValue keyword
                              , int __filler)
            : base(0)
        {
            // The static constructor has filled InitToken before any instance exists; the discard
            // reads it without using the value.
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(keyword != null);
            this.Current = current;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Located form of the validating constructor: it does the same null check, then chains to
        /// the protected constructor that passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentClientKeyword(SqlKeyword current
                          , Db2CurrentClientKeywordValue keyword
                          , ref LocationInfo locationInfo)
            : this(ref locationInfo,
                    MemberValidation(current, keyword) ? current : default, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentClientKeyword(ref LocationInfo locationInfo, SqlKeyword current, Db2CurrentClientKeywordValue keyword)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(keyword != null);
            this.Current = current;
            this.Keyword = keyword;
        }

        /// <summary>
        /// Leaves both children null whatever the flag says; the caller decides through isError how
        /// the base treats the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentClientKeyword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// This constructor should receive Sequence as second option, since this constructor is used by
        /// Parser reflection (FactorySwitcher{TFactory}.DefaultMethod).
        /// If changed to a different parameter type, please update the condition in the referred mentioned
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentClientKeyword(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location with no children. NodeFactory.CreateErrorNode(ref LocationInfo)
        /// calls it, and it passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentClientKeyword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom in the base and leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentClientKeyword(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #region IAst members

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.CurrentClientKeyword;

        /// <summary>
        /// Maps a child index to a field: 0 gives Current, 1 gives Keyword, and any other index
        /// throws ArgumentException. SlotCount must stay equal to the number of cases here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Current);
                case 1:
                    return slot.Fill(this.Keyword);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        #endregion

        #region IXxxFactory members

        /// <summary>
        /// Created on first read and reused afterwards; new hides the Factory member inherited from
        /// the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2CurrentClientKeyword, Builder> Factory
                      => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentClientKeyword, Builder>
        {
            /// <summary>
            /// Both CreateErrorNode overloads return nodes whose children are null, one built from
            /// a location and one from parsed text.
            /// </summary>
            protected override Db2CurrentClientKeyword CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentClientKeyword(ref location);
            }

            protected override Db2CurrentClientKeyword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentClientKeyword(text);
            }

            public override Builder CreateBuilder(Db2CurrentClientKeyword node)
            {
                return new Builder(node);
            }
        }
        #endregion IXxxFactory members

        /// <summary>
        /// Builds a fresh node through Db2Emit with the same Current. A null or omitted keyword
        /// keeps this.Keyword, so Copy cannot clear it. TrackCopy then links the result to this
        /// node using the given token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentClientKeyword Copy(Db2CurrentClientKeywordValue keyword = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = Db2Emit.Instance.CreateCurrentClientKeyword(this.Current, keyword == null ? this.Keyword : keyword);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to each child in slot order and builds a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentClientKeyword(
                ctx.Apply(this.Current),
                ctx.Apply(this.Keyword)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        static Db2CurrentClientKeyword()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Custom code (you can modify )


        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentClientKeyword>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Current and then Keyword. CreateObject reads them back in the same order, so
            /// the two methods must change together.
            /// </summary>
            protected override void WriteChildren(Db2CurrentClientKeyword node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.Keyword);
            }

            /// <summary>
            /// Uses the filler constructor, which skips MemberValidation. A value of another type
            /// at either position makes its cast throw InvalidCastException.
            /// </summary>
            protected override Db2CurrentClientKeyword CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentClientKeyword(
                    (SqlKeyword)ctx.Read(),
                    (Db2CurrentClientKeywordValue)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<Db2CurrentClientKeyword>
        {
            /// <summary>
            /// With an origin, the builder starts from the origin's Keyword, so building without
            /// setting anything reproduces the origin.
            /// </summary>
            public Builder(Db2CurrentClientKeyword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                }
            }

            public override int TypeId => Db2Constants.CurrentClientKeyword;

            private Db2CurrentClientKeywordValue keyword;
            public Db2CurrentClientKeywordValue Keyword
            {
                get => keyword;
                // Null is rejected only when there is no origin. With an origin, a null keyword
                // makes Copy keep the origin's Keyword.
                set
                {
                    if (Origin == null && value == null)
                        throw new ArgumentNullException(nameof(value), "Keyword value can't be null.");

                    keyword = value;
                    this.SetModified();
                }
            }

            /// <summary>
            /// With an origin, this delegates to Copy with the pending keyword and the builder's
            /// tracker token. Without one, Db2Emit builds the node from Keyword and the builder's
            /// comments, and an ArgumentNullException is rethrown as the missing-member exception.
            /// </summary>
            protected override Db2CurrentClientKeyword BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(keyword, CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.CurrentClientKeyword(Keyword, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Key reported by the nested Serializer; each node type shown here carries its own
        /// constant.
        /// </summary>
        private const long uniqueKey = 639276723740590170L;

        #endregion Custom code (you can modify )
    }


}
