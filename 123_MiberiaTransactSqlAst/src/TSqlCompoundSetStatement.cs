/*
 * Models the T-SQL compound SET statement as an immutable syntax node with three children: the SET
 * keyword from the base class, a comma-separated name sequence in Values, and the assigned
 * expression in Argument. The internal constructors reject null children before storing them,
 * while the serializer and error-node paths construct instances without that check. GetSlot, the
 * serializer's WriteChildren and CreateObject, and Replace all handle the children in the same
 * order: Set, Values, Argument. Changes go through the nested Builder, which either copies an
 * origin node or emits a fresh one through TSqlEmit.
 */
namespace Miberia.Transact.Sql.Ast;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SqlKeyword = global::Miberia.AnsiSql.AST.SqlKeyword;
using SqlColumnConstraint = global::Miberia.AnsiSql.AST.SqlColumnConstraint;
using SqlColumnDefinition = global::Miberia.AnsiSql.AST.SqlColumnDefinition;
using SqlComma = global::Miberia.AnsiSql.AST.SqlComma;
using SqlDataType = global::Miberia.AnsiSql.AST.SqlDataType;
using SqlExpr = global::Miberia.AnsiSql.AST.SqlExpr;
using SqlName = global::Miberia.AnsiSql.AST.SqlName;
using SqlSimpleName = global::Miberia.AnsiSql.AST.SqlSimpleName;
using SqlTableConstraint = global::Miberia.AnsiSql.AST.SqlTableConstraint;

/// <summary>
/// T-SQL "Compound" SET statement that sets output variable to the evaluated result of an (expr) expression.
/// </summary>
/// <code><![CDATA[
/// SET (varname1, varname2, ...) = ( expr)
/// ]]></code>
public class TSqlCompoundSetStatement : TSqlSetStatement
{
    /// <summary>
    /// Node type id of the T-SQL CompoundSetStatement node
    /// </summary>
    public const string NodeName = "CompoundSetStatement";

    /// <summary>
    /// Returned as the serializer's Key.
    /// </summary>
    const long uniqueKey = 639276723842466437L;

    readonly public Sequence<SqlName, SqlComma> Values;


    /// <summary>
    /// Argument of assignment
    /// </summary>
    readonly public SqlExpr Argument;

    #region Constructors

    /// <summary>
    /// Runs MemberValidation first, which either throws or returns true, so set passes through
    /// unchanged before the call chains to the storing constructor.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCompoundSetStatement(SqlKeyword set,
        Sequence<SqlName, SqlComma> values,
        SqlExpr argument) : this(MemberValidation(set, values, argument) ? set : null, values, argument, 0)
    {
    }

    /// <summary>
    /// Checks members in declaration order and reports only the first null one: with set present
    /// and values null, the exception names "Values" even if argument is also null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    static bool MemberValidation(SqlKeyword
        set, Sequence<SqlName, SqlComma> values, SqlExpr argument)
    {
        var nullMemberName = set == null ? "Set"
            : values == null ? "Values"
            : argument == null ? "Argument"
            : null;

        if (nullMemberName != null)
        {
            throw new ArgumentNullException(nullMemberName, "TSqlCompoundSetStatement must not contain null members.");
        }

        return true;
    }

    /// <summary>
    /// The int parameter is ignored and only separates this unvalidated overload from the
    /// validating one with the same first three parameters.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlCompoundSetStatement(SqlKeyword
        set,
        Sequence<SqlName, SqlComma> values,
        SqlExpr argument, int __filler)
      : base(set, 0)
    {
        Values = values;
        Argument = argument;
    }

    /// <summary>
    /// Same validation as the parameterless-location overload, but it forwards location info to the
    /// base class.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    internal TSqlCompoundSetStatement(SqlKeyword
        set,
        Sequence<SqlName, SqlComma> values,
        SqlExpr argument, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(set, values, argument) ? set : null, values, argument)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlCompoundSetStatement(ref Zenletia.Common.AST.LocationInfo locationInfo,
        SqlKeyword
        set,
        Sequence<SqlName, SqlComma> values,
        SqlExpr argument)
      : base(ref locationInfo, set)
    {
        Values = values;
        Argument = argument;
    }

    /// <summary>
    /// Leaves Values and Argument unassigned (null), so code reading them from error nodes must
    /// allow for null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlCompoundSetStatement(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
    {
    }

    /// <summary>
    /// Used by NodeFactory to wrap raw text as an error node; Values and Argument stay null.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlCompoundSetStatement(Sequence<PlainAtom> text) : base(text)

    {
    }

    /// <summary>
    /// Always marks the node as an error; NodeFactory uses this for location-only error nodes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected internal TSqlCompoundSetStatement(ref Zenletia.Common.AST.LocationInfo locationInfo)
      : base(ref locationInfo, isError: true)
    {
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected TSqlCompoundSetStatement(PlainAtom node) : base(node)
    {

    }
    #endregion

    #region Derived

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int AstType => TSqlConstants.CompoundSetStatement;

    /// <summary>
    /// Index 0 is Set, 1 is Values and 2 is Argument; any other index throws, in line with
    /// SlotCount of 3.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int GetSlot(int index, ref Slot slot)
    {
        switch (index)
        {
            case 0: return slot.Fill(Set);
            // The sequence fills the slot itself rather than being passed to slot.Fill like the
            // single-node children.
            case 1: return Values.Fill(ref slot);
            case 2: return slot.Fill(Argument);
            default: throw new ArgumentException("Index out of bounds");
        }
    }

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override int SlotCount => 3;

    #endregion

    #region Factory

    /// <summary>
    /// Created on first access and cached in the static field below.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public static new Factory<TSqlCompoundSetStatement, Builder> Factory
        => factory ?? (factory = new NodeFactory());
    static NodeFactory factory;

    #endregion

    #region Abstract

    /// <summary>
    /// Satisfies the base class's copy hook by copying with every member unchanged.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override TSqlSetStatement CopySetStatement(ICopyTrackerTokenSource trackerTokenSource)
        => Copy(trackerTokenSource: trackerTokenSource);

    #endregion

    #region Copy

    /// <summary>
    /// A null argument means "keep the current member," so Copy cannot clear Values or Argument;
    /// Set is always reused from this node.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public TSqlCompoundSetStatement Copy(Sequence<SqlName, SqlComma> values = null, SqlExpr argument = null, ICopyTrackerTokenSource trackerTokenSource = null)
    {
        // TrackCopy records the new node against the optional tracker token source.
        var node = TSqlEmit.Instance.CreateCompoundSetStatement(Set, values ?? Values, argument ?? Argument); TrackCopy(node, trackerTokenSource);
        return node;
    }

    /// <summary>
    /// Each child is passed through the replacer context, and a new node is emitted from the
    /// results, even when nothing changes.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected override Compound Replace(ReplacerContext ctx)
        => TSqlEmit.Instance.CreateCompoundSetStatement(ctx.Apply(Set), ctx.Apply(Values), ctx.Apply(Argument));

    #endregion

    #region NodeFactory

    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    class NodeFactory : Factory<TSqlCompoundSetStatement, Builder>
    {
        protected override TSqlCompoundSetStatement CreateErrorNode(ref LocationInfo location)
        {
            return new TSqlCompoundSetStatement(ref location);
        }

        protected override TSqlCompoundSetStatement CreateErrorNode(Sequence<PlainAtom> text)
        {
            return new TSqlCompoundSetStatement(text);
        }

        public override Builder CreateBuilder(TSqlCompoundSetStatement node)
        {
            return new Builder(node);
        }
    }

    #endregion

    /// <summary>
    /// Exported as an ISerializerDelegate so it can be found through composition.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
    internal class Serializer : CompoundSerializer<TSqlCompoundSetStatement>
    {
        public override long Key => uniqueKey;

        /// <summary>
        /// The write order here must match the read order in CreateObject, or deserialization would
        /// cast the wrong child.
        /// </summary>
        protected override void WriteChildren(TSqlCompoundSetStatement node, SerializerContext ctx)
        {
            ctx.Write(node.Set);
            node.Values.Serialize(ctx);
            ctx.Write(node.Argument);
        }

        protected override TSqlCompoundSetStatement CreateObject(SerializerContext ctx)
        {
            // Uses the unvalidated constructor, so a stream containing null children yields a node
            // with null members instead of an exception.
            return new TSqlCompoundSetStatement(
                (SqlKeyword)ctx.Read(),
                Sequence<SqlName, SqlComma>.Read(ctx),
                (SqlExpr)ctx.Read(), 0);
        }
    }

    /// <summary>
    /// This class represents the T-SQl CompoundSetStatement node builder
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    public class Builder : CompoundBuilder<TSqlCompoundSetStatement>
    {
        /// <summary>
        /// A builder may hold the sequence in two forms: the plain sequence, and a lazily made
        /// sequence builder that takes precedence in BuildImpl once it exists.
        /// </summary>
        Sequence<SqlName, SqlComma> values;
        SequenceBuilder<SqlName, SqlComma> valuesBuilder;
        Member<SqlExpr> argument;

        #region Constructors

        /// <summary>
        /// Without an origin, all members start empty and must be set before BuildImpl, or emitting
        /// fails.
        /// </summary>
        public Builder(TSqlCompoundSetStatement origin = null)
          : base(origin)
        {
            if (origin != null)
            {
                this.values = origin.Values;
                this.argument.Value = origin.Argument;

            }
        }
        #endregion

        #region Abstract
        public override int TypeId => TSqlConstants.CompoundSetStatement;
        #endregion

        #region Common

        /// <summary>
        /// Created from the current values on first access; later edits through it override the
        /// values field at build time.
        /// </summary>
        public SequenceBuilder<SqlName, SqlComma> ValuesBuilder => valuesBuilder ?? (valuesBuilder = CreateSequenceBuilder(values));

        public Sequence<SqlName, SqlComma> Values
        {
            get { return values; }
            // Dropping the cached sequence builder ensures the newly assigned sequence is the one
            // built, not edits made to the earlier one.
            set
            {
                values = value;
                SetModified();
                valuesBuilder = null;
            }
        }

        public SqlExpr Argument
        {
            get { return argument.Value; }
            set
            {
                // Null is rejected here rather than at build time.
                argument.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Argument value can't be null."), this);
            }
        }

        #endregion

        /// <summary>
        /// Gets a slot builder for the argument
        /// </summary>
        public TBuilder GetArgumentBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            => ((IBaseBuilder)this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.argument);
        /// <summary>
        /// Sets the given builder as the related node
        /// </summary>
        public void SetArgumentBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.argument.SetBuilder(builder, this);
        /// <summary>
        /// Gets the member proxy for the slot of the argument
        /// </summary>
        public MemberProxy<SqlExpr> GetArgumentSlot()
            => CreateMemberProxy<Builder, SqlExpr>(this, (builder) => ref builder.argument);


        #region Build

        /// <summary>
        /// With an origin, Copy fills in any member that is still null from the origin; without
        /// one, a null member surfaces from emitting as an ArgumentNullException.
        /// </summary>
        protected override TSqlCompoundSetStatement BuildImpl()
        {
            if (this.Origin != null)
            {
                // The origin's Set keyword is kept, since the builder exposes no way to change it.
                return this.Origin.Copy(valuesBuilder?.Build() ?? values, this.argument.GetValue(), CopyTrackerToken);
            }

            try
            {

                // Emitting takes the argument before the values and also passes the builder's
                // comments.
                return TSqlEmit.Instance.CompoundSetStatement(this.argument.GetValue(), valuesBuilder?.Build() ?? values, this.Comments);

            }
            catch (ArgumentNullException exc)
            {
                // Rethrows the null-member failure in the form produced by
                // GetMissingMemberException.
                throw GetMissingMemberException(exc);
            }
        }

        #endregion
    }
}
