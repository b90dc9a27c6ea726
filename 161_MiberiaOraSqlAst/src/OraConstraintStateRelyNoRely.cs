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
public class OraConstraintStateRelyNoRely : OraConstraintStateItem
{
#if NODE_BY_NODE
    public readonly global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword RelyNorelyKeyword;
#else
    public readonly SqlRelyNorelyKeyword RelyNorelyKeyword;
#endif
    public const String NodeName = "ConstraintStateRelyNoRely";

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    internal OraConstraintStateRelyNoRely(SqlRelyNorelyKeyword relyNorelyKeyword)
        : this(MemberValidation(relyNorelyKeyword)?relyNorelyKeyword:null, 0)
    {
    }
    #else
    internal OraConstraintStateRelyNoRely(global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword relyNorelyKeyword)
        : this(MemberValidation(relyNorelyKeyword)?relyNorelyKeyword:null, 0)
    {
    }
    #endif

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    private static bool MemberValidation(SqlRelyNorelyKeyword relyNorelyKeyword)
    #else
    private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword relyNorelyKeyword)
    #endif
    {
    string argumentName =
        relyNorelyKeyword == null ?     "RelyNorelyKeyword" : null;
        if(argumentName!=null)
        {
            throw new ArgumentNullException(argumentName, "OraConstraintStateRelyNoRely must not contain null members.");
        }
        return true;
    }

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    protected OraConstraintStateRelyNoRely(SqlRelyNorelyKeyword relyNorelyKeyword, int __filler)
    #else
    protected OraConstraintStateRelyNoRely(global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword relyNorelyKeyword, int __filler)
    #endif
        : base(0)
    {
        RelyNorelyKeyword = relyNorelyKeyword;
    }

    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    internal
	OraConstraintStateRelyNoRely(SqlRelyNorelyKeyword relyNorelyKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(relyNorelyKeyword)?relyNorelyKeyword:null)
    {
    }
    #else
    internal
		OraConstraintStateRelyNoRely(global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword relyNorelyKeyword, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(relyNorelyKeyword)?relyNorelyKeyword:null)
    {
    }
    #endif


    [ExcludeFromCodeCoverage]
    #if NODE_BY_NODE
    protected OraConstraintStateRelyNoRely(ref LocationInfo locationInfo, SqlRelyNorelyKeyword relyNorelyKeyword)
    #else
    protected OraConstraintStateRelyNoRely(ref LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlRelyNorelyKeyword relyNorelyKeyword)
    #endif
        : base(ref locationInfo, false)
    {
        RelyNorelyKeyword = relyNorelyKeyword;
    }

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateRelyNoRely(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateRelyNoRely(Sequence<global::Zenletia.Common.AST.PlainAtom> text)
        : base(text)
    {}

    [ExcludeFromCodeCoverage]
    protected internal OraConstraintStateRelyNoRely(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {}

    [ExcludeFromCodeCoverage]
    protected OraConstraintStateRelyNoRely(PlainAtom node)
        : base(node)
    {}

    [ExcludeFromCodeCoverage]
    protected override int AstType
    {
        get { return OraConstants.ConstraintStateRelyNoRely; }
    }

    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        if(index == 0)
            return slot.Fill(RelyNorelyKeyword);

        throw new ArgumentException("Index out of bounds");
    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount
    {
        get { return 1; }
    }

    [ExcludeFromCodeCoverage]
    public static Factory<OraConstraintStateRelyNoRely, OraConstraintStateRelyNoRely.Builder> Factory
    {
        get { return factory ?? (factory = new NodeFactory()); }
    }

    [ExcludeFromCodeCoverage]
    private class NodeFactory: Factory<OraConstraintStateRelyNoRely, OraConstraintStateRelyNoRely.Builder>
    {
        protected override OraConstraintStateRelyNoRely CreateErrorNode(ref LocationInfo location)
        {
            return new(ref location);
        }

        protected override OraConstraintStateRelyNoRely CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new(text);
        }

        public override Builder CreateBuilder(OraConstraintStateRelyNoRely node)
        {
            return new(node);
        }
    }

    [ExcludeFromCodeCoverage]
    public OraConstraintStateRelyNoRely Copy(
        #if NODE_BY_NODE
        Miberia.AnsiSql.AST.RelyNorelyKeyword? relyNorelyKeyword = default(Miberia.AnsiSql.AST.RelyNorelyKeyword?),
        #else
        Miberia.AnsiSql.AST.RelyNorelyKeyword? relyNorelyKeyword = default(Miberia.AnsiSql.AST.RelyNorelyKeyword?),
        #endif
		ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var copy = OraEmit.Instance.CreateConstraintStateRelyNoRely(
            !relyNorelyKeyword.HasValue ? this.RelyNorelyKeyword : Miberia.AnsiSql.AST.SqlEmit.Instance.RelyNorelyKeyword(relyNorelyKeyword.Value));
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return OraEmit.Instance.CreateConstraintStateRelyNoRely(ctx.Apply(this.RelyNorelyKeyword));
    }

    #region Serializer
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer: CompoundSerializer<OraConstraintStateRelyNoRely>
    {
        #region Implemented abstract members of SerializerDelegate

        public override long Key
        {
            get { return uniqueKey; }
        }

        protected override void WriteChildren(OraConstraintStateRelyNoRely node, SerializerContext ctx)
        {
            ctx.Write(node.RelyNorelyKeyword);
        }

        protected override OraConstraintStateRelyNoRely CreateObject(SerializerContext ctx)
        {
            return new OraConstraintStateRelyNoRely((SqlRelyNorelyKeyword)ctx.Read(), 0);
        }

        #endregion
    }
    #endregion


    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<OraConstraintStateRelyNoRely>
    {
        public Builder(OraConstraintStateRelyNoRely origin = null) : base(origin)
        {
            if (origin != null)
            {
                this.relyNorelyKeyword = (RelyNorelyKeyword)origin.RelyNorelyKeyword.Kind;
            }
        }

        #region IAstBuilder implementation
        public override Int32 TypeId { get { return OraConstants.ConstraintStateRelyNoRely; } }

        #region Members
        #if NODE_BY_NODE
        private Miberia.AnsiSql.AST.RelyNorelyKeyword relyNorelyKeyword;
        public Miberia.AnsiSql.AST.RelyNorelyKeyword RelyNorelyKeyword
        #else
        private Miberia.AnsiSql.AST.RelyNorelyKeyword relyNorelyKeyword;
        public Miberia.AnsiSql.AST.RelyNorelyKeyword RelyNorelyKeyword
        #endif
        {
            get { return relyNorelyKeyword; }
            set
            {
                if(this.Origin == null && value == null)
                    throw new ArgumentNullException("value", "RelyNorelyKeyword value can't be null.");

                this.relyNorelyKeyword = value;
                this.SetModified();
            }
        }
        #endregion
        protected override OraConstraintStateRelyNoRely BuildImpl()
        {
            if(this.Origin != null)
            {
                return this.Origin.Copy(
                    relyNorelyKeyword: this.relyNorelyKeyword,
                    trackerTokenSource: this.CopyTrackerToken);
            }

            try
            {
                return OraEmit.Instance.ConstraintStateRelyNoRely(
                    this.relyNorelyKeyword, this.Comments);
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

    private const long uniqueKey = 639276723778346915L;
    #endregion

}// class OraConstraintStateRelyNoRely
}// namespace Miberia.Ora.Sql.Ast
