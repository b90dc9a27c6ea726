/*
 * Defines an immutable syntax-tree node, derived from SqlInsertIntoValues, whose only child is a
 * SqlExecute. Instances come from validating internal constructors, from error-node constructors
 * reached through the nested factory, or from the serializer, which writes and reads that one
 * child. Tree walkers see the child as slot 0. Copy and Replace never change a node but build a
 * new one through TSqlEmit.Instance, and the nested Builder holds the child either as a value or
 * as a child builder until it builds.
 */
namespace Miberia.Transact.Sql.Ast;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using System;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

public class TSqlInsertIntoExecute : SqlInsertIntoValues {

    #region fields
    /// <summary>
    /// Readonly, so any change to the child goes through Copy, Replace or the Builder, and each of
    /// them yields a new node.
    /// </summary>
    public readonly SqlExecute Execute;
    #endregion fields
    #region factory
    private static readonly Nil InitToken;
    /// <summary>
    /// Reading TSqlLanguageServices.InitToken here forces that type's static initialization before
    /// any node of this type is constructed; the instance constructors read the copied token and
    /// discard it.
    /// </summary>
    static TSqlInsertIntoExecute() { InitToken = TSqlLanguageServices.InitToken; }

    /// <summary>
    /// The factory is created on first access and then reused from the static field below.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<TSqlInsertIntoExecute, TSqlInsertIntoExecute.Builder> Factory => factory ?? (factory = new NodeFactory());
    static TSqlInsertIntoExecute.NodeFactory factory;
    /// <summary>
    /// Supplies error nodes, either at a source location or around raw text, and builders seeded
    /// from an existing node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlInsertIntoExecute, TSqlInsertIntoExecute.Builder> {
        protected override TSqlInsertIntoExecute CreateErrorNode(ref LocationInfo location) {
            return new TSqlInsertIntoExecute(ref location);
        }
        protected override TSqlInsertIntoExecute CreateErrorNode(Sequence<PlainAtom> text) {
            return new TSqlInsertIntoExecute(text);
        }
        public override Builder CreateBuilder(TSqlInsertIntoExecute node) { return new Builder(node); }
    }
    #endregion factory

    /// <summary>
    /// MemberValidation runs inside the constructor initializer, so a null Execute throws before
    /// any base constructor runs; it only ever returns true, so the conditional always passes
    /// execute through.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal
    TSqlInsertIntoExecute(SqlExecute execute)
        : this(MemberValidation(execute) ? execute : null, 0) {}
    [ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlExecute execute) {
        var message = 
            execute == null ? "Execute" : null;
        if (message != null) 
            throw new System.ArgumentNullException(message, "TSqlInsertIntoExecute must not contain null members.");
        return true;
    }
    /// <summary>
    /// The int parameter only tells this overload apart from the validating one; it stores the
    /// child without checking it, and the serializer calls it directly.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected TSqlInsertIntoExecute(SqlExecute execute, int __filler)
        : base(0) {
        _ = InitToken;;
        this.Execute = execute;;
    }

    [ExcludeFromCodeCoverage]
    internal
    TSqlInsertIntoExecute(SqlExecute execute, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(execute) ? execute : null) {}

    /// <summary>
    /// Passes false to the base, so the node is not marked as an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected
    TSqlInsertIntoExecute(ref LocationInfo locationInfo, SqlExecute execute)
        : base(ref locationInfo, false) {
        _ = InitToken;;
        this.Execute = execute;;
    }
    [ExcludeFromCodeCoverage]
    protected
    TSqlInsertIntoExecute(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError) {
        _ = InitToken;;
    }
    [ExcludeFromCodeCoverage]
    protected internal TSqlInsertIntoExecute(Sequence<PlainAtom> text)
        : base(text) {
        _ = InitToken;;
    }

    /// <summary>
    /// Error node at a location: the base receives true, and Execute stays null.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal TSqlInsertIntoExecute(ref LocationInfo locationInfo)
        : base(ref locationInfo, true) {
        _ = InitToken;;
    }

    [ExcludeFromCodeCoverage]
    protected TSqlInsertIntoExecute(PlainAtom node)
        : base(node) {
        _ = InitToken;;
    }

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlInsertIntoExecute> {
        public
        override long Key => uniqueKey;
        protected override void WriteChildren(TSqlInsertIntoExecute node, SerializerContext ctx) {
// The single child is written here and read back in CreateObject from the same position, so the
// two methods must change together.
ctx.Write<SqlExecute>(node.Execute);
        }

        protected
        override TSqlInsertIntoExecute CreateObject(SerializerContext ctx) {
// Goes through the non-validating constructor, so a null value read from the stream is not
// rejected here.
return new TSqlInsertIntoExecute((SqlExecute)ctx.Read(), 0);
        }
    }
    const long uniqueKey = 639276723842348539L;

    #region NodeBase<TSqlInsertIntoExecute> Members
    [ExcludeFromCodeCoverage]
    protected override int AstType {
        get { return TSqlConstants.InsertIntoExecute; }
    }
    /// <summary>
    /// Slot 0 is the only slot, which matches SlotCount; any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) {
		if (index == 0)
            return slot.Fill(Execute);
        throw new System.ArgumentException("Index out of bounds");
    }
    [ExcludeFromCodeCoverage]
    protected override int SlotCount {
        get { return 1; }
    }
    #endregion NodeBase<TSqlInsertIntoExecute> Members

    public const string NodeName = "InsertIntoExecute";

    /// <summary>
    /// Copies Execute with Execute.Copy, which receives executeStart, executeBody and the tracker
    /// source. The result is wrapped in a new node, and TrackCopy then records the copy.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public TSqlInsertIntoExecute Copy(SqlExecuteStart executeStart = null, SqlExecuteBody executeBody = null, 
                       ICopyTrackerTokenSource trackerTokenSource = null)
    {
TSqlInsertIntoExecute result = TSqlEmit.Instance.CreateInsertIntoExecute(
        Execute.Copy(executeStart, executeBody, trackerTokenSource)
        );
        TrackCopy(result, trackerTokenSource);
        return result;
    }

	#region  Compound<TSqlInsertIntoExecute> Members

    /// <summary>
    /// Applies the replacer to the single child and builds a fresh node from the result.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
return TSqlEmit.Instance.CreateInsertIntoExecute(
                    ctx.Apply(Execute)
                    );
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

	#endregion  Compound<TSqlInsertIntoExecute> Members

    #region Builder
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlInsertIntoExecute> {

        /// <summary>
        /// Holds either a plain SqlExecute value or a child builder for it; the accessors below
        /// reach it by ref.
        /// </summary>
        BaseBuilder.Member<SqlExecute> execute;
		#region constructors
        public
        Builder(TSqlInsertIntoExecute origin = null)
            : base(origin) {
            if (origin != null) {
execute.Value = origin.Execute;
            }
        }
        #endregion constructors

        #region Building methods
        public override int TypeId => TSqlConstants.InsertIntoExecute;
        public SqlExecute Execute {
            get { return execute.Value; }
            // Null is rejected at assignment with ArgumentNullException rather than being left for
            // BuildImpl to report.
            set { execute.SetValue(value ?? throw new ArgumentNullException("value", "Execute value can't be null."), this); }
        }
/// <summary>
/// Provides access to a child builder of Execute! If Execute has not
/// been modified, the builder will be created using specified factory.
/// </summary>
public TBuilder GetExecuteBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
where TNode : Miberia.AnsiSql.AST.SqlExecute where TBuilder : BaseBuilder, IAstBuilder<TNode> 
 { 
return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref execute);
}
/// <summary>
/// Provides access to a child builder of Execute! If Execute has not
/// been modified, the builder will be created using specified factory.
/// </summary>
public Miberia.AnsiSql.AST.SqlExecute.Builder GetExecuteBuilder()
{ 
// Uses SqlExecute.Factory as the default factory for the child builder.
return GetExecuteBuilder<Miberia.AnsiSql.AST.SqlExecute, Miberia.AnsiSql.AST.SqlExecute.Builder>(Miberia.AnsiSql.AST.SqlExecute.Factory);
}
/// <summary>
/// Sets a builder for the child Execute of this builder object.
/// </summary>
public void SetExecuteBuilder<TNode>(IAstBuilder<TNode> builder)
where TNode : Miberia.AnsiSql.AST.SqlExecute
{
	execute.SetBuilder(builder, this);
}
/// <summary>
/// Gets a proxy that allows to access Execute value of type Miberia.AnsiSql.AST.SqlExecute
/// in a simple way missing getter members are automatically build.
/// </summary>
public MemberProxy<Miberia.AnsiSql.AST.SqlExecute> GetExecuteSlot()
{
	return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExecute>(this, builder => ref builder.execute); 
}
///<summary>
/// Builds TSqlInsertIntoExecute node.
/// </summary>
protected override TSqlInsertIntoExecute BuildImpl()
{ try { 
// An ArgumentNullException raised while resolving the member or emitting the node is rethrown as
// the exception from GetMissingMemberException.
return
 TSqlEmit.Instance.InsertIntoExecute (
execute.GetValue()
 ); 
} catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }}
        #endregion Building methods
    }
    #endregion Builder
}
