/*
 * Represents a cursor move statement as a syntax tree node that holds a move keyword, an optional
 * fetch orientation and a cursor name, and handles creating, walking, copying, rewriting and
 * serializing it. The two internal constructors reject a null keyword or name before any field is
 * set. The serializer and error paths use constructors that skip that check. GetSlot exposes the
 * children by position, in the same order the serializer writes them. The nested Builder gathers
 * the direction and name, optionally starting from an existing node, and then either copies that
 * node or asks SqlEmit for a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Manipulates a cursor.
    /// </summary>
    public class SqlCursorMoveStatement : SqlStat, ISqlTopLevelStatement
    {
        // Well-known properties.
        /// <summary>
        /// This cursor causes the database to move across several records.
        /// </summary>
        public readonly SqlKeyword Move;
        /// <summary>
        /// The direction in which to move.
        /// </summary>
        public readonly Option<SqlCursorFetchOrientation> Direction;
        /// <summary>
        /// The name of this cursor.
        /// </summary>
        public readonly SqlName CursorName;

        // Well-known type name of this node. Used in serialization and debugging.
        public const string NodeName = "CursorMoveStatement";

        // Children MUST be initialized at the type constructor.
        [ExcludeFromCodeCoverage]
        internal SqlCursorMoveStatement(SqlKeyword move, Option<SqlCursorFetchOrientation> direction, SqlName cursorName) : this((MemberValidation (move, cursorName)) ? move : null, direction, cursorName, 0) { }
        /// <summary>
        /// Runs inside the constructor argument list because C# allows no statements before a
        /// this(...) call. It returns true or throws, so the null branch of the callers'
        /// conditional is never taken. Move is checked before CursorName, so if both are null the
        /// exception names Move. Direction is left unchecked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword move, SqlName cursorName)
        {
            string memberError = (move == null) ? "Move" : ((cursorName == null) ? "CursorName" : null);
            if (memberError != null)
            {
                throw new ArgumentNullException(memberError, "SqlCursorMoveStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only tells this overload apart from the validating internal one, which
        /// has the same first three parameter types, and its value is ignored. The serializer calls
        /// this overload directly and so bypasses MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorMoveStatement(SqlKeyword move, Option<SqlCursorFetchOrientation> direction, SqlName cursorName, int __filler) : base(0)
        {
            Move = move;
            this.Direction = direction;
            CursorName = cursorName;
        }
        /// <summary>
        /// Validates first, then forwards to the protected overload that takes the location first.
        /// That parameter order is what keeps the two signatures distinct.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCursorMoveStatement(SqlKeyword move, Option<SqlCursorFetchOrientation> direction, SqlName cursorName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation (move, cursorName)) ? move : null, direction, cursorName)
        { }
        /// <summary>
        /// Passes false as the base's error flag, unlike the location-only constructor further
        /// down.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorMoveStatement(ref LocationInfo locationInfo, SqlKeyword move, Option<SqlCursorFetchOrientation> direction, SqlName cursorName) : base (ref locationInfo, false)
        {
            Move = move;
            this.Direction = direction;
            CursorName = cursorName;
        }
        [ExcludeFromCodeCoverage]
        protected SqlCursorMoveStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// The factory uses this to build an error node from raw text; no children are assigned, so
        /// Move and CursorName stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorMoveStatement(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// Builds an error node from a location alone by passing true as the error flag, and leaves
        /// every child unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorMoveStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SqlCursorMoveStatement(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.CursorMoveStatement;
            }
        }
        /// <summary>
        /// Maps a position to a child in a fixed order: 0 is Move, 1 is Direction and 2 is
        /// CursorName. SlotCount must stay 3 to match, and any other index throws
        /// ArgumentException. Direction fills the slot through its Option, so the case where no
        /// orientation is present is handled by Option rather than here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
            case 0:
                return slot.Fill(Move);
            case 1:
                return Direction.Fill(ref slot);
            case 2:
                return slot.Fill(CursorName);
            default:
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }

        // Factory subtypes must be static and must be implicitly initializable by the type system -> building at static constructor for can arise exceptions.
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCursorMoveStatement, Builder>
        {
            protected override SqlCursorMoveStatement CreateErrorNode(ref LocationInfo location)
            {
                return new SqlCursorMoveStatement(ref location);
            }
            protected override SqlCursorMoveStatement CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCursorMoveStatement(text);
            }
            public override Builder CreateBuilder(SqlCursorMoveStatement node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<SqlCursorMoveStatement, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        /// <summary>
        /// Builds a new node through SqlEmit that always keeps Move and takes each other child from
        /// the argument when one is given. The nullable Option lets a caller pass an empty Option
        /// to drop the direction, while leaving the argument null keeps the current one. For
        /// example, Copy(cursorName: n) keeps Move and Direction and swaps only the name. The
        /// result is passed to TrackCopy with the token source before being returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorMoveStatement Copy(Option<SqlCursorFetchOrientation>? direction = null, SqlName cursorName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateCursorMoveStatement(Move, (direction ?? this.Direction), cursorName ?? CursorName);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Applies ctx.Apply to every child, the keyword included, in slot order and hands the
        /// results to SqlEmit.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SqlEmit.Instance.CreateCursorMoveStatement(ctx.Apply(Move), ctx.Apply(Direction), ctx.Apply(CursorName));
        }
        /// <summary>
        /// The Serializer below reports this as its Key.
        /// </summary>
        private const long uniqueKey = 639276723485452745L;

        /// <summary>
        /// The Export attribute registers this as an ISerializerDelegate so MEF composition can
        /// discover it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlCursorMoveStatement>
        {
            public override long Key { get { return uniqueKey; } }
            /// <summary>
            /// Writes Move, then Direction, then CursorName; CreateObject must read them back in
            /// that order.
            /// </summary>
            protected override void WriteChildren(SqlCursorMoveStatement node, SerializerContext ctx)
            {
                ctx.Write((SqlKeyword)(node.Move));
                node.Direction.Serialize(ctx);
                ctx.Write((SqlName)(node.CursorName));
            }
            /// <summary>
            /// Goes through the filler constructor, so values read back are stored without
            /// MemberValidation.
            /// </summary>
            protected override SqlCursorMoveStatement CreateObject(SerializerContext ctx)
            {
                return new SqlCursorMoveStatement((SqlKeyword)(ctx.Read()), Option<SqlCursorFetchOrientation>.Read (ctx), (SqlName)(ctx.Read()), 0);
            }
        }

        /// <summary>
        /// Keeps direction and cursor name as members that can hold either a value or a nested
        /// builder. There is no member for Move; BuildImpl reuses it only when copying from Origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCursorMoveStatement>
        {
            private Member<SqlCursorFetchOrientation> direction;
            private Member<SqlName> cursorName;
            /// <summary>
            /// Seeds the members from origin when one is given: the direction only if origin has
            /// one, and the name always.
            /// </summary>
            public Builder(SqlCursorMoveStatement origin = null) : base(origin)
            {
                if (origin != null)
                {
                    if (origin.Direction.HasValue)
                        direction.Value = origin.Direction.Value;
                    cursorName.Value = origin.CursorName;
                }
            }
            /// <summary>
            /// A number representing the node type.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return SqlConstants.CursorMoveStatement;
                }
            }
            /// <summary>
            /// (Optional) The direction in which to move.
            /// </summary>
            public SqlCursorFetchOrientation Direction
            {
                get
                {
                    return direction.Value;
                }
                set
                {
                    direction.SetValue(value, this);
                }
            }
            public TBuilder GetDirectionBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorFetchOrientation where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlCursorFetchOrientation, TNode, TBuilder>(factory, ref direction);
            }
            public void SetDirectionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorFetchOrientation
            {
                direction.SetBuilder(builder, this);
            }
            /// <summary>
            /// The ref-returning lambda hands the proxy a reference to this builder's own direction
            /// field rather than a value.
            /// </summary>
            public MemberProxy<SqlCursorFetchOrientation> GetDirectionSlot()
            {
                return CreateMemberProxy(this, member => ref member.direction);
            }
            /// <summary>
            /// The name of this cursor.
            /// </summary>
            public SqlName CursorName
            {
                get
                {
                    return cursorName.Value;
                }
                set
                {
                    // Rejects null right away, unlike Direction, because MemberValidation requires
                    // a cursor name.
                    cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this);
                }
            }
            public TBuilder GetCursorNameBuilder<TNode, TBuilder> (IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref cursorName);
            }
            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                cursorName.SetBuilder(builder, this);
            }
            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                return CreateMemberProxy(this, member => ref member.cursorName);
            }
            /// <summary>
            /// With an Origin, copies it using the current name, the copy tracker token and a
            /// direction wrapped with Option.New. That direction comes from the nested builder when
            /// one is set and from the stored value otherwise. Without an Origin, asks SqlEmit for
            /// a fresh statement from the name, direction and comments. An ArgumentNullException
            /// from that call is rethrown as the exception GetMissingMemberException makes from it.
            /// </summary>
            protected override SqlCursorMoveStatement BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(direction: Option.New((direction.Builder == null) ? direction.Value : (SqlCursorFetchOrientation)direction.Builder.Build()), cursorName: cursorName.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    return SqlEmit.Instance.CursorMoveStatement(cursorName.GetValue(), (direction.Builder == null) ? direction.Value : (SqlCursorFetchOrientation)direction.Builder.Build(), Comments);
                }
                catch (ArgumentNullException exc)
                {
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
    }
}
