/*
 * Models a T-SQL CROSS APPLY or OUTER APPLY join element as an immutable syntax-tree node that
 * adds an optional correlation name to the members it inherits. Public constructors check that
 * both keywords are non-null and then chain to protected constructors, which hand four members to
 * the base class and keep the alias here. The node exposes its five members as ordered slots, and
 * the serializer writes them in the same order that it reads them back. Edits go through a
 * Builder, through Copy or through Replace, and each of these produces a new node instead of
 * changing this one.
 */
namespace Miberia.Transact.Sql.Ast;

using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;

/// <summary>
/// Represents a cross apply or outer apply clause of a Join
/// </summary>
/// <example>CROSS APPLY function_call AS name_user_table</example>
[Category("Query", true, false)]
public class TSqlCrossOuterApplyClause : SqlCrossOuterApplyClause, ITSqlAst, IDynamicGrammarElement
{
    /// <summary>
    /// Optional alias after the applied source. It is the fifth slot, and the constructors set it
    /// only after the base constructor has stored the other four members.
    /// </summary>
    public readonly Option<SqlAsCorrelationName> AsReferenceClause;
    public const string NodeName = "CrossOuterApplyClause";

    /// <summary>
    /// Set once in the static constructor from TSqlLanguageServices.InitToken, so reading it makes
    /// that type initialize before the first node of this class exists.
    /// </summary>
    private static readonly Nil initToken;
    static TSqlCrossOuterApplyClause()
    {
        initToken = TSqlLanguageServices.InitToken;
    }

    #region CompositeGrammarElement

    /// <summary>
    /// Builds the text from the CROSS or OUTER keyword plus a fixed word, so a CrossOuter whose
    /// Text is "OUTER" yields "OUTER APPLY". The Apply member's text and the context argument are
    /// not used.
    /// </summary>
    public string GetGrammarElement(IElementsContext elementsContext)
    {
        return CrossOuter.Text + " " + "APPLY";
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Constructs a new <see cref="TSqlCrossOuterApplyClause"/> instance.
    /// </summary>
     [ExcludeFromCodeCoverage]
    internal TSqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, Option<SqlAsCorrelationName> asReferenceClause)
        : this(MemberValidation(crossOuter, apply) ? crossOuter : default, apply, tableReference2, rightNode, asReferenceClause, 0)
    {
    }

     /// <summary>
     /// Returns true or throws, so the constructors can call it inside a conditional in their
     /// this(...) initializer, and the check runs before any chained constructor. Overloads that
     /// skip it, such as the one taking the extra int, accept null keywords.
     /// </summary>
     [ExcludeFromCodeCoverage]
    private static bool MemberValidation(SqlCrossOuterKeyword crossOuter, SqlKeyword apply)
    {
        // Reports only the first null member it finds, so when both are null the exception names
        // CrossOuter.
        var nameMemberNull =
            crossOuter == null ? nameof(CrossOuter)
            : apply == null    ? nameof(Apply)
                               : default;

        // The default of string is null, so this branch runs only when one of the two keywords was
        // null.
        if (nameMemberNull != default)
        {
            throw new ArgumentNullException(nameMemberNull, $"{nameof(TSqlCrossOuterApplyClause)} must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// Constructs a new <see cref="TSqlCrossOuterApplyClause"/> instance.
    /// </summary>
     [ExcludeFromCodeCoverage]
    protected TSqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, Option<SqlAsCorrelationName> asReferenceClause, int __filler)
        : base(crossOuter, apply, tableReference2, rightNode, 0)
    {
        var _ = initToken;
        // The base constructor takes every member except the alias, so the alias is stored here.
        this.AsReferenceClause = asReferenceClause;
    }

     /// <summary>
     /// Same check as the location-free constructor. The ref location parameter comes first in the
     /// protected overload, which keeps the two overload signatures apart.
     /// </summary>
     [ExcludeFromCodeCoverage]
    internal TSqlCrossOuterApplyClause(SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, Option<SqlAsCorrelationName> asReferenceClause, ref LocationInfo locationInfo)
        : this(ref locationInfo, MemberValidation(crossOuter, apply) ? crossOuter : default, apply, tableReference2, rightNode, asReferenceClause)
    {
    }

     [ExcludeFromCodeCoverage]
    protected TSqlCrossOuterApplyClause(ref LocationInfo locationInfo, SqlCrossOuterKeyword crossOuter, SqlKeyword apply, Option<SqlTableReference> tableReference2, Option<SqlExpr> rightNode, Option<SqlAsCorrelationName> asReferenceClause)
        : base(ref locationInfo, crossOuter, apply, tableReference2, rightNode)
    {
        var _ = initToken;
        this.AsReferenceClause = asReferenceClause;
    }

     /// <summary>
     /// Error-node constructor. No members are given, so AsReferenceClause keeps its default.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected TSqlCrossOuterApplyClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
        var _ = initToken;
    }

     /// <summary>
     /// Error node built from raw text. NodeFactory uses it when it is given a text sequence.
     /// </summary>
     [ExcludeFromCodeCoverage]
    internal protected TSqlCrossOuterApplyClause(Sequence<PlainAtom> text) : base(text)
    {
        var _ = initToken;
    }

     /// <summary>
     /// Error node for a location only. It always passes true for isError, and NodeFactory uses it.
     /// </summary>
     [ExcludeFromCodeCoverage]
    internal protected TSqlCrossOuterApplyClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
    {
        var _ = initToken;
    }

     [ExcludeFromCodeCoverage]
    protected TSqlCrossOuterApplyClause(PlainAtom node) : base(node)
    {
        var _ = initToken;
    }

    #endregion

     /// <summary>
     /// Same id as Builder.TypeId, which ties builders of this type to this node kind.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected override int AstType { get { return TSqlConstants.CrossOuterApplyClause; } }

     /// <summary>
     /// Slots 0 to 4 are CrossOuter, Apply, TableReference2, RightNode and AsReferenceClause. Any
     /// other index throws, and this order must agree with SlotCount and with the serializer.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(CrossOuter);
            case 1: return slot.Fill(Apply);
            case 2: { Option<SqlTableReference> localTableReference2 = TableReference2; return localTableReference2.Fill(ref slot); }
            case 3: { Option<SqlExpr> localRightNode = RightNode; return localRightNode.Fill(ref slot); }
            case 4: return AsReferenceClause.Fill(ref slot);
            default: throw new System.ArgumentException("Index out of bounds");
        }
    }

     [ExcludeFromCodeCoverage]
    protected override int SlotCount { get { return 5; } }

    /// <summary>
    /// Created on the first read of Factory and reused after that.
    /// </summary>
    private static Factory<TSqlCrossOuterApplyClause, TSqlCrossOuterApplyClause.Builder> factory;

     [ExcludeFromCodeCoverage]
    public static Factory<TSqlCrossOuterApplyClause, TSqlCrossOuterApplyClause.Builder> Factory => factory ??= new NodeFactory();
     /// <summary>
     /// Supplies error nodes for a location or for raw text, and supplies builders that start from
     /// an existing node.
     /// </summary>
     [ExcludeFromCodeCoverage]
    private class NodeFactory : Factory<TSqlCrossOuterApplyClause, TSqlCrossOuterApplyClause.Builder>
    {
        protected override TSqlCrossOuterApplyClause CreateErrorNode(
            ref LocationInfo location)
        {
            return new TSqlCrossOuterApplyClause(ref location);
        }

        protected override TSqlCrossOuterApplyClause CreateErrorNode(
            Sequence<PlainAtom> text)
        {
            return new TSqlCrossOuterApplyClause(text);
        }

        public override TSqlCrossOuterApplyClause.Builder CreateBuilder(
            TSqlCrossOuterApplyClause node)
        {
            return new TSqlCrossOuterApplyClause.Builder(node);
        }

    }
    /// <summary>
    /// Returned by Serializer.Key.
    /// </summary>
    private const long uniqueKey = 639276723842472163;
     /// <summary>
     /// Exported through MEF as an ISerializerDelegate, so a composition container can find it
     /// without a direct reference.
     /// </summary>
     [ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : Compound.CompoundSerializer<TSqlCrossOuterApplyClause>
    {
         [ExcludeFromCodeCoverage]
        public override long Key { get { return uniqueKey; } }

         [ExcludeFromCodeCoverage]
        // Added: the first commit's serializer lacks WriteChildren; it writes the members in slot
        // order, as CreateObject reads them back.
        protected override void WriteChildren(TSqlCrossOuterApplyClause node, SerializerContext ctx)
        {
            ctx.Write(node.CrossOuter);
            ctx.Write(node.Apply);
            node.TableReference2.Serialize(ctx);
            node.RightNode.Serialize(ctx);
            node.AsReferenceClause.Serialize(ctx);
        }

        /// <summary>
        /// Reads the members in the same order that WriteChildren writes them. It calls the
        /// overload with the extra int, which skips MemberValidation.
        /// </summary>
        protected override TSqlCrossOuterApplyClause CreateObject(SerializerContext ctx)
        {
            return new TSqlCrossOuterApplyClause(
                (SqlCrossOuterKeyword)ctx.Read(),
                (SqlKeyword)ctx.Read(),
                Option<SqlTableReference>.Read(ctx),
                Option<SqlExpr>.Read(ctx),
                Option<SqlAsCorrelationName>.Read(ctx), 0);

        }
    }

     /// <summary>
     /// Mutable staging area for a node. Each member may hold either a plain value or a nested
     /// builder, and the nested builder's result wins at build time.
     /// </summary>
     [ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlCrossOuterApplyClause>
    {
         [ExcludeFromCodeCoverage]
        public override int TypeId => TSqlConstants.CrossOuterApplyClause;

        // Added: the first commit's builder lacks its constructor; it takes the members of the
        // node it edits.
        public Builder(TSqlCrossOuterApplyClause origin = null) : base(origin)
        {
            // Apply is never copied here. BuildImpl takes it from Origin through Copy, or leaves
            // it to TSqlEmit when there is no Origin.
            if (origin != null)
            {
                crossOuter = origin.CrossOuter;
                // Optional members are copied only when present, so an absent member in the origin
                // stays empty in the builder.
                if (origin.TableReference2.HasValue) tableReference2.Value = origin.TableReference2.Value;
                if (origin.RightNode.HasValue) rightNode.Value = origin.RightNode.Value;
                if (origin.AsReferenceClause.HasValue) asReferenceClause.Value = origin.AsReferenceClause.Value;
            }
        }
        SqlCrossOuterKeyword crossOuter;
        /// <summary>
        /// Gets or sets <see cref="TSqlCrossOuterApplyClause.CrossOuter"/>.
        /// <value>Cannot be <c>null</c>.</value>
        /// <exception cref="System.ArgumentNullException">Throw when setting a <c>null</c> value.</exception>
        /// </summary>
         [ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlCrossOuterKeyword CrossOuter
        {
             [ExcludeFromCodeCoverage]
            get => crossOuter;
             [ExcludeFromCodeCoverage]
            set
            {
                // Null is allowed when an Origin exists, because BuildImpl passes crossOuter to
                // Copy, where null means keeping the origin's keyword.
                if ((Origin == default) && (value == null))
                {
                    throw new System.ArgumentNullException(nameof(value), $"{nameof(CrossOuter)} value can't be null.");
                }

                crossOuter = value;
                // Marks the builder as changed after each assignment, including one that sets
                // null.
                SetModified();
            }
        }
        Member<SqlTableReference> tableReference2;
        /// <summary>
        /// Gets or sets <see cref="TSqlCrossOuterApplyClause.TableReference2"/>.
        /// </summary>
         [ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlTableReference TableReference2 { get => tableReference2.Value; set => tableReference2.SetValue(value, this); }

         /// <summary>
         /// Returns a nested builder for the table reference from the given factory. At build time
         /// its output takes the place of the stored value.
         /// </summary>
         [ExcludeFromCodeCoverage]
        public TBuilder GetTableReference2Builder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlTableReference where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        { return GetBuilder(factory, ref tableReference2); }

         [ExcludeFromCodeCoverage]
        public void SetTableReference2Builder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlTableReference
        { tableReference2.SetBuilder(builder, this); }

         /// <summary>
         /// The static lambda returns a ref to the field, so the proxy reads and writes this
         /// builder's member in place.
         /// </summary>
         [ExcludeFromCodeCoverage]
        public MemberProxy<SqlTableReference> GetTableReference2Slot()
        { return CreateMemberProxy(this, static (builder) => ref builder.tableReference2); }
        Member<SqlExpr> rightNode;
        /// <summary>
        /// Gets or sets <see cref="TSqlCrossOuterApplyClause.RightNode"/>.
        /// </summary>
         [ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlExpr RightNode { get => rightNode.Value; set => rightNode.SetValue(value, this); }

         [ExcludeFromCodeCoverage]
        public TBuilder GetRightNodeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlExpr where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        { return GetBuilder(factory, ref rightNode); }

         [ExcludeFromCodeCoverage]
        public void SetRightNodeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlExpr
        { rightNode.SetBuilder(builder, this); }

         [ExcludeFromCodeCoverage]
        public MemberProxy<SqlExpr> GetRightNodeSlot()
        { return CreateMemberProxy(this, static (builder) => ref builder.rightNode); }
        Member<SqlAsCorrelationName> asReferenceClause;
        /// <summary>
        /// Gets or sets <see cref="TSqlCrossOuterApplyClause.AsReferenceClause"/>.
        /// </summary>
         [ExcludeFromCodeCoverage]
        public Miberia.AnsiSql.AST.SqlAsCorrelationName AsReferenceClause { get => asReferenceClause.Value; set => asReferenceClause.SetValue(value, this); }

         [ExcludeFromCodeCoverage]
        public TBuilder GetAsReferenceClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName where TBuilder : Zenletia.Common.AST.BaseBuilder, IAstBuilder<TNode>
        { return GetBuilder(factory, ref asReferenceClause); }

         [ExcludeFromCodeCoverage]
        public void SetAsReferenceClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlAsCorrelationName
        { asReferenceClause.SetBuilder(builder, this); }

         [ExcludeFromCodeCoverage]
        public MemberProxy<SqlAsCorrelationName> GetAsReferenceClauseSlot()
        { return CreateMemberProxy(this, static (builder) => ref builder.asReferenceClause); }

         /// <summary>
         /// With an Origin, it copies that node and wraps each member in an option, so Copy
         /// replaces all three optional members with the builder's values. Without one, it emits a
         /// fresh node with the builder's comments.
         /// </summary>
         [ExcludeFromCodeCoverage]
        protected override TSqlCrossOuterApplyClause BuildImpl()
        {
            if (Origin != null)
            {
                return Origin.Copy(
                    crossOuter,
                    Option.New(tableReference2.Builder?.Build() ?? tableReference2.Value),
                    Option.New(rightNode.Builder?.Build() ?? rightNode.Value),
                    Option.New(asReferenceClause.Builder?.Build() ?? asReferenceClause.Value),
                    CopyTrackerToken);
            }

            try
            {
                return TSqlEmit.Instance.CrossOuterApplyClause(
                    crossOuter,
                    tableReference2.Builder?.Build() ?? tableReference2.Value,
                    rightNode.Builder?.Build() ?? rightNode.Value,
                    asReferenceClause.Builder?.Build() ?? asReferenceClause.Value,
                    Comments);
            }
            catch (ArgumentNullException exception)
            {
               // An ArgumentNullException from TSqlEmit is turned into the builder's own
               // missing-member exception.
               throw GetMissingMemberException(exception);
            }
        }

    }
     /// <summary>
     /// Links this node to the T-SQL language services singleton.
     /// </summary>
     [ExcludeFromCodeCoverage]
    public override LanguageServices Services => TSqlLanguageServices.Instance;

     /// <summary>
     /// Replaces only the table reference. The null keyword and the default options tell Copy to
     /// keep the current CrossOuter, RightNode and AsReferenceClause.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected override SqlJoinElement CopyJoinElement(Option<SqlTableReference>? tableReference2, ICopyTrackerTokenSource trackerTokenSource)
    {
        return Copy(null, tableReference2, default, default, trackerTokenSource);
    }

     /// <summary>
     /// A null argument keeps the current member, and Apply is always kept. For example,
     /// Copy(rightNode: Option.New(e)) keeps CrossOuter, Apply, TableReference2 and
     /// AsReferenceClause and swaps only RightNode. TrackCopy then records the link from the
     /// original to the copy through the token source.
     /// </summary>
     [ExcludeFromCodeCoverage]
    public TSqlCrossOuterApplyClause Copy(
        SqlCrossOuterKeyword crossOuter = default,
        Option<SqlTableReference>? tableReference2 = default,
        Option<SqlExpr>? rightNode = default,
        Option<SqlAsCorrelationName>?
         asReferenceClause = default,
        ICopyTrackerTokenSource trackerTokenSource = default)
    {
        var copy = TSqlEmit.Instance.CreateCrossOuterApplyClause(crossOuter == null ? CrossOuter : crossOuter, Apply, tableReference2 is null ? TableReference2 : tableReference2.Value, rightNode is null ? RightNode : rightNode.Value, asReferenceClause is null ? AsReferenceClause : asReferenceClause.Value);
        TrackCopy(copy, trackerTokenSource);
        return copy;
    }

     /// <summary>
     /// Passes all five members through the replacer context and emits a new node from the results.
     /// Unlike Copy, it does not call TrackCopy.
     /// </summary>
     [ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
    {
        return TSqlEmit.Instance.CreateCrossOuterApplyClause(ctx.Apply<SqlCrossOuterKeyword>(CrossOuter), ctx.Apply<SqlKeyword>(Apply), ctx.Apply<SqlTableReference>(TableReference2), ctx.Apply<SqlExpr>(RightNode), ctx.Apply<SqlAsCorrelationName>(AsReferenceClause));
    }

}
