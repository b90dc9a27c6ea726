/*
 * Defines the immutable AST node for a T-SQL BEGIN DIALOG statement, holding ten child slots from
 * the BEGIN keyword to the optional WITH clause. Internal constructors check that the seven
 * required children are non-null before storing them. Protected constructors store children
 * without checks or create error nodes from a location or raw text. GetSlot and SlotCount expose
 * the children by index, while Copy and Replace produce new nodes through TSqlEmit. The lazily
 * created NodeFactory supplies error nodes and Builder instances.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using AST = Zenletia.Common.AST;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// Represents a BEGIN DIALOG statement in Microsoft SQL Server.
/// </summary>
[Category("DML", true, false)]
[GrammarElement("BEGIN DIALOG CONVERSATION", true, false)]
public partial class TSqlBeginDialogStatement : SqlStat, ISqlTopLevelStatement, ITSqlAst
{
    /// <summary>
    /// The slots follow source order: BEGIN, DIALOG, optional CONVERSATION, the dialog handle,
    /// FROM, SERVICE, the service name, the TO SERVICE part, then the optional ON CONTRACT and WITH
    /// clauses. GetSlot, the serializer and Replace all follow this order.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly SqlKeyword Begin;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly TSqlKeyword Dialog;
    /// <summary>
    /// An empty Option, rather than null, marks the CONVERSATION keyword as absent.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly Option<TSqlKeyword> Conversation;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly SqlName DialogHandle;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly SqlKeyword From;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly TSqlKeyword Service;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly SqlName ServiceName;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly TSqlBeginDialogToService ToService;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly Option<TSqlOnContract> OnContract;
    [SuppressMessage("Microsoft.Design", "CA1051:DoNotDeclareVisibleInstanceFields", Justification = "AST slots must be visible")]
    public readonly Option<TSqlBeginDialogWith> BeginDialogWith;

    public const string NodeName = "BeginDialogStatement";

    /// <exclude/>
    private static readonly Zenletia.Common.Nil InitToken = TSqlLanguageServices.InitToken;

    private static NodeFactory factory;

    /// <summary>
    /// Validates first, then chains to the unchecked constructor. MemberValidation runs while the
    /// first argument is evaluated, so it throws before any field is assigned. Otherwise it returns
    /// true, which makes the ternary always pass begin through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlBeginDialogStatement(
        SqlKeyword begin,
        TSqlKeyword dialog,
        Option<TSqlKeyword> conversation,
        SqlName dialogHandle,
        SqlKeyword from,
        TSqlKeyword service,
        SqlName serviceName,
        TSqlBeginDialogToService toService,
        Option<TSqlOnContract> onContract,
        Option<TSqlBeginDialogWith> beginDialogWith)
        : this(
            MemberValidation(begin, dialog, dialogHandle, from, service, serviceName, toService) ? begin : null,
            dialog,
            conversation,
            dialogHandle,
            from,
            service,
            serviceName,
            toService,
            onContract,
            beginDialogWith,
            0)
    {
    }

    /// <summary>
    /// Reports only the first null required member, checked in slot order. For example, with both
    /// dialogHandle and from null, the exception names DialogHandle. Conversation, OnContract and
    /// BeginDialogWith are Options and are not checked.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(
        SqlKeyword begin,
        TSqlKeyword dialog,
        SqlName dialogHandle,
        SqlKeyword from,
        TSqlKeyword service,
        SqlName serviceName,
        TSqlBeginDialogToService toService)
    {
        string missing =
            begin is null ? nameof(Begin) :
            dialog is null ? nameof(Dialog) :
            dialogHandle is null ? nameof(DialogHandle) :
            from is null ? nameof(From) :
            service is null ? nameof(Service) :
            serviceName is null ? nameof(ServiceName) :
            toService is null ? nameof(ToService) :
            null;

        if (missing != null)
        {
            throw new ArgumentNullException(missing, "TSqlBeginDialogStatement must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Stores the members as given, with no validation. __filler only distinguishes this overload
    /// from the validating internal one with the same member list.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBeginDialogStatement(
        SqlKeyword begin,
        TSqlKeyword dialog,
        Option<TSqlKeyword> conversation,
        SqlName dialogHandle,
        SqlKeyword from,
        TSqlKeyword service,
        SqlName serviceName,
        TSqlBeginDialogToService toService,
        Option<TSqlOnContract> onContract,
        Option<TSqlBeginDialogWith> beginDialogWith,
        int __filler)
        : base(0)
    {
        // Reading InitToken forces this type's static initializer, which reads
        // TSqlLanguageServices.InitToken, to have run before the node is built.
        _ = InitToken;
        Begin = begin;
        Dialog = dialog;
        Conversation = conversation;
        DialogHandle = dialogHandle;
        From = from;
        Service = service;
        ServiceName = serviceName;
        ToService = toService;
        OnContract = onContract;
        BeginDialogWith = beginDialogWith;
    }

    /// <summary>
    /// Applies the same validation as the other internal constructor, for nodes that carry source
    /// location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal TSqlBeginDialogStatement(
        SqlKeyword begin,
        TSqlKeyword dialog,
        Option<TSqlKeyword> conversation,
        SqlName dialogHandle,
        SqlKeyword from,
        TSqlKeyword service,
        SqlName serviceName,
        TSqlBeginDialogToService toService,
        Option<TSqlOnContract> onContract,
        Option<TSqlBeginDialogWith> beginDialogWith,
        ref LocationInfo locationInfo)
        : this(
            ref locationInfo,
            MemberValidation(begin, dialog, dialogHandle, from, service, serviceName, toService) ? begin : null,
            dialog,
            conversation,
            dialogHandle,
            from,
            service,
            serviceName,
            toService,
            onContract,
            beginDialogWith)
    {
    }

    /// <summary>
    /// Unchecked counterpart that passes the location to the base with isError false.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBeginDialogStatement(
        ref LocationInfo locationInfo,
        SqlKeyword begin,
        TSqlKeyword dialog,
        Option<TSqlKeyword> conversation,
        SqlName dialogHandle,
        SqlKeyword from,
        TSqlKeyword service,
        SqlName serviceName,
        TSqlBeginDialogToService toService,
        Option<TSqlOnContract> onContract,
        Option<TSqlBeginDialogWith> beginDialogWith)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        Begin = begin;
        Dialog = dialog;
        Conversation = conversation;
        DialogHandle = dialogHandle;
        From = from;
        Service = service;
        ServiceName = serviceName;
        ToService = toService;
        OnContract = onContract;
        BeginDialogWith = beginDialogWith;
    }

    /// <summary>
    /// Lets derived types choose the error flag; no child fields are set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlBeginDialogStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Error node built from raw text, also used by NodeFactory; its children are left unset.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlBeginDialogStatement(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Used by NodeFactory for error nodes at a location. No children are set, so the slot fields
    /// remain null or default.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlBeginDialogStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlBeginDialogStatement(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Connects the generic factory to this type. Error nodes come from the location or text
    /// constructors, and CreateBuilder seeds a Builder from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Zenletia.Common.AST.Factory<TSqlBeginDialogStatement, TSqlBeginDialogStatement.Builder>
    {
        protected override TSqlBeginDialogStatement CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlBeginDialogStatement(ref location);
        }

        protected override TSqlBeginDialogStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlBeginDialogStatement(text);
        }

        public override TSqlBeginDialogStatement.Builder CreateBuilder(TSqlBeginDialogStatement node)
        {
            return new TSqlBeginDialogStatement.Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        // Uses the same constant as Builder.TypeId, tying the node and its builder to one type id.
        get { return TSqlConstants.BeginDialogStatement; }
    }

    /// <summary>
    /// Indexes 0 to 9 map to the fields in declaration order, and optional members fill the slot
    /// through their Option. Any other index throws ArgumentException. SlotCount must stay at 10 in
    /// step with this switch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Begin),
        1 => slot.Fill(Dialog),
        2 => Conversation.Fill(ref slot),
        3 => slot.Fill(DialogHandle),
        4 => slot.Fill(From),
        5 => slot.Fill(Service),
        6 => slot.Fill(ServiceName),
        7 => slot.Fill(ToService),
        8 => OnContract.Fill(ref slot),
        9 => BeginDialogWith.Fill(ref slot),
        _ => throw new ArgumentException("Index out of bounds"),
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 10; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<TSqlBeginDialogStatement, TSqlBeginDialogStatement.Builder> Factory
    {
        // The NodeFactory is created on the first read of Factory and cached in the static field
        // afterwards.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    public TSqlBeginDialogStatement Copy(
        bool? conversation = default,
        SqlName dialogHandle = null,
        SqlName serviceName = null,
        TSqlBeginDialogToService toService = null,
        Option<TSqlOnContract>? onContract = default,
        Option<TSqlBeginDialogWith>? beginDialogWith = default,
        Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // Arguments left at null or default keep the current member. For conversation, true
        // inserts a CONVERSATION keyword and false removes it; for example, Copy(conversation:
        // false) on BEGIN DIALOG CONVERSATION @h yields a node without the keyword. Begin, Dialog,
        // From and Service are always reused. A required member cannot be cleared here, since null
        // means keep.
        TSqlBeginDialogStatement newNode = TSqlEmit.Instance.CreateBeginDialogStatement(
            begin: Begin,
            dialog: Dialog,
            conversation: conversation.HasValue ? (conversation.Value ? (Option<TSqlKeyword>)(TSqlKeyword)Keyword.Conversation : Option.Empty) : Conversation,
            dialogHandle: dialogHandle ?? DialogHandle,
            from: From,
            service: Service,
            serviceName: serviceName ?? ServiceName,
            toService: toService ?? ToService,
            onContract: onContract.HasValue ? onContract.Value : OnContract,
            beginDialogWith: beginDialogWith.HasValue ? beginDialogWith.Value : BeginDialogWith);

        TrackCopy(newNode, trackerTokenSource);

        return newNode;
    }

    [ExcludeFromCodeCoverage]
    protected override AST::Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
    {
        // Rebuilds the node with ctx.Apply run on every child, optional ones included, so the
        // replacer context can swap any child before TSqlEmit creates the new node.
        return TSqlEmit.Instance.CreateBeginDialogStatement(
            begin: ctx.Apply<SqlKeyword>(Begin),
            dialog: ctx.Apply<TSqlKeyword>(Dialog),
            conversation: ctx.Apply<TSqlKeyword>(Conversation),
            dialogHandle: ctx.Apply<SqlName>(DialogHandle),
            from: ctx.Apply<SqlKeyword>(From),
            service: ctx.Apply<TSqlKeyword>(Service),
            serviceName: ctx.Apply<SqlName>(ServiceName),
            toService: ctx.Apply<TSqlBeginDialogToService>(ToService),
            onContract: ctx.Apply<TSqlOnContract>(OnContract),
            beginDialogWith: ctx.Apply<TSqlBeginDialogWith>(BeginDialogWith));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services
    {
        get { return TSqlLanguageServices.Instance; }
    }
}
