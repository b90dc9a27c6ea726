/*
 * Models a Snowflake SQL scope-type node with a required SESSION keyword and an optional SCOPED
 * keyword held by the SfScopeType base. The internal constructors run MemberValidation first, so a
 * null Session throws ArgumentNullException naming "Session" before any field is set. The filler,
 * error and missing-node constructors skip that check. Children are exposed as slot 0 (Session)
 * and slot 1 (Scoped) and are serialized in that order. Copy carries Session over unchanged and
 * can change only SCOPED, through a nullable bool.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Collections.Immutable;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.SnowFlake.Sql.Ast
{
    /// <summary>
    /// Represents a  Ast node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class SfSessionScopedType 
        : SfScopeType
  {
        /// <summary>
        /// The name of this element.
        /// This value is used during serialization and should be equal 
        /// to the name of the variable holding this class.
        /// </summary>
        public const string NodeName = "SessionScopedType";

        /// <summary>
        /// Required SESSION keyword and the first child slot; the validating constructors reject
        /// null.
        /// </summary>
        [Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly SqlKeyword Session;

        /// <summary>
        /// Validation runs inside the chained-constructor argument, so it happens before any field
        /// is set. The conditional never yields null, because a null session throws first.
        /// </summary>
        internal SfSessionScopedType(SqlKeyword session,
            Option<SfKeyword> scoped)
            : this(MemberValidation(session) ? session : null,
                   scoped,
                   0)
        {
        }

        /// <summary>
        /// Returns true or throws; the bool return exists only so the check can sit inside a
        /// constructor-initializer expression.
        /// </summary>
        private static bool MemberValidation(SqlKeyword session)
        {
            string exception = session is null ? "Session" : null;

            if (exception != null)
            {
                throw new ArgumentNullException(exception, "SfSessionScopedType must not contain null members.");
            }
            return true;
        }
    

        #region Constructors


        /// <summary>
        /// Important: This constructor is used by the SoftCopy and does not initialize all members.
        /// </summary>
        protected SfSessionScopedType(
            SqlKeyword session,
            Option<SfKeyword> scoped,
            int __filler)
            : base(scoped, 0)
        {
            Session = session;
        }


        /// <summary>
        /// Applies the same null check, then reorders the arguments to reach the location-carrying
        /// constructor.
        /// </summary>
        internal SfSessionScopedType(SqlKeyword session,
            Option<SfKeyword> scoped,
                      ref LocationInfo locationInfo)
            : this(ref locationInfo,
                   MemberValidation(session) ? session : null,
                   scoped)
        {
        }

       /// <summary>
       /// Assigns Session without a check; the validating internal overloads are the ones that
       /// guard unchecked input.
       /// </summary>
       protected SfSessionScopedType(ref LocationInfo locationInfo, SqlKeyword session,
            Option<SfKeyword> scoped)
            : base(ref locationInfo, 
                   scoped)
        {
            Session = session;
        }

        /// <summary>
        /// Passes only the error flag to the base and leaves Session unassigned.
        /// </summary>
        protected SfSessionScopedType(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// To be used only by the Parser class to instantiate error nodes.
        /// Other clients that wish to instantiate error nodes should use a Parser.
        /// </summary>
        protected internal SfSessionScopedType(Sequence<PlainAtom> text)
            : base(text)
        {
        }


        /// <summary>
        /// To be used only by the Parser class to instantiate missing nodes.
        /// Other clients that wish to instantiate missing nodes should use a Parser.
        /// </summary>
        protected internal SfSessionScopedType(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }

        protected SfSessionScopedType(PlainAtom node)
            : base(node)
        {
        }

        #endregion

        #region Abstract member implementation

        protected override int AstType
        {
            get
            {
                return SfConstants.SessionScopedType;
            }
        }

        /// <summary>
        /// Session is a plain keyword, so the slot fills itself with it. Scoped is an Option and
        /// fills the slot itself. Any index other than 0 or 1 throws.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Session);
            if (index == 1)
                return Scoped.Fill(ref slot);
            throw new ArgumentException("Index out of bounds");
        }

        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        #endregion

        #region Factory

        /// <summary>
        /// Lazily created and cached in the static field, without a lock.
        /// </summary>
        public static Factory<SfSessionScopedType, SfSessionScopedType.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private class NodeFactory : Factory<SfSessionScopedType, SfSessionScopedType.Builder>
        {
            protected override SfSessionScopedType CreateErrorNode(ref LocationInfo location)
            {
                return new SfSessionScopedType(
                    ref location);
            }

            protected override SfSessionScopedType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfSessionScopedType(text);
            }

            public override SfSessionScopedType.Builder CreateBuilder(SfSessionScopedType node)
            {
                return new SfSessionScopedType.Builder(node);
            }
        }

        private static NodeFactory factory;

        #endregion

        #region Operations

        /// <summary>
        /// Lets SfScopeType-level code change SCOPED; Session is always kept.
        /// </summary>
        protected override SfScopeType CopyScopeType(bool? scoped, ICopyTrackerTokenSource trackerTokenSource) {
            return this.Copy(
                scoped: scoped,
                trackerTokenSource: trackerTokenSource);
        }

        /// <summary>
        /// Session is passed through unchanged. For scoped, null keeps the current Option, true
        /// inserts the predefined keyword, and false empties it. For example, Copy(scoped: true) on
        /// a node without SCOPED gives SESSION followed by the predefined SCOPED keyword. The
        /// result is then tracked with TrackCopy.
        /// </summary>
        public SfSessionScopedType Copy(
            bool? @scoped = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SfEmit.Instance.CreateSessionScopedType(
                @session: Session,
                @scoped.HasValue
                    ? (@scoped.Value
                        ? (SfKeyword)Keyword.Scoped
                        : Option<SfKeyword>.Empty)
                    : Scoped);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
    

        /// <summary>
        /// Runs the replacer over both children and rebuilds the node from the results.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateSessionScopedType(
                session: ctx.Apply<SqlKeyword>(Session),
                @scoped: ctx.Apply<SfKeyword>(Scoped));
        }

        #endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder :
               CompoundBuilder<SfSessionScopedType>

        {
            /// <summary>
            /// Only the SCOPED flag is seeded. A present keyword becomes true, so building
            /// reinserts the predefined keyword. The builder holds no Session; with an origin, Copy
            /// takes it from there.
            /// </summary>
            public Builder(SfSessionScopedType origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Scoped.HasValue)
                        scoped = origin.Scoped.HasValue;
                }
            }

            public override int TypeId
            {
                get { return SfConstants.SessionScopedType; }
            }

            private bool? scoped;

            public bool? Scoped
            {
                get
                {
                    return scoped;
                }
                // Calls SetModified so the base builder records the change.
                set
                {
                    scoped = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, Copy applies the flag and keeps Session; the copy is tracked with
            /// CopyTrackerToken. Otherwise SfEmit builds from the flag and comments, and an
            /// ArgumentNullException is turned into the base's missing-member exception.
            /// </summary>
            protected override SfSessionScopedType BuildImpl()
            {
                if (this.Origin != null)
                {
                    return Origin.Copy(
                        @scoped: @scoped,
                        trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.SessionScopedType(
                        @scoped: @scoped,
                        comments: this.Comments
                        );
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion

        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; reads must mirror the write order of
        /// Session then Scoped.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SfSessionScopedType>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Session is written directly, since it is not an Option; Scoped serializes itself.
            /// </summary>
            protected override void WriteChildren(SfSessionScopedType node, SerializerContext ctx)
            {
                ctx.Write(node.Session);
                node.Scoped.Serialize(ctx);
            }

            /// <summary>
            /// The first value read is cast to SqlKeyword. The filler constructor bypasses
            /// MemberValidation, so a null read value is stored as is.
            /// </summary>
            protected override SfSessionScopedType CreateObject(SerializerContext ctx)
            {
                return new SfSessionScopedType(
                    (SqlKeyword)ctx.Read(),
                    Option<SfKeyword>.Read(ctx),
                    0);
            }
        }

        #endregion
    
    
        #region UniqueKey

        /// <summary>
        /// Reported by the serializer's Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276724022739490L;

        #endregion
    }
}
