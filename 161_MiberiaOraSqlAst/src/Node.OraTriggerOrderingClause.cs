/*
 * Defines a syntax tree node for a trigger ordering clause, holding a follows/precedes keyword and
 * a list of trigger names as two read-only children. The internal constructors check both children
 * for null, while the protected constructors and the serializer assign fields directly, and the
 * error-node constructors leave the fields unset. The node exposes its children through two
 * numbered slots, can be copied with some children swapped out or rebuilt through a replacer
 * context, and round-trips through a serializer that reads children in the order it writes them. A
 * nested Builder collects changes, starting either from an existing node or from nothing, and
 * produces a new node on build.
 */
using Miberia.AnsiSql.AST;
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Sql.Ast
{
    public class OraTriggerOrderingClause : OraCompound, IOraAst
    {
        public readonly OraFollowsPrecedesKeyword FollowsPrecedes;
        public readonly Miberia.AnsiSql.AST.SqlNameList TriggerNameList;
        public const string NodeName = "TriggerOrderingClause";

        [ExcludeFromCodeCoverage]
        internal OraTriggerOrderingClause(OraFollowsPrecedesKeyword followsPrecedes, Miberia.AnsiSql.AST.SqlNameList triggerNameList)
            : this(MemberValidation(followsPrecedes, triggerNameList) ? followsPrecedes : null, triggerNameList, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(OraFollowsPrecedesKeyword followsPrecedes, Miberia.AnsiSql.AST.SqlNameList triggerNameList)
        {
            // The checks run in order, so when both arguments are null only FollowsPrecedes is
            // named in the exception.
            var nullMemberName = followsPrecedes == null ? "FollowsPrecedes" : triggerNameList == null ? "TriggerNameList" : null;

            if (null != nullMemberName)
            {
                throw new ArgumentNullException(nullMemberName, "OraTriggerOrderingClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected OraTriggerOrderingClause(OraFollowsPrecedesKeyword followsPrecedes, Miberia.AnsiSql.AST.SqlNameList triggerNameList, int __filler) : base(0)
        {
            this.FollowsPrecedes = followsPrecedes;
            this.TriggerNameList = triggerNameList;
        }
        [ExcludeFromCodeCoverage]
        internal OraTriggerOrderingClause(OraFollowsPrecedesKeyword followsPrecedes, Miberia.AnsiSql.AST.SqlNameList triggerNameList, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(followsPrecedes, triggerNameList) ? followsPrecedes : null, triggerNameList)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraTriggerOrderingClause(ref LocationInfo locationInfo, OraFollowsPrecedesKeyword followsPrecedes, Miberia.AnsiSql.AST.SqlNameList triggerNameList) : base(ref locationInfo, false)
        {
            this.FollowsPrecedes = followsPrecedes;
            this.TriggerNameList = triggerNameList;
        }
        [ExcludeFromCodeCoverage]
        protected OraTriggerOrderingClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerOrderingClause(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal OraTriggerOrderingClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected OraTriggerOrderingClause(PlainAtom node) : base(node) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.TriggerOrderingClause;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the name list, matching SlotCount; any other index
            // throws.
            if (index == 0) return slot.Fill(this.FollowsPrecedes);
            if (index == 1) return slot.Fill(this.TriggerNameList);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraTriggerOrderingClause, OraTriggerOrderingClause.Builder>
        {

            protected override OraTriggerOrderingClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraTriggerOrderingClause(ref location);
            }

            protected override OraTriggerOrderingClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraTriggerOrderingClause(text);
            }

            public override OraTriggerOrderingClause.Builder CreateBuilder(OraTriggerOrderingClause node)
            {
                return new OraTriggerOrderingClause.Builder(node);
            }
        }
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraTriggerOrderingClause, OraTriggerOrderingClause.Builder> Factory { 
            get {
                // The factory is created on first access and the same instance is returned
                // afterwards.
                return OraTriggerOrderingClause.factory != null? OraTriggerOrderingClause.factory : (OraTriggerOrderingClause.factory = new NodeFactory());
            }
        }
        [ExcludeFromCodeCoverage]
        public OraTriggerOrderingClause Copy(OraFollowsPrecedesKeyword followsPrecedes = null, Miberia.AnsiSql.AST.SqlNameList triggerNameList = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current child, so Copy cannot set a child to null;
            // for example, Copy(triggerNameList: other) keeps this node's FollowsPrecedes and uses
            // other.
            OraTriggerOrderingClause newNode = OraEmit.Instance.CreateTriggerOrderingClause(followsPrecedes == null ? this.FollowsPrecedes : followsPrecedes, triggerNameList ?? this.TriggerNameList);
            // Records the link between this node and its copy, using the optional token source.
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply, and a new node is built from the results.
            return OraEmit.Instance.CreateTriggerOrderingClause(ctx.Apply(this.FollowsPrecedes), ctx.Apply(this.TriggerNameList));
        }
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraTriggerOrderingClause>
        {
            /// <summary>
            /// The key identifies this node type to the serialization framework and comes from the
            /// constant declared after this class.
            /// </summary>
            public override long Key { get { return OraTriggerOrderingClause.uniqueKey; } }

            protected override void WriteChildren(OraTriggerOrderingClause node, SerializerContext ctx)
            {
                ctx.Write(node.FollowsPrecedes);
                ctx.Write(node.TriggerNameList);
            }

            protected override OraTriggerOrderingClause CreateObject(SerializerContext ctx)
            {
                // Reads must follow the order in WriteChildren, keyword first and then the name
                // list; the protected filler constructor does no null check on what is read.
                return new OraTriggerOrderingClause(
                    (global::Miberia.Ora.Sql.Ast.OraFollowsPrecedesKeyword)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlNameList)ctx.Read(),
                    0);
            }
        }
        private const long uniqueKey = 639276723778991200L;
        
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraTriggerOrderingClause>
        {
            /// <summary>
            /// The keyword is a plain field, while the name list is wrapped in Member, which can
            /// hold either a value or a nested builder.
            /// </summary>
            private OraFollowsPrecedesKeyword followsPrecedes;
            private Member<AnsiSql.AST.SqlNameList> triggerNameList;
            /// <summary>
            /// Shared by all builders; GetTriggerNameListSlot sets it on first use to an accessor
            /// that returns the triggerNameList field by reference.
            /// </summary>
            private static MemberAccessor<AnsiSql.AST.SqlNameList, Builder> acc;
            
            public Builder(OraTriggerOrderingClause origin = null) : base(origin) 
            {
                if (null != origin)
                {
                    followsPrecedes = origin.FollowsPrecedes;
                    triggerNameList.Value = origin.TriggerNameList;
                }
            }
            public override int TypeId { get { return OraConstants.TriggerOrderingClause; } }
            public OraFollowsPrecedesKeyword FollowsPrecedes
            {
                get
                {
                    return this.followsPrecedes;
                }
                set
                {
                    // Null is rejected only when there is no origin; with an origin, a null
                    // keyword makes BuildImpl's Copy call keep the origin's keyword.
                    if (this.Origin == null && value == null) throw new ArgumentNullException("value", "FollowsPrecedes value can't be null.");
                    this.followsPrecedes = value; SetModified();
                }
            }
            /// <summary>
            /// Unlike FollowsPrecedes, this setter rejects null whether or not there is an origin.
            /// </summary>
            public AnsiSql.AST.SqlNameList TriggerNameList { get { return triggerNameList.Value; } set { triggerNameList.SetValue(value ?? throw new ArgumentNullException("value", "TriggerNameList value can't be null."), this); } }
            public TBuilder GetTriggerNameListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : AnsiSql.AST.SqlNameList where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref triggerNameList);
            public AnsiSql.AST.SqlNameList.Builder GetTriggerNameListBuilder() => GetTriggerNameListBuilder(AnsiSql.AST.SqlNameList.Factory);
            public void SetTriggerNameListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : AnsiSql.AST.SqlNameList => triggerNameList.SetBuilder(builder, this);
            public MemberProxy<AnsiSql.AST.SqlNameList> GetTriggerNameListSlot() => CreateMemberProxy(this, acc ?? (acc = ((builder) => ref builder.triggerNameList)));

            protected override OraTriggerOrderingClause BuildImpl()
            {
                // A nested builder's result takes priority over a stored value; with an origin,
                // Copy fills any member still null from the origin.
                if (Origin != null) return Origin.Copy(followsPrecedes, this.triggerNameList.Builder?.Build() ?? this.triggerNameList.Value, CopyTrackerToken);
                try
                {
                    // Without an origin the node is created through the emitter from the builder's
                    // current members.
                    return OraEmit.Instance.TriggerOrderingClause(followsPrecedes, this.triggerNameList.Builder?.Build() ?? this.triggerNameList.Value);
                }
                catch(ArgumentNullException ane)
                {
                    // An ArgumentNullException from creation is turned into the builder's
                    // missing-member exception.
                    throw this.GetMissingMemberException(ane);
                }
            }
        };
        #endregion
    }
}
