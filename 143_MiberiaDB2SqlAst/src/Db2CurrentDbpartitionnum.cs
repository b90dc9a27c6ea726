/*
 * Represents an SQL expression node with two children, a SqlKeyword Current and a Db2Keyword
 * DBPARTITIONNUM. The internal constructors check both children through MemberValidation and chain
 * to protected constructors that store them. Constructors taking only a location, text or a
 * PlainAtom leave both children null, and NodeFactory uses two of them for error nodes. GetSlot
 * and the nested Serializer both use the order Current, DBPARTITIONNUM. Copy, Replace and
 * Builder.BuildImpl create new nodes through Db2Emit.Instance, because the children are readonly.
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
    public class Db2CurrentDbpartitionnum : SqlExpr, IDb2Ast, ILocatable
    {
        /// <summary>
        /// Slot 0; null in nodes built without children.
        /// </summary>
        public readonly SqlKeyword Current;
        /// <summary>
        /// Slot 1; null in nodes built without children.
        /// </summary>
        public readonly Db2Keyword DBPARTITIONNUM;
        public const string NodeName = "CurrentDbpartitionnum";
        /// <summary>
        /// Assigned in the static constructor from Db2LanguageServices.InitToken; every instance
        /// constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Holds the Factory instance once it has been first requested.
        /// </summary>
        private static NodeFactory factory;

        protected override Precedence Precedence { get { return Precedence.Atomic; } }

        /// <summary>
        /// The validation call sits in the constructor initializer, so a null child throws
        /// ArgumentNullException before any field is stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentDbpartitionnum(SqlKeyword current, Db2Keyword dBPARTITIONNUM)
            : this(MemberValidation(current, dBPARTITIONNUM) ? current : default, dBPARTITIONNUM, 0)
        {
        }

        /// <summary>
        /// Checks Current first, so if both are null the exception names Current. It never returns
        /// false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword current, Db2Keyword dBPARTITIONNUM)
        {
            var paramNull = current == null ? "Current"
                          : dBPARTITIONNUM == null ? "DBPARTITIONNUM"
                          : default(string);

            if (paramNull != null)
                throw new ArgumentNullException(paramNull, "Db2CurrentDbpartitionnum must not contain null members.");

            return true;
        }

        /// <summary>
        /// Stores the children with Contract.Assert as the only check. The int parameter only picks
        /// this overload; the Serializer passes 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDbpartitionnum(SqlKeyword current
                              , Db2Keyword dBPARTITIONNUM
                              , int __filler)
            : base(0)
        {
            // The discard reads the static field that the static constructor filled before this
            // instance could be created.
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(dBPARTITIONNUM != null);
            this.Current = current;
            this.DBPARTITIONNUM = dBPARTITIONNUM;
        }

        /// <summary>
        /// Validating constructor with a location; after the null check it chains to the
        /// constructor that passes isError false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2CurrentDbpartitionnum(SqlKeyword current
                          , Db2Keyword dBPARTITIONNUM
                          , ref LocationInfo locationInfo)
            : this(ref locationInfo,
                    MemberValidation(current, dBPARTITIONNUM) ? current : default, dBPARTITIONNUM)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2CurrentDbpartitionnum(ref LocationInfo locationInfo, SqlKeyword current, Db2Keyword dBPARTITIONNUM)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            SCheck.Assert(current != null);
            SCheck.Assert(dBPARTITIONNUM != null);
            this.Current = current;
            this.DBPARTITIONNUM = dBPARTITIONNUM;
        }

        /// <summary>
        /// Children stay null; isError is forwarded to the base unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDbpartitionnum(ref LocationInfo locationInfo, bool isError)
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
        protected internal Db2CurrentDbpartitionnum(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Location-only error node with both children null. NodeFactory.CreateErrorNode(ref
        /// LocationInfo) returns it, and it passes true as isError.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2CurrentDbpartitionnum(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Base wrapper around a PlainAtom; neither child is set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2CurrentDbpartitionnum(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #region IAst members

        [ExcludeFromCodeCoverage]
        protected override int AstType => Db2Constants.CurrentDbpartitionnum;

        /// <summary>
        /// Index 0 gives Current, 1 gives DBPARTITIONNUM, and any other index throws
        /// ArgumentException. SlotCount must match the number of cases.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Current);
                case 1:
                    return slot.Fill(this.DBPARTITIONNUM);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;


        #endregion

        #region IXxxFactory members

        /// <summary>
        /// Lazily created on the first read, then reused; new hides the inherited Factory member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<Db2CurrentDbpartitionnum, Builder> Factory
                      => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<Db2CurrentDbpartitionnum, Builder>
        {
            /// <summary>
            /// Error nodes come from the location and text constructors, both of which leave the
            /// children null.
            /// </summary>
            protected override Db2CurrentDbpartitionnum CreateErrorNode(ref LocationInfo location)
            {
                return new Db2CurrentDbpartitionnum(ref location);
            }

            protected override Db2CurrentDbpartitionnum CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new Db2CurrentDbpartitionnum(text);
            }

            public override Builder CreateBuilder(Db2CurrentDbpartitionnum node)
            {
                return new Builder(node);
            }
        }
        #endregion IXxxFactory members

        /// <summary>
        /// Builds a fresh node through Db2Emit with both children shared from this node; no child
        /// can be swapped here. TrackCopy records the copy using the token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2CurrentDbpartitionnum Copy(ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = Db2Emit.Instance.CreateCurrentDbpartitionnum(this.Current, this.DBPARTITIONNUM);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Builds the replacement from each child after the context has been applied, in slot
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Db2Emit.Instance.CreateCurrentDbpartitionnum(
                ctx.Apply(this.Current),
                ctx.Apply(this.DBPARTITIONNUM)
            );
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => Db2LanguageServices.Instance;

        static Db2CurrentDbpartitionnum()
        {
            InitToken = Db2LanguageServices.InitToken;
        }

        #region Custom code (you can modify )


        /// <summary>
        /// MEF exports this class as an ISerializerDelegate so a composition container can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<Db2CurrentDbpartitionnum>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes Current and then DBPARTITIONNUM; CreateObject must read in the same order.
            /// </summary>
            protected override void WriteChildren(Db2CurrentDbpartitionnum node, SerializerContext ctx)
            {
                ctx.Write(node.Current);
                ctx.Write(node.DBPARTITIONNUM);
            }

            /// <summary>
            /// Goes through the filler constructor, so MemberValidation is not called. A value of
            /// the wrong type makes its cast throw InvalidCastException.
            /// </summary>
            protected override Db2CurrentDbpartitionnum CreateObject(SerializerContext ctx)
            {
                return new Db2CurrentDbpartitionnum(
                    (SqlKeyword)ctx.Read(),
                    (Db2Keyword)ctx.Read(),
                    0
                );
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<Db2CurrentDbpartitionnum>
        {
            /// <summary>
            /// Keeps the origin only; the builder holds no child values of its own.
            /// </summary>
            public Builder(Db2CurrentDbpartitionnum origin = null) : base(origin)
            {
            }

            public override int TypeId => Db2Constants.CurrentDbpartitionnum;

            /// <summary>
            /// With an origin the result is a tracked Copy of it. Otherwise Db2Emit builds the node
            /// from the builder's comments alone, and an ArgumentNullException becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override Db2CurrentDbpartitionnum BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    return Db2Emit.Instance.CurrentDbpartitionnum(this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Key returned by the nested Serializer; it differs from the keys of the other node types
        /// shown.
        /// </summary>
        private const long uniqueKey = 639276723740592232L;

        #endregion Custom code (you can modify )
    }


}
