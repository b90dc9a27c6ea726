/*
 * Models a T-SQL ALTER TABLE SWITCH action as an immutable syntax node with six children in source
 * order: the SWITCH keyword, an optional source partition clause, the TO keyword, the target name,
 * an optional target partition clause and an optional low-priority lock wait. Internal
 * constructors check the three required children through MemberValidation and then chain to
 * protected constructors that only assign fields, while error constructors leave the children
 * unset. GetSlot, the Serializer and Replace all walk the children in that same order. Copy and
 * the nested Builder produce new nodes through TSqlEmit, and neither lets a caller change the two
 * keywords.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using AST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// Node type for the SWITCH action of ALTER TABLE, identified to the AST framework by
    /// TSqlConstants.SwitchAlterTableAction.
    /// </summary>
    public class TSqlSwitchAlterTableAction : SqlAlterTableAction
    {
        /// <summary>
        /// Required keyword that starts the action. MemberValidation rejects null for it on the
        /// internal constructors.
        /// </summary>
        public readonly TSqlKeyword Switch;
        /// <summary>
        /// Partition clause written before TO. It is optional, so MemberValidation does not check
        /// it.
        /// </summary>
        public readonly Option<TSqlPartitionAlterTableClause> SourcePartitionClause;
        /// <summary>
        /// Required keyword that separates the source from the target.
        /// </summary>
        public readonly SqlKeyword To;
        /// <summary>
        /// Required name of the table that receives the switched data. The Builder setter also
        /// rejects null for it.
        /// </summary>
        public readonly SqlName TargetName;
        public readonly Option<TSqlPartitionAlterTableClause> TargetPartitionClause;
        public readonly Option<TSqlWithLowPriorityLockWait> WithLowPriority;
        /// <summary>
        /// Hides the base NodeName so this type reports its own node name.
        /// </summary>
        public new const string NodeName = "SwitchAlterTableAction";
        /// <summary>
        /// Each constructor reads this field, which runs this class's static initializer, and that
        /// initializer reads TSqlLanguageServices.InitToken so the type initializer of
        /// TSqlLanguageServices has run before any node exists.
        /// </summary>
        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
        [ExcludeFromCodeCoverage]
        internal TSqlSwitchAlterTableAction(TSqlKeyword @switch, Option<TSqlPartitionAlterTableClause> sourcePartitionClause, SqlKeyword to, SqlName targetName, Option<TSqlPartitionAlterTableClause> targetPartitionClause, Option<TSqlWithLowPriorityLockWait> withLowPriority)
             : this(MemberValidation(@switch, to, targetName) ? @switch : null, sourcePartitionClause, to, targetName, targetPartitionClause, withLowPriority, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(TSqlKeyword @switch, SqlKeyword to, SqlName targetName)
        {
            // Reports only the first null it finds, checking Switch, then To, then TargetName. For
            // example, if both switch and to are null, the exception's ParamName is "Switch".
            string memberName = null;
            if (@switch is null) memberName = "Switch";
            else if (to is null) memberName = "To";
            else if (targetName is null) memberName = "TargetName";
            if (memberName != null)
                throw new ArgumentNullException(memberName, "TSqlSwitchAlterTableAction must not contain null members.");
            return true;
        }
        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        static NodeFactory factory;
        /// <summary>
        /// Assigning constructor with no location information. It performs no null checks and is
        /// the one Serializer.CreateObject uses; the unused __filler parameter only gives it a
        /// distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSwitchAlterTableAction(TSqlKeyword @switch, Option<TSqlPartitionAlterTableClause> sourcePartitionClause, SqlKeyword to, SqlName targetName, Option<TSqlPartitionAlterTableClause> targetPartitionClause, Option<TSqlWithLowPriorityLockWait> withLowPriority, int __filler)
             : base(0)
        {
            _ = InitToken;
            this.Switch = @switch;
            this.SourcePartitionClause = sourcePartitionClause;
            this.To = to;
            this.TargetName = targetName;
            this.TargetPartitionClause = targetPartitionClause;
            this.WithLowPriority = withLowPriority;
        }

        /// <summary>
        /// Validating constructor that also records source location. It runs the same
        /// MemberValidation check before chaining to the protected location overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSwitchAlterTableAction(TSqlKeyword @switch, Option<TSqlPartitionAlterTableClause> sourcePartitionClause, SqlKeyword to, SqlName targetName, Option<TSqlPartitionAlterTableClause> targetPartitionClause, Option<TSqlWithLowPriorityLockWait> withLowPriority, ref LocationInfo locationInfo)
             : this(ref locationInfo, MemberValidation(@switch, to, targetName) ? @switch : null, sourcePartitionClause, to, targetName, targetPartitionClause, withLowPriority)
        {
        }
        /// <summary>
        /// Passes false to the base constructor, so the node is not marked as an error, and then
        /// assigns every child as given.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSwitchAlterTableAction(ref LocationInfo locationInfo, TSqlKeyword @switch, Option<TSqlPartitionAlterTableClause> sourcePartitionClause, SqlKeyword to, SqlName targetName, Option<TSqlPartitionAlterTableClause> targetPartitionClause, Option<TSqlWithLowPriorityLockWait> withLowPriority)
             : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Switch = @switch;
            this.SourcePartitionClause = sourcePartitionClause;
            this.To = to;
            this.TargetName = targetName;
            this.TargetPartitionClause = targetPartitionClause;
            this.WithLowPriority = withLowPriority;
        }

        /// <summary>
        /// Location-only constructor whose error flag is chosen by the caller. All children keep
        /// their default values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSwitchAlterTableAction(ref LocationInfo locationInfo, bool isError)
             : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node built from raw text. NodeFactory uses it for CreateErrorNode(text), and its
        /// children stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSwitchAlterTableAction(Sequence<PlainAtom> text)
             : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Error node at a location. The base receives true, and NodeFactory uses this constructor
        /// for CreateErrorNode(location).
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlSwitchAlterTableAction(ref LocationInfo locationInfo)
             : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds the node from a single PlainAtom passed to the base. No children are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSwitchAlterTableAction(PlainAtom node)
             : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TSqlConstants.SwitchAlterTableAction;

        /// <summary>
        /// Maps slot indexes 0 to 5 to the children in source order. The optional children fill the
        /// slot through their Option wrapper rather than through slot.Fill.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Switch);
                case 1: return this.SourcePartitionClause.Fill(ref slot);
                case 2: return slot.Fill(this.To);
                case 3: return slot.Fill(this.TargetName);
                case 4: return this.TargetPartitionClause.Fill(ref slot);
                case 5: return this.WithLowPriority.Fill(ref slot);
            }
            // Any index outside 0 to 5, for example 6, ends here.
            throw new ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        /// <summary>
        /// Returns the shared NodeFactory, creating it on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlSwitchAlterTableAction, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies the error nodes and Builders for this type to the generic factory machinery.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSwitchAlterTableAction, Builder>
        {
            protected override TSqlSwitchAlterTableAction CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSwitchAlterTableAction(ref location);
            }
            protected override TSqlSwitchAlterTableAction CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSwitchAlterTableAction(text);
            }
            public override TSqlSwitchAlterTableAction.Builder CreateBuilder(TSqlSwitchAlterTableAction node)
            {
                return new TSqlSwitchAlterTableAction.Builder(node);
            }
        }

        /// <summary>
        /// Builds a new node through TSqlEmit. Switch and To are always reused from this node. A
        /// null targetName keeps the current name. Each nullable Option parameter keeps the current
        /// clause when it is omitted, while passing an Option with no value removes that clause
        /// from the copy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSwitchAlterTableAction Copy(
            Option<TSqlPartitionAlterTableClause>? sourcePartitionClause = null, SqlName targetName = null, Option<TSqlPartitionAlterTableClause>? targetPartitionClause = null, Option<TSqlWithLowPriorityLockWait>? withLowPriority = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateSwitchAlterTableAction(Switch, sourcePartitionClause.HasValue ? sourcePartitionClause.Value : this.SourcePartitionClause, To, targetName ?? this.TargetName, targetPartitionClause.HasValue ? targetPartitionClause.Value : this.TargetPartitionClause, withLowPriority.HasValue ? withLowPriority.Value : this.WithLowPriority);
            // Registers the result as a copy of this node, using the optional token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this applies the context to every child, including both keywords, and emits
        /// a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSwitchAlterTableAction(ctx.Apply(Switch), ctx.Apply(SourcePartitionClause), ctx.Apply(To), ctx.Apply(TargetName), ctx.Apply(TargetPartitionClause), ctx.Apply(WithLowPriority));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => TSqlLanguageServices.Instance;

        /// <summary>
        /// Returned as the Serializer's Key, which identifies this node type to the serialization
        /// framework.
        /// </summary>
        const long uniqueKey = 639276723842082678L;

        /// <summary>
        /// Exported as an ISerializerDelegate so that composition can discover this serializer.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<TSqlSwitchAlterTableAction>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// The write order must match the read order in CreateObject exactly; otherwise the
            /// children would be read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlSwitchAlterTableAction node, SerializerContext ctx)
            {
                ctx.Write(node.Switch);
                node.SourcePartitionClause.Serialize(ctx);
                ctx.Write(node.To);
                ctx.Write(node.TargetName);
                node.TargetPartitionClause.Serialize(ctx);
                node.WithLowPriority.Serialize(ctx);
            }
            protected override TSqlSwitchAlterTableAction CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so a deserialized node skips MemberValidation and
                // carries no location information.
                return new TSqlSwitchAlterTableAction((TSqlKeyword)ctx.Read(), Option<TSqlPartitionAlterTableClause>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlPartitionAlterTableClause>.Read(ctx), Option<TSqlWithLowPriorityLockWait>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<TSqlSwitchAlterTableAction>
        {
            /// <summary>
            /// Seeds the builder from an existing node. TargetName is always copied, but each
            /// optional clause is copied only when the origin has it. The keywords are not stored
            /// here, because BuildImpl takes them from Origin through Copy.
            /// </summary>
            public Builder(TSqlSwitchAlterTableAction origin = null)
                : base(origin)
            {
                if(origin != null)
                {
                    {
                        Option<TSqlPartitionAlterTableClause> value;
                        if((value = origin.SourcePartitionClause).HasValue)
                        {
                            this.sourcePartitionClause.Value = value.Value;
                        }
                    }
                    this.targetName.Value = origin.TargetName;
                    {
                        Option<TSqlPartitionAlterTableClause> value;
                        if((value = origin.TargetPartitionClause).HasValue)
                        {
                            this.targetPartitionClause.Value = value.Value;
                        }
                    }
                    {
                        Option<TSqlWithLowPriorityLockWait> value;
                        if((value = origin.WithLowPriority).HasValue)
                        {
                            this.withLowPriority.Value = value.Value;
                        }
                    }
                }
            }
            /// <summary>
            /// Holds either a finished clause or a nested builder; BuildImpl prefers the nested
            /// builder's result.
            /// </summary>
            BaseBuilder.Member<TSqlPartitionAlterTableClause> sourcePartitionClause;
            public override int TypeId => TSqlConstants.SwitchAlterTableAction;
            /// <summary>
            /// Assigning null here is allowed because this clause is optional.
            /// </summary>
            public TSqlPartitionAlterTableClause SourcePartitionClause { get => sourcePartitionClause.Value; set => sourcePartitionClause.SetValue(value, this); }
            /// <summary>
            /// Returns a nested builder for this member, created through the given factory, so the
            /// clause can be edited in place.
            /// </summary>
            public TBuilder GetSourcePartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlPartitionAlterTableClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<TSqlPartitionAlterTableClause, TNode, TBuilder>(factory, ref sourcePartitionClause);
            public void SetSourcePartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlPartitionAlterTableClause => this.sourcePartitionClause.SetBuilder(builder, this);
            /// <summary>
            /// Proxy whose ref lambda gives callers direct access to this member's storage.
            /// </summary>
            public MemberProxy<TSqlPartitionAlterTableClause> GetSourcePartitionClauseSlot() => BaseBuilder.CreateMemberProxy<Builder, TSqlPartitionAlterTableClause>(this, builder => ref builder.sourcePartitionClause);
            Member<SqlName> targetName;
            /// <summary>
            /// Rejects null at once rather than waiting for BuildImpl.
            /// </summary>
            public SqlName TargetName { get => targetName.Value; set => targetName.SetValue(value ?? throw new System.ArgumentNullException("value", "TargetName value can't be null."), this); }
            public TBuilder GetTargetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<SqlName, TNode, TBuilder>(factory, ref targetName);
            public void SetTargetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => this.targetName.SetBuilder(builder, this);
            public MemberProxy<SqlName> GetTargetNameSlot() => BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.targetName);
            Member<TSqlPartitionAlterTableClause> targetPartitionClause;
            public TSqlPartitionAlterTableClause TargetPartitionClause { get => targetPartitionClause.Value; set => targetPartitionClause.SetValue(value, this); }
            public TBuilder GetTargetPartitionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlPartitionAlterTableClause where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<TSqlPartitionAlterTableClause, TNode, TBuilder>(factory, ref targetPartitionClause);
            public void SetTargetPartitionClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlPartitionAlterTableClause => this.targetPartitionClause.SetBuilder(builder, this);
            public MemberProxy<TSqlPartitionAlterTableClause> GetTargetPartitionClauseSlot() => BaseBuilder.CreateMemberProxy<Builder, TSqlPartitionAlterTableClause>(this, builder => ref builder.targetPartitionClause);
            Member<TSqlWithLowPriorityLockWait> withLowPriority;
            public TSqlWithLowPriorityLockWait WithLowPriority { get => withLowPriority.Value; set => withLowPriority.SetValue(value, this); }
            public TBuilder GetWithLowPriorityBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlWithLowPriorityLockWait where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder<TSqlWithLowPriorityLockWait, TNode, TBuilder>(factory, ref withLowPriority);
            public void SetWithLowPriorityBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlWithLowPriorityLockWait => this.withLowPriority.SetBuilder(builder, this);
            public MemberProxy<TSqlWithLowPriorityLockWait> GetWithLowPrioritySlot() => BaseBuilder.CreateMemberProxy<Builder, TSqlWithLowPriorityLockWait>(this, builder => ref builder.withLowPriority);
            /// <summary>
            /// For each optional member, a nested builder's Build result wins over the stored
            /// value.
            /// </summary>
            protected override TSqlSwitchAlterTableAction BuildImpl()
            {
                // When an origin exists, the node is rebuilt through Copy so that the origin's
                // keywords are kept and the copy is tracked with CopyTrackerToken.
                if(Origin != null)
                {
                    return Origin.Copy(sourcePartitionClause: Zenletia.Common.AST.Option.New((this.sourcePartitionClause.Builder as TSqlPartitionAlterTableClause.Builder)?.Build() ?? this.sourcePartitionClause.Value), targetName: this.targetName.GetValue(), targetPartitionClause: Zenletia.Common.AST.Option.New((this.targetPartitionClause.Builder as TSqlPartitionAlterTableClause.Builder)?.Build() ?? this.targetPartitionClause.Value), withLowPriority: Zenletia.Common.AST.Option.New((this.withLowPriority.Builder as TSqlWithLowPriorityLockWait.Builder)?.Build() ?? this.withLowPriority.Value), trackerTokenSource: CopyTrackerToken);
                }
                // Without an origin, the emitter is not given either keyword and receives the
                // builder's Comments. Any ArgumentNullException it throws, such as one for a
                // required member that was never set, is rethrown as the exception
                // GetMissingMemberException builds from it.
                try
                {
                    return TSqlEmit.Instance.SwitchAlterTableAction(targetName: this.targetName.GetValue(), sourcePartitionClause: (this.sourcePartitionClause.Builder as TSqlPartitionAlterTableClause.Builder)?.Build() ?? this.sourcePartitionClause.Value, targetPartitionClause: (this.targetPartitionClause.Builder as TSqlPartitionAlterTableClause.Builder)?.Build() ?? this.targetPartitionClause.Value, withLowPriority: (this.withLowPriority.Builder as TSqlWithLowPriorityLockWait.Builder)?.Build() ?? this.withLowPriority.Value, comments: Comments);
                }
                catch (ArgumentNullException ae)
                {
                    throw GetMissingMemberException(ae);
                }
            }
        }
    }
}
