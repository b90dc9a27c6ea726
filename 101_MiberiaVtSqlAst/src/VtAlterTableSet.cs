/*
 * An ALTER TABLE action node made of a SET keyword and a VtAlterTableSetAction child. The internal
 * constructors validate both members, then set the fields, while the protected overloads build
 * nodes without checks or error nodes. GetSlot, Copy, Replace and the nested Serializer all handle
 * the children in the same order, Set then Action. Builder tracks only Action and builds either by
 * copying an origin node or by calling VtEmit.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;

using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast
{
    public class VtAlterTableSet
        : SqlAlterTableAction, IVtAst
    {
        public const string NodeName = "AlterTableSet";

        /// <summary>
        /// Both members are readonly and are set only by the non-error constructors; in error nodes
        /// they stay null.
        /// </summary>
        public readonly SqlKeyword Set;
        public readonly VtAlterTableSetAction Action;

        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Evaluating VtLanguageServices.InitToken initializes VtLanguageServices before any node
        /// of this type is created.
        /// </summary>
        static VtAlterTableSet()
        {
            InitToken = VtLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs in the initializer because nothing can run before this(...). It
        /// returns true or throws, so set is always forwarded, and the 0 selects the overload that
        /// skips validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal VtAlterTableSet(SqlKeyword set, VtAlterTableSetAction action)
            : this(MemberValidation(set,action) ? set : default(SqlKeyword), action, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword set, VtAlterTableSetAction action)
        {
            // Set is checked before Action, so when both are null the exception names "Set".
            var emptyName = (set is null) ? "Set" : (action is null) ? "Action" : null;

            if (emptyName != null)
                throw new ArgumentNullException(emptyName, "VtAlterTableSet must not contain null members.");

            return true;
        }

        /// <summary>
        /// This overload has no null checks; Serializer.CreateObject uses it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtAlterTableSet(SqlKeyword set, VtAlterTableSetAction action, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.Set = set;
            this.Action = action;
        }

        [ExcludeFromCodeCoverage]
        internal VtAlterTableSet(SqlKeyword set, VtAlterTableSetAction action, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(set,action) ? set : default(SqlKeyword), action)
        {
        }

        /// <summary>
        /// Passes isError as false, so this path always produces a regular node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected VtAlterTableSet(ref LocationInfo locationInfo, SqlKeyword set, VtAlterTableSetAction action)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Set = set;
            this.Action = action;
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSet(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal VtAlterTableSet(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes isError as true; NodeFactory uses this overload for error nodes that carry only a
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal VtAlterTableSet(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected VtAlterTableSet(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => VtConstants.AlterTableSet;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // Slot 0 is the SET keyword and slot 1 the action; SlotCount below has to stay
                    // at 2 to match.
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Action);
                default:
                    // Any index other than 0 or 1 throws.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 2;

        private static NodeFactory factory;

        /// <summary>
        /// The factory is created on first access and reused after that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<VtAlterTableSet, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
        public VtAlterTableSet Copy(VtAlterTableSetAction action = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Set is always taken from this node. A null action keeps this.Action, so Copy cannot
            // clear the action.
            var result = VtEmit.Instance.CreateAlterTableSet(this.Set, action ?? this.Action);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, the replacer context is applied to the Set keyword as well.
            return VtEmit.Instance.CreateAlterTableSet(ctx.Apply(this.Set), ctx.Apply(this.Action));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => VtLanguageServices.Instance;

        /// <summary>
        /// Returned as Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723730518463;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<VtAlterTableSet, Builder>
        {
            protected override VtAlterTableSet CreateErrorNode(ref LocationInfo location)
            {
                return new VtAlterTableSet(ref location);
            }

            protected override VtAlterTableSet CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new VtAlterTableSet(text);
            }

            public override Builder CreateBuilder(VtAlterTableSet node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate for discovery by a composition container.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : CompoundSerializer<VtAlterTableSet>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(VtAlterTableSet node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Written as Set then Action; CreateObject reads them back in that same order.
                ctx.Write(node.Set);
                ctx.Write(node.Action);
            }

            protected override VtAlterTableSet CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new VtAlterTableSet((SqlKeyword)ctx.Read(), (VtAlterTableSetAction)ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<VtAlterTableSet>
        {
            /// <summary>
            /// Only the action is tracked. Set is not editable through the builder: Copy keeps the
            /// origin's, and VtEmit.AlterTableSet is given only the action.
            /// </summary>
            private Member<VtAlterTableSetAction> action;

            public Builder(VtAlterTableSet origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.action.Value = origin.Action;
                }
            }

            public override int TypeId => VtConstants.AlterTableSet;

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : VtAlterTableSetAction
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : VtAlterTableSetAction
            {
                this.action.SetBuilder(builder, this);
            }

            public MemberProxy<VtAlterTableSetAction> GetActionSlot()
            {
                // The static lambda returns the action field by ref, so edits through the proxy
                // change this builder's member.
                return CreateMemberProxy(this, static builder => ref builder.action);
            }

            public VtAlterTableSetAction Action
            {
                get
                {
                    return action.Value;
                }
                set
                {
                    // Null is always rejected, with or without an origin.
                    this.action.SetValue(value ?? throw new ArgumentNullException("value", "Action value can't be null."), this);
                }
            }

            protected override VtAlterTableSet BuildImpl()
            {
                if (Origin != null)
                {
                    // action.GetValue() is passed straight to Copy, and a null result would keep
                    // the origin's action.
                    return Origin.Copy(action.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // An action never set reaches VtEmit as null, and the
                        // ArgumentNullException is turned into a missing-member error through
                        // GetMissingMemberException.
                        return VtEmit.Instance.AlterTableSet(action.GetValue(), Comments);
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
