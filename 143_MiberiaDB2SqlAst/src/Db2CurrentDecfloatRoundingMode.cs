/*
 * Represents an SQL expression node with four children: SqlKeyword Current and Decfloat, and
 * Db2Keyword ROUNDING and MODE. The internal constructors check all four through MemberValidation,
 * then chain to protected constructors that store them. Constructors taking only a location, text
 * or a PlainAtom leave every child null, and NodeFactory uses two of them to make error nodes.
 * GetSlot, Replace and the nested Serializer all follow the order Current, Decfloat, ROUNDING,
 * MODE. Copy, Replace and Builder.BuildImpl return new nodes built through Db2Emit.Instance.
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
    public class Db2CurrentDecfloatRoundingMode : SqlExpr, IDb2Ast, ILocatable
    {
        /// <summary>
        /// Slot 0; null in nodes constructed without children.
        /// </summary>
        public readonly SqlKeyword Current;
        /// <summary>
        /// Slot 1; null in nodes constructed without children.
        /// </summary>
        public readonly SqlKeyword Decfloat;
        /// <summary>
        /// Slot 2; null in nodes constructed without children.
        /// </summary>
        public readonly Db2Keyword ROUNDING;
        /// <summary>
        /// Slot 3; null in nodes constructed without children.
        /// </summary>
        public readonly Db2Keyword MODE;
        public const string NodeName = "CurrentDecfloatRoundingMode";
        /// <summary>
        /// Filled by the static constructor from Db2LanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Backing store for Factory; null until the first read.
        /// </summary>
        private static NodeFactory factory;

        protected override Precedence Precedence { get { return Precedence.Atomic; } }

        /// <summary>
        /// MemberValidation runs in the constructor initializer, so any null child throws
        /// ArgumentNullException before the chained constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentDecfloatRoundingMode(SqlKeyword current, SqlKeyword decfloat, Db2Keyword rOUNDING, Db2Keyword mODE)
            : this(MemberValidation(current, decfloat, rOUNDING, mODE) ? current : default, decfloat, rOUNDING, mODE, 0)
        {
        }

        /// <summary>
        /// Tests the children in order Current, Decfloat, ROUNDING, MODE and names the first null
        /// one. For example, if Decfloat and MODE are both null, the exception names Decfloat. It
        /// returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword current, SqlKeyword decfloat, Db2Keyword rOUNDING, Db2Keyword mODE)
        {
            var paramNull = current == null ? "Current"
                          : decfloat == null ? "Decfloat"
                          : rOUNDING == null ? "ROUNDING"
                          : mODE == null ? "MODE"
                          : default(string);

            if (paramNull != null)
                throw new ArgumentNullException(paramNull, "Db2CurrentDecfloatRoundingMode must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores all four children behind Contract.Assert checks only. The trailing int just
        /// selects this overload, and the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDecfloatRoundingMode(SqlKeyword current
                              , SqlKeyword decfloat
                              , Db2Keyword rOUNDING
                              , Db2Keyword mODE
                              , int __filler)
            : base(0)
        {
            // Reads the static field that the static constructor set before any instance existed;
            // the discard drops the value.
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(decfloat != null);
            SCheck.Assert(rOUNDING != null);
            SCheck.Assert(mODE != null);
            this.Current = current;
            this.Decfloat = decfloat;
            this.ROUNDING = rOUNDING;
            this.MODE = mODE;
        }

        /// <summary>
        /// Located counterpart of the validating constructor: the same four null checks, then the
        /// protected constructor that passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentDecfloatRoundingMode(SqlKeyword current
                          , SqlKeyword decfloat
                          , Db2Keyword rOUNDING
                          , Db2Keyword mODE
                          , ref LocationInfo locationInfo)
            : this(ref locationInfo,
                    MemberValidation(current, decfloat, rOUNDING, mODE) ? current : default, decfloat, rOUNDING, mODE)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentDecfloatRoundingMode(ref LocationInfo locationInfo, SqlKeyword current, SqlKeyword decfloat, Db2Keyword rOUNDING, Db2Keyword mODE)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(decfloat != null);
            SCheck.Assert(rOUNDING != null);
            SCheck.Assert(mODE != null);
            this.Current = current;
            this.Decfloat = decfloat;
            this.ROUNDING = rOUNDING;
            this.MODE = mODE;
        }

        /// <summary>
        /// No children are set; the flag goes to the base as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDecfloatRoundingMode(ref LocationInfo locationInfo, bool isError)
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
        protected internal Db2CurrentDecfloatRoundingMode(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node with all four children null. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) uses it, passing true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentDecfloatRoundingMode(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Wraps a PlainAtom in the base and sets no children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDecfloatRoundingMode(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #region IAst members

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.CurrentDecfloatRoundingMode;

        /// <summary>
        /// Indices 0 to 3 return Current, Decfloat, ROUNDING and MODE in that order, and any other
        /// index throws ArgumentException. SlotCount must remain 4 to match.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Current);
                case 1:
                    return slot.Fill(this.Decfloat);
                case 2:
                    return slot.Fill(this.ROUNDING);
                case 3:
                    return slot.Fill(this.MODE);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;


        #endregion

        #region IXxxFactory members

        /// <summary>
        /// Built on first access and then shared; new hides the Factory member of the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2CurrentDecfloatRoundingMode, Builder> Factory
                      => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentDecfloatRoundingMode, Builder>
        {
            /// <summary>
            /// Both error-node paths, from a location or from parsed text, leave every child null.
            /// </summary>
            protected override Db2CurrentDecfloatRoundingMode CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentDecfloatRoundingMode(ref location);
            }

            protected override Db2CurrentDecfloatRoundingMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentDecfloatRoundingMode(text);
            }

            public override Builder CreateBuilder(Db2CurrentDecfloatRoundingMode node)
            {
                return new Builder(node);
            }
        }
        #endregion IXxxFactory members

        /// <summary>
        /// Creates a fresh node through Db2Emit from the same four children, with no way to change
        /// any of them. TrackCopy then ties the result to this node using the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentDecfloatRoundingMode Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = Db2Emit.Instance.CreateCurrentDecfloatRoundingMode(this.Current, this.Decfloat, this.ROUNDING, this.MODE);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies the context to each of the four children in slot order and builds a new node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentDecfloatRoundingMode(
                ctx.Apply(this.Current),
                ctx.Apply(this.Decfloat),
                ctx.Apply(this.ROUNDING),
                ctx.Apply(this.MODE)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        static Db2CurrentDecfloatRoundingMode()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Custom code (you can modify )


        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can pick it
        /// up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentDecfloatRoundingMode>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the four children in slot order; CreateObject reads them back in that exact
            /// order.
            /// </summary>
            protected override void WriteChildren(Db2CurrentDecfloatRoundingMode node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.Decfloat);
                ctx.Write(node.ROUNDING);
                ctx.Write(node.MODE);
            }

            /// <summary>
            /// Casts each value read to the type of its position: two SqlKeyword, then two
            /// Db2Keyword. It passes them to the filler constructor, which does not run
            /// MemberValidation. A mismatched type makes its cast throw InvalidCastException.
            /// </summary>
            protected override Db2CurrentDecfloatRoundingMode CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentDecfloatRoundingMode(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<Db2CurrentDecfloatRoundingMode>
        {
            /// <summary>
            /// Only the origin is kept; this builder has no settable children.
            /// </summary>
            public Builder(Db2CurrentDecfloatRoundingMode origin = null) : base(origin)
            {
            }

            public override int TypeId => Db2Constants.CurrentDecfloatRoundingMode;

            /// <summary>
            /// With an origin it returns a tracked Copy. Otherwise Db2Emit creates the node from
            /// the builder's comments only, and an ArgumentNullException is rethrown as the
            /// missing-member exception.
            /// </summary>
            protected override Db2CurrentDecfloatRoundingMode BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.CurrentDecfloatRoundingMode(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Key exposed by the nested Serializer; it is distinct from the other two node types'
        /// keys.
        /// </summary>
        private const long uniqueKey = 639276723740594650L;

        #endregion Custom code (you can modify )
    }


}
