/*
 * Defines three Teradata SQL syntax-tree node types for cursor return clauses: two destination
 * nodes, each holding a `To` keyword and a target keyword, and a `TdCursorWithReturn` node holding
 * `WITH`, `RETURN`, an optional `ONLY` keyword and an optional destination. Each type gets its
 * children through constructors that either validate or skip validation. `GetSlot` exposes the
 * children by index, `Copy` and `Replace` rebuild the node through `TdEmit.Instance`, and a
 * MEF-exported serializer writes the children and reads them back in one fixed order. Each type's
 * nested `Builder` either copies an origin node or asks the emitter for a new one, and its
 * `NodeFactory` creates error nodes and builders.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Sql.Ast
{
    #region TdCursorToClientDestination

    /// <summary>
    /// Destination node whose second child is exposed as `Client`; its two slots are `To` then
    /// `Keyword`, both held by the base class.
    /// </summary>
    public class TdCursorToClientDestination : TdCursorReturnDestination
    {
        public const string NodeName = "CursorToClientDestination";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this type; it must differ from the keys of the other serializable
        /// node types, as the two other keys in this file do.
        /// </summary>
        private const long uniqueKey = 639276723624001607L;

        public TdKeyword Client { get { return Keyword; } }

        [ExcludeFromCodeCoverage]
        internal TdCursorToClientDestination(SqlKeyword to, TdKeyword keyword)
            : this(MemberValidation(to, keyword) ? to : null, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword to, TdKeyword keyword)
        {
            // Reports the first null member found, checking `To` before `Keyword`; if both are
            // null, the exception names "To".
            string missing = to is null ? "To" : keyword is null ? "Keyword" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCursorToClientDestination must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToClientDestination(SqlKeyword to, TdKeyword keyword, int __filler)
            : base(to, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal TdCursorToClientDestination(SqlKeyword to, TdKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(to, keyword) ? to : null, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToClientDestination(ref LocationInfo locationInfo, SqlKeyword to, TdKeyword keyword)
            : base(ref locationInfo, to, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToClientDestination(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorToClientDestination(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorToClientDestination(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToClientDestination(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CursorToClientDestination;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(To);
            }
            if (index == 1)
            {
                return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCursorToClientDestination, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override TdCursorReturnDestination CopyCursorReturnDestination(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCursorToClientDestination Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // The new node reuses the same child instances rather than copies of them; `TrackCopy`
            // then links the copy to this node through the optional token source.
            TdCursorToClientDestination copy = TdEmit.Instance.CreateCursorToClientDestination(To, Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child is passed through the replacer before the node is re-emitted, so a
            // replacement of either keyword yields a new parent node.
            return TdEmit.Instance.CreateCursorToClientDestination(ctx.Apply<SqlKeyword>(To), ctx.Apply<TdKeyword>(Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCursorToClientDestination, Builder>
        {
            /// <summary>
            /// Used for a located parse error; the resulting node carries no `To` or `Keyword`.
            /// </summary>
            protected override TdCursorToClientDestination CreateErrorNode(ref LocationInfo location)
            {
                return new TdCursorToClientDestination(ref location);
            }

            protected override TdCursorToClientDestination CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCursorToClientDestination(text);
            }

            public override Builder CreateBuilder(TdCursorToClientDestination node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCursorToClientDestination>
        {
            /// <summary>
            /// Read by the serialization framework to pick this delegate when a stored node is read
            /// back.
            /// </summary>
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCursorToClientDestination node, SerializerContext ctx)
            {
                // The write order here must match the read order in `CreateObject`; swapping them
                // would cast a `TdKeyword` as a `SqlKeyword`.
                ctx.Write<SqlKeyword>(node.To);
                ctx.Write<TdKeyword>(node.Keyword);
            }

            protected override TdCursorToClientDestination CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first `Read` returns `To` and the
                // second returns `Keyword`, matching `WriteChildren`; the filler overload skips
                // null validation.
                return new TdCursorToClientDestination((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCursorToClientDestination>
        {
            public Builder(TdCursorToClientDestination origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.CursorToClientDestination;

            protected override TdCursorToClientDestination BuildImpl()
            {
                // When the builder wraps an existing node, the build result is a tracked copy of
                // that node, since this type has no editable members in the builder.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // Without an origin the emitter makes a new node with only the collected
                    // comments; a null-member error from it is reported as a missing-member error
                    // for the builder.
                    return TdEmit.Instance.CursorToClientDestination(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    #endregion


    #region TdCursorToCallerDestination

    /// <summary>
    /// Counterpart of the client destination with the second child exposed as `Caller`; its
    /// construction, slots, copying and serialization follow the same rules.
    /// </summary>
    public class TdCursorToCallerDestination : TdCursorReturnDestination
    {
        public const string NodeName = "CursorToCallerDestination";
        private static NodeFactory factory;
        /// <summary>
        /// Serializer key for this type, distinct from the client destination's and the `WITH
        /// RETURN` node's keys.
        /// </summary>
        private const long uniqueKey = 639276723624002607L;

        public TdKeyword Caller { get { return Keyword; } }

        [ExcludeFromCodeCoverage]
        internal TdCursorToCallerDestination(SqlKeyword to, TdKeyword keyword)
            : this(MemberValidation(to, keyword) ? to : null, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword to, TdKeyword keyword)
        {
            // Reports `To` when it is null, otherwise `Keyword`; construction stops with
            // `ArgumentNullException` if either is missing.
            string missing = to is null ? "To" : keyword is null ? "Keyword" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCursorToCallerDestination must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToCallerDestination(SqlKeyword to, TdKeyword keyword, int __filler)
            : base(to, keyword, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        internal TdCursorToCallerDestination(SqlKeyword to, TdKeyword keyword, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(to, keyword) ? to : null, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToCallerDestination(ref LocationInfo locationInfo, SqlKeyword to, TdKeyword keyword)
            : base(ref locationInfo, to, keyword)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToCallerDestination(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorToCallerDestination(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorToCallerDestination(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorToCallerDestination(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CursorToCallerDestination;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is `To` and slot 1 is `Keyword`, consistent with `SlotCount` of 2.
            if (index == 0)
            {
                return slot.Fill(To);
            }
            if (index == 1)
            {
                return slot.Fill(Keyword);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCursorToCallerDestination, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override TdCursorReturnDestination CopyCursorReturnDestination(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCursorToCallerDestination Copy(ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Child instances are shared with the original; only the parent node is new, and
            // `TrackCopy` records the relation.
            TdCursorToCallerDestination copy = TdEmit.Instance.CreateCursorToCallerDestination(To, Keyword);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Children are run through the replacer context first, then a new node is emitted from
            // the results.
            return TdEmit.Instance.CreateCursorToCallerDestination(ctx.Apply<SqlKeyword>(To), ctx.Apply<TdKeyword>(Keyword));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCursorToCallerDestination, Builder>
        {
            protected override TdCursorToCallerDestination CreateErrorNode(ref LocationInfo location)
            {
                return new TdCursorToCallerDestination(ref location);
            }

            protected override TdCursorToCallerDestination CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCursorToCallerDestination(text);
            }

            public override Builder CreateBuilder(TdCursorToCallerDestination node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCursorToCallerDestination>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(TdCursorToCallerDestination node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.To);
                ctx.Write<TdKeyword>(node.Keyword);
            }

            protected override TdCursorToCallerDestination CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the reads consume `To` then `Keyword`
                // in the order `WriteChildren` wrote them.
                return new TdCursorToCallerDestination((SqlKeyword)ctx.Read(), (TdKeyword)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCursorToCallerDestination>
        {
            public Builder(TdCursorToCallerDestination origin = null) : base(origin)
            {
            }

            public override int TypeId => TdConstants.CursorToCallerDestination;

            protected override TdCursorToCallerDestination BuildImpl()
            {
                // An origin node is simply copied with the builder's tracker token.
                if (Origin is not null)
                {
                    return Origin.Copy(CopyTrackerToken);
                }
                try
                {
                    // A missing member surfaces as `ArgumentNullException` from the emitter and is
                    // rethrown as the builder's missing-member exception.
                    return TdEmit.Instance.CursorToCallerDestination(Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    #endregion


    #region TdCursorWithReturn

    /// <summary>
    /// `WITH [ONLY] RETURN` clause node: the required `Keyword` (exposed as `With`) and `Return`
    /// come from the base class, and the optional `ONLY` keyword and destination are stored here.
    /// </summary>
    public class TdCursorWithReturn : SqlCursorReturnability, IT12DataAst
    {
        /// <summary>
        /// Empty when the clause has no `ONLY`; neither optional member is checked for null during
        /// construction.
        /// </summary>
        public readonly Option<SqlKeyword> Only;
        public readonly Option<TdCursorReturnDestination> Destination;
        public const string NodeName = "CursorWithReturn";
        /// <summary>
        /// Filled once by the static constructor from `TdLanguageServices.InitToken`; each instance
        /// constructor reads it.
        /// </summary>
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        private const long uniqueKey = 639276723624004055L;

        public SqlKeyword With => Keyword;

        [ExcludeFromCodeCoverage]
        internal TdCursorWithReturn(SqlKeyword keyword, SqlKeyword @return, Option<SqlKeyword> only, Option<TdCursorReturnDestination> destination)
            : this(MemberValidation(keyword, @return) ? keyword : null, @return, only, destination, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword keyword, SqlKeyword @return)
        {
            // Only the two required keywords are checked: `Keyword` first, then `Return`; `only`
            // and `destination` pass through unchecked.
            string missing = keyword is null ? "Keyword" : @return is null ? "Return" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "TdCursorWithReturn must not contain null members.");
            }
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorWithReturn(SqlKeyword keyword, SqlKeyword @return, Option<SqlKeyword> only, Option<TdCursorReturnDestination> destination, int __filler)
            : base(keyword, @return, 0)
        {
            // Reads the static token, which can only happen after the static constructor has run.
            _ = InitToken;
            Only = only;
            Destination = destination;
        }

        [ExcludeFromCodeCoverage]
        internal TdCursorWithReturn(SqlKeyword keyword, SqlKeyword @return, Option<SqlKeyword> only, Option<TdCursorReturnDestination> destination, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, @return) ? keyword : null, @return, only, destination)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorWithReturn(ref LocationInfo locationInfo, SqlKeyword keyword, SqlKeyword @return, Option<SqlKeyword> only, Option<TdCursorReturnDestination> destination)
            : base(ref locationInfo, keyword, @return)
        {
            _ = InitToken;
            Only = only;
            Destination = destination;
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorWithReturn(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorWithReturn(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TdCursorWithReturn(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TdCursorWithReturn(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        static TdCursorWithReturn()
        {
            // Reads `TdLanguageServices.InitToken` before any `TdCursorWithReturn` can be
            // constructed.
            InitToken = TdLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdConstants.CursorWithReturn;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // The slot order is `Keyword`, `Return`, `Only`, `Destination`; the two optional
            // members fill the slot through their `Option` wrapper.
            switch (index)
            {
                case 0:
                    return slot.Fill(Keyword);
                case 1:
                    return slot.Fill(Return);
                case 2:
                    return Only.Fill(ref slot);
                case 3:
                    return Destination.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;

        [ExcludeFromCodeCoverage]
        public static Factory<TdCursorWithReturn, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        protected override SqlCursorReturnability CopyCursorReturnability(ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(trackerTokenSource: trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public TdCursorWithReturn Copy(bool? only = default, Option<TdCursorReturnDestination>? destination = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null `only` keeps the current `Only`; true puts in the shared `Keyword.Only`
            // keyword and false empties it. For example, `Copy(only: false)` on a node with `ONLY`
            // gives a copy without it and with the same destination.
            Option<SqlKeyword> onlyValue = only.HasValue
                ? (only.Value ? (Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Only : Option.Empty)
                : Only;
            // A null `destination` argument keeps the current `Destination`; a supplied `Option`,
            // even an empty one, replaces it.
            TdCursorWithReturn copy = TdEmit.Instance.CreateCursorWithReturn(Keyword, Return, onlyValue, destination.HasValue ? destination.Value : Destination);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // All four children, including both optional members, pass through the replacer before
            // re-emitting.
            return TdEmit.Instance.CreateCursorWithReturn(ctx.Apply<SqlKeyword>(Keyword), ctx.Apply<SqlKeyword>(Return), ctx.Apply<SqlKeyword>(Only), ctx.Apply<TdCursorReturnDestination>(Destination));
        }

        /// <summary>
        /// Binds this node to the Teradata language services instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdCursorWithReturn, Builder>
        {
            protected override TdCursorWithReturn CreateErrorNode(ref LocationInfo location)
            {
                return new TdCursorWithReturn(ref location);
            }

            protected override TdCursorWithReturn CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdCursorWithReturn(text);
            }

            public override Builder CreateBuilder(TdCursorWithReturn node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TdCursorWithReturn>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// The write order `Keyword`, `Return`, `Only`, `Destination` must stay in step with
            /// `CreateObject`; the options write themselves so that `Option.Read` can restore them.
            /// </summary>
            protected override void WriteChildren(TdCursorWithReturn node, SerializerContext ctx)
            {
                ctx.Write<SqlKeyword>(node.Keyword);
                ctx.Write<SqlKeyword>(node.Return);
                node.Only.Serialize(ctx);
                node.Destination.Serialize(ctx);
            }

            protected override TdCursorWithReturn CreateObject(SerializerContext ctx)
            {
                // Left-to-right argument evaluation makes the four reads follow the write order;
                // the filler overload avoids re-validating the required keywords.
                return new TdCursorWithReturn((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<TdCursorReturnDestination>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdCursorWithReturn>
        {
            /// <summary>
            /// Null means "not set", and `BuildImpl` then keeps the origin's `ONLY` state when
            /// copying; true or false forces it on or off.
            /// </summary>
            private bool? only;
            private BaseBuilder.Member<TdCursorReturnDestination> destination;

            public Builder(TdCursorWithReturn origin = null) : base(origin)
            {
                if (origin is not null)
                {
                    // Only the presence of `ONLY` is recorded, so an origin with `ONLY` seeds true
                    // and one without leaves the field null rather than false.
                    if (origin.Only.HasValue)
                    {
                        only = origin.Only.HasValue;
                    }
                    if (origin.Destination.HasValue)
                    {
                        // Seeds the destination member so that a later build passes the origin's
                        // destination back in unless it has been changed.
                        destination.Value = origin.Destination.Value;
                    }
                }
            }

            public override int TypeId => TdConstants.CursorWithReturn;

            public bool? Only
            {
                get { return only; }
                // Setting `Only`, even to null, marks the builder as modified.
                set
                {
                    only = value;
                    SetModified();
                }
            }

            public TdCursorReturnDestination Destination
            {
                get { return destination.Value; }
                // `SetValue` receives the builder so the member can report the change to it.
                set { destination.SetValue(value, this); }
            }

            /// <summary>
            /// Returns a nested builder for the destination, created through the given factory and
            /// bound to the `destination` member, so the destination can be edited in place before
            /// the build.
            /// </summary>
            public TBuilder GetDestinationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCursorReturnDestination
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<TdCursorReturnDestination, TNode, TBuilder>(factory, ref destination);
            }

            public void SetDestinationBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCursorReturnDestination
            {
                // Attaches an existing builder of a concrete destination type; the cast widens it
                // to the member's declared destination type.
                destination.SetBuilder((IAstBuilder<TdCursorReturnDestination>)builder, this);
            }

            public MemberProxy<TdCursorReturnDestination> GetDestinationSlot()
            {
                // The static lambda returns the member by reference, so the proxy reads and writes
                // the builder's own field rather than a copy.
                return CreateMemberProxy<Builder, TdCursorReturnDestination>(this, static b => ref b.destination);
            }

            protected override TdCursorWithReturn BuildImpl()
            {
                // A nested destination builder, if any, takes priority over a value set directly;
                // otherwise the stored value, possibly null, is used.
                TdCursorReturnDestination builtDestination = ((IBuilder<TdCursorReturnDestination>)destination.Builder)?.Build() ?? destination.Value;
                if (Origin is not null)
                {
                    // The destination is always passed as a set `Option`, so the origin's
                    // destination is replaced by the built one, while a null `only` keeps the
                    // origin's `ONLY` state.
                    return Origin.Copy(only, Option.New<TdCursorReturnDestination>(builtDestination), CopyTrackerToken);
                }
                try
                {
                    // Without an origin the emitter gets only the `ONLY` choice, the destination
                    // and the comments; an `ArgumentNullException` from it becomes the builder's
                    // missing-member exception.
                    return TdEmit.Instance.CursorWithReturn(only, builtDestination, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }

    #endregion

}
