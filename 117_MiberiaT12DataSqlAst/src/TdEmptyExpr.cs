/*
 * Defines an expression node with no operand of its own that may carry one trailing comma
 * punctuator, stored as an Option. The node reports atomic precedence and exposes the optional
 * comma as its single slot. The exported serializer writes that Option and reads it back. In Copy
 * and in the nested Builder the comma is a nullable bool: null keeps the existing comma, true
 * creates one from Punctuator.Comma, and false removes it. Copy and Replace rebuild the node
 * through TdEmit, and the Builder either copies an origin node or emits a new one.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// This component provides the TdEmptyExpr type creation and serialization
    /// </summary>
    public class TdEmptyExpr : SqlExpr, IT12DataAst, IAst, IVisitable<IAst>, ILocatable
    {
        /// <summary>
        /// Empty when the expression has no trailing comma; it is never null, because Option is its
        /// only representation.
        /// </summary>
        public readonly Option<SqlPunctuator> Comma;
        public const string NodeName = "EmptyExpr";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624025571L;

        static TdEmptyExpr()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Atomic precedence.
        /// </summary>
        protected override Precedence Precedence
        {
            get
            {
                return Precedence.Atomic;
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEmptyExpr>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdEmptyExpr node, SerializerContext ctx)
            {
                // Uses Option's own Serialize, which pairs with Option<SqlPunctuator>.Read in
                // CreateObject below.
                node.Comma.Serialize(ctx);
            }

            protected override TdEmptyExpr CreateObject(SerializerContext ctx)
            {
                // Goes straight to the constructor with the int parameter; no validation runs on
                // deserialization.
                return new TdEmptyExpr(
                   Option<SqlPunctuator>.Read(ctx)
                    , 0
                );
            }
        }

        #region Constructor with the minimun  arguments
        /// <summary>
        /// Validates the constructor parameters for nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation()
        {
            // The only member is an Option, so there is nothing to null-check and this returns
            // true without throwing.
            string nullArg =
            null;
            if (nullArg != null) throw new ArgumentNullException(nullArg, "TdEmptyExpr must not contain null members.");
            return true;
        }

        /// <summary>
        /// Called from contracts to set the Null Object with no nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEmptyExpr(Option<SqlPunctuator> comma) : this(comma, 0) { }

        /// <summary>
        /// Chains to the location-bearing constructor with isError false; no validation runs on
        /// this path.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEmptyExpr(Option<SqlPunctuator> comma, ref LocationInfo locationInfo) : this(ref locationInfo, comma) { }

        [ExcludeFromCodeCoverage]
        protected TdEmptyExpr(Option<SqlPunctuator> comma, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Comma = comma;
        }
        #endregion

        #region Constructor with the minimun  arguments and text
        [ExcludeFromCodeCoverage]
        protected TdEmptyExpr(ref LocationInfo locationInfo, Option<SqlPunctuator> comma)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Comma = comma;
        }
        #endregion

        #region Constructor with the error variant

        /// <summary>
        /// Error variant: Comma is left at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEmptyExpr(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #endregion

        #region Constructor with the parser arguments
        [ExcludeFromCodeCoverage]
        protected internal TdEmptyExpr(
                Sequence<PlainAtom>  text
                )
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError; NodeFactory uses this and the text constructor to build error
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEmptyExpr(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdEmptyExpr(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return TdConstants.EmptyExpr; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 is the only slot, matching SlotCount of 1; the Option fills the slot itself,
            // and any other index throws ArgumentException.
            switch (index)
            {
                case  0:
                    return this.Comma.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdEmptyExpr, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEmptyExpr, Builder>
        {
            protected override TdEmptyExpr CreateErrorNode(ref LocationInfo location)
            {
                return new TdEmptyExpr(ref location);
            }

            protected override TdEmptyExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEmptyExpr(text);
            }

            public override Builder CreateBuilder(TdEmptyExpr node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdEmptyExpr Copy(
                bool? comma =  default(bool?), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Example: Copy(false) on a node with a comma gives a node without one, Copy(true)
            // gives a fresh comma punctuator, and Copy() keeps the existing Option.
            var retVal = TdEmit.Instance.CreateEmptyExpr(
                        comma.HasValue ?
                            (comma.Value ?
                                (Option<SqlPunctuator>)(SqlPunctuator)(Punctuator.Comma)
                                : Option.Empty)
                : Comma
                        );

            // Records the copy through the base class with the optional token source.
            base.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Only the Option is passed through the replacer, since it is the node's single child.
            return TdEmit.Instance.CreateEmptyExpr(
                        ctx.Apply(Comma)
                        );
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEmptyExpr>
        {
            /// <summary>
            /// Nullable, so an untouched builder can be told apart from one explicitly set to true
            /// or false.
            /// </summary>
            bool? comma;

            public Builder(TdEmptyExpr origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Only an origin with a comma sets the field, always to true; an origin
                    // without one leaves it null, and the later Copy then keeps the empty Option,
                    // giving the same result as false.
                    if (origin.Comma.HasValue)
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                }
            }

            public override int TypeId
            {
                get { return TdConstants.EmptyExpr; }
            }

            public bool? Comma
            {
                get { return comma; }
                // Null is accepted and restores keep-as-is behaviour for an origin; every set
                // marks the builder modified.
                set { comma = value; SetModified(); }
            }

            protected override TdEmptyExpr BuildImpl()
            {
                // With an origin the nullable flag goes straight to Copy, which applies the
                // null/true/false rules above.
                if (Origin != null)
                {
                    return Origin.Copy(
                        comma,
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.EmptyExpr(
                        comma,
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Any ArgumentNullException from emitting a new node is rethrown as the base
                    // class's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
