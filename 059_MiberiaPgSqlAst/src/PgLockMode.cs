/*
 * Holds a lock mode clause as an immutable tree node with three child members: a leading keyword,
 * an IPgLockOptions node and a trailing keyword. The internal constructors null-check all three
 * members before assigning them, while the protected filler-int constructor assigns without checks
 * and is what the serializer uses. GetSlot exposes the children by index in the same 0, 1, 2 order
 * the serializer writes and reads them. Copy, Replace and the nested Builder each return a new
 * node rather than changing this one, and the Builder lets only OptsMode be edited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Pg.Sql.Ast
{
    public class PgLockMode : PgCompound
    {
        public readonly Miberia.AnsiSql.AST.SqlKeyword In;
        public readonly IPgLockOptions OptsMode;
        public readonly PgKeyword Mode;
        public const string NodeName = "LockMode";
        private static NodeFactory factory;
        /// <summary>
        /// Returned as Serializer.Key to identify this node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723731878530L;
        [ExcludeFromCodeCoverage]
        internal PgLockMode(Miberia.AnsiSql.AST.SqlKeyword @in, IPgLockOptions optsMode, PgKeyword mode) : this(MemberValidation(@in, optsMode, mode) ? @in : null, optsMode, mode, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword @in, IPgLockOptions optsMode, PgKeyword mode)
        {
            // Members are checked in the order In, OptsMode, Mode, and only the first null one is
            // named; with optsMode and mode both null, the exception names "OptsMode".
            string text = ((@in == null) ? "In" : ((optsMode == null) ? "OptsMode" : ((mode == null) ? "Mode" : null)));
            if (text != null)
            {
                throw new System.ArgumentNullException(text, $"PgLockMode must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The int parameter only keeps this overload apart from the three-argument internal one;
        /// it assigns members with no null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLockMode(Miberia.AnsiSql.AST.SqlKeyword @in, IPgLockOptions optsMode, PgKeyword mode, int __filler) : base(0)
        {
            In = @in;
            OptsMode = optsMode;
            Mode = mode;
        }
        /// <summary>
        /// Same validation as the first constructor, but it also records the source location and
        /// marks the node as not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgLockMode(Miberia.AnsiSql.AST.SqlKeyword @in, IPgLockOptions optsMode, PgKeyword mode, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(@in, optsMode, mode) ? @in : null, optsMode, mode)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgLockMode(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword @in, IPgLockOptions optsMode, PgKeyword mode) : base(ref locationInfo, isError: false)
        {
            In = @in;
            OptsMode = optsMode;
            Mode = mode;
        }
        /// <summary>
        /// Leaves In, OptsMode and Mode null; the error flag comes from the caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgLockMode(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        /// <summary>
        /// NodeFactory uses this for an error node built from raw text; all three members stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgLockMode(Sequence<PlainAtom> text) : base(text)
        {
        }
        /// <summary>
        /// NodeFactory uses this for an error node built from a location; isError is fixed to true
        /// and the members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgLockMode(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgLockMode(PlainAtom node) : base(node)
        {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType => PgConstants.LockMode;
        /// <summary>
        /// Valid indices are 0 to 2, matching SlotCount; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            return index switch
            {
                0 => slot.Fill(In), 
                1 => slot.Fill(OptsMode), 
                2 => slot.Fill(Mode), 
                _ => throw new System.ArgumentException("Index out of bounds"), 
            };
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        /// <summary>
        /// The factory is created on the first read and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<PgLockMode, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Only OptsMode can be swapped; In and Mode are always carried over. Passing null keeps
        /// the current OptsMode, so this method cannot clear it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgLockMode Copy(IPgLockOptions optsMode = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgLockMode pgLockMode = PgEmit.Instance.CreateLockMode(In, optsMode ?? OptsMode, Mode);
            base.TrackCopy(pgLockMode, trackerTokenSource);
            return pgLockMode;
        }
        /// <summary>
        /// Each child goes through ctx.Apply, and a new node is built from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateLockMode(ctx.Apply(In), ctx.Apply(OptsMode), ctx.Apply(Mode));
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgLockMode, Builder>
        {
            protected override PgLockMode CreateErrorNode(ref LocationInfo location)
            {
                return new PgLockMode(ref location);
            }
            protected override PgLockMode CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgLockMode(text);
            }
            public override Builder CreateBuilder(PgLockMode node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<PgLockMode>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject, or the children are cast
            /// to the wrong types when read back.
            /// </summary>
            protected override void WriteChildren(PgLockMode node, SerializerContext ctx)
            {
                ctx.Write(node.In);
                ctx.Write(node.OptsMode);
                ctx.Write(node.Mode);
            }
            protected override PgLockMode CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized members are not null-checked here.
                return new PgLockMode((Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), (IPgLockOptions)ctx.Read(), (PgKeyword)ctx.Read(), 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgLockMode>
        {
            /// <summary>
            /// The only member the builder tracks; In and Mode are not editable through the
            /// builder.
            /// </summary>
            private Member<IPgLockOptions> optsMode;
            public IPgLockOptions OptsMode
            {
                get
                {
                    return optsMode.Value;
                }
                set
                {
                    // Null is rejected here, so the builder's stored value can only be cleared by
                    // other means.
                    optsMode.SetValue(value ?? throw new System.ArgumentNullException("value", $"OptsMode value can't be null."), this);
                }
            }
            public Builder(PgLockMode origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the tracked member from the origin so the getter returns the existing
                    // options before any edit.
                    optsMode.Value = origin.OptsMode;
                }
            }
            public override int TypeId => PgConstants.LockMode;
            public TBuilder GetOptsModeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : class, IPgLockOptions where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref optsMode);
            }
            public void SetOptsModeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IPgLockOptions
            {
                optsMode.SetBuilder(builder, this);
            }
            public MemberProxy<IPgLockOptions> GetOptsModeSlot()
            {
                return CreateMemberProxy(this, (Builder builder) => ref builder.optsMode);
            }
            /// <summary>
            /// With an origin, the origin is copied with the builder's current options. Without
            /// one, the node is emitted from the options and comments alone.
            /// </summary>
            protected override PgLockMode BuildImpl()
            {
                if (base.Origin != null)
                {
                    return base.Origin.Copy(optsMode.GetValue(), base.CopyTrackerToken);
                }
                try
                {
                    return PgEmit.Instance.LockMode(optsMode.GetValue(), base.Comments);
                }
                catch (System.ArgumentNullException ex)
                {
                    // A null member raised during emission is rethrown as the builder's
                    // missing-member exception.
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
