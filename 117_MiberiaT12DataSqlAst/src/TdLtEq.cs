/*
 * Defines a syntax-tree node for the "LE" comparison, holding a left expression, an operator, an
 * optional quantifier alias and a right expression, and renders it as "LE" followed by any alias.
 * Instances come from the validating constructors, from the nested serializer, from Copy and
 * Replace (both through TdEmit) or from the mutable Builder. Tree walkers reach the children
 * through four indexed slots, and the serializer writes them in the same order. A Builder starts
 * empty or from an existing node; building either copies that origin with the changed members or
 * asks TdEmit for a fresh node.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;

namespace Miberia.T12Data.Sql.Ast
{
    [Category("Operator", true, false)]
    public class TdLtEq : TdComparisonOperation, IDynamicGrammarElement
    {
        public const string NodeName = "LtEq";
        /// <summary>
        /// Key the serializer reports to identify this node type in serialized data, so it must
        /// stay the same for earlier serialized data to read back.
        /// </summary>
        private const long uniqueKey = 639276723623824379L;
        /// <summary>
        /// Gives the same operator instance as Operator under another name; it adds no state.
        /// </summary>
        public TdOperator LEExt { get => this.Operator; }

        #region GetGrammarElement
            public string GetGrammarElement(IElementsContext elementsContext)
            {
                // The alias renders with a leading space only when present, so a node without one
                // yields exactly "LE".
                string aliasContent = this.Alias.HasValue ? " " + this.Alias.Value.GetGrammarElement(elementsContext) : string.Empty;

                return $"LE{aliasContent}";
            }
        #endregion
        #region NodeConstructors
            [ExcludeFromCodeCoverage]
            internal TdLtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right) : this(left: MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator: @operator, @alias: @alias, right: right, 0)
            {
            }
            [ExcludeFromCodeCoverage]
            private static bool MemberValidation(SqlExpr left, TdOperator @operator, SqlExpr right)
            {
                // Only the first null member in the order Left, Operator, Right is reported; if
                // both Left and Right are null, the exception names "Left". Alias is an Option and
                // is not checked.
                string __nseMember = left == null ? "Left" : @operator == null ? "Operator" : right == null ? "Right" : null;

                if (__nseMember != null)
                {
                    throw new System.ArgumentNullException(__nseMember, "TdLtEq must not contain null members.");
                }

                return true;
            }

            [ExcludeFromCodeCoverage]
            protected TdLtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, int __filler) : base(left, @operator, @alias, right, 0)
            {
            }

            /// <summary>
            /// Same null check as the plain constructor, but also passes the source location
            /// through by reference to the base.
            /// </summary>
            [ExcludeFromCodeCoverage]
            internal TdLtEq(SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right, ref LocationInfo locationInfo) : this(ref locationInfo, left: MemberValidation(left, @operator, right) ? left : default(SqlExpr), @operator: @operator, @alias: @alias, right: right)
            {
            }
            [ExcludeFromCodeCoverage]
            protected TdLtEq(ref LocationInfo locationInfo, SqlExpr left, TdOperator @operator, Option<SqlQuantifierAlias> @alias, SqlExpr right) : base(ref locationInfo, left, @operator, @alias, right)
            {
            }

            [ExcludeFromCodeCoverage]
            protected TdLtEq(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
            {
            }

            [ExcludeFromCodeCoverage]
            protected internal TdLtEq(Sequence<PlainAtom> text) : base(text)
            {
            }

            [ExcludeFromCodeCoverage]
            protected internal TdLtEq(ref LocationInfo locationInfo) : this(ref locationInfo, true)
            {
            }

            [ExcludeFromCodeCoverage]
            protected TdLtEq(PlainAtom node) : base(node)
            {
            }

            [ExcludeFromCodeCoverage]
            protected override int AstType => TdConstants.LtEq;

            [ExcludeFromCodeCoverage]
            protected override int GetSlot(int index, ref Slot slot)
            {
                // Slot indices 0 to 3 follow the member order Left, Operator, Alias, Right and
                // must agree with SlotCount; the alias fills its slot through the Option itself so
                // that an absent alias can be represented.
                switch(index)
                {
                    case 0:
                        return slot.Fill(this.Left);
                    case 1:
                        return slot.Fill(this.Operator);
                    case 2:
                        return this.Alias.Fill(ref slot);
                    case 3:
                        return slot.Fill(this.Right);
                    default:
                        // Any index outside 0 to 3 throws rather than returning an empty slot.
                        throw new System.ArgumentException("Index out of bounds");
                }
            }

            [ExcludeFromCodeCoverage]
            protected override int SlotCount => 4;

            /// <summary>
            /// Created on first read of Factory and then reused for every later call.
            /// </summary>
            static NodeFactory factory;
            [ExcludeFromCodeCoverage]
            public static Factory<TdLtEq, TdLtEq.Builder> Factory => factory ?? (factory = new NodeFactory());
            
            [ExcludeFromCodeCoverage]
            private class NodeFactory : Factory<TdLtEq, TdLtEq.Builder>
            {
                protected override TdLtEq CreateErrorNode(ref LocationInfo location)
                {
                    return new TdLtEq(ref location);
                }

                protected override TdLtEq CreateErrorNode(Sequence<PlainAtom> text)
                {
                    return new TdLtEq(text);
                }

                public override TdLtEq.Builder CreateBuilder(TdLtEq node)
                {
                    return new TdLtEq.Builder(node);
                }
            }
            
            [ExcludeFromCodeCoverage]
            [Export(typeof(ISerializerDelegate))]
            internal class Serializer : CompoundSerializer<TdLtEq>
            {
                public override long Key => uniqueKey;

                /// <summary>
                /// Write order Left, Operator, Alias, Right must match the read order in
                /// CreateObject, since reads are positional.
                /// </summary>
                protected override void WriteChildren(TdLtEq node, SerializerContext ctx)
                {
                    ctx.Write(node.Left);
                    ctx.Write(node.Operator);
                    node.Alias.Serialize(ctx);
                    ctx.Write(node.Right);
                }

                protected override TdLtEq CreateObject(SerializerContext ctx)
                {
                    // The four reads are evaluated left to right in the same order as
                    // WriteChildren; this uses the filler constructor, so deserialized members are
                    // not null-checked here.
                    return new TdLtEq((SqlExpr)ctx.Read(), (TdOperator)ctx.Read(), Option<SqlQuantifierAlias>.Read(ctx), (SqlExpr)ctx.Read(), 0);
                }
            }
        #endregion
        #region NewBuilder
            [ExcludeFromCodeCoverage]
            protected override TdComparisonOperation CopyComparisonOperation(SqlExpr left, Nullable<Option<SqlQuantifierAlias>> @alias, SqlExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            {
                // Forwards a Nullable alias, so null keeps the current alias while a value, even
                // an empty Option, replaces it.
                return Copy(left: left, @alias: @alias, right: right, trackerTokenSource: trackerTokenSource);
            }

            [ExcludeFromCodeCoverage]
            protected override TdEvaluationOperation CopyEvaluationOperation(SqlExpr left, SqlExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            {
                // The default alias here is a null Nullable, so the node's existing alias is kept
                // rather than cleared.
                return Copy(left: left, @alias: default, right: right, trackerTokenSource: trackerTokenSource);
            }

            [ExcludeFromCodeCoverage]
            protected override TdBinaryOperation CopyBinaryOperation(SqlExpr left, SqlExpr right, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource)
            {
                return Copy(left: left, @alias: default, right: right, trackerTokenSource: trackerTokenSource);
            }

            [ExcludeFromCodeCoverage]
            public TdLtEq Copy(SqlExpr left = null, Nullable<Option<SqlQuantifierAlias>> @alias = null, SqlExpr right = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
            {
                // A null argument keeps the current member, and the operator is always taken from
                // this node; for example, Copy(right: x) yields a node with this node's Left,
                // Operator and Alias and with Right set to x.
                var result = TdEmit.Instance.CreateLtEq(left ?? this.Left, this.Operator, @alias.HasValue ? @alias.Value : this.Alias, right ?? this.Right);
                // Records the copy against the token source so callers can relate the new node to
                // this one.
                TrackCopy(result, trackerTokenSource);
                return result;
            }

            [ExcludeFromCodeCoverage]
            protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
            {
                // Unlike Copy, the operator also goes through the replacer, so every child,
                // including the alias, can be substituted.
                return TdEmit.Instance.CreateLtEq(ctx.Apply(this.Left), ctx.Apply(this.Operator), ctx.Apply(this.Alias), ctx.Apply(this.Right));
            }
        #endregion
        #region NodeBuilder
            [ExcludeFromCodeCoverage]
            public class Builder : CompoundBuilder<TdLtEq>
            {
                /// <summary>
                /// Only Left, Alias and Right are copied from the origin; the builder holds no
                /// operator, which comes from the origin again when building.
                /// </summary>
                public Builder(TdLtEq origin = null) : base(origin)
                {
                    if (origin != null)
                    {
                        this.left.Value = origin.Left;
                        if(origin.Alias.HasValue)
                        {
                            // The alias field stays null when the origin has no alias.
                            this.alias = origin.Alias.Value;
                        }
                        this.right.Value = origin.Right;
                    }
                }

                public override int TypeId => TdConstants.LtEq;
                #region Left
                    private Member<SqlExpr> left = new Member<SqlExpr>();
                    public SqlExpr Left
                    {
                        get => this.left.Value;
                        // Nulls are rejected at assignment, and the builder is passed along so the
                        // member can record the change.
                        set => this.left.SetValue(value == null ? throw new ArgumentNullException("value", $"{nameof(Left)} value can't be null.") : value, this);
                    }
                    /// <summary>
                    /// Returns a builder for the left child, creating it through the given factory
                    /// and storing it in the left member.
                    /// </summary>
                    public TBuilder GetLeftBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.left);
                    public void SetLeftBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.left.SetBuilder(builder, this);
                    /// <summary>
                    /// The proxy reaches the field by reference, so writes through it change this
                    /// builder's left member directly.
                    /// </summary>
                    public MemberProxy<SqlExpr> GetLeftSlot() => CreateMemberProxy<Builder, SqlExpr>(this, new MemberAccessor<SqlExpr, Builder>((Builder builder) => ref builder.left));
                #endregion
                #region Alias
                    private SqlQuantifierAlias alias;
                    public SqlQuantifierAlias Alias
                    {
                        get => this.alias;
                        set
                        {
                            this.alias = value;
                            // The alias is a plain field rather than a Member, so the builder has
                            // to be marked modified by hand here.
                            SetModified();
                        }
                    }
                #endregion
                #region Right
                    private Member<SqlExpr> right = new Member<SqlExpr>();
                    public SqlExpr Right
                    {
                        get => this.right.Value;
                        // Same null rule as Left: the exception is thrown inside the setter,
                        // before SetValue runs.
                        set => this.right.SetValue(value == null ? throw new ArgumentNullException("value", $"{nameof(Right)} value can't be null.") : value, this);
                    }
                    public TBuilder GetRightBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode> => this.GetBuilder(factory, ref this.right);
                    public void SetRightBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr => this.right.SetBuilder(builder, this);
                    public MemberProxy<SqlExpr> GetRightSlot() => CreateMemberProxy<Builder, SqlExpr>(this, new MemberAccessor<SqlExpr, Builder>((Builder builder) => ref builder.right));
                #endregion
                #region Build
                    protected override TdLtEq BuildImpl()
                    {
                        if(this.Origin != null)
                        {
                            // With an origin, the result is a copy that keeps the origin's
                            // operator and takes the builder's current Left, Alias and Right.
                            return this.Origin.Copy(left: this.left.GetValue(), @alias: this.alias, right: this.right.GetValue(), trackerTokenSource : CopyTrackerToken);
                        }
                        
                        try
                        {
                            // Without an origin, the node is built from scratch together with any
                            // collected comments.
                            return TdEmit.Instance.LtEq(this.left.GetValue(), this.right.GetValue(), this.alias, Comments);
                        }
                        catch(ArgumentNullException e)
                        {
                            // An ArgumentNullException at this point means a required member was
                            // never set, and it is turned into the builder's missing-member
                            // exception.
                            throw this.GetMissingMemberException(e);
                        }
                    }
                #endregion
            }
        #endregion
    }
}
