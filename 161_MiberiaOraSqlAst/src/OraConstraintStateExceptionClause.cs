using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SqlConstants = Miberia.AnsiSql.AST.SqlConstants;

namespace Miberia.Ora.Sql.Ast
{
public class OraConstraintStateExceptionClause : OraConstraintStateItem
{

    public readonly OraExceptionsClause ExceptionClause;
    public const String NodeName = "ConstraintStateExceptionClause";

    [ExcludeFromCodeCoverage]

    internal
		OraConstraintStateExceptionClause(OraExceptionsClause exceptionClause)
        : this(MemberValidation(exceptionClause)?exceptionClause:null, 0)
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(OraExceptionsClause exceptionClause)
    {
    string argumentName =
        exceptionClause == null ?     "ExceptionClause" : null;
        if(argumentName!=null)
        {
            throw new ArgumentNullException(argumentName, "OraConstraintStateExceptionClause must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]

    protected OraConstraintStateExceptionClause(OraExceptionsClause exceptionClause, int __filler)
        : base(0)
    {
        ExceptionClause = exceptionClause;
    }

    [ExcludeFromCodeCoverage]

    internal
		OraConstraintStateExceptionClause(OraExceptionsClause exceptionClause, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(exceptionClause)?exceptionClause:null)
    {
    }


    [ExcludeFromCodeCoverage]

    protected OraConstraintStateExceptionClause(ref LocationInfo locationInfo, OraExceptionsClause exceptionClause)
        : base(ref locationInfo, false)
    {
        ExceptionClause = exceptionClause;
    }

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateExceptionClause(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateExceptionClause(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateExceptionClause(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateExceptionClause(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return OraConstants.ConstraintStateExceptionClause; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if(index == 0)
            return slot.Fill(ExceptionClause);

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraConstraintStateExceptionClause, OraConstraintStateExceptionClause.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraConstraintStateExceptionClause, OraConstraintStateExceptionClause.Builder>
    {
        protected override OraConstraintStateExceptionClause CreateErrorNode(ref LocationInfo location)
        {
            return new(ref location);
        }

        protected override OraConstraintStateExceptionClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new(text);
        }

        public override Builder CreateBuilder(OraConstraintStateExceptionClause node)
        {
            return new(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public OraConstraintStateExceptionClause Copy(
		#if NODE_BY_NODE
		global::Miberia.AnsiSql.AST.SqlName tableName = null,
		#else
		SqlName tableName = null,
		#endif
			ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateConstraintStateExceptionClause(this.ExceptionClause.Copy(
			tableName: tableName,
            trackerTokenSource: trackerTokenSource));

        TrackCopy(copy, trackerTokenSource);
        return copy;
    }
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateConstraintStateExceptionClause(ctx.Apply(this.ExceptionClause));

    }

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraConstraintStateExceptionClause>
    {
        #region Implemented abstract members of SerializerDelegate

        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(OraConstraintStateExceptionClause node, SerializerContext ctx)
        {
            ctx.Write(node.ExceptionClause);
        }

        protected override OraConstraintStateExceptionClause CreateObject(SerializerContext ctx)
        {
            return new OraConstraintStateExceptionClause((OraExceptionsClause)ctx.Read(), 0);
        }

        #endregion
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraConstraintStateExceptionClause>
    {
        public Builder(OraConstraintStateExceptionClause origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.exceptionClause.Value = origin.ExceptionClause;
            }
        }

        #region IAstBuilder implementation
        public override Int32 TypeId { get { return OraConstants.ConstraintStateExceptionClause; } }

        #region Members
        private Zenletia.Common.AST.BaseBuilder.Member<OraExceptionsClause> exceptionClause;
        public OraExceptionsClause ExceptionClause
        {
            get { return this.exceptionClause.Value; }
            set {
				this.exceptionClause.SetValue(value ?? throw new ArgumentNullException("value", "ExceptionClause value can't be null."), this);
            }
        }
        public TBuilder GetExceptionClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode: OraExceptionsClause
            where TBuilder: BaseBuilder, IAstBuilder<TNode>
        {
            return GetBuilder(factory, ref exceptionClause);
        }

        public void SetExceptionClauseBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode: OraExceptionsClause
        {
            this.exceptionClause.SetBuilder(builder, this);
        }

        public MemberProxy<OraExceptionsClause> GetExceptionClauseSlot()
        {
            return CreateMemberProxy(this, static builder => ref builder.exceptionClause);
        }
        #endregion Members
        protected override OraConstraintStateExceptionClause BuildImpl()
        {
            try
            {
                return OraEmit.Instance.ConstraintStateExceptionClause(
                    this.exceptionClause.GetValue());
            }
            catch(ArgumentNullException ane)
            {
                throw this.GetMissingMemberException(ane);
            }
        }
        #endregion IAstBuilder implementation
    }

    #region Node definition
    private static NodeFactory factory;

    private const long uniqueKey = 639276723778345758L;
    #endregion

}// class OraConstraintStateExceptionClause
}// namespace Miberia.Ora.Sql.Ast
