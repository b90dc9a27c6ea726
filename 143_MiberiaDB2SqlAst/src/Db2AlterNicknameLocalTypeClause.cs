/*
 * Defines an immutable DB2 syntax-tree node derived from Db2AlterNicknameColumnActions that pairs
 * the keywords Local and Type with a SqlDataType, plus its factory, serializer and builder.
 * Validating constructors refuse null children. Error constructors keep only a location or raw
 * text. GetSlot orders the children as Local, Type, DataType, and serialization uses that order in
 * both directions. The builder changes only DataType, either copying an origin node through Copy
 * or creating a fresh node through Db2Emit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public class Db2AlterNicknameLocalTypeClause : Db2AlterNicknameColumnActions
{
    #region New members

    /// <summary>
    /// Readonly children set only in constructors. They are non-null after validation and null in
    /// error nodes.
    /// </summary>
    public readonly SqlKeyword Local;

    public readonly SqlKeyword Type;

    public readonly SqlDataType DataType;
    

    #endregion New members
    public const string NodeName = "AlterNicknameLocalTypeClause";

    /// <summary>
    /// Static cache filled by the first read of Factory.
    /// </summary>
    private static Db2AlterNicknameLocalTypeClause.NodeFactory factory;

    /// <summary>
    /// Serves as the nested Serializer's Key and differs from the name-clause constant.
    /// </summary>
    private const long uniqueKey = 639276723740022658L;

    /// <summary>
    /// Validation is evaluated as a chaining argument, so a null child throws before the fields are
    /// set. The conditional returns local whenever it returns at all.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalTypeClause(SqlKeyword local, SqlKeyword type, SqlDataType dataType) : this(MemberValidation(local, type, dataType) ? local : null, type, dataType, 0)
    { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword local, SqlKeyword type, SqlDataType dataType)
    {
        // Only the first null child in slot order is named. For example, type and dataType both
        // null gives an exception naming Type.
        var nullMember = local == null ? nameof(Local) : type == null ? nameof(Type) : dataType == null ? nameof(DataType) : null;
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, $"Db2AlterNicknameLocalTypeClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Stores children unchecked. The int parameter exists only to pick this overload, which
    /// Serializer.CreateObject calls.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalTypeClause(SqlKeyword local, SqlKeyword type, SqlDataType dataType, int __filler) : base(0)
    {
        this.Local = local;

        this.Type = type;

        this.DataType = dataType;
    }


    /// <summary>
    /// Validates like the three-argument form and also records the source location, with the node
    /// marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalTypeClause(SqlKeyword local, SqlKeyword type, SqlDataType dataType, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(local, type, dataType) ? local : null, type, dataType)
    { }
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalTypeClause(ref LocationInfo locationInfo, SqlKeyword local, SqlKeyword type, SqlDataType dataType) : base(ref locationInfo, false)
    {
        this.Local = local;

        this.Type = type;

        this.DataType = dataType;
    }
    /// <summary>
    /// Children stay null, and the error flag comes from the caller.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalTypeClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }


    /// <summary>
    /// Error node from raw text, created by NodeFactory.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameLocalTypeClause(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Location-only error node; the base receives isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameLocalTypeClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalTypeClause(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AlterNicknameLocalTypeClause; } }
    /// <summary>
    /// Index 0 is Local, 1 is Type and 2 is DataType. The count must agree with SlotCount, and
    /// other indexes throw ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0: return (slot.Fill(this.Local));

        case 1: return (slot.Fill(this.Type));

        case 2: return (slot.Fill(this.DataType));

        default: throw new ArgumentException("Index out of bounds");
        }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// The factory is built on first access and cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2AlterNicknameLocalTypeClause, Db2AlterNicknameLocalTypeClause.Builder> Factory
    {
        get
        {
            return Db2AlterNicknameLocalTypeClause.factory ?? (Db2AlterNicknameLocalTypeClause.factory = new Db2AlterNicknameLocalTypeClause.NodeFactory());
        }
    }


    /// <summary>
    /// Only the data type is replaceable, and passing null keeps the existing one. Local and Type
    /// come from this node, and TrackCopy records the copy relation using the optional token
    /// source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameLocalTypeClause Copy(SqlDataType dataType = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = Db2Emit.Instance.CreateAlterNicknameLocalTypeClause(Local, Type, dataType ?? this.DataType);
        this.TrackCopy(newNode, trackerTokenSource);
        return (newNode);
    }


    /// <summary>
    /// A new node is built through Db2Emit from each child after the context has been applied to
    /// it.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return (Db2Emit.Instance.CreateAlterNicknameLocalTypeClause(ctx.Apply(Local), ctx.Apply(Type), ctx.Apply(DataType)));
    }



    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AlterNicknameLocalTypeClause, Db2AlterNicknameLocalTypeClause.Builder>
    {
        protected override Db2AlterNicknameLocalTypeClause CreateErrorNode(ref LocationInfo location)
        {
            return (new Db2AlterNicknameLocalTypeClause(ref location));
        }

        protected override Db2AlterNicknameLocalTypeClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return (new Db2AlterNicknameLocalTypeClause(text));
        }

        public override Db2AlterNicknameLocalTypeClause.Builder CreateBuilder(Db2AlterNicknameLocalTypeClause node)
        {
            return new Db2AlterNicknameLocalTypeClause.Builder(node);
        }
    }

    /// <summary>
    /// MEF exports this as an ISerializerDelegate for discovery through composition.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterNicknameLocalTypeClause>
    {
        public override long Key { get { return Db2AlterNicknameLocalTypeClause.uniqueKey; } }

        protected override void WriteChildren(Db2AlterNicknameLocalTypeClause node, SerializerContext ctx)
        {
            ctx.Write(node.Local);

            ctx.Write(node.Type);

            ctx.Write(node.DataType);
        }

        /// <summary>
        /// Arguments are evaluated left to right, matching the Local, Type, DataType write order.
        /// The filler overload skips null validation.
        /// </summary>
        protected override Db2AlterNicknameLocalTypeClause CreateObject(SerializerContext ctx)
        {
            return new Db2AlterNicknameLocalTypeClause((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlDataType) ctx.Read(), 0);
        }

    }

    /// <summary>
    /// Editable counterpart of the node; only DataType is exposed, and the keywords are not
    /// settable.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2AlterNicknameLocalTypeClause>
    {
        #region New members

        public SqlDataType DataType
        {
            get
            { return dataType.Value; }

            // A null value throws at once instead of clearing the member.
            set
            { dataType.SetValue(value ?? throw new ArgumentNullException(nameof(value), "DataType value can't be null."), this); }
        }

        public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlDataType where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlDataType, TNode, TBuilder>(factory, ref dataType);
        }

        public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType
        {
            this.dataType.SetBuilder(builder, this);
        }


        public MemberProxy<SqlDataType> GetDataTypeSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.dataType);
        }


        #endregion New members

        private Member<SqlDataType> dataType;

        /// <summary>
        /// DataType is copied from origin if present; otherwise it remains unset.
        /// </summary>
        public Builder(Db2AlterNicknameLocalTypeClause origin = null) : base(origin)
        {
            if (origin != null)
            {
                dataType.Value = origin.DataType;
            }
        }

        public override int TypeId { get { return Db2Constants.AlterNicknameLocalTypeClause; } }


        /// <summary>
        /// An origin leads to a Copy that keeps its keywords and passes the copy-tracker token.
        /// Without one, a new node is created from DataType and the comments, and a null-argument
        /// failure is reported through GetMissingMemberException.
        /// </summary>
        protected override Db2AlterNicknameLocalTypeClause BuildImpl()
        {
            if (Origin != null)
            {
                return (Origin.Copy(dataType.GetValue(), this.CopyTrackerToken));
            }
            try
            {
                return (Db2Emit.Instance.AlterNicknameLocalTypeClause(dataType.GetValue(), this.Comments));
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }

    }
}
