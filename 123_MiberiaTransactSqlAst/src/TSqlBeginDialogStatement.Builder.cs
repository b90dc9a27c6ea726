/*
 * Provides the mutable builder for BEGIN DIALOG statement nodes. It starts empty or is seeded from
 * an existing node, and lets callers set each replaceable member directly or through a nested
 * sub-builder. BuildImpl then turns that state back into an immutable node. The BEGIN, DIALOG,
 * FROM and SERVICE keywords are not held here; when there is an origin, its Copy carries them
 * over. Each member field is a Member<T> that holds either a value or a sub-builder, and BuildImpl
 * is where the optional members' sub-builders are built.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using MNode = TSqlBeginDialogStatement;
using AST = Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

/// <exclude />
public partial class TSqlBeginDialogStatement
{
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<MNode>
    {
        /// <summary>
        /// Tri-state flag for the CONVERSATION keyword, read by the origin's Copy: null keeps the
        /// origin's choice, true requests the keyword and false drops it.
        /// </summary>
        bool? conversation;
        private Member<SqlName> dialogHandle;
        private Member<SqlName> serviceName;
        private Member<TSqlBeginDialogToService> toService;
        private Member<TSqlOnContract> onContract;
        private Member<TSqlBeginDialogWith> beginDialogWith;

        /// <summary>
        /// Initializes a new instance of the <see cref="MNode.Builder"/> class.
        /// </summary>
        public Builder(MNode origin = null)
            : base(origin)
        {
            // Seeding copies the origin's members so that BuildImpl, which rebuilds through Copy
            // on the origin, reproduces the node when nothing is changed.
            if (origin != null)
            {
                // Only a present keyword is recorded, and it is recorded as true. An absent one
                // leaves the flag null, which Copy treats as keeping the origin's empty
                // Conversation.
                if (origin.Conversation.HasValue)
                    this.conversation = origin.Conversation.HasValue;

                dialogHandle.Value = origin.DialogHandle;
                serviceName.Value = origin.ServiceName;
                toService.Value = origin.ToService;

                // Optional members are copied only when the origin has them, so their slots stay
                // unset otherwise.
                if (origin.OnContract.HasValue)
                {
                    onContract.Value = origin.OnContract.Value;
                }

                if (origin.BeginDialogWith.HasValue)
                {
                    beginDialogWith.Value = origin.BeginDialogWith.Value;
                }
            }
        }

        /// <summary>
        /// Gets the unique int id associated with this type combination.
        /// </summary>
        public override int TypeId
        {
            get { return TSqlConstants.BeginDialogStatement; }
        }

        /// <summary>
        /// Any assignment, null included, marks the builder modified through SetModified.
        /// </summary>
        public bool? Conversation
        {
            get { return conversation; }
            set { conversation = value; this.SetModified(); }
        }

        public SqlName DialogHandle
        {
            get { return dialogHandle.Value; }
            // This is a required member, so a null assignment throws at once instead of failing
            // later in BuildImpl.
            set { dialogHandle.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DialogHandle value can't be null."), this); }
        }

        /// <summary>
        /// Delegates to the shared GetBuilder helper, passing the field by ref so the helper reads
        /// and updates the slot held in this builder.
        /// </summary>
        public TBuilder GetDialogHandleBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dialogHandle);
        }
        public void SetDialogHandleBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => dialogHandle.SetBuilder(builder, this); 
        /// <summary>
        /// The proxy reaches the field through a static ref-returning lambda, so it captures no
        /// state and works on the live field of the given builder.
        /// </summary>
        public MemberProxy<SqlName> GetDialogHandleSlot() => CreateMemberProxy<MNode.Builder, SqlName>(this, static builder => ref builder.dialogHandle);

        public SqlName ServiceName
        {
            get { return serviceName.Value; }
            set { serviceName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ServiceName value can't be null."), this); }
        }

        public TBuilder GetServiceNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref serviceName);
        }
        public void SetServiceNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName => serviceName.SetBuilder(builder, this); 
        public MemberProxy<SqlName> GetServiceNameSlot() => CreateMemberProxy<MNode.Builder, SqlName>(this, static builder => ref builder.serviceName);

        public TSqlBeginDialogToService ToService
        {
            get { return toService.Value; }
            set { toService.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ToService value can't be null."), this); }
        }

        public TBuilder GetToServiceBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlBeginDialogToService where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref toService);
        }
        public void SetToServiceBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlBeginDialogToService => toService.SetBuilder(builder, this); 
        public MemberProxy<TSqlBeginDialogToService> GetToServiceSlot() => CreateMemberProxy<MNode.Builder, TSqlBeginDialogToService>(this, static builder => ref builder.toService);

        public TSqlOnContract OnContract
        {
            get { return onContract.Value; }
            // This member is optional, so null is accepted here, unlike the required members.
            set { onContract.SetValue(value, this); }
        }

        public TBuilder GetOnContractBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlOnContract where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref onContract);
        }
        public void SetOnContractBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlOnContract => onContract.SetBuilder(builder, this); 
        public MemberProxy<TSqlOnContract> GetOnContractSlot() => CreateMemberProxy<MNode.Builder, TSqlOnContract>(this, static builder => ref builder.onContract);

        public TSqlBeginDialogWith BeginDialogWith
        {
            get { return beginDialogWith.Value; }
            set { beginDialogWith.SetValue(value, this); }
        }

        public TBuilder GetBeginDialogWithBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TSqlBeginDialogWith where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref beginDialogWith);
        }

        /// <summary>
        /// Gets the <see cref="TSqlBeginDialogWith.Builder"/> builder associated with this instance. If the builder did not exist it will be created.
        /// </summary>
        public TSqlBeginDialogWith.Builder GetBeginDialogWithBuilder()
        {
            return this.GetBeginDialogWithBuilder<TSqlBeginDialogWith, TSqlBeginDialogWith.Builder>(TSqlBeginDialogWith.Factory);
        }
        public void SetBeginDialogWithBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TSqlBeginDialogWith => beginDialogWith.SetBuilder(builder, this); 
        public MemberProxy<TSqlBeginDialogWith> GetBeginDialogWithSlot() => CreateMemberProxy<MNode.Builder, TSqlBeginDialogWith>(this, static builder => ref builder.beginDialogWith);

        /// <summary>
        /// There are two paths. With an origin, the node is rebuilt by Copy, so tokens such as
        /// BEGIN and FROM are reused. Without one, a new node is emitted from the builder's members
        /// alone.
        /// </summary>
        protected override MNode BuildImpl()
        {
            if (Origin != null)
            {
                // For the optional members, a pending sub-builder takes precedence over a stored
                // value. Its Build runs here, so nested builders are materialized only at this
                // point.
                return Origin.Copy(
                    conversation: conversation,
                    dialogHandle: dialogHandle.GetValue(),
                    serviceName: serviceName.GetValue(),
                    toService: toService.GetValue(),
                    onContract: AST::Option.New<TSqlOnContract>((onContract.Builder as AST::IBuilder<TSqlOnContract>)?.Build() ?? onContract.Value),
                    beginDialogWith: AST::Option.New<TSqlBeginDialogWith>((beginDialogWith.Builder as AST::IBuilder<TSqlBeginDialogWith>)?.Build() ?? beginDialogWith.Value),
                    trackerTokenSource: CopyTrackerToken);
            }

            // An ArgumentNullException raised while emitting the new node is converted into the
            // exception produced by GetMissingMemberException.
            try
            {
                return TSqlEmit.Instance.BeginDialogStatement(
                    dialogHandle: dialogHandle.GetValue(),
                    serviceName: serviceName.GetValue(),
                    toService: toService.GetValue(),
                    conversation: conversation,
                    onContract: (onContract.Builder as AST::IBuilder<TSqlOnContract>)?.Build() ?? onContract.Value,
                    beginDialogWith: (beginDialogWith.Builder as AST::IBuilder<TSqlBeginDialogWith>)?.Build() ?? beginDialogWith.Value,
                    comments: Comments);
            }
            catch (ArgumentNullException e)
            {
                throw GetMissingMemberException(e);
            }
        }

    }
}
