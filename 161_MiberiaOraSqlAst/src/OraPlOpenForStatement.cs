/*
 * Represents a PL/SQL OPEN cursor FOR statement as an immutable syntax tree node with five
 * children: the OPEN keyword, a cursor variable (host parameter or name), the FOR keyword, a query
 * or expression, and an optional USING clause. Through ISqlDynamicSqlExecution it exposes the
 * dynamic SQL expression and the USING bindings. Validating internal constructors, the serializer
 * and the error-node factory create instances. Copy, Replace and the nested Builder produce
 * changed versions by emitting new nodes through OraEmit. GetSlot, the serializer and Replace all
 * visit the children in the same fixed order.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast {
    [Category("Statement", true, false)]
    [GrammarElement("OPEN FOR", true, false)]
    public class OraPlOpenForStatement : SqlStat, ISqlDynamicSqlExecution {
        public readonly SqlKeyword Open;
        public readonly Choice<SqlHostParameterName, SqlName> CursorVariable;
        public readonly SqlKeyword For;
        public readonly Choice<SqlQuery, SqlExpr> ForValue;
        public readonly Option<SqlUsing> UsingClause;
        public const string NodeName = "PlOpenForStatement";
        static readonly Nil InitToken;

        ISqlDynamicSqlExpr ISqlDynamicSqlExecution.GetDynamicSqlExpression()
        {
            // A FOR target that is a query (the first alternative) has no dynamic SQL text, so
            // only the expression alternative is returned and a query gives null.
            return ForValue.HasValue2
                ? ForValue.Value2
                : null;
        }
            System.Collections.Generic.IEnumerable<DynamicSqlParameterBinding> ISqlDynamicSqlExecution.GetParameterBindings()
        {
                    // A statement without USING yields an empty sequence rather than null.
                    if (!UsingClause.HasValue)
        {
            yield break;
        }
        else
        {
            foreach (var elem in UsingClause.Value.Arguments)
                {
                    // Items that are not SqlUsingItem are skipped, so the binding count can be
                    // lower than the item count.
                    var sqlArg = elem as SqlUsingItem;
            if (sqlArg != null)
            {
                var oraArg = elem as OraPlUsingClauseItem;
                // Only an Oracle USING item with its OUT part present is marked as output; a plain
                // SqlUsingItem is always treated as input.
                bool isOut = oraArg != null && oraArg.Out.HasValue;
            // Bindings carry no parameter name, so they are positional and follow the order of the
            // USING items.
            yield return new DynamicSqlParameterBinding(default(Option<SqlName>), sqlArg.Argument, isOut);
                }
            }
        }
        }
        /// <summary>
        /// MemberValidation runs inside the argument list, so it throws before any field is
        /// assigned; it returns true or throws, so open is always the value passed on. The trailing
        /// 0 selects the protected overload that assigns the fields without validating.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlOpenForStatement(SqlKeyword open, Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Choice<SqlQuery, SqlExpr> forValue, Option<SqlUsing> usingClause)
            : this(MemberValidation(open, cursorVariable, @for, forValue) ? open : default, cursorVariable, @for, forValue, usingClause, 0) {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword open, Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Choice<SqlQuery, SqlExpr> forValue)
        {
            // Checks Open, CursorVariable, For and ForValue in that order and reports only the
            // first missing one. A Choice counts as missing when its Value is null. UsingClause is
            // optional and not checked.
            string memberName = open == null
                                    ? "Open"
                                    : cursorVariable.Value == null
                                          ? "CursorVariable"
                                          : @for == null
                                          ? "For"
                                          : forValue.Value == null
                                                ? "ForValue"
                                                : null;

            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraPlOpenForStatement must not contain null members.");
            }
            return true;
        }
        /// <summary>
        /// The unused int parameter only tells this overload apart from the validating internal
        /// one, which has the same member list; the serializer also calls it to skip the null
        /// checks.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlOpenForStatement(SqlKeyword open, Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Choice<SqlQuery, SqlExpr> forValue, Option<SqlUsing> usingClause , int __filler) : base(0)
        {
            // Mark as used in case all comparisons are optimized away by the compiler
            _ = InitToken;

            this.Open = open;
            this.CursorVariable = cursorVariable;
            this.For = @for;
            this.ForValue = forValue;
            this.UsingClause = usingClause;
        }

        /// <summary>
        /// Same validation as the constructor without location, then delegates to the overload that
        /// also records source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlOpenForStatement(SqlKeyword open, Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Choice<SqlQuery, SqlExpr> forValue, Option<SqlUsing> usingClause, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(open, cursorVariable, @for, forValue) ? open : default, cursorVariable, @for, forValue, usingClause) {
        }

        /// <summary>
        /// Passes false to the base constructor, so this overload builds a regular node rather than
        /// an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlOpenForStatement(ref LocationInfo locationInfo, SqlKeyword open, Choice<SqlHostParameterName, SqlName> cursorVariable, SqlKeyword @for, Choice<SqlQuery, SqlExpr> forValue, Option<SqlUsing> usingClause) : 
                        base(ref locationInfo, false) {
            // Mark as used in case all comparisons are optimized away by the compiler
            _ = InitToken;

            this.Open = open;
            this.CursorVariable = cursorVariable;
            this.For = @for;
            this.ForValue = forValue;
            this.UsingClause = usingClause;
        }
        /// <summary>
        /// Builds a node whose error flag comes from the caller, leaving all children at their
        /// defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlOpenForStatement(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {
                    // Mark as used in case all comparisons are optimized away by the compiler
                    _ = InitToken;

        }
        /// <summary>
        /// Error node built from raw source atoms, used by NodeFactory when the text cannot be
        /// parsed into children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlOpenForStatement(Sequence<PlainAtom> text) : base(text) {
        // Mark as used in case all comparisons are optimized away by the compiler
        _ = InitToken;

        }

        /// <summary>
        /// Error node with only a location; passing true marks it as an error, and all members stay
        /// default.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlOpenForStatement(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        // Mark as used in case all comparisons are optimized away by the compiler
        _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected OraPlOpenForStatement(PlainAtom node) : base(node) {
        // Mark as used in case all comparisons are optimized away by the compiler
        _ = InitToken;

        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get; } = OraConstants.PlOpenForStatement;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index order 0 to 4 must match SlotCount and the serializer's write order; Choice and
            // Option members fill the slot through their own Fill.
            switch (index)
            {
                case 0: return slot.Fill(Open);
            case 1: return CursorVariable.Fill(ref slot);
            case 2: return slot.Fill(For);
            case 3: return ForValue.Fill(ref slot);
            case 4: return UsingClause.Fill(ref slot);
        default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must stay equal to the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get; } = 5;
        [ExcludeFromCodeCoverage]
        class NodeFactory: Factory<OraPlOpenForStatement, Builder>
        {
            protected override OraPlOpenForStatement CreateErrorNode(ref LocationInfo location) => new OraPlOpenForStatement(ref location);
            protected override OraPlOpenForStatement CreateErrorNode(Sequence<PlainAtom> text) => new OraPlOpenForStatement(text);
            public override Builder CreateBuilder(OraPlOpenForStatement node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlOpenForStatement, Builder> Factory => factory ?? (factory = new NodeFactory());
        static NodeFactory factory;

        /// <summary>
        /// Defaults mean keep the current value. A Choice with Kind 0 keeps the node's own member.
        /// A null usingClause keeps the current USING, but an explicit empty Option removes it. For
        /// example, Copy(forValue: e) keeps the cursor variable and USING clause and replaces only
        /// the target. Open and For always come from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlOpenForStatement Copy(Choice<SqlHostParameterName, SqlName> cursorVariable = default, Choice<SqlQuery, SqlExpr> forValue = default, Nullable<Option<SqlUsing>> usingClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var __node = OraEmit.Instance.CreatePlOpenForStatement(Open,
                           cursorVariable.Kind == 0 ? CursorVariable : cursorVariable,
                           For,
                           forValue.Kind == 0 ? ForValue : forValue,
                           usingClause.HasValue ? usingClause.Value : UsingClause);
            // Records the new node as a copy of this one through the optional tracker token
            // source.
            TrackCopy(__node, trackerTokenSource);
            return __node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child, keywords included, is passed through the replacer context and the node
            // is re-emitted, so a replaced keyword also takes effect here, unlike in Copy.
            return OraEmit.Instance.CreatePlOpenForStatement(ctx.Apply<SqlKeyword>(Open),
                           ctx.Apply<SqlHostParameterName, SqlName>(CursorVariable),
                           ctx.Apply<SqlKeyword>(For),
                           ctx.Apply<SqlQuery, SqlExpr>(ForValue),
                           ctx.Apply<SqlUsing>(UsingClause));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;

        /// <summary>
        /// Reading OraLanguageServices.InitToken makes that class initialize before this type is
        /// used; the `_ = InitToken` reads in the constructors keep that reference in place.
        /// </summary>
        static OraPlOpenForStatement()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<OraPlOpenForStatement>
        {
            [ExcludeFromCodeCoverage]
            public override long Key => uniqueKey;
            /// <summary>
            /// Key the serialization framework uses for this node type.
            /// </summary>
            private const long uniqueKey = 639276723780417625L;
            [ExcludeFromCodeCoverage]
            protected override void WriteChildren(OraPlOpenForStatement node, SerializerContext ctx)
            {
                // Children are written in slot order, and CreateObject must read them back in
                // exactly this order.
                ctx.Write(node.Open);
node.CursorVariable.Serialize(ctx);
ctx.Write(node.For);
node.ForValue.Serialize(ctx);
node.UsingClause.Serialize(ctx);
        }

            protected override OraPlOpenForStatement CreateObject(SerializerContext ctx)
            {
                // The final 0 picks the non-validating constructor, so deserialized nodes are not
                // re-checked for null members.
                return new OraPlOpenForStatement((SqlKeyword)ctx.Read(),
             Choice<SqlHostParameterName, SqlName>.Read(ctx),
             (SqlKeyword)ctx.Read(),
             Choice<SqlQuery, SqlExpr>.Read(ctx),
             Option<SqlUsing>.Read(ctx),
             0);
            }
        }

        [ExcludeFromCodeCoverage]
public class Builder: CompoundBuilder<OraPlOpenForStatement>
{
    /// <summary>
    /// Each Choice member is kept both as a plain value and as a lazily created ChoiceBuilder; when
    /// a builder exists, its result replaces the plain value at build time.
    /// </summary>
    Choice<SqlHostParameterName, SqlName> cursorVariable;
    ChoiceBuilder<SqlHostParameterName, SqlName> cursorVariableBuilder;
    Choice<SqlQuery, SqlExpr> forValue;
    ChoiceBuilder<SqlQuery, SqlExpr> forValueBuilder;
    BaseBuilder.Member<SqlUsing> usingClause;
    public Builder(OraPlOpenForStatement origin = null)
    : base(origin)
    {
        if (origin != null)
        {
              this.cursorVariable = origin.CursorVariable;
              this.forValue = origin.ForValue;
        // Only a present USING clause is copied into the member slot; otherwise the slot stays
        // empty. Open and For are not stored, because Copy takes them from the origin.
        if (origin.UsingClause.HasValue) { this.usingClause.Value = origin.UsingClause.Value; }
        }
    }

    public override int TypeId => OraConstants.PlOpenForStatement;

    public ChoiceBuilder<SqlHostParameterName,SqlName> CursorVariableBuilder => cursorVariableBuilder
                                                              ?? (cursorVariableBuilder = CreateChoiceBuilder(cursorVariable));
    public Choice<SqlHostParameterName,SqlName> CursorVariable
    {
        get => cursorVariable;
        set 
        {
           // The null check applies only when building from scratch. With an origin, a default
           // Choice (Kind 0) makes Copy fall back to the origin's member.
           if ((Origin == null) && (value.Value == null)) {
               throw new ArgumentNullException(nameof(value), "CursorVariable value can't be null.");
           }
           cursorVariable = value; 
           SetModified();
           // Drops any child builder so that BuildImpl does not overwrite the value just assigned
           // with a stale builder's result.
           cursorVariableBuilder = null;
        }
    }

    public ChoiceBuilder<SqlQuery,SqlExpr> ForValueBuilder => forValueBuilder
                                                              ?? (forValueBuilder = CreateChoiceBuilder(forValue));
    public Choice<SqlQuery,SqlExpr> ForValue
    {
        get => forValue;
        set 
        {
           if ((Origin == null) && (value.Value == null)) {
               throw new ArgumentNullException(nameof(value), "ForValue value can't be null.");
           }
           forValue = value; 
           SetModified();
           forValueBuilder = null;
        }
    }

    public SqlUsing UsingClause
    {
        get => usingClause.Value;
        set => this.usingClause.SetValue(value, this);
    }

    public TBuilder GetUsingClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUsing where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
        GetBuilder(factory, ref usingClause);

    public SqlUsing.Builder GetUsingClauseBuilder() => GetUsingClauseBuilder(SqlUsing.Factory);

    public void SetUsingClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUsing
    {
        usingClause.SetBuilder(builder, this);
    }
    public MemberProxy<SqlUsing> GetUsingClauseSlot() => CreateMemberProxy(this, (c) => ref c.usingClause);
    protected override OraPlOpenForStatement BuildImpl() {
     if (Origin != null)
     {
         var origin = Origin;
         // Child builder results are written back to the fields, so a later build without further
         // changes gives the same members.
         var newcursorVariable = cursorVariableBuilder == null
                         ? cursorVariable
                         : (cursorVariable = cursorVariableBuilder.Build());
         var newforValue = forValueBuilder == null
                         ? forValue
                         : (forValue = forValueBuilder.Build());
        // Builds by copying the origin, so its OPEN and FOR keywords are reused. USING comes from
        // its builder if one exists, otherwise from the stored value, and the builder's copy
        // tracker token links the result to the origin.
        return origin.Copy(newcursorVariable, newforValue, 
                            Option.New(usingClause.Builder?.Build() ?? usingClause.Value), 
                            base.CopyTrackerToken);
     }
     try
                {
                    var factory = OraEmit.Instance;
          // Without an origin the node is emitted fresh, together with the comments collected on
          // the builder.
          return factory.PlOpenForStatement(cursorVariableBuilder == null
                         ? cursorVariable
                         : (cursorVariable = cursorVariableBuilder.Build()),
                         forValueBuilder == null
                         ? forValue
                         : (forValue = forValueBuilder.Build()),
                         usingClause.Builder?.Build() ?? usingClause.Value,
                          Comments);
    }
    catch(ArgumentNullException e)
    {
        // A null member rejected while emitting is rethrown as the builder's missing-member
        // exception.
        throw GetMissingMemberException(e);
    }
    }
}

    }
}
