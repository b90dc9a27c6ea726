/*
 * Builds PostgreSQL INSERT INTO body nodes: an ANSI insert body extended with an optional
 * correlation name, ON CONFLICT clause and RETURNING clause. The internal constructors null-check
 * the insertion target and then chain to protected constructors. Those pass the shared ANSI
 * members to the base and set the three PG fields; other constructors build error nodes from a
 * location or raw text. GetSlot, the serializer and Replace all visit the six children in one
 * source order, and Copy and Replace rebuild nodes through PgEmit. The nested Builder keeps a
 * value or a nested builder per member, and BuildImpl turns them into a node, going through Copy
 * when it started from an existing node.
 */
namespace Miberia.Pg.Sql.Ast;

using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

// PG Extension: INSERT INTO ... INSERT body with PG clauses:
//   INSERT INTO target [AS alias]
//   { VALUES rows | SELECT... | DEFAULT VALUES }
//   [ON CONFLICT ...]
//   [RETURNING ...]
public class PgInsertIntoBody : SqlInsertIntoBody
{
    public new const string NodeName = "InsertIntoBody";

    /// <summary>
    /// Filled once by the static constructor and read by every instance constructor, so that
    /// PgLanguageServices.InitToken is evaluated before the first node of this type exists.
    /// </summary>
    private static readonly Nil InitToken;

    // PgInsertIntoBody : SqlInsertIntoBody (INSERT INTO target BODY).
    // PG adds CorrelationName, OnConflictClause and Returning.
    [Compound.After("InsertionTarget")]
    public readonly Option<SqlAsCorrelationName> CorrelationName;
    [Compound.After("InsertBody")]
    public readonly Option<PgOnConflictClause>   OnConflictClause;
    /// <summary>
    /// Returning comes last, matching slot index 5 and the last value written by the serializer.
    /// </summary>
    [Last]
    public readonly Option<PgReturningClause>    Returning;

    static PgInsertIntoBody()
    {
        InitToken = PgLanguageServices.InitToken;
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlInsertionTarget insertionTarget)
    {
        // Returns true or throws, so it can sit inside a constructor initializer's conditional. On
        // success the caller's `into` always passes through unchanged, and a null target throws
        // ArgumentNullException naming InsertionTarget.
        var paramName = insertionTarget == null ? "InsertionTarget" : null;
        if (paramName != null) throw new ArgumentNullException(paramName, "PgInsertIntoBody must not contain null members.");
        return true;
    }

    /// <summary>
    /// Validates the target, then chains to the protected overload; the trailing 0 only fills
    /// __filler to select that overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlAsCorrelationName> correlationName, Option<SqlInsertIntoValues> insertBody, Option<PgOnConflictClause> onConflictClause, Option<PgReturningClause> returning) : this(MemberValidation(insertionTarget) ? into : default, insertionTarget, correlationName, insertBody, onConflictClause, returning, 0) { }

    /// <summary>
    /// Same validation as above, but routes to the overload that also records the source location
    /// passed by reference.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal PgInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlAsCorrelationName> correlationName, Option<SqlInsertIntoValues> insertBody, Option<PgOnConflictClause> onConflictClause, Option<PgReturningClause> returning, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(insertionTarget) ? into : default, insertionTarget, correlationName, insertBody, onConflictClause, returning) { }

    /// <summary>
    /// Does no null check itself; the serializer's CreateObject calls this overload directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgInsertIntoBody(Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlAsCorrelationName> correlationName, Option<SqlInsertIntoValues> insertBody, Option<PgOnConflictClause> onConflictClause, Option<PgReturningClause> returning, int __filler) 
        : base(into, insertionTarget, insertBody, 0) 
    {
        _ = InitToken;
        this.CorrelationName = correlationName;
        this.OnConflictClause = onConflictClause;
        this.Returning = returning;
    }

 
    /// <summary>
    /// Location-aware counterpart of the constructor above; the base receives the location and the
    /// three ANSI members.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgInsertIntoBody(ref LocationInfo locationInfo, Option<SqlKeyword> into, SqlInsertionTarget insertionTarget, Option<SqlAsCorrelationName> correlationName, Option<SqlInsertIntoValues> insertBody, Option<PgOnConflictClause> onConflictClause, Option<PgReturningClause> returning)
        : base(ref locationInfo, into, insertionTarget, insertBody)
    {
        _ = InitToken;
        this.CorrelationName = correlationName;
        this.OnConflictClause = onConflictClause;
        this.Returning = returning;
    }

    /// <summary>
    /// Builds a node flagged as an error through the base constructor, with none of the PG members
    /// set.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected PgInsertIntoBody(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) { _ = InitToken; }

    /// <summary>
    /// Error node built from raw text; NodeFactory uses it for unparsable input.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal PgInsertIntoBody(Sequence<PlainAtom> text)
        : base(text) { _ = InitToken; }

        /// <summary>
        /// Location-only error node: passes true as isError to the base, and
        /// NodeFactory.CreateErrorNode(ref LocationInfo) calls it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgInsertIntoBody(ref LocationInfo locationInfo) 
            : base(ref locationInfo, true) { _ = InitToken; }
 


    [ExcludeFromCodeCoverage]
    protected PgInsertIntoBody(PlainAtom node) : base(node) { _ = InitToken; }

    
    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return PgConstants.InsertIntoBody; } }

    
    [ExcludeFromCodeCoverage]
    protected override int GetSlot( int index, ref Slot slot ) 
    {
        // Slot indexes follow source order: INTO keyword, target, alias, body, ON CONFLICT,
        // RETURNING. InsertionTarget is required and fills the slot directly, while the Option
        // members fill it themselves. Index 6 or higher throws.
        switch( index )
        {
            case 0: return Into.Fill(ref slot);
            case 1: return slot.Fill(InsertionTarget);
            case 2: return CorrelationName.Fill(ref slot);
            case 3: return InsertBody.Fill(ref slot);
            case 4: return OnConflictClause.Fill(ref slot);
            case 5: return Returning.Fill(ref slot);
            default: throw new ArgumentException("Index out of bounds");
        }
    } 
 
    
    /// <summary>
    /// Must equal the number of cases handled in GetSlot.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 6; } }

    
    [ExcludeFromCodeCoverage]
    public static Factory<PgInsertIntoBody, Builder> Factory
    {
        // Creates the factory on first access and then returns the cached instance.
        get { return factory ?? (factory = new NodeFactory()); }
    }

    private static NodeFactory factory;
    /// <summary>
    /// Returned as Serializer.Key.
    /// </summary>
    private const  long uniqueKey = 639276723732067720L;

    [ExcludeFromCodeCoverage]
    public PgInsertIntoBody Copy(bool? into = null, SqlInsertionTarget insertionTarget = null, Option<SqlAsCorrelationName>? correlationName = null, Option<SqlInsertIntoValues>? insertBody = null, Option<PgOnConflictClause>? onConflictClause = null, Option<PgReturningClause>? returning = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // into is tri-state. Null keeps the current Into; true sets the INTO keyword; false
        // removes it. For example, Copy(into: false) on a node written with INTO yields one
        // without it.
        Option<SqlKeyword> intoKeyword = Into;
        if (into.HasValue)
        {
            if (into.Value)
                intoKeyword = (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Into;
            else
                intoKeyword = (Option<SqlKeyword>)Option.Empty;
        }

        // For the other members, null keeps the current value. A supplied Option, even an empty
        // one, replaces it, because those parameters are nullable Options.
        var copy = PgEmit.Instance.CreateInsertIntoBody(intoKeyword, insertionTarget ?? InsertionTarget, correlationName ?? CorrelationName, insertBody ?? InsertBody, onConflictClause ?? OnConflictClause, returning ?? Returning);
        // Registers the new node as a copy of this one through the optional tracker token source.
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Each member passes through the replacer context in slot order, and a fresh node is
        // emitted from the results.
        return PgEmit.Instance.CreateInsertIntoBody(ctx.Apply<SqlKeyword>(Into), ctx.Apply<SqlInsertionTarget>(InsertionTarget), ctx.Apply<SqlAsCorrelationName>(CorrelationName), ctx.Apply<SqlInsertIntoValues>(InsertBody), ctx.Apply<PgOnConflictClause>(OnConflictClause), ctx.Apply<PgReturningClause>(Returning));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return PgLanguageServices.Instance; } }

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<PgInsertIntoBody, Builder>
    {
        protected override PgInsertIntoBody CreateErrorNode(ref LocationInfo location)
        {
            // Called for errors known only by location; yields a node flagged as an error.
            return new PgInsertIntoBody(ref location);
        }

        protected override PgInsertIntoBody CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new PgInsertIntoBody(text);
        }

        public override Builder CreateBuilder(PgInsertIntoBody node)
        {
            return new Builder(node);
        }
    }

    [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<PgInsertIntoBody>
    {
        public override long Key
        {
            get { return uniqueKey; }
        }

        
        protected override void WriteChildren(PgInsertIntoBody node, SerializerContext ctx)
        {
            // Write order must stay identical to the read order in CreateObject, or members would
            // be read into the wrong fields.
            node.Into.Serialize(ctx);
            ctx.Write(node.InsertionTarget);
            node.CorrelationName.Serialize(ctx);
            node.InsertBody.Serialize(ctx);
            node.OnConflictClause.Serialize(ctx);
            node.Returning.Serialize(ctx);
        }

        protected override PgInsertIntoBody CreateObject(SerializerContext ctx) 
        {
            // Reads in the write order and uses the __filler constructor, so no MemberValidation
            // runs on the deserialized target.
            return new PgInsertIntoBody(Option<SqlKeyword>.Read(ctx), (SqlInsertionTarget)ctx.Read(), Option<SqlAsCorrelationName>.Read(ctx), Option<SqlInsertIntoValues>.Read(ctx), Option<PgOnConflictClause>.Read(ctx), Option<PgReturningClause>.Read(ctx), 0);
        }
    }

    /// <summary>
    /// Builder for <see cref="PgInsertIntoBody"/>.
    /// </summary>
 
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<PgInsertIntoBody>
    {
        /// <summary>
        /// Null means "not set", which on the Copy path keeps the origin's Into.
        /// </summary>
        private bool? into;
        private BaseBuilder.Member<SqlInsertionTarget> insertionTarget;
        private BaseBuilder.Member<SqlAsCorrelationName> correlationName;
        private BaseBuilder.Member<SqlInsertIntoValues> insertBody;
        private BaseBuilder.Member<PgOnConflictClause> onConflictClause;
        private BaseBuilder.Member<PgReturningClause> returning;

        public Builder(PgInsertIntoBody origin = null) : base(origin) 
        {
            if(origin != null) 
            {
                // Becomes true only when the origin has INTO; otherwise it stays null, and
                // BuildImpl's Copy keeps the origin's absent keyword.
                if(origin.Into.HasValue)
                    this.into = origin.Into.HasValue;
                // Copied unconditionally because the target is a required member.
                this.insertionTarget.Value = origin.InsertionTarget;
                if(origin.CorrelationName.HasValue)
                    this.correlationName.Value = origin.CorrelationName.Value;
                if(origin.InsertBody.HasValue)
                    this.insertBody.Value = origin.InsertBody.Value;
                if(origin.OnConflictClause.HasValue)
                    this.onConflictClause.Value = origin.OnConflictClause.Value;
                if(origin.Returning.HasValue)
                    this.returning.Value = origin.Returning.Value;
            }
        }

        public override int TypeId { get { return PgConstants.InsertIntoBody; } }

        public bool? Into
        {
            get { return this.into; }
            // SetModified records the change on this builder.
            set { this.into = value; SetModified(); }
        }

        public SqlInsertionTarget InsertionTarget
        {
            get { return this.insertionTarget.Value; }
            // The required target is rejected at once on null, unlike the optional members, whose
            // setters accept null.
            set { this.insertionTarget.SetValue( value ?? throw new ArgumentNullException("value", "InsertionTarget value can't be null."), this ); }
        }

        public TBuilder GetInsertionTargetBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlInsertionTarget where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Returns a nested builder for the target made through the given factory and held in
            // the member. BuildImpl prefers a member's builder over its plain Value.
            return ((IBaseBuilder)this).GetBuilder(factory, ref insertionTarget );
        }

        public void SetInsertionTargetBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlInsertionTarget
        {
            insertionTarget.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<SqlInsertionTarget> GetInsertionTargetSlot()
        {
            // The static lambda returns a ref to the field, so the proxy reads and writes this
            // builder's member in place.
            return CreateMemberProxy(this, static (Builder builder) => ref builder.insertionTarget);
        }

        public SqlAsCorrelationName CorrelationName
        {
            get { return this.correlationName.Value; }
            set { this.correlationName.SetValue( value, this ); }
        }

        public TBuilder GetCorrelationNameBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlAsCorrelationName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref correlationName );
        }

        public void SetCorrelationNameBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlAsCorrelationName
        {
            correlationName.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<SqlAsCorrelationName> GetCorrelationNameSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.correlationName);
        }

        public SqlInsertIntoValues InsertBody
        {
            get { return this.insertBody.Value; }
            set { this.insertBody.SetValue( value, this ); }
        }

        public TBuilder GetInsertBodyBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : SqlInsertIntoValues where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref insertBody );
        }

        public void SetInsertBodyBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : SqlInsertIntoValues
        {
            insertBody.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<SqlInsertIntoValues> GetInsertBodySlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.insertBody);
        }

        public PgOnConflictClause OnConflictClause
        {
            get { return this.onConflictClause.Value; }
            set { this.onConflictClause.SetValue( value, this ); }
        }

        public TBuilder GetOnConflictClauseBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : PgOnConflictClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref onConflictClause );
        }

        /// <summary>
        /// Shortcut for the generic overload using PgOnConflictClause's own factory.
        /// </summary>
        public PgOnConflictClause.Builder GetOnConflictClauseBuilder()
        {
            return GetOnConflictClauseBuilder<PgOnConflictClause, PgOnConflictClause.Builder>(PgOnConflictClause.Factory);
        }

        public void SetOnConflictClauseBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : PgOnConflictClause
        {
            onConflictClause.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<PgOnConflictClause> GetOnConflictClauseSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.onConflictClause);
        }

        public PgReturningClause Returning
        {
            get { return this.returning.Value; }
            set { this.returning.SetValue( value, this ); }
        }

        public TBuilder GetReturningBuilder<TNode, TBuilder>( IBuilderFactory<TNode, TBuilder> factory ) where TNode : PgReturningClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref returning );
        }

        public PgReturningClause.Builder GetReturningBuilder()
        {
            // Shortcut for the generic overload using PgReturningClause's own factory.
            return GetReturningBuilder<PgReturningClause, PgReturningClause.Builder>(PgReturningClause.Factory);
        }

        public void SetReturningBuilder<TNode>( IAstBuilder<TNode> builder ) where TNode : PgReturningClause
        {
            returning.SetBuilder( builder, this );
        }

        public Zenletia.Common.AST.MemberProxy<PgReturningClause> GetReturningSlot()
        {
            return CreateMemberProxy(this, static (Builder builder) => ref builder.returning);
        }

        protected override PgInsertIntoBody BuildImpl() 
        {
            // With an origin, every optional member is passed to Copy as a non-null Option built
            // from the member's builder or value. These members therefore reflect the builder's
            // state rather than the origin's, and only into can fall back to the origin. Comments
            // are passed only on the path below.
            if (Origin != null) return Origin.Copy(into: this.into, insertionTarget: this.insertionTarget.GetValue(), correlationName: Zenletia.Common.AST.Option.New(this.correlationName.Builder?.Build() ?? this.correlationName.Value), insertBody: Zenletia.Common.AST.Option.New(this.insertBody.Builder?.Build() ?? this.insertBody.Value), onConflictClause: Zenletia.Common.AST.Option.New(this.onConflictClause.Builder?.Build() ?? this.onConflictClause.Value), returning: Zenletia.Common.AST.Option.New(this.returning.Builder?.Build() ?? this.returning.Value), trackerTokenSource: CopyTrackerToken);
            
            try
            {
                // Without an origin, the node is emitted fresh; each optional member again takes
                // its nested builder's result first, then its plain value.
                return PgEmit.Instance.InsertIntoBody(
                    this.insertionTarget.GetValue(), 
                    into: into, 
                    correlationName: this.correlationName.Builder?.Build() ?? this.correlationName.Value, 
                    insertBody: this.insertBody.Builder?.Build() ?? this.insertBody.Value, 
                    onConflictClause: this.onConflictClause.Builder?.Build() ?? this.onConflictClause.Value, 
                    returning: this.returning.Builder?.Build() ?? this.returning.Value, 
                    comments: Comments 
                );
            }
            catch( ArgumentNullException argEx )
            {
                // An ArgumentNullException raised while emitting, such as one for a required
                // member left unset, is rethrown as the exception GetMissingMemberException
                // produces.
                throw GetMissingMemberException(argEx);
            }
        }
    }
}
