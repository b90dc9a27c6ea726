/*
 * Represents a parsed Oracle PL/SQL FORALL statement as an immutable syntax-tree node. The node
 * holds the FORALL keyword, the index name, the IN keyword, the bounds clause, optional SAVE and
 * EXCEPTIONS keywords, and the DML statement the loop drives. The internal constructors check the
 * required members and then chain to protected constructors that only assign fields; the
 * error-node constructors leave every member unset. Tree walks read the seven children by slot
 * number in the same order that the serializer writes them and reads them back. The nested Builder
 * edits members and produces a node either by copying its origin or through OraEmit, which Copy
 * and Replace also use.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast;

/*
PlForAllStatement:  // ANTLR 3
	  Save? Exceptions? FORALL Index=sql_name In boundsClause
	  dmlStatement (Save? Exceptions)?;
*/
#pragma warning disable RS0016 // Add public types and members to the declared API
#pragma warning disable RS0026 // Add public types and members to the declared API

[GrammarElement("FORALL")]
[Category("Statement")]
public class OraPlForAllStatement :
    SqlStat
{
    public const string NodeName = "PlForAllStatement";

    public readonly OraKeyword ForAll;
    public readonly SqlName Index;
    public readonly SqlKeyword In;
    public readonly OraPlBoundsClause BoundsClause;
    /// <summary>
    /// SAVE and EXCEPTIONS are wrapped in Option so that an absent keyword is an empty Option
    /// rather than null; the other members are the ones MemberValidation requires.
    /// </summary>
    public readonly Option<OraKeyword> Save;
    public readonly Option<OraKeyword> Exceptions;
    public readonly ISqlStatement DmlStatement;

    private static readonly Nil InitToken;

    /// <summary>
    /// Copying OraLanguageServices.InitToken makes the first use of this type touch
    /// OraLanguageServices, and every instance constructor reads the copy, so node creation is tied
    /// to this static initializer.
    /// </summary>
    static OraPlForAllStatement()
    {
        InitToken = OraLanguageServices.InitToken;
    }

    /// <summary>
    /// A constructor initializer cannot run statements first, so validation runs inside the
    /// argument list; the ternary always yields forAll because MemberValidation either returns true
    /// or throws. The trailing 0 selects the protected filler overload, which assigns without
    /// checking again.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlForAllStatement(OraKeyword forAll,
        SqlName index,
        SqlKeyword @in,
        OraPlBoundsClause boundsClause,
        Option<OraKeyword> save,
        Option<OraKeyword> exceptions,
        ISqlStatement dmlStatement) :
        this(MemberValidation(forAll, index, @in, boundsClause,
#pragma warning disable RS0016 // Add public types and members to the declared API
            dmlStatement) ? forAll : null, index, @in, boundsClause,
#pragma warning restore RS0016 // Add public types and members to the declared API
            save, exceptions, dmlStatement, 0) {}

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraKeyword forAll,
        SqlName index,
        SqlKeyword @in,
        OraPlBoundsClause boundsClause,
        ISqlStatement dmlStatement)
    {
        // Members are tested in declaration order, so only the first null one is named; with both
        // index and dmlStatement null, the exception names "Index". Save and Exceptions are not
        // checked here.
        var n = forAll == null ? "ForAll" :
            index == null ? "Index" :
            @in == null ? "In" :
            boundsClause == null ? "BoundsClause" :
            dmlStatement == null ? "DmlStatement" :
            null;
        if(n != null) throw new ArgumentNullException(n,
            $"OraPlForAllStatement must not contain null members.");
        return true;
    }

    #region Factory
    /// <summary>
    /// The __filler parameter only gives this overload a distinct signature from the validating
    /// internal one. It assigns members unchecked, and the serializer's CreateObject calls it, so
    /// deserialized nodes skip MemberValidation.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlForAllStatement(OraKeyword forAll,
        SqlName index,
        SqlKeyword @in,
        OraPlBoundsClause boundsClause,
        Option<OraKeyword> save,
        Option<OraKeyword> exceptions,
        ISqlStatement dmlStatement,
#pragma warning disable RS0016 // Add public types and members to the declared API
        int __filler) : base(0)
#pragma warning restore RS0016 // Add public types and members to the declared API
    {
        _ = InitToken;

        ForAll = forAll;
        Index = index;
        In = @in;
        BoundsClause = boundsClause;
        Save = save;
        Exceptions = exceptions;
        DmlStatement = dmlStatement;
    }

    /// <summary>
    /// This is the validating entry point for nodes that carry source location; it runs the same
    /// null checks before the location-aware protected constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal OraPlForAllStatement(OraKeyword forAll, SqlName index,
        SqlKeyword @in,
        OraPlBoundsClause boundsClause,
        Option<OraKeyword> save,
        Option<OraKeyword> exceptions, ISqlStatement dmlStatement,
        ref LocationInfo locationInfo) :
        this(ref locationInfo,
            MemberValidation(forAll, index, @in, boundsClause, dmlStatement) ? forAll : null, index, @in,
            boundsClause, save, exceptions, dmlStatement)
    {}

    /// <summary>
    /// Passing false as the base isError flag marks this as a well-formed node, in contrast to the
    /// error constructors below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlForAllStatement(ref LocationInfo locationInfo, OraKeyword forAll,
        SqlName index,
        SqlKeyword @in,
        OraPlBoundsClause boundsClause,
        Option<OraKeyword> save,
        Option<OraKeyword> exceptions,
        ISqlStatement dmlStatement) : base(ref locationInfo, false)
    {
        _ = InitToken;

        ForAll = forAll;
        Index = index;
        In = @in;
        BoundsClause = boundsClause;
        Save = save;
        Exceptions = exceptions;
        DmlStatement = dmlStatement;
    }
    #endregion Factory

    #region General

    /// <summary>
    /// The constructors in this region assign no members, so nodes built through them have every
    /// member field left null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected OraPlForAllStatement(ref LocationInfo locationInfo, bool isError) :
        base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal OraPlForAllStatement(Sequence<PlainAtom> text) : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passing true for isError makes this the location-based error node that
    /// NodeFactory.CreateErrorNode returns.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal OraPlForAllStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected OraPlForAllStatement(PlainAtom node) : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType => OraConstants.PlForAllStatement;

    /// <summary>
    /// Slot numbers follow the grammar order and must stay in step with SlotCount (7) and with the
    /// serializer's write order. Optional keywords fill through Option.Fill, which handles the
    /// empty case. Any index outside 0 to 6 throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch(index)
        {
            case 0: return slot.Fill(ForAll);
            case 1: return slot.Fill(Index);
            case 2: return slot.Fill(In);
            case 3: return slot.Fill(BoundsClause);
            case 4: return Save.Fill(ref slot);
            case 5: return Exceptions.Fill(ref slot);
            case 6: return slot.Fill(DmlStatement);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 7;

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => OraLanguageServices.Instance;
        
    #endregion General

    #region NodeFactory
    /// <summary>
    /// The factory produces error nodes from either a location or raw text, and builders seeded
    /// from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<OraPlForAllStatement, Builder>
    {
        protected override OraPlForAllStatement CreateErrorNode(ref LocationInfo location)
        {
            return new OraPlForAllStatement(ref location);
        }

        protected override OraPlForAllStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new OraPlForAllStatement(text);
        }

        public override Builder CreateBuilder(OraPlForAllStatement node)
        {
            return new Builder(node);
        }
    }
    #endregion NodeFactory

    #region Ancillary
    /// <summary>
    /// The factory is created on first access and then reused from the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<OraPlForAllStatement, Builder> Factory => 
        factory ?? (factory = new NodeFactory());
    private static NodeFactory factory;
    #endregion Ancillary

    #region Copy 
    /// <summary>
    /// Null arguments keep the current member. For save and exceptions, true inserts a fresh
    /// keyword, false empties the Option and null keeps the existing one; for example, Copy(save:
    /// false) on a node with SAVE yields an empty Save. ForAll and In are always taken from this
    /// node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public OraPlForAllStatement Copy(
        SqlName index = null, OraPlBoundsClause boundsClause = null, 
        bool? save = null, bool? exceptions = null, 
        ISqlStatement dmlStatement = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var result = OraEmit.Instance.CreatePlForAllStatement(
            ForAll, index ?? Index, In, boundsClause ?? BoundsClause,
#pragma warning disable RS0016 // Add public types and members to the declared API
            save.HasValue ? save.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Save : (Option<OraKeyword>)Option.Empty : Save,
            exceptions.HasValue ? exceptions.Value ? (Option<OraKeyword>)(OraKeyword)Keyword.Exceptions : (Option<OraKeyword>)Option.Empty : Exceptions, 
#pragma warning restore RS0016 // Add public types and members to the declared API
            dmlStatement ?? DmlStatement);
        // The copy is recorded through TrackCopy with the optional token source before it is
        // returned.
        TrackCopy(result, trackerTokenSource);

        return result;
    }

    /// <summary>
    /// Unlike Copy, Replace passes every member through the context, including the FORALL and IN
    /// keywords and both Options, and then rebuilds the node through OraEmit.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreatePlForAllStatement(ctx.Apply(ForAll),
            ctx.Apply(Index), ctx.Apply(In), ctx.Apply(BoundsClause), 
            ctx.Apply(Save), ctx.Apply(Exceptions),
            ctx.Apply(DmlStatement));
    }
    #endregion Copy

    #region Builder
    /// <summary>
    /// The builder holds editable members and turns them back into a node in BuildImpl.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraPlForAllStatement>
    {
        /// <summary>
        /// Save and Exceptions are set to true only when the origin has them and otherwise stay
        /// null, which means "keep" when BuildImpl goes through Copy. Keyword tokens are not stored
        /// here, because Copy takes them from the origin.
        /// </summary>
        public Builder(OraPlForAllStatement origin = null) : base(origin)
        {
            if(origin != null)
            {
                index.Value = origin.Index;
                boundsClause.Value = origin.BoundsClause;
                if(origin.Save.HasValue) save = origin.Save.HasValue;
                if(origin.Exceptions.HasValue) exceptions = origin.Exceptions.HasValue;
                dmlStatement.Value = origin.DmlStatement;
            }
        }

        public override int TypeId => OraConstants.PlForAllStatement;

        #region Members
        // ReSharper disable InconsistentNaming
        // ReSharper disable RedundantCast
        // ReSharper disable SuggestBaseTypeForParameter
        #region Index
        public SqlName Index
        {
            get {return index.Value;}
            set
            {
                // Null is rejected at once, so a builder member can be empty only if it was never
                // assigned. The builder itself is passed along with the value.
                index.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Index value can't be null."), this);
            }
        }

        /// <summary>
        /// This returns a child builder for the Index member, created through the supplied factory,
        /// so the name can be edited in place.
        /// </summary>
        public TBuilder GetIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref index);
        }

        public void SetIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            index.SetBuilder(builder, this);
        }

        /// <summary>
        /// The static lambda returns a reference to the field, so the proxy reads and writes the
        /// builder's member directly without capturing state.
        /// </summary>
        public MemberProxy<SqlName> GetIndexSlot()
        {
            return CreateMemberProxy(this, 
                static (Builder builder) => ref builder.index);
        }
        private Member<SqlName> index;
        #endregion Index

        #region BoundsClause
        public OraPlBoundsClause BoundsClause
        {
            get {return boundsClause.Value;}
            set
            {
                boundsClause.SetValue(value ?? throw new ArgumentNullException(nameof(value), "BoundsClause value can't be null."), this);
            }
        }

        public TBuilder GetBoundsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : OraPlBoundsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref boundsClause);
        }

        public void SetBoundsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraPlBoundsClause
        {
            boundsClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraPlBoundsClause> GetBoundsClauseSlot()
        {
            return CreateMemberProxy(this, 
                static (Builder builder) => ref builder.boundsClause);
        }
        private Member<OraPlBoundsClause> boundsClause;
        #endregion BoundsClause

        #region Save
        /// <summary>
        /// Three states apply: null leaves SAVE as it is in the origin (or omits it for a new
        /// node), true adds it, and false removes it. Every assignment marks the builder modified,
        /// even when the value is unchanged.
        /// </summary>
        public bool? Save
        {
            get {return save;}
            set
            {
                save = value;
                SetModified();
            }
        }

        private bool? save;
        #endregion Save

        #region Exceptions
        /// <summary>
        /// This follows the same three-state rule as Save, applied to the EXCEPTIONS keyword.
        /// </summary>
        public bool? Exceptions
        {
            get {return exceptions;}
            set
            {
                exceptions = value;
                SetModified();
            }
        }

        private bool? exceptions;
        #endregion Exceptions

        #region DmlStatement
        public ISqlStatement DmlStatement
        {
            get {return dmlStatement.Value;}
            set
            {
                dmlStatement.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DmlStatement value can't be null."), this);
            }
        }

        public TBuilder GetDmlStatementBuilder<TNode, TBuilder>(IBuilderFactory<TNode,TBuilder> factory) where TNode : class, ISqlStatement where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref dmlStatement);
        }

        public void SetDmlStatementBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, ISqlStatement
        {
            dmlStatement.SetBuilder(builder, this);
        }

        public MemberProxy<ISqlStatement> GetDmlStatementSlot()
        {
            return CreateMemberProxy(this, 
                static (Builder builder) => ref builder.dmlStatement);
        }
        private Member<ISqlStatement> dmlStatement;
        #endregion DmlStatement
        // ReSharper restore InconsistentNaming
        // ReSharper restore RedundantCast
        // ReSharper restore SuggestBaseTypeForParameter
        #endregion Members

        protected override OraPlForAllStatement BuildImpl()
        {
            // When there is an origin, Copy is used so that unset members, ForAll and In come from
            // the origin, and CopyTrackerToken links the new node to it.
            if(Origin != null)
            {
                return Origin.Copy(index.GetValue(), boundsClause.GetValue(), save, exceptions,
                    dmlStatement.GetValue(), CopyTrackerToken);
            }

            // Without an origin, OraEmit builds a new node that includes the collected comments. A
            // required member that was never set surfaces as ArgumentNullException, which is
            // turned into the builder's missing-member exception.
            try
            {
                return OraEmit.Instance.PlForAllStatement(index.GetValue(), 
                    boundsClause.GetValue(), dmlStatement.GetValue(), save,
                    exceptions, Comments);
            }
            catch(ArgumentNullException ex)
            {
                throw GetMissingMemberException(ex);
            }
        }
    }
    #endregion Builder

    #region Serializer
    /// <summary>
    /// The Export attribute makes this serializer discoverable through MEF as an
    /// ISerializerDelegate; Key returns uniqueKey below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<OraPlForAllStatement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order must match the read order in CreateObject: four required nodes, two
        /// Options, then the DML statement.
        /// </summary>
        protected override void WriteChildren(OraPlForAllStatement node, SerializerContext ctx)
        {
            ctx.Write(node.ForAll);
            ctx.Write(node.Index);
            ctx.Write(node.In);
            ctx.Write(node.BoundsClause);
            node.Save.Serialize(ctx);
            node.Exceptions.Serialize(ctx);
            ctx.Write(node.DmlStatement);
        }

        /// <summary>
        /// Reads happen in the order WriteChildren wrote them, and the casts assume that layout.
        /// The filler overload is used, so no null validation runs on deserialized members.
        /// </summary>
        protected override OraPlForAllStatement CreateObject(SerializerContext ctx)
        {
            return new OraPlForAllStatement((OraKeyword)ctx.Read(), 
                    (SqlName)ctx.Read(), (SqlKeyword)ctx.Read(), 
                    (OraPlBoundsClause)ctx.Read(), 
                    Option<OraKeyword>.Read(ctx), 
                    Option<OraKeyword>.Read(ctx),
                    (ISqlStatement)ctx.Read(), 0);
        }
    }

    private const long uniqueKey = 639276723780394599;
    #endregion Serializer
}
#pragma warning restore RS0016 // Add public types and members to the declared API
#pragma warning restore RS0026 // Add public types and members to the declared API
