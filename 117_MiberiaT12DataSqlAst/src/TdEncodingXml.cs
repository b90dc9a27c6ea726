/*
 * Defines the immutable syntax-tree node for an XML encoding clause, made of an encoding keyword
 * and an expression naming the encoding. The node is marked as an ISqlPostArgument. It exposes the
 * two children as slots 0 and 1 for generic traversal, and its exported serializer writes and
 * reads them in that order. Copy and Replace rebuild the node through TdEmit. The nested Builder
 * holds only the name expression, so the keyword always comes from an origin node or is left to
 * TdEmit.Instance.EncodingXml. The static constructor caches the language's init token, and every
 * instance constructor reads it.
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
    /// This component provides the TdEncodingXml type creation and serialization
    /// </summary>
    public class TdEncodingXml : SqlCompound, IT12DataAst, IAst, IVisitable<IAst>, ILocatable, ISqlPostArgument
    {
        /// <summary>
        /// Keyword token of the clause; the Builder cannot change it and Copy always reuses it.
        /// </summary>
        public readonly TdKeyword Encoding;
        /// <summary>
        /// Expression giving the encoding name; it is typed as a general SqlExpr rather than a
        /// literal, so any expression node fits.
        /// </summary>
        public readonly SqlExpr EncodingName;
        public const string NodeName = "EncodingXml";
        /// <summary>
        /// Copied from TdLanguageServices.InitToken in the static constructor; each instance
        /// constructor reads it with a discard.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Value returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624026676L;

        static TdEncodingXml()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; the write order Encoding then
        /// EncodingName must match the read order in CreateObject, whose casts depend on it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEncodingXml>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdEncodingXml node, SerializerContext ctx)
            {
                ctx.Write(node.Encoding);
                ctx.Write(node.EncodingName);
            }

            protected override TdEncodingXml CreateObject(SerializerContext ctx)
            {
                // Uses the overload with the int parameter, so the deserialized children bypass
                // MemberValidation and are not null-checked here.
                return new TdEncodingXml(
                   (TdKeyword)ctx.Read(),
                   (Miberia.AnsiSql.AST.SqlExpr)ctx.Read()
                    , 0
                );
            }
        }

        #region Constructor with the minimun  arguments
        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null child throws before
        /// any field is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEncodingXml(TdKeyword encoding, SqlExpr encodingName)
            : this(MemberValidation(encoding, encodingName) ? encoding : null, encodingName, 0)
        {
        }

        /// <summary>
        /// Validates the constructor parameters for nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdKeyword encoding, SqlExpr encodingName)
        {
            // Encoding is checked first: both null reports "Encoding", and only a null name with a
            // present keyword reports "EncodingName".
            string nullArg =
            encoding == null ? "Encoding" :
            encodingName == null ? "EncodingName" : null;
            if (nullArg != null) throw new ArgumentNullException(nullArg, "TdEncodingXml must not contain null members.");
            return true;
        }

        /// <summary>
        /// Called from contracts to set the Null Object with no nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEncodingXml(TdKeyword encoding, SqlExpr encodingName, int __filler)
            : base(0)
        {
            // The int parameter only selects this overload over the validating one; no checks
            // happen here.
            _ = InitToken;
            this.Encoding = encoding;
            this.EncodingName = encodingName;
        }
        #endregion

        #region Constructor with the minimun  arguments and text
        /// <summary>
        /// Validates like the location-free constructor, then chains to the overload below, which
        /// passes isError false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEncodingXml(TdKeyword encoding, SqlExpr encodingName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(encoding, encodingName) ? encoding : null, encodingName)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEncodingXml(ref LocationInfo locationInfo, TdKeyword encoding, SqlExpr encodingName)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Encoding = encoding;
            this.EncodingName = encodingName;
        }
        #endregion

        #region Constructor with the error variant

        /// <summary>
        /// Error variant: Encoding and EncodingName remain null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEncodingXml(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #endregion

        #region Constructor with the parser arguments
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for text-based error nodes; both children stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEncodingXml(
                Sequence<PlainAtom>  text
                )
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError, so a node built from only a location is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEncodingXml(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdEncodingXml(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return TdConstants.EncodingXml; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Encoding and slot 1 is EncodingName, matching SlotCount of 2; any other
            // index throws ArgumentException.
            switch (index)
            {
                case  0:
                    return slot.Fill(this.Encoding);
                case  1:
                    return slot.Fill(this.EncodingName);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdEncodingXml, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEncodingXml, Builder>
        {
            protected override TdEncodingXml CreateErrorNode(ref LocationInfo location)
            {
                return new TdEncodingXml(ref location);
            }

            protected override TdEncodingXml CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEncodingXml(text);
            }

            public override Builder CreateBuilder(TdEncodingXml node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdEncodingXml Copy(
                SqlExpr encodingName =  default(SqlExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null encodingName keeps the current one; for example, Copy() gives a new node with
            // both existing children, and Copy(x) swaps only the name for x.
            var retVal = TdEmit.Instance.CreateEncodingXml(
                        Encoding,
                        encodingName == null ? EncodingName : encodingName
                        );

            // Records the copy through the base class with the optional token source.
            base.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both children pass through the replacer, keyword first, and a new node is built from
            // the results.
            return TdEmit.Instance.CreateEncodingXml(
                        ctx.Apply(Encoding)
                       ,ctx.Apply(EncodingName)
                        );
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEncodingXml>
        {
            /// <summary>
            /// Only the name is held; the keyword is not a builder member, matching
            /// TdEmit.Instance.EncodingName's arguments in BuildImpl.
            /// </summary>
            Member<SqlExpr> encodingName;

            public Builder(TdEncodingXml origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Prefills from the origin so an unmodified builder reproduces the origin's
                    // name.
                    encodingName.Value = origin.EncodingName;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.EncodingXml; }
            }

            public SqlExpr EncodingName
            {
                get { return encodingName.Value; }
                // Null is rejected, so a missing name can only come from never setting one on a
                // builder without an origin.
                set { encodingName.SetValue(value ?? throw new ArgumentNullException("value", "EncodingName value can't be null."), this); }
            }

            /// <summary>
            /// Hands out a builder for the name node through the base GetBuilder, working on this
            /// builder's member by reference.
            /// </summary>
            public TBuilder GetEncodingNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref encodingName);
            }

            /// <summary>
            /// Lets a child builder stand in for the name; the value is taken from that builder
            /// when this one builds.
            /// </summary>
            public void SetEncodingNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                encodingName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy work on this builder's field in place.
            /// </summary>
            public MemberProxy<SqlExpr> GetEncodingNameSlot() { return CreateMemberProxy<Builder, SqlExpr>(this, builder => ref builder.encodingName);  }

            protected override TdEncodingXml BuildImpl()
            {
                // With an origin, the result is a copy keeping the origin's keyword and taking the
                // current name value.
                if (Origin != null)
                {
                    return Origin.Copy(
                        encodingName.GetValue(),
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.EncodingXml(
                        encodingName.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Without an origin, a missing name shows up as an ArgumentNullException and
                    // is rethrown as the base class's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
