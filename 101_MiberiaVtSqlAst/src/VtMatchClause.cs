using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System;

namespace Miberia.Vt.Sql.Ast
{
    using AnsiSql.AST;

    /// <summary>
    /// <para>Node definition for <see cref="VtMatchClause"/>. Represents a "MatchClause".</para>
    /// </summary>
    /// <seealso cref="Miberia.Vt.Sql.Ast.VtMatchClause.Builder"/>
    public partial class VtMatchClause : Miberia.AnsiSql.AST.SqlSelectBodyClause, IVtAst
    {
        /// <summary>
        /// <para>Represents the MATCH keyword in the original AST node. Must not be null.</para>
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Match;

        /// <summary>
        /// <para>Represents the body for the MATCH clause. Must not be null.</para>
        /// </summary>
        public readonly VtMatchClauseBody MatchBody;

        /// <summary>
        /// <para>Node name for this node type.</para>
        /// </summary>
        public const string NodeName = "MatchClause";

        /// <summary>
        /// <para>Initialization token.</para>
        /// </summary>
        static readonly Nil InitToken;

        /// <summary>
        /// Validating constructor. Both Match and MatchBody are checked for null before the
        /// unvalidated constructor assigns them.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtMatchClause(Miberia.AnsiSql.AST.SqlKeyword match, VtMatchClauseBody matchBody)
            : this(MemberValidation(match, matchBody) ? match : default, matchBody, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static Boolean MemberValidation(Miberia.AnsiSql.AST.SqlKeyword match, VtMatchClauseBody matchBody)
        {
            // Match is checked first, so when both are null the exception names Match.
            var offender = match == null ? nameof(Match)
                            : matchBody == null ? nameof(MatchBody) : null;

            if (offender != null)
            {
                throw new ArgumentNullException(offender, $"{nameof(VtMatchClause)} must not contain null members.");
            }
            // This is only reached when nothing is null. It returns true so it can sit inside the
            // constructor initializer's conditional.
            return true;
        }
        /// <summary>
        /// <para>Constructs a <see cref="VtMatchClause"/> without validating its members.</para>
        /// </summary>
        /// <param name="match">
        /// <para>Represents the MATCH keyword in the original AST node. Must not be null.</para>
        /// </param>
        /// <param name="matchBody">
        /// <para>Represents the body for the MATCH clause. Must not be null.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtMatchClause(Miberia.AnsiSql.AST.SqlKeyword match, VtMatchClauseBody matchBody, int __filler) : base(0)
        {
            // Reading InitToken forces the static initializer to run. The local is never used.
            var nil = InitToken;
            Match = match;
            MatchBody = matchBody;
        }
        [ExcludeFromCodeCoverage]
        internal VtMatchClause(Miberia.AnsiSql.AST.SqlKeyword match, VtMatchClauseBody matchBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(match, matchBody) ? match : default, matchBody)
        {
        }
        /// <summary>
        /// <para>Constructs a <see cref="VtMatchClause"/> without validating its members. Use this constructor when <see cref="LocationInfo"/> is available.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The <see cref="LocationInfo"/> object for this node.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtMatchClause(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword match, VtMatchClauseBody matchBody) : base(ref locationInfo, false)
        {
            var nil = InitToken;
            Match = match;
            MatchBody = matchBody;
        }
        /// <summary>
        /// <para>Builds a combination error node.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The location of the syntax error</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtMatchClause(ref LocationInfo locationInfo, Boolean isError) : base(ref locationInfo, isError)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Casting constructor. Builds a combination error node.</para>
        /// </summary>
        /// <param name="text">
        /// <para>Raw text to store inside the error object.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal VtMatchClause(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Casting constructor. Builds a combination error node.</para>
        /// </summary>
        /// <param name="locationInfo">
        /// <para>The location of the syntax error</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected internal VtMatchClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            var nil = InitToken;
        }
        /// <summary>
        /// <para>Single node casting constructor.</para>
        /// </summary>
        /// <param name="node">
        /// <para>Node to cast.</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        protected VtMatchClause(PlainAtom node) : base(node)
        {
            var nil = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.MatchClause;
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot order is Match, then MatchBody. It must stay in line with SlotCount and the
            // serializer's read and write order.
            switch (index)
            {
                case 0:
                    return slot.Fill((Atom)Match);
                case 1:
                    return slot.Fill((ICompound)MatchBody);
            }
            // Any index other than 0 or 1 ends up here.
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;
        /// <summary>
        /// <para>Node factory instance.</para>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<VtMatchClause, Builder> Factory => factory ?? (factory = new NodeFactory());
        /// <summary>
        /// Error nodes from this factory never assign Match or MatchBody, so both stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        sealed class NodeFactory : Factory<VtMatchClause, Builder>
        {
            protected override VtMatchClause CreateErrorNode(ref LocationInfo location)
            {
                return new VtMatchClause(ref location);
            }
            protected override VtMatchClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtMatchClause(text);
            }
            public override Builder CreateBuilder(VtMatchClause node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        /// <summary>
        /// <para>Creates a copy of the current node with possibly modified members.</para>
        /// </summary>
        /// <param name="matchBody">
        /// <para>Represents the body for the MATCH clause. Must not be null.</para>
        /// </param>
        /// <param name="trackerTokenSource">
        /// <para>If provided, will track the copy and all its members, until the token is closed. In case the copied node is modified using Replace, the tracking mechanism may eventually return the node that has a derivation from the original one</para>
        /// </param>
        [ExcludeFromCodeCoverage]
        public VtMatchClause Copy(VtMatchClauseBody matchBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Match is always carried over from this node. A null matchBody keeps the current
            // body.
            var copy = VtEmit.Instance.CreateMatchClause(Match, matchBody ?? MatchBody);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both members go through the replacer before the node is rebuilt.
            return VtEmit.Instance.CreateMatchClause(ctx.Apply(Match), ctx.Apply(MatchBody));
        }
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        static VtMatchClause()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// <para>Custom serializer for <see cref="VtMatchClause"/>.</para>
        /// </summary>
        /// <remarks><para>This class is used to control how the VtMatchClause node is serialized, deserialized and copied.</para></remarks>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<VtMatchClause>
        {
            /// <summary>
            /// This key identifies the node type in serialized data. Changing it breaks loading of
            /// data that was already saved.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtMatchClause node, SerializerContext ctx)
            {
                // Write order must match CreateObject's reads: Match, then MatchBody.
                ctx.Write(node.Match);
                ctx.Write(node.MatchBody);
            }

            protected override VtMatchClause CreateObject(SerializerContext ctx)
            {
                // The unvalidated constructor is used, so deserialized members are not
                // null-checked.
                return new VtMatchClause((SqlKeyword)ctx.Read(), (VtMatchClauseBody)ctx.Read(), 0);
            }
        }
#pragma warning disable S109 // Magic numbers should not be used
        private const Int64 uniqueKey = 639276723730743662L;
#pragma warning restore S109 // Magic numbers should not be used

        /// <summary>
        /// <para>Builder class for instantiation of <see cref="VtMatchClause"/>.</para>
        /// </summary>
        /// <remarks><para>This class acts as a convenient way to construct <see cref="VtMatchClause"/> nodes when you need to specify the members at different locations in source.</para></remarks>
        /// <seealso cref="Miberia.Vt.Sql.Ast.VtMatchClause"/>
        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<VtMatchClause>
        {
            /// <summary>
            /// Match has no builder member, so it cannot be set through the builder.
            /// </summary>
            private Member<VtMatchClauseBody> matchBody;

            public Builder(VtMatchClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    matchBody.Value = origin.MatchBody;
                }
            }

            public override int TypeId => VtConstants.MatchClause;

            public VtMatchClauseBody MatchBody
            {
                get { return matchBody.Value; }
                set { matchBody.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MatchBody)} value can't be null."), this); }
            }


            public TBuilder GetMatchBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : VtMatchClauseBody where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref matchBody);
            }

            /// <summary>
            /// This is a shortcut that uses the body's own factory for the nested builder.
            /// </summary>
            public VtMatchClauseBody.Builder GetMatchBodyBuilder()
            {
                return GetMatchBodyBuilder<VtMatchClauseBody, VtMatchClauseBody.Builder>(VtMatchClauseBody.Factory);
            }


            public void SetMatchBodyBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : VtMatchClauseBody
            {
                matchBody.SetBuilder(builder, this);
            }

            public MemberProxy<VtMatchClauseBody> GetMatchBodySlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.matchBody);
            }
            protected override VtMatchClause BuildImpl()
            {
                if (Origin != null)
                {
                    // With an Origin, the copy keeps the origin's Match and only swaps in the
                    // body.
                    return Origin.Copy(matchBody.GetValue(), CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.MatchClause(matchBody.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    // Turns a null required member into a missing builder member error.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
