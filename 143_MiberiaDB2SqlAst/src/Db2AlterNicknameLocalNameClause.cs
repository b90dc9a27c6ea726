/*
 * Defines an immutable DB2 syntax-tree node derived from Db2AlterNicknameColumnActions, plus its
 * factory, serializer and builder. It holds two keywords (Local, Name) and a SqlName. The
 * public-facing constructors reject any null child. The error constructors record only a location
 * or raw text and leave every child null. GetSlot exposes the children in a fixed order (Local,
 * Name, AlterNicknameName), and the serializer writes and reads them in that same order. The
 * builder edits only the name: with an origin node it calls Copy, otherwise it asks Db2Emit for a
 * new node.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;


using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast;

public class Db2AlterNicknameLocalNameClause : Db2AlterNicknameColumnActions
{
    #region New members

    /// <summary>
    /// These readonly children are set once by a constructor. The validating constructors ensure
    /// none is null, while the error constructors leave all three null.
    /// </summary>
    public readonly SqlKeyword Local;

    public readonly SqlKeyword Name;

    public readonly SqlName AlterNicknameName;
    

    #endregion New members
    public const string NodeName = "AlterNicknameLocalNameClause";

    /// <summary>
    /// Cached factory instance, created on the first read of the Factory property.
    /// </summary>
    private static Db2AlterNicknameLocalNameClause.NodeFactory factory;

    /// <summary>
    /// Returned as the Key of the nested Serializer; the other node class in this document uses a
    /// different constant.
    /// </summary>
    private const long uniqueKey = 639276723740021204L;

    /// <summary>
    /// MemberValidation runs inside the constructor-chaining argument, so the null check happens
    /// before any field is assigned. The conditional always yields local, because MemberValidation
    /// either returns true or throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalNameClause(SqlKeyword local, SqlKeyword name, SqlName alterNicknameName) : this(MemberValidation(local, name, alterNicknameName) ? local : null, name, alterNicknameName, 0)
    { }
    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlKeyword local, SqlKeyword name, SqlName alterNicknameName)
    {
        // Children are checked in slot order and only the first null one is reported. For example,
        // with name and alterNicknameName both null, the exception names Name.
        var nullMember = local == null ? nameof(Local) : name == null ? nameof(Name) : alterNicknameName == null ? nameof(AlterNicknameName) : null;
        if (nullMember != null)
        {
            throw new ArgumentNullException(nullMember, $"Db2AlterNicknameLocalNameClause must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Assigns fields with no null check. The int parameter only selects this overload, which the
    /// Serializer uses when rebuilding a node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalNameClause(SqlKeyword local, SqlKeyword name, SqlName alterNicknameName, int __filler) : base(0)
    {
        this.Local = local;

        this.Name = name;

        this.AlterNicknameName = alterNicknameName;
    }


    /// <summary>
    /// Same validation as the three-argument constructor, but the node keeps its source location
    /// and is marked as not an error.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal Db2AlterNicknameLocalNameClause(SqlKeyword local, SqlKeyword name, SqlName alterNicknameName, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(local, name, alterNicknameName) ? local : null, name, alterNicknameName)
    { }
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalNameClause(ref LocationInfo locationInfo, SqlKeyword local, SqlKeyword name, SqlName alterNicknameName) : base(ref locationInfo, false)
    {
        this.Local = local;

        this.Name = name;

        this.AlterNicknameName = alterNicknameName;
    }
    /// <summary>
    /// No children are assigned, and isError is passed unchanged to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalNameClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }


    /// <summary>
    /// Used by NodeFactory to create an error node from raw text, with no children.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameLocalNameClause(Sequence<PlainAtom> text) : base(text) { }

    /// <summary>
    /// Used by NodeFactory to create an error node that carries only a location; the base receives
    /// isError true.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal Db2AlterNicknameLocalNameClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

    [ExcludeFromCodeCoverage]
    protected Db2AlterNicknameLocalNameClause(PlainAtom node) : base(node) { }

    [ExcludeFromCodeCoverage]
    protected override int AstType { get { return Db2Constants.AlterNicknameLocalNameClause; } }
    /// <summary>
    /// Index 0 is Local, 1 is Name and 2 is AlterNicknameName. This range must match SlotCount, and
    /// any other index throws ArgumentException.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
        case 0: return (slot.Fill(this.Local));

        case 1: return (slot.Fill(this.Name));

        case 2: return (slot.Fill(this.AlterNicknameName));

        default: throw new ArgumentException("Index out of bounds");
        }

    }

    [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 3; } }

    /// <summary>
    /// Creates a NodeFactory on first access and returns the cached one afterwards.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<Db2AlterNicknameLocalNameClause, Db2AlterNicknameLocalNameClause.Builder> Factory
    {
        get
        {
            return Db2AlterNicknameLocalNameClause.factory ?? (Db2AlterNicknameLocalNameClause.factory = new Db2AlterNicknameLocalNameClause.NodeFactory());
        }
    }


    /// <summary>
    /// Only the name can be replaced, and a null argument keeps the current name. Both keywords are
    /// reused from this node, and TrackCopy links the new node to this one through the optional
    /// token source.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public Db2AlterNicknameLocalNameClause Copy(SqlName alterNicknameName = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        var newNode = Db2Emit.Instance.CreateAlterNicknameLocalNameClause(Local, Name, alterNicknameName ?? this.AlterNicknameName);
        this.TrackCopy(newNode, trackerTokenSource);
        return (newNode);
    }


    /// <summary>
    /// Each child is passed through the context, and a new node is created through Db2Emit from the
    /// results.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return (Db2Emit.Instance.CreateAlterNicknameLocalNameClause(ctx.Apply(Local), ctx.Apply(Name), ctx.Apply(AlterNicknameName)));
    }



    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<Db2AlterNicknameLocalNameClause, Db2AlterNicknameLocalNameClause.Builder>
    {
        protected override Db2AlterNicknameLocalNameClause CreateErrorNode(ref LocationInfo location)
        {
            return (new Db2AlterNicknameLocalNameClause(ref location));
        }

        protected override Db2AlterNicknameLocalNameClause CreateErrorNode(Sequence<PlainAtom> text)
        {
            return (new Db2AlterNicknameLocalNameClause(text));
        }

        public override Db2AlterNicknameLocalNameClause.Builder CreateBuilder(Db2AlterNicknameLocalNameClause node)
        {
            return new Db2AlterNicknameLocalNameClause.Builder(node);
        }
    }

    /// <summary>
    /// Exported through MEF as an ISerializerDelegate, so it is found by composition rather than by
    /// explicit registration.
    /// </summary>
    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<Db2AlterNicknameLocalNameClause>
    {
        public override long Key { get { return Db2AlterNicknameLocalNameClause.uniqueKey; } }

        protected override void WriteChildren(Db2AlterNicknameLocalNameClause node, SerializerContext ctx)
        {
            ctx.Write(node.Local);

            ctx.Write(node.Name);

            ctx.Write(node.AlterNicknameName);
        }

        /// <summary>
        /// C# evaluates arguments left to right, so the three Read calls consume children in the
        /// order WriteChildren wrote them. The filler overload bypasses MemberValidation.
        /// </summary>
        protected override Db2AlterNicknameLocalNameClause CreateObject(SerializerContext ctx)
        {
            return new Db2AlterNicknameLocalNameClause((SqlKeyword) ctx.Read(), (SqlKeyword) ctx.Read(), (SqlName) ctx.Read(), 0);
        }

    }

    /// <summary>
    /// Mutable editor that exposes only the name child; the two keywords cannot be set here.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<Db2AlterNicknameLocalNameClause>
    {
        #region New members

        public SqlName AlterNicknameName
        {
            get
            { return alterNicknameName.Value; }

            set
            { alterNicknameName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AlterNicknameName value can't be null."), this); }
        }

        public TBuilder GetAlterNicknameNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref alterNicknameName);
        }

        public void SetAlterNicknameNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
        {
            this.alterNicknameName.SetBuilder(builder, this);
        }


        public MemberProxy<SqlName> GetAlterNicknameNameSlot()
        {
            return CreateMemberProxy(this, (builder) => ref builder.alterNicknameName);
        }


        #endregion New members

        private Member<SqlName> alterNicknameName;

        /// <summary>
        /// The name is seeded from origin when one is given; otherwise the member stays unset.
        /// </summary>
        public Builder(Db2AlterNicknameLocalNameClause origin = null) : base(origin)
        {
            if (origin != null)
            {
                alterNicknameName.Value = origin.AlterNicknameName;
            }
        }

        public override int TypeId { get { return Db2Constants.AlterNicknameLocalNameClause; } }


        /// <summary>
        /// With an origin, a copy is built that keeps origin's keywords and passes the copy-tracker
        /// token. Otherwise a new node is made from the name and the attached comments, and an
        /// ArgumentNullException becomes the error from GetMissingMemberException.
        /// </summary>
        protected override Db2AlterNicknameLocalNameClause BuildImpl()
        {
            if (Origin != null)
            {
                return (Origin.Copy(alterNicknameName.GetValue(), this.CopyTrackerToken));
            }
            try
            {
                return (Db2Emit.Instance.AlterNicknameLocalNameClause(alterNicknameName.GetValue(), this.Comments));
            }
            catch (ArgumentNullException x)
            {
                throw GetMissingMemberException(x);
            }
        }

    }
}
