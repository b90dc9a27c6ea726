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
public class OraConstraintStateEnableDisable : OraConstraintStateItem
{
#if NODE_BY_NODE
    public readonly global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword EnableDisableKeyword;
#else
    public readonly SqlEnableDisableKeyword EnableDisableKeyword;
#endif
    public const String NodeName = "ConstraintStateEnableDisable";

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    internal OraConstraintStateEnableDisable(SqlEnableDisableKeyword enableDisableKeyword)
        : this(MemberValidation(enableDisableKeyword)?enableDisableKeyword:null, 0)
    {
    }
    #else
    internal OraConstraintStateEnableDisable(global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword)
        : this(MemberValidation(enableDisableKeyword)?enableDisableKeyword:null, 0)
    {
    }
    #endif

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    private static bool MemberValidation(SqlEnableDisableKeyword enableDisableKeyword)
    #else
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword)
    #endif
    {
    string argumentName =
        enableDisableKeyword == null ?     "EnableDisableKeyword" : null;
        if(argumentName!=null)
        {
            throw new ArgumentNullException(argumentName, "OraConstraintStateEnableDisable must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    protected OraConstraintStateEnableDisable(SqlEnableDisableKeyword enableDisableKeyword, int __filler)
    #else
    protected OraConstraintStateEnableDisable(global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword, int __filler)
    #endif
        : base(0)
    {
        EnableDisableKeyword = enableDisableKeyword;
    }

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    internal
	OraConstraintStateEnableDisable(SqlEnableDisableKeyword enableDisableKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(enableDisableKeyword)?enableDisableKeyword:null)
    {
    }
    #else
    internal
		OraConstraintStateEnableDisable(global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(enableDisableKeyword)?enableDisableKeyword:null)
    {
    }
    #endif


    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    protected OraConstraintStateEnableDisable(ref LocationInfo locationInfo, SqlEnableDisableKeyword enableDisableKeyword)
    #else
    protected OraConstraintStateEnableDisable(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword)
    #endif
        : base(ref locationInfo, false)
    {
        EnableDisableKeyword = enableDisableKeyword;
    }

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateEnableDisable(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateEnableDisable(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateEnableDisable(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateEnableDisable(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return OraConstants.ConstraintStateEnableDisable; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if(index == 0)
            return slot.Fill(EnableDisableKeyword);

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraConstraintStateEnableDisable, OraConstraintStateEnableDisable.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraConstraintStateEnableDisable, OraConstraintStateEnableDisable.Builder>
    {
        protected override OraConstraintStateEnableDisable CreateErrorNode(ref LocationInfo location)
        {
            return new(ref location);
        }

        protected override OraConstraintStateEnableDisable CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new(text);
        }

        public override Builder CreateBuilder(OraConstraintStateEnableDisable node)
        {
            return new(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public OraConstraintStateEnableDisable Copy(
        #if NODE_BY_NODE
        global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword = null,
        #else
        SqlEnableDisableKeyword enableDisableKeyword = null,
        #endif
		ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateConstraintStateEnableDisable(
            enableDisableKeyword == null ? this.EnableDisableKeyword : enableDisableKeyword);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateConstraintStateEnableDisable(ctx.Apply(this.EnableDisableKeyword));
    }

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraConstraintStateEnableDisable>
    {
        #region Implemented abstract members of SerializerDelegate

        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(OraConstraintStateEnableDisable node, SerializerContext ctx)
        {
            ctx.Write(node.EnableDisableKeyword);
        }

        protected override OraConstraintStateEnableDisable CreateObject(SerializerContext ctx)
        {
            return new OraConstraintStateEnableDisable((SqlEnableDisableKeyword)ctx.Read(), 0);
        }

        #endregion
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraConstraintStateEnableDisable>
    {
        public Builder(OraConstraintStateEnableDisable origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.enableDisableKeyword = origin.EnableDisableKeyword;
            }
        }

        #region IAstBuilder implementation
        public override Int32 TypeId { get { return OraConstants.ConstraintStateEnableDisable; } }

        #region Members
        #if NODE_BY_NODE
        private global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword enableDisableKeyword;
        public SqlEnableDisableKeyword EnableDisableKeyword
        #else
        private SqlEnableDisableKeyword enableDisableKeyword;
        public global::Miberia.AnsiSql.AST.SqlEnableDisableKeyword EnableDisableKeyword
        #endif
        {
            get { return enableDisableKeyword; }
            set
            {
                if(this.Origin == null && value == null)
                    throw new ArgumentNullException("value", "EnableDisableKeyword value can't be null.");

                this.enableDisableKeyword = value;
                this.SetModified();
            }
        }
        #endregion
        protected override OraConstraintStateEnableDisable BuildImpl()
        {
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    enableDisableKeyword: this.enableDisableKeyword,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                return OraEmit.Instance.ConstraintStateEnableDisable(
                    this.enableDisableKeyword);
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

    private const long uniqueKey = 639276723778344596L;
    #endregion

}// class OraConstraintStateEnableDisable
}// namespace Miberia.Ora.Sql.Ast
