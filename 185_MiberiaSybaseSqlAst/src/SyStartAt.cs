/*
 * Represents a Sybase START AT clause made of a START keyword, an AT keyword and an expression,
 * held as readonly fields of an immutable compound node. Internal constructors check that none of
 * the three is null before a protected constructor assigns them, while deserialization and error
 * paths use constructors that skip the check. GetSlot exposes the children in source order and the
 * Serializer writes and reads them in that same order. Copy, Replace and the nested Builder each
 * produce a new node, and only Expression can be changed through Copy and the Builder.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Sybase.Sql.Ast
{
    /// <summary>
    /// START is typed as the Sybase SyKeyword and AT as the ANSI SqlKeyword; MemberValidation, the
    /// Serializer's casts and Replace all require these same types.
    /// </summary>
    public class SyStartAt : Miberia.AnsiSql.AST.SqlCompound, Miberia.Sybase.Sql.Ast.ISyAst, Zenletia.Common.AST.IAst, Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>, Zenletia.Common.AST.ILocatable
    {
        /// <summary>
        /// Keyword: Start
        /// </summary>
        public readonly SyKeyword Start;
        /// <summary>
        /// Keyword: At
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword At;
        /// <summary>
        /// Value expression after START AT; the only member that Copy and the Builder can change.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlExpr Expression;
        public const string NodeName = "StartAt";
        /// <summary>
        /// Filled from SyLanguageServices.InitToken by the static constructor and passed to
        /// GC.KeepAlive in every instance constructor.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723919738578L;

        static SyStartAt()
        {
            // Reading this field means the first use of SyStartAt also triggers
            // SyLanguageServices' static initialization.
            InitToken = SyLanguageServices.InitToken;
        }

        /// <summary>
        /// Creates a new SqlAst node of type StartAt.
        /// </summary>
        #region Factory Constructor
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyStartAt(SyKeyword start, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlExpr expression) : this(MemberValidation(start, at, expression) ? start : null, at, expression, 0)
        {
        }

        /// <summary>
        /// Returns true or throws, so it runs inside the this(...) argument list before any field
        /// is assigned; checks go Start, At, Expression and only the first null is named, e.g. with
        /// at and expression both null the message names At.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(SyKeyword start, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlExpr expression)
        {
            string argName = (start == null) ? "Start" : ((at == null) ? "At" : ((expression == null) ? "Expression" : null));
            if (argName != null)
            {
                throw new global::System.ArgumentNullException(argName, "SyStartAt must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// No validation here; __filler only separates this overload's signature from the internal
        /// three-argument one, and CreateObject calls it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyStartAt(SyKeyword start, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlExpr expression, int __filler) : base(0)
        {
            GC.KeepAlive(InitToken);
            Start = start;
            At = at;
            Expression = expression;
        }
        #endregion
        #region Factory Constructor (with LocationInfo)
        /// <summary>
        /// Validates like the plain factory constructor, then hands locationInfo by reference to
        /// the protected located constructor.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal SyStartAt(SyKeyword start, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlExpr expression, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(start, at, expression) ? start : null, at, expression)
        {
        }

        /// <summary>
        /// Passes false as isError, marking a normal node that still carries location data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyStartAt(ref Zenletia.Common.AST.LocationInfo locationInfo, SyKeyword start, Miberia.AnsiSql.AST.SqlKeyword at, Miberia.AnsiSql.AST.SqlExpr expression) : base(ref locationInfo, false)
        {
            GC.KeepAlive(InitToken);
            Start = start;
            At = at;
            Expression = expression;
        }
        #endregion
        /// <summary>
        /// Creates a new Error SqlAst node of type StartAt.
        /// </summary>
        #region Error Constructor (with LocationInfo)
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyStartAt(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            // Error nodes leave Start, At and Expression unassigned, so they read as null.
            GC.KeepAlive(InitToken);
        }
        #endregion
        #region Error Constructor (with token sequence)
        /// <summary>
        /// Constructs an AST node of type StartAt, using the provided SqlText.
        /// </summary>
        /// <param name="text">Token sequence from the original source.</param>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyStartAt(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            GC.KeepAlive(InitToken);
        }
        #endregion
        #region Error Constructor (with location information, and unknown token sequence)
        /// <summary>
        /// Same as the isError constructor called with true; NodeFactory uses it for error nodes
        /// that have a location but no tokens.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyStartAt(ref Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            GC.KeepAlive(InitToken);
        }
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyStartAt(Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            GC.KeepAlive(InitToken);
        }

        /// <summary>
        /// Gets the AST type identifier of this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SyConstants.StartAt; } }
        /// <summary>
        /// Obtains reference to a child using a slot index.
        /// </summary>
        /// <remarks>
        /// The index represents the position of a child node in the hierarchy.<br/><br/>
        /// If the requested slot is outside of the interval of slot indices of this node,
        /// this method will throw an ArgumentException.
        /// </remarks>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            // Indices 0 to 2 follow source order and the Serializer's write order; any other
            // index, including negatives, throws.
            switch (index)
            {
                case 0: return slot.Fill(Start);
                case 1: return slot.Fill(At);
                case 2: return slot.Fill(Expression);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Gets the number of children.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }
        /// <summary>
        /// Created on first access and cached in the static factory field.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<SyStartAt, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<SyStartAt, Builder>
        {
            protected override SyStartAt CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new SyStartAt(ref location);
            }

            protected override SyStartAt CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new SyStartAt(text);
            }

            public override Builder CreateBuilder(SyStartAt node)
            {
                return new Builder(node);
            }
        }
        #region Serialization

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can discover
        /// it.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SyStartAt>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Start, At, Expression in the order CreateObject reads them; both must change
            /// together.
            /// </summary>
            protected override void WriteChildren(SyStartAt node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Start);
                ctx.Write(node.At);
                ctx.Write(node.Expression);
            }

            protected override SyStartAt CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Uses the filler constructor, so children read from a stream are assigned without
                // MemberValidation.
                return new SyStartAt((SyKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (Miberia.AnsiSql.AST.SqlExpr)ctx.Read(), 0);
            }
        }
        #endregion
        /// <summary>
        /// Only Expression can be swapped; null keeps the current one, and Start and At are always
        /// reused, so Copy() with no arguments makes a new node from the same three children and
        /// passes it to TrackCopy.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public SyStartAt Copy(Miberia.AnsiSql.AST.SqlExpr expression = null, global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SyEmit.Instance.CreateStartAt(
                Start,
                At,
                expression ?? Expression);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, lets the replacer context substitute any of the three children, keywords
        /// included, and rebuilds through SyEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(global::Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return SyEmit.Instance.CreateStartAt(
                ctx.Apply<SyKeyword>(Start),
                ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(At),
                ctx.Apply<Miberia.AnsiSql.AST.SqlExpr>(Expression));
        }
        

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get { return SyLanguageServices.Instance; }
        }

        /// <summary>
        /// Only Expression is settable; Start and At come from the origin through Copy, and without
        /// an origin only the expression and Comments reach SyEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyStartAt>
        {
            public Builder(SyStartAt origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member so a rebuilt node keeps the origin's expression unless it
                    // is reassigned.
                    expression.Value = origin.Expression;
                }
            }
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return SyConstants.StartAt;
                }
            }
            #region Member: Start
            #endregion
            #region Member: At
            #endregion
            #region Member: Expression
            /// <summary>
            /// Holds either a finished SqlExpr or a nested builder for one, read back by GetValue
            /// in BuildImpl.
            /// </summary>
            Member<Miberia.AnsiSql.AST.SqlExpr> expression;

            public Miberia.AnsiSql.AST.SqlExpr Expression
            {
                get { return expression.Value; }
                set
                {
                    // Null is rejected here, so an unset Expression can only come from never
                    // assigning it.
                    expression.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Expression value can't be null."), this);
                }
            }

            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Returns a nested builder from the given factory, bound to the expression member
                // through the ref.
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlExpr
            {
                // Stores a builder in place of a finished expression for this member.
                expression.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExpressionSlot()
            {
                // The ref-returning accessor lets the proxy read and write this builder's own
                // expression field.
                return CreateMemberProxy(this, new MemberAccessor<Miberia.AnsiSql.AST.SqlExpr, Builder>(builder => ref builder.expression));
            }
            #endregion
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override SyStartAt BuildImpl()
            {
                // With an origin, building is a Copy, so an unassigned expression falls back to
                // the origin's through Copy's null handling.
                if (Origin != null)
                    return Origin.Copy(
                        expression.GetValue(), CopyTrackerToken);

                // Without an origin, SyEmit builds from the expression and Comments, and an
                // ArgumentNullException is rethrown as the builder's missing-member exception.
                try { return SyEmit.Instance.StartAt(expression.GetValue(), Comments); }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }
    }
}
