/*
 * Defines the immutable syntax-tree node for an ECHO statement, made of an ECHO keyword token and
 * a literal expression. The node exposes its two children through numbered slots for generic
 * traversal. An exported serializer writes and reads the two children in a fixed order. Copy and
 * Replace rebuild the node through TdEmit, and the nested Builder either edits a copy of an
 * existing node or assembles a new one from just the literal. The static constructor caches the
 * language's init token, and every instance constructor reads it.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    /// <summary>
    /// This component provides the TdEcho type creation and serialization
    /// </summary>
    [CategoryAttribute(category: "DML"), GrammarElementAttribute("ECHO")]
    public class TdEcho : SqlStat, ISqlTopLevelStatement, ISqlStatement, IStatement, IAst, IVisitable<IAst>, ILocatable, ISqlCompound, ICompound, ISql, IScriptTopLevelElement, IT12DataAst
    {
        /// <summary>
        /// Keyword token of the statement; it is set only in constructors, and neither Copy nor
        /// Builder can change it, since both reuse the existing keyword.
        /// </summary>
        public readonly TdKeyword Echo;
        /// <summary>
        /// Literal operand of the statement; it is replaceable through Copy, Replace and the
        /// Builder.
        /// </summary>
        public readonly SqlLiteralExpr Literal;
        public const string NodeName = "Echo";
        /// <summary>
        /// Copied from TdLanguageServices.InitToken in the static constructor; each instance
        /// constructor reads it with a discard, which has no other effect in this class.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Value returned as the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723624024601L;

        static TdEcho()
        {
            InitToken = TdLanguageServices.InitToken;
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it;
        /// WriteChildren and CreateObject must keep the same order, Echo then Literal, or the casts
        /// in CreateObject would receive the wrong child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdEcho>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(TdEcho node, SerializerContext ctx)
            {
                ctx.Write(node.Echo);
                ctx.Write(node.Literal);
            }

            protected override TdEcho CreateObject(SerializerContext ctx)
            {
                // Uses the overload with the int parameter, so the children read from the stream
                // skip MemberValidation and are not null-checked here.
                return new TdEcho(
                   (TdKeyword)ctx.Read(),
                   (Miberia.AnsiSql.AST.SqlLiteralExpr)ctx.Read()
                    , 0
                );
            }
        }

        #region Constructor with the minimun  arguments
        /// <summary>
        /// Validates before chaining; the conditional only lets MemberValidation run inside the
        /// constructor initializer, and on success it passes echo through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEcho(TdKeyword echo, SqlLiteralExpr literal)
            : this(MemberValidation(echo, literal) ? echo : null, literal, 0)
        {
        }

        /// <summary>
        /// Validates the constructor parameters for nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        static private bool MemberValidation(TdKeyword echo, SqlLiteralExpr literal)
        {
            // Echo is checked first: a null echo reports the parameter name held in NodeName,
            // "Echo", even if literal is also null; only a non-null echo with a null literal
            // reports "Literal".
            string nullArg =
            echo == null ? NodeName :
            literal == null ? "Literal" : null;
            if (nullArg != null) throw new ArgumentNullException(nullArg, "TdEcho must not contain null members.");
            return true;
        }

        /// <summary>
        /// Called from contracts to set the Null Object with no nulls
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEcho(TdKeyword echo, SqlLiteralExpr literal, int __filler)
            : base(0)
        {
            // The int parameter only tells this overload apart from the validating one; no null
            // checks happen on this path.
            _ = InitToken;
            this.Echo = echo;
            this.Literal = literal;
        }
        #endregion

        #region Constructor with the minimun  arguments and text
        /// <summary>
        /// Same validation as the location-free constructor, then chains to the overload below,
        /// which passes false as the base's isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdEcho(TdKeyword echo, SqlLiteralExpr literal, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(echo, literal) ? echo : null, literal)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdEcho(ref LocationInfo locationInfo, TdKeyword echo, SqlLiteralExpr literal)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Echo = echo;
            this.Literal = literal;
        }
        #endregion

        #region Constructor with the error variant

        /// <summary>
        /// Error variant: Echo and Literal stay null, so code reading them from an error node must
        /// expect nulls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdEcho(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        #endregion

        #region Constructor with the parser arguments
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode; like the location and atom constructors below, it
        /// leaves both children null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEcho(
                Sequence<PlainAtom>  text
                )
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError, so a node built from only a location is always an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdEcho(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdEcho(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
          get { return TdConstants.Echo; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is Echo and slot 1 is Literal, matching SlotCount of 2; any other index
            // throws ArgumentException.
            switch (index)
            {
                case  0:
                    return slot.Fill(this.Echo);
                case  1:
                    return slot.Fill(this.Literal);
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
        public static Factory<TdEcho, Builder> Factory
        {
            get
            {
                // Created on first access and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdEcho, Builder>
        {
            protected override TdEcho CreateErrorNode(ref LocationInfo location)
            {
                return new TdEcho(ref location);
            }

            protected override TdEcho CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdEcho(text);
            }

            public override Builder CreateBuilder(TdEcho node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        public TdEcho Copy(
                SqlLiteralExpr literal =  default(SqlLiteralExpr), ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null literal keeps the current Literal, so Copy() yields a new node with the same
            // two children; the keyword is always reused.
            var retVal = TdEmit.Instance.CreateEcho(
                        Echo,
                        literal == null ? Literal : literal
                        );

            // Records the copy through the base class with the given token source, which may be
            // null by default.
            base.TrackCopy(retVal, trackerTokenSource);
            return retVal;
        }


        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to both children, keyword first, and a new node is created
            // from the results.
            return TdEmit.Instance.CreateEcho(
                        ctx.Apply(Echo)
                       ,ctx.Apply(Literal)
                        );
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return TdLanguageServices.Instance; }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdEcho>
        {
            /// <summary>
            /// Only the literal is held, because BuildImpl either copies the origin, which keeps
            /// its keyword, or calls TdEmit.Instance.Echo, which takes no keyword.
            /// </summary>
            Member<SqlLiteralExpr> literal;

            public Builder(TdEcho origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    literal.Value = origin.Literal;
                }
            }

            public override int TypeId
            {
                get { return TdConstants.Echo; }
            }

            public SqlLiteralExpr Literal
            {
                get { return literal.Value; }
                // Null is rejected here, so an unset literal can only come from never assigning
                // one.
                set { literal.SetValue(value ?? throw new ArgumentNullException("value", "Literal value can't be null."), this); }
            }

            public TBuilder GetLiteralBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref literal);
            }

            public void SetLiteralBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlLiteralExpr
            {
                literal.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref-returning lambda lets the proxy read and write the builder's own field in
            /// place.
            /// </summary>
            public MemberProxy<SqlLiteralExpr> GetLiteralSlot() { return CreateMemberProxy<Builder, SqlLiteralExpr>(this, builder => ref builder.literal);  }

            protected override TdEcho BuildImpl()
            {
                // With an origin the result is a copy that keeps the origin's keyword and takes
                // the current literal.
                if (Origin != null)
                {
                    return Origin.Copy(
                        literal.GetValue(),
                        CopyTrackerToken);
                }

                try
                {
                    return TdEmit.Instance.Echo(
                        literal.GetValue(),
                        Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Without an origin, a missing literal surfaces as an ArgumentNullException
                    // and is rethrown as the base class's missing-member exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
