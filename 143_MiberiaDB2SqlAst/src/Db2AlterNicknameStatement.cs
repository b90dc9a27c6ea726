/*
 * Models a DB2 ALTER NICKNAME statement as a syntax-tree node with five children: the ALTER
 * keyword, the NICKNAME keyword, a name, optional option actions and a sequence of required
 * statements. The internal constructors check the required children for null and then hand off to
 * protected constructors that only assign fields. Further protected constructors build error nodes
 * from a location or raw text. GetSlot, Replace and the nested Serializer all walk the children in
 * the same fixed order. The nested Builder collects edits and either copies an origin node through
 * Copy or creates a new node through Db2Emit.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Generic;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.DB2.Sql.Ast
{
public class Db2AlterNicknameStatement : SqlAlterStatement, IDb2Ast {
    /// <summary>
    /// Set from Db2LanguageServices.InitToken in the static constructor; every instance constructor
    /// calls AssertReady on it before touching fields.
    /// </summary>
    private static readonly Zenletia.Common.Nil InitToken;
    /// <summary>
    /// Created on first read of the Factory property and reused afterwards.
    /// </summary>
    private static NodeFactory factory;
    /// <summary>
    /// Returned by Serializer.Key so serialized data can be matched back to this node type.
    /// </summary>
    private const long uniqueKey = 639276723740032979L;
    /// <summary>
    /// Identifies the language specific type of this tree node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AlterNicknameStatement; } }
    public readonly SqlKeyword Alter;
    public readonly Db2Keyword NICKNAME;
    public readonly SqlName Name;
    /// <summary>
    /// An Option rather than a reference, so it is never null; an empty Option means the clause has
    /// no option actions.
    /// </summary>
    public readonly Option<Db2AlterNicknameOptionClause> OptionActions;
    public readonly Sequence<Db2AlterNicknameRequiredStatements> RequiredStatements;
    /// <summary>The name for this node type.</summary>
    public const string NodeName = "AlterNicknameStatement";
    
    public override ElementKind GetElementKind() {
        return ElementKind.AlterNickname;
    }
    
    /// <summary>
    /// MemberValidation runs inside the conditional and either throws or returns true, so alter
    /// always passes through unchanged. The trailing 0 selects the protected overload that assigns
    /// the fields.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameStatement(SqlKeyword alter, Db2Keyword nICKNAME, SqlName name, Option<Db2AlterNicknameOptionClause> optionActions, Sequence<Db2AlterNicknameRequiredStatements> requiredStatements)
        : this(MemberValidation(alter, nICKNAME, name, requiredStatements) ? alter : null, nICKNAME, name, optionActions, requiredStatements, 0) {
        
    }
    
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword alter, Db2Keyword nICKNAME, SqlName name, Sequence<Db2AlterNicknameRequiredStatements> requiredStatements) {
        // Reports only the first null member, checked in the order Alter, NICKNAME, Name,
        // RequiredStatements; with alter set and name null the parameter name is "Name".
        // OptionActions is not checked because it cannot be null.
        var s = alter == null? "Alter" : nICKNAME == null? "NICKNAME" : name == null? "Name" : requiredStatements == null? "RequiredStatements" : null;
        if(s != null) {
            throw new ArgumentNullException(s, "Db2AlterNicknameStatement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns without validation; Serializer.CreateObject uses this overload, so deserialized
    /// children are stored exactly as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameStatement(SqlKeyword alter, Db2Keyword nICKNAME, SqlName name, Option<Db2AlterNicknameOptionClause> optionActions, Sequence<Db2AlterNicknameRequiredStatements> requiredStatements, int __filler)
        : base(0) {
        
        InitToken.AssertReady();
        Alter = alter;
        NICKNAME = nICKNAME;
        Name = name;
        OptionActions = optionActions;
        RequiredStatements = requiredStatements;
    }

    /// <summary>
    /// Same validation as the constructor above, but keeps the given source location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameStatement(SqlKeyword alter, Db2Keyword nICKNAME, SqlName name, Option<Db2AlterNicknameOptionClause> optionActions, Sequence<Db2AlterNicknameRequiredStatements> requiredStatements, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(alter, nICKNAME, name, requiredStatements) ? alter : null, nICKNAME, name, optionActions, requiredStatements) {
    }

    /// <summary>
    /// The false passed to the base is the isError flag, marking this as a well-formed node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameStatement(ref LocationInfo locationInfo, SqlKeyword alter, Db2Keyword nICKNAME, SqlName name, Option<Db2AlterNicknameOptionClause> optionActions, Sequence<Db2AlterNicknameRequiredStatements> requiredStatements)
        : base(ref locationInfo, false) {
        
        InitToken.AssertReady();
        Alter = alter;
        NICKNAME = nICKNAME;
        Name = name;
        OptionActions = optionActions;
        RequiredStatements = requiredStatements;
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        
        InitToken.AssertReady();
    }

    /// <summary>
    /// Error node built from raw text, as NodeFactory.CreateErrorNode does; all child fields stay
    /// null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameStatement(Sequence<PlainAtom> text)
        : base(text) {
        
        InitToken.AssertReady();
    }

    /// <summary>
    /// Error node with a location only (isError true); child fields stay null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        
        InitToken.AssertReady();
    }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameStatement(PlainAtom node)
        : base(node) {
        
        InitToken.AssertReady();
    }
    
    /// <summary>
    /// Must equal the number of cases GetSlot handles, which is indexes 0 to 4.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Option and Sequence children fill the slot themselves, so an empty option or sequence is
    /// handled by those types. Any index outside 0..4 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
        switch(index) {
        case 0:
            return slot.Fill(Alter);
        case 1:
            return slot.Fill(NICKNAME);
        case 2:
            return slot.Fill(Name);
        case 3:
            return OptionActions.Fill(ref slot);
        case 4:
            return RequiredStatements.Fill(ref slot);
        }
        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    public static Factory<Db2AlterNicknameStatement, Db2AlterNicknameStatement.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
    
    /// <summary>
    /// Omitted arguments keep this node's values, and Alter and NICKNAME are always reused. The
    /// option parameter is nullable so that "keep" (null) is distinct from "clear" (an empty
    /// Option). For example, Copy(name: n) gives a node with n and the same option actions and
    /// statements.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameStatement Copy(
        SqlName name = null,
        Option<Db2AlterNicknameOptionClause>? optionActions = null,
        Sequence<Db2AlterNicknameRequiredStatements> requiredStatements = null,
        ICopyTrackerTokenSource trackerTokenSource = null) {
        var res = Db2Emit.Instance.CreateAlterNicknameStatement(Alter, NICKNAME, name ?? Name, optionActions != null ? optionActions.Value : OptionActions, requiredStatements ?? RequiredStatements);
        // Records the new node as a copy of this one, using the token source when one is given.
        TrackCopy(res, trackerTokenSource);
        return res;
    }
    
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx) {
            // Each child goes through ctx.Apply in slot order, and Db2Emit builds a new node from
            // the results.
            return Db2Emit.Instance.CreateAlterNicknameStatement(ctx.Apply(Alter),ctx.Apply(NICKNAME),ctx.Apply(Name),ctx.Apply(OptionActions),ctx.Apply(RequiredStatements));
    }
    
    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return Db2LanguageServices.Instance; } }

    static Db2AlterNicknameStatement() {
        InitToken = Db2LanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AlterNicknameStatement, Builder> {
        protected override Db2AlterNicknameStatement CreateErrorNode(ref LocationInfo location) {
            return new Db2AlterNicknameStatement(ref location);
        }
        protected override Db2AlterNicknameStatement CreateErrorNode(Sequence<PlainAtom> text) {
            return new Db2AlterNicknameStatement(text);
        }
        public override Builder CreateBuilder(Db2AlterNicknameStatement node) { return new Builder(node); }
    }
    /// <summary>
    /// Exported through MEF as an ISerializerDelegate so a composition container can discover it;
    /// Key ties it to this node type.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterNicknameStatement> {
        public override long Key { get { return uniqueKey; } }
        /// <summary>
        /// The write order must match the read order in CreateObject, or children would be cast to
        /// the wrong types.
        /// </summary>
        protected override void WriteChildren(Db2AlterNicknameStatement node, SerializerContext ctx) {
            ctx.Write(node.Alter);
            ctx.Write(node.NICKNAME);
            ctx.Write(node.Name);
            node.OptionActions.Serialize(ctx);
            node.RequiredStatements.Serialize(ctx);
        }
        protected override Db2AlterNicknameStatement CreateObject(SerializerContext ctx) {
            return new Db2AlterNicknameStatement((SqlKeyword)ctx.Read(),(Db2Keyword)ctx.Read(),(SqlName)ctx.Read(),Option<Db2AlterNicknameOptionClause>.Read(ctx),Sequence<Db2AlterNicknameRequiredStatements>.Read(ctx),0);
        }
    }
    /// <summary>
    /// Only Name, OptionActions and RequiredStatements are editable. Alter and NICKNAME come from
    /// the origin on copy, or are left to Db2Emit when building from scratch.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2AlterNicknameStatement> {
        private Member<SqlName> name;
        private Member<Db2AlterNicknameOptionClause> optionActions;
        private Sequence<Db2AlterNicknameRequiredStatements> requiredStatements;
        /// <summary>
        /// Created lazily from requiredStatements; while it exists, BuildImpl prefers its output
        /// over the stored sequence.
        /// </summary>
        private SequenceBuilder<Db2AlterNicknameRequiredStatements> requiredStatementsBuilder;
        /// <summary>
        /// The option member is set only when the origin's Option has a value, so an empty option
        /// stays unset.
        /// </summary>
        public Builder(Db2AlterNicknameStatement origin = null) : base(origin) {
            if(origin != null) {
                name.Value = origin.Name;
                if(origin.OptionActions.HasValue) optionActions.Value = origin.OptionActions.Value;
                requiredStatements = origin.RequiredStatements;
            }
        }
        public override int TypeId { get { return Db2Constants.AlterNicknameStatement;  } }
        public SqlName Name {
            get { return name.Value; }
            // Null is rejected here, unlike OptionActions, whose setter has no null check.
            set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
        }
        public TBuilder GetNameBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : SqlName
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref name);
        }
        public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : SqlName {
            name.SetBuilder(builder, this);
        }
	    /// <summary>
	    /// Exposes the name member by reference through a proxy, so callers can read or replace it
	    /// in place.
	    /// </summary>
	    public MemberProxy<SqlName> GetNameSlot() { return CreateMemberProxy<Builder,SqlName>(this, (Builder b)=>ref b.name); }
        public Db2AlterNicknameOptionClause OptionActions {
            get { return optionActions.Value; }
            set { optionActions.SetValue(value, this); }
        }
        public TBuilder GetOptionActionsBuilder<TNode,TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
        where TNode : Db2AlterNicknameOptionClause
        where TBuilder : BaseBuilder, IAstBuilder<TNode> {
            return GetBuilder(factory, ref optionActions);
        }
        public Db2AlterNicknameOptionClause.Builder GetOptionActionsBuilder() {
            return GetOptionActionsBuilder(Db2AlterNicknameOptionClause.Factory);
        }
        public void SetOptionActionsBuilder<TNode>(IAstBuilder<TNode> builder)
        where TNode : Db2AlterNicknameOptionClause {
            optionActions.SetBuilder(builder, this);
        }
	    public MemberProxy<Db2AlterNicknameOptionClause> GetOptionActionsSlot() { return CreateMemberProxy<Builder,Db2AlterNicknameOptionClause>(this, (Builder b)=>ref b.optionActions); }
        /// <summary>
        /// The first access seeds the builder from the current sequence.
        /// </summary>
        public SequenceBuilder<Db2AlterNicknameRequiredStatements> RequiredStatementsBuilder {
            get {
                return requiredStatementsBuilder ?? (requiredStatementsBuilder = CreateSequenceBuilder(requiredStatements));
            }
        }
        public Sequence<Db2AlterNicknameRequiredStatements> RequiredStatements {
            get { return requiredStatements; }
            // Discards any sequence builder, so edits made through RequiredStatementsBuilder
            // before this assignment are lost.
            set {
                requiredStatements = value;
                SetModified();
                requiredStatementsBuilder = null;
            }
        }
        /// <summary>
        /// For each child, a nested builder's output wins over a stored value. Without an origin,
        /// an ArgumentNullException from Db2Emit, such as for a missing name, is turned into a
        /// missing-member exception.
        /// </summary>
        protected override Db2AlterNicknameStatement BuildImpl() {
            if (Origin != null) {
                return Origin.Copy(name.GetValue(),Option.New<Db2AlterNicknameOptionClause>(optionActions.Builder?.Build() ?? optionActions.Value),requiredStatementsBuilder?.Build() ?? requiredStatements,CopyTrackerToken);
            }
            try {
                return Db2Emit.Instance.AlterNicknameStatement(name.GetValue(),optionActions.Builder?.Build() ?? optionActions.Value,requiredStatementsBuilder?.Build() ?? requiredStatements,this.Comments);
            }
            catch (ArgumentNullException ex) {
                throw GetMissingMemberException(ex);
            }
        }
    }
}
}
