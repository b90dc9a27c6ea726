/*
 * An immutable syntax-tree node with six child members: a set-session part, two TdKeyword members,
 * a notation value keyword, and two SqlKeyword members. The internal constructors reject any null
 * member, while the protected ones store whatever they are given. GetSlot exposes the children in
 * the order 0 to 5, and the nested Serializer writes and reads them in that same order, so these
 * orderings must stay aligned. New variants come from Copy, Replace or the nested Builder, and the
 * Builder can change only the set-session part and the notation value.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSetSessionDotNotation : SqlStat, ISqlTopLevelStatement, IT12DataAst
    {
        public readonly SqlSetSessionAbstract SetSession;
        public readonly TdKeyword DotKeyword;
        public readonly TdKeyword Notation;
        public readonly TdNotationValueKeyword NotationSequence;
        public readonly SqlKeyword On;
        public readonly SqlKeyword Error;
        public const string NodeName = "SetSessionDotNotation";

        /// <summary>
        /// Assigned once by the static constructor from TdLanguageServices.InitToken; every
        /// constructor reads it, directly or through the overload it chains to, and discards the
        /// value.
        /// </summary>
        private static readonly Nil InitToken;

        /// <summary>
        /// Validation runs inside the chained-constructor argument list, so a null member throws
        /// before the base constructor runs; the trailing 0 selects the protected storing overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionDotNotation(SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error)
            : this(MemberValidation(setSession, dotKeyword, notation, notationSequence, on, error) ? setSession : default(SqlSetSessionAbstract), dotKeyword, notation, notationSequence, on, error, 0) { }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error)
        {
            // Checks members in declaration order and names only the first null one, e.g. with
            // both Notation and On null the exception names "Notation".
            string paramName = setSession == null ? "SetSession" : dotKeyword == null ? "DotKeyword" : notation == null ? "Notation" : notationSequence == null ? "NotationSequence" : on == null ? "On" : error == null ? "Error" : null;
            if(paramName != null)
                throw new System.ArgumentNullException(paramName, "TdSetSessionDotNotation must not contain null members.");
            // Never returns false; returning bool only lets the call sit inside the
            // constructor-chain conditional.
            return true;
        }

        /// <summary>
        /// Stores the members as given with no null checks; the unused int parameter only separates
        /// this signature from the internal overload, and the Serializer builds nodes through it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetSessionDotNotation(SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error, int __filler) : base(0)
        {
            _ = InitToken;
            this.SetSession = setSession;
            this.DotKeyword = dotKeyword;
            this.Notation = notation;
            this.NotationSequence = notationSequence;
            this.On = on;
            this.Error = error;
        }

        /// <summary>
        /// Same validation as the overload above, but keeps the caller's LocationInfo by chaining
        /// to the location-based storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TdSetSessionDotNotation(SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(setSession, dotKeyword, notation, notationSequence, on, error) ? setSession : default(SqlSetSessionAbstract), dotKeyword, notation, notationSequence, on, error) { }

        /// <summary>
        /// Passes false for the base isError flag, so this builds a normal node carrying the
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdSetSessionDotNotation(ref LocationInfo locationInfo, SqlSetSessionAbstract setSession, TdKeyword dotKeyword, TdKeyword notation, TdNotationValueKeyword notationSequence, SqlKeyword on, SqlKeyword error)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SetSession = setSession;
            this.DotKeyword = dotKeyword;
            this.Notation = notation;
            this.NotationSequence = notationSequence;
            this.On = on;
            this.Error = error;
        }

        [ExcludeFromCodeCoverage]
        protected TdSetSessionDotNotation(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError) { _ = InitToken; }

        /// <summary>
        /// Error-node variant built from raw text, used by NodeFactory's text overload of
        /// CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetSessionDotNotation(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Passes true for isError and leaves all six members null; NodeFactory uses it to create
        /// error nodes from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TdSetSessionDotNotation(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TdSetSessionDotNotation(PlainAtom node)
            : base(node) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdConstants.SetSessionDotNotation; } }

        /// <summary>
        /// Slot 0 is filled as ICompound and slots 1 to 5 as Atom; any other index throws, so cases
        /// here must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill<ICompound>(this.SetSession);
                case 1: return slot.Fill<Atom>(this.DotKeyword);
                case 2: return slot.Fill<Atom>(this.Notation);
                case 3: return slot.Fill<Atom>(this.NotationSequence);
                case 4: return slot.Fill<Atom>(this.On);
                case 5: return slot.Fill<Atom>(this.Error);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 6; } }

        /// <summary>
        /// Created on the first read of Factory and reused afterward.
        /// </summary>
        private static NodeFactory factory = null;
        [ExcludeFromCodeCoverage]
        public static Factory<TdSetSessionDotNotation, Builder> Factory => factory ?? (factory = new NodeFactory());
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdSetSessionDotNotation, Builder>
        {
            protected override TdSetSessionDotNotation CreateErrorNode(ref LocationInfo location) { return new TdSetSessionDotNotation(ref location); }
            protected override TdSetSessionDotNotation CreateErrorNode(Sequence<PlainAtom> text) { return new TdSetSessionDotNotation(text); }
            public override Builder CreateBuilder(TdSetSessionDotNotation node) { return new Builder(node); }
        }

        /// <summary>
        /// Only the set-session part and the notation value can be replaced; a null argument keeps
        /// the current value, so Copy never clears a member. The result is built through TdEmit and
        /// then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TdSetSessionDotNotation Copy(SqlSetSessionAbstract setSession = null, TdNotationValueKeyword notationSequence = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateSetSessionDotNotation(setSession ?? this.SetSession, this.DotKeyword, this.Notation, notationSequence ?? this.NotationSequence, this.On, this.Error);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each of the six children passes through the replacer context before the node is
            // rebuilt through TdEmit, so replaced children flow into the new node's constructor
            // path.
            return TdEmit.Instance.CreateSetSessionDotNotation(ctx.Apply<SqlSetSessionAbstract>(this.SetSession), ctx.Apply<TdKeyword>(this.DotKeyword), ctx.Apply<TdKeyword>(this.Notation), ctx.Apply<TdNotationValueKeyword>(this.NotationSequence), ctx.Apply<SqlKeyword>(this.On), ctx.Apply<SqlKeyword>(this.Error));
        }
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TdLanguageServices.Instance; } }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TdSetSessionDotNotation>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TdSetSessionDotNotation node, SerializerContext ctx)
            {
                ctx.Write<SqlSetSessionAbstract>(node.SetSession);
                ctx.Write<TdKeyword>(node.DotKeyword);
                ctx.Write<TdKeyword>(node.Notation);
                ctx.Write<TdNotationValueKeyword>(node.NotationSequence);
                ctx.Write<SqlKeyword>(node.On);
                ctx.Write<SqlKeyword>(node.Error);
            }

            /// <summary>
            /// Reads the six children in exactly the order WriteChildren writes them; any reorder
            /// there must be mirrored here or the casts will fail.
            /// </summary>
            protected override TdSetSessionDotNotation CreateObject(SerializerContext ctx) { return new TdSetSessionDotNotation((SqlSetSessionAbstract) ctx.Read(), (TdKeyword) ctx.Read(), (TdKeyword) ctx.Read(), (TdNotationValueKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), 0); }
        }
        private const long uniqueKey = 639276723623887598L;

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdSetSessionDotNotation>
        {
            /// <summary>
            /// Held as a Member wrapper so it can carry either a finished node or a child builder,
            /// resolved by GetValue at build time; notationSequence is a plain field.
            /// </summary>
            private BaseBuilder.Member<SqlSetSessionAbstract> setSession;
            private TdNotationValueKeyword notationSequence;

            /// <summary>
            /// With an origin only these two members are loaded; the other four keywords stay on
            /// the origin and are reused by Copy during the build.
            /// </summary>
            public Builder(TdSetSessionDotNotation origin = null) : base(origin)
            {
                if(origin != null)
                {
                    this.setSession.Value = origin.SetSession;
                    this.notationSequence = origin.NotationSequence;
                }
            }

            public override int TypeId { get { return TdConstants.SetSessionDotNotation; } }

            /// <summary>
            /// Always rejects null, whether or not the builder has an origin.
            /// </summary>
            public SqlSetSessionAbstract SetSession { get { return this.setSession.Value; } set { this.setSession.SetValue(value ?? throw new System.ArgumentNullException("value", "SetSession value can't be null."), this); } }
            public TBuilder GetSetSessionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSetSessionAbstract where TBuilder : BaseBuilder, IAstBuilder<TNode> { return GetBuilder<SqlSetSessionAbstract, TNode, TBuilder>(factory, ref this.setSession); }
            public void SetSetSessionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetSessionAbstract { this.setSession.SetBuilder(builder, this); }
            public MemberProxy<SqlSetSessionAbstract> GetSetSessionSlot() { return CreateMemberProxy(this, (Builder builder) => ref builder.setSession); }
            /// <summary>
            /// Null is accepted only when an origin exists, because Copy then treats null as "keep
            /// the origin's NotationSequence"; every assignment marks the builder modified.
            /// </summary>
            public TdNotationValueKeyword NotationSequence { get { return this.notationSequence; } set { if(this.Origin == null && value == null) throw new System.ArgumentNullException("value", "NotationSequence value can't be null."); this.notationSequence = value; SetModified(); } }

            /// <summary>
            /// With an origin the build goes through Copy, so unset members keep the origin's
            /// values. Without one, TdEmit.SetSessionDotNotation builds the node from the two
            /// members and the comments, and an ArgumentNullException for a missing member is
            /// turned into the builder's missing-member exception.
            /// </summary>
            protected override TdSetSessionDotNotation BuildImpl()
            {
                if(this.Origin != null)
                    return this.Origin.Copy(this.setSession.GetValue(), this.notationSequence, this.CopyTrackerToken);
                try
                {
                    return TdEmit.Instance.SetSessionDotNotation(this.setSession.GetValue(), this.notationSequence, this.Comments);
                }
                catch(System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        /// <summary>
        /// Runs before the first instance is created or the first static member is used, so every
        /// constructor finds InitToken already assigned.
        /// </summary>
        static TdSetSessionDotNotation() { InitToken = TdLanguageServices.InitToken; }
    }
}
