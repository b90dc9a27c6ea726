/*
 * Represents a cursor fetch statement as a syntax-tree node with four children: a list of variable
 * names, an assignment operator, a fetch keyword and a cursor name. The internal constructors
 * check that no child is null, then delegate to protected constructors that store the readonly
 * fields. Other constructors build error nodes from a location or raw text, and those nodes leave
 * the children unset. Tree walkers read the children through GetSlot in the fixed order 0 to 3,
 * and the serializer writes and reads them in that same order. New variants come from Copy,
 * Replace or the nested Builder, each of which creates a fresh node through VtEmit.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Vt.Sql.Ast;

#region CursorFetchStatement

public class VtCursorFetchStatement : SqlStat, ISqlTopLevelStatement
{
    public readonly SqlNameList Variables;
    public readonly SqlOperator ColonAssign;
    public readonly VtKeyword Fetch;
    public readonly SqlName CursorName;
    public const string NodeName = "CursorFetchStatement";
    private static readonly Nil InitToken = VtLanguageServices.InitToken;

    /// <summary>
    /// MemberValidation runs inside the argument list, so it executes before the base constructor;
    /// it either throws or returns true, which means the conditional always passes variables
    /// through. The extra default(int) selects the protected overload.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtCursorFetchStatement(SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName)
        : this(
            MemberValidation(variables, colonAssign, fetch, cursorName) ? variables : default,
            colonAssign, fetch, cursorName, default(int))
    {
    }

    [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName)
    {
        // Only the first null member in declaration order is reported: if both Fetch and
        // CursorName are null, the exception names "Fetch".
        var nullArg = variables == null ? "Variables"
            : colonAssign == null ? "ColonAssign"
            : fetch == null ? "Fetch"
            : cursorName == null ? "CursorName"
            : default;

        if (nullArg != null)
        {
            throw new ArgumentNullException(nullArg, "VtCursorFetchStatement must not contain null members.");
        }
        return true;
    }

    /// <summary>
    /// Skips validation entirely; the serializer calls this overload with 0 as the filler so that
    /// deserialized children are stored as read.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorFetchStatement(SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName, int __filler)
        : base(default(int))
    {
        // Discarding a read of the static field makes sure InitToken, and through it
        // VtLanguageServices.InitToken, has been read by the time any instance is built.
        _ = InitToken;
        this.Variables = variables;
        this.ColonAssign = colonAssign;
        this.Fetch = fetch;
        this.CursorName = cursorName;
    }

    /// <summary>
    /// Uses the same validate-then-delegate trick as the first constructor, but the protected
    /// target takes the location first, which is what tells the two signatures apart.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal VtCursorFetchStatement(SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName, ref LocationInfo locationInfo)
        : this(ref locationInfo,
            MemberValidation(variables, colonAssign, fetch, cursorName) ? variables : default,
            colonAssign, fetch, cursorName)
    {
    }

    /// <summary>
    /// Passes false to the base constructor, marking a well-formed node at the given location.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorFetchStatement(ref LocationInfo locationInfo,
        SqlNameList variables, SqlOperator colonAssign, VtKeyword fetch, SqlName cursorName)
        : base(ref locationInfo, false)
    {
        _ = InitToken;
        this.Variables = variables;
        this.ColonAssign = colonAssign;
        this.Fetch = fetch;
        this.CursorName = cursorName;
    }

    /// <summary>
    /// Leaves all four children null, so GetSlot on such a node hands null values to slot.Fill.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected VtCursorFetchStatement(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected internal VtCursorFetchStatement(Sequence<PlainAtom> text)
        : base(text)
    {
        _ = InitToken;
    }

    /// <summary>
    /// Passes true for the error flag; NodeFactory.CreateErrorNode(ref LocationInfo) uses this
    /// constructor.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected internal VtCursorFetchStatement(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected VtCursorFetchStatement(PlainAtom node)
        : base(node)
    {
        _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    protected override int AstType =>
        VtConstants.CursorFetchStatement;

    /// <summary>
    /// The index order here defines the child order seen by tree walkers and must agree with
    /// SlotCount; any index outside 0 to 3 throws.
    /// </summary>
    [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot) => index switch
    {
        0 => slot.Fill(Variables),
        1 => slot.Fill(ColonAssign),
        2 => slot.Fill(Fetch),
        3 => slot.Fill(CursorName),
        _ => throw new ArgumentException("Index out of bounds")
    };

    [ExcludeFromCodeCoverage]
    protected override int SlotCount => 4;

    [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<VtCursorFetchStatement, VtCursorFetchStatement.Builder>
    {
        protected override VtCursorFetchStatement CreateErrorNode(ref LocationInfo location)
        {
            return new VtCursorFetchStatement(ref location);
        }

        protected override VtCursorFetchStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new VtCursorFetchStatement(text);
        }

        public override VtCursorFetchStatement.Builder CreateBuilder(VtCursorFetchStatement node)
        {
            return new VtCursorFetchStatement.Builder(node);
        }
    }

    private static NodeFactory factory;

    /// <summary>
    /// The factory is created on first access and then cached in the static field.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public static Factory<VtCursorFetchStatement, VtCursorFetchStatement.Builder> Factory => factory ?? (factory = new NodeFactory());

    /// <summary>
    /// Only Variables and CursorName can be replaced; a null argument keeps the current value, so a
    /// member cannot be cleared this way. ColonAssign and Fetch are always reused from this node.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public VtCursorFetchStatement Copy(
        SqlNameList variables = default, SqlName cursorName = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        var copy = VtEmit.Instance.CreateCursorFetchStatement(
            variables ?? this.Variables, ColonAssign, Fetch, cursorName ?? this.CursorName);
        this.TrackCopy(copy, trackerTokenSource);
        return copy;
    }

    [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        // Every child, including the operator and keyword, goes through ctx.Apply, so the replacer
        // can substitute any of the four.
        return VtEmit.Instance.CreateCursorFetchStatement(
            variables: ctx.Apply(Variables), colonAssign: ctx.Apply(ColonAssign), fetch: ctx.Apply(Fetch), cursorName: ctx.Apply(CursorName));
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services => VtLanguageServices.Instance;

    private const long uniqueKey = 639276723730632286L;

    [ExcludeFromCodeCoverage]
    [Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<VtCursorFetchStatement>
    {
        /// <summary>
        /// This key ties serialized data to this serializer and must stay stable for stored data to
        /// be read back.
        /// </summary>
        public override long Key => uniqueKey;

        protected override void WriteChildren(VtCursorFetchStatement node, SerializerContext ctx)
        {
            // The write order must match the read order in CreateObject, because the reads are
            // positional and cast to fixed types.
            ctx.Write(node.Variables);
            ctx.Write(node.ColonAssign);
            ctx.Write(node.Fetch);
            ctx.Write(node.CursorName);
        }

        protected override VtCursorFetchStatement CreateObject(SerializerContext ctx)
        {
            // The trailing 0 selects the non-validating protected constructor.
            return new VtCursorFetchStatement(
                (SqlNameList)ctx.Read(),
                (SqlOperator)ctx.Read(),
                (VtKeyword)ctx.Read(),
                (SqlName)ctx.Read(),
                0
            );
        }
    }

    [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<VtCursorFetchStatement>
    {

        /// <summary>
        /// Only Variables and CursorName are editable; at build time the other two children come
        /// from the origin through Copy.
        /// </summary>
        public Builder(VtCursorFetchStatement origin = default)
        : base(origin)
        {
            if (origin != null)
            {
                variables.Value = origin.Variables;
                cursorName.Value = origin.CursorName;
            }
        }

        public override int TypeId => VtConstants.CursorFetchStatement;

        public SqlNameList Variables
        {
            get => variables.Value;
            // Null is rejected here, so an unset member can only arise from never assigning it.
            set => variables.SetValue(value ?? throw new ArgumentNullException("value", "Variables value can't be null."), this);
        }

        public TBuilder GetVariablesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlNameList
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            // Hands out a nested builder tied to the variables member; if one is set, BuildImpl
            // builds it in preference to the stored value.
            return ((IBaseBuilder)this).GetBuilder(factory, ref variables);
        }

        public SqlNameList.Builder GetVariablesBuilder()
        {
            return GetVariablesBuilder(SqlNameList.Factory);
        }

        public void SetVariablesBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlNameList
        {
            variables.SetBuilder(builder, this);
        }

        public MemberProxy<SqlNameList> GetVariablesSlot()
        {
            // The static ref lambda gives the proxy direct access to the member field without
            // capturing the builder.
            return CreateMemberProxy<Builder, SqlNameList>(this, static ref Member<SqlNameList> (Builder builder) => ref builder.variables);

        }

        public SqlName CursorName
        {
            get => cursorName.Value;
            set => cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this);
        }

        public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
        {
            return ((IBaseBuilder)this).GetBuilder(factory, ref cursorName);
        }

        public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
        {
            cursorName.SetBuilder(builder, this);
        }

        public MemberProxy<SqlName> GetCursorNameSlot()
        {
            return CreateMemberProxy<Builder, SqlName>(this, static ref Member<SqlName> (Builder builder) => ref builder.cursorName);

        }

        private Member<SqlNameList> variables;

        private Member<SqlName> cursorName;

        protected override VtCursorFetchStatement BuildImpl()
        {
            // When an origin exists, the builder edits a copy, so the origin's operator and
            // keyword are kept and the copy is tracked with CopyTrackerToken.
            if (Origin != null)
            {
                return Origin.Copy(
                    variables: variables.Builder?.Build() ?? variables.Value,
                    cursorName: cursorName.GetValue(),
                    trackerTokenSource: CopyTrackerToken);
            }
            try
            {
                // Without an origin the node is created from scratch along with the builder's
                // comments; the operator and keyword are not taken from this builder.
                return VtEmit.Instance.CursorFetchStatement(
                    cursorName: cursorName.GetValue(),
                    variables: variables.Builder?.Build() ?? variables.Value, comments: Comments
                );
            }
            catch (ArgumentNullException e)
            {
                // The null-argument error is turned into a missing-member error so the caller
                // learns which builder member was never set.
                throw GetMissingMemberException(e);
            }
        }

    }

}

#endregion
