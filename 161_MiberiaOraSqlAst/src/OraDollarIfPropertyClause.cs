/*
 * Models a conditional property clause as an immutable tree node with six children: the DollarIf
 * keyword, a condition expression, the DollarThen keyword, a sequence of property clauses, an
 * optional OraDollarIfPropertyElse and the DollarEnd keyword. The internal constructors null-check
 * every child except the optional else, then hand off to protected constructors that only assign
 * fields; the remaining constructors build error nodes with no children. GetSlot,
 * Serializer.WriteChildren and Serializer.CreateObject all use the same child order, so they must
 * change together. Copy and Replace rebuild through OraEmit.Instance, and the nested Builder
 * gathers edits before producing either a Copy of its origin or a fresh node.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraDollarIfPropertyClause : OraPlPropertyClause
    {
        public readonly OraKeyword DollarIf;
        public readonly SqlExpr ConditionalExpression;
        public readonly OraKeyword DollarThen;
        public readonly Zenletia.Common.AST.Sequence<IOraPropertyClause> ThenProperties;
        /// <summary>
        /// Else is the only child that MemberValidation does not check; it is a value-type Option
        /// (Copy wraps it in a nullable), so it cannot be null itself and may simply hold no value.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraDollarIfPropertyElse> Else;
        public readonly OraKeyword DollarEnd;
        public const string NodeName = "DollarIfPropertyClause";
        /// <summary>
        /// Cached factory instance, filled on the first read of the Factory property.
        /// </summary>
        private static OraDollarIfPropertyClause.NodeFactory factory;
        /// <summary>
        /// Returned as the Serializer's Key to identify this node type to the serialization
        /// framework.
        /// </summary>
        private const long uniqueKey = 639276723778434568;

        /// <summary>
        /// MemberValidation either throws or returns true, so the conditional always forwards
        /// dollarIf unchanged; it only serves to run the checks inside the constructor initializer,
        /// and the trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyClause(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties, Zenletia.Common.AST.Option<OraDollarIfPropertyElse> @else, OraKeyword dollarEnd)
          : this(OraDollarIfPropertyClause.MemberValidation(dollarIf, conditionalExpression, dollarThen, thenProperties, dollarEnd) ? dollarIf : null, conditionalExpression, dollarThen, thenProperties, @else, dollarEnd, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties, OraKeyword dollarEnd)
        {
            // Members are checked in declaration order and only the first null is reported; for
            // example, with both dollarThen and dollarEnd null the exception names "DollarThen".
            string paramName = dollarIf == null ? "DollarIf" : (conditionalExpression == null ? "ConditionalExpression" : (dollarThen == null ? "DollarThen" : (thenProperties == null ? "ThenProperties" : (dollarEnd == null ? "DollarEnd" : null))));
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraDollarIfPropertyClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns fields with no null checks; the validating constructor reaches it after
        /// MemberValidation, while Serializer.CreateObject calls it directly. The __filler argument
        /// only gives this overload a distinct signature.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyClause(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties, Zenletia.Common.AST.Option<OraDollarIfPropertyElse> @else, OraKeyword dollarEnd, int __filler)
          : base(0)
        {
            this.DollarIf = dollarIf;
            this.ConditionalExpression = conditionalExpression;
            this.DollarThen = dollarThen;
            this.ThenProperties = thenProperties;
            this.Else = @else;
            this.DollarEnd = dollarEnd;
        }

        /// <summary>
        /// Same validation as the location-free constructor, but the node also records where it
        /// came from through locationInfo.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDollarIfPropertyClause(OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties, Zenletia.Common.AST.Option<OraDollarIfPropertyElse> @else, OraKeyword dollarEnd, ref LocationInfo locationInfo)
          : this(ref locationInfo, OraDollarIfPropertyClause.MemberValidation(dollarIf, conditionalExpression, dollarThen, thenProperties, dollarEnd) ? dollarIf : null, conditionalExpression, dollarThen, thenProperties, @else, dollarEnd)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyClause(ref LocationInfo locationInfo, OraKeyword dollarIf, SqlExpr conditionalExpression, OraKeyword dollarThen, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties, Zenletia.Common.AST.Option<OraDollarIfPropertyElse> @else, OraKeyword dollarEnd)
          : base(ref locationInfo, false)
        {
            this.DollarIf = dollarIf;
            this.ConditionalExpression = conditionalExpression;
            this.DollarThen = dollarThen;
            this.ThenProperties = thenProperties;
            this.Else = @else;
            this.DollarEnd = dollarEnd;
        }

        /// <summary>
        /// Leaves every child field unset; isError is passed to the base to mark the node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyClause(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text atoms; all child fields keep their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfPropertyClause(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Shortcut for an error node at a location: passes isError = true to the base, so children
        /// stay unset.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDollarIfPropertyClause(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraDollarIfPropertyClause(PlainAtom node)
          : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.DollarIfPropertyClause;
            }
        }

        /// <summary>
        /// Children are exposed by position 0 to 5, matching SlotCount; the sequence and the option
        /// fill the slot themselves, so an empty ThenProperties or an absent Else is handled by
        /// those types. Any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.DollarIf);
                case 1:
                    return slot.Fill((Zenletia.Common.AST.ICompound)this.ConditionalExpression);
                case 2:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.DollarThen);
                case 3:
                    return this.ThenProperties.Fill(ref slot);
                case 4:
                    return this.Else.Fill(ref slot);
                case 5:
                    return slot.Fill((Zenletia.Common.AST.Atom)this.DollarEnd);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 6;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<OraDollarIfPropertyClause, OraDollarIfPropertyClause.Builder> Factory
        {
            get
            {
                if (OraDollarIfPropertyClause.factory == null)
                    OraDollarIfPropertyClause.factory = new OraDollarIfPropertyClause.NodeFactory();
                return OraDollarIfPropertyClause.factory;
            }
        }

        /// <summary>
        /// The three keywords are always taken from this node. A null conditionalExpression or
        /// thenProperties keeps the current child. Wrapping Else in a nullable separates "not
        /// given" (null keeps this.Else) from an explicit empty Option, which drops the else part.
        /// TrackCopy then links the new node to this one through the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraDollarIfPropertyClause Copy(SqlExpr conditionalExpression = null, Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties = null, Option<OraDollarIfPropertyElse>? @else = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraDollarIfPropertyClause node = OraEmit.Instance.CreateDollarIfPropertyClause(this.DollarIf, conditionalExpression ?? this.ConditionalExpression, this.DollarThen, thenProperties ?? this.ThenProperties, @else.HasValue ? @else.Value : this.Else, this.DollarEnd);
            this.TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Unlike Copy, the context is applied to every child, keywords included, so a replacer
            // can swap any of the six.
            return OraEmit.Instance.CreateDollarIfPropertyClause(ctx.Apply<OraKeyword>(this.DollarIf), ctx.Apply<SqlExpr>(this.ConditionalExpression), ctx.Apply<OraKeyword>(this.DollarThen), ctx.Apply<IOraPropertyClause>(this.ThenProperties), ctx.Apply<OraDollarIfPropertyElse>(this.Else), ctx.Apply<OraKeyword>(this.DollarEnd));
        }

        /// <summary>
        /// Supplies the error-node and builder creation that the generic Factory needs for this
        /// node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDollarIfPropertyClause, OraDollarIfPropertyClause.Builder>
        {
            protected override OraDollarIfPropertyClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraDollarIfPropertyClause(ref location);
            }

            protected override OraDollarIfPropertyClause CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraDollarIfPropertyClause(text);
            }

            public override OraDollarIfPropertyClause.Builder CreateBuilder(OraDollarIfPropertyClause node)
            {
                return new OraDollarIfPropertyClause.Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof (ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraDollarIfPropertyClause>
        {
            public override long Key
            {
                get
                {
                    return OraDollarIfPropertyClause.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject and to the
            /// slot order in GetSlot.
            /// </summary>
            protected override void WriteChildren(OraDollarIfPropertyClause node, SerializerContext ctx)
            {
                ctx.Write(node.DollarIf);
                ctx.Write(node.ConditionalExpression);
                ctx.Write(node.DollarThen);
                node.ThenProperties.Serialize(ctx);
                node.Else.Serialize(ctx);
                ctx.Write(node.DollarEnd);
            }

            protected override OraDollarIfPropertyClause CreateObject(SerializerContext ctx)
            {
                // Reads children in the order WriteChildren wrote them. Passing 0 reaches the
                // protected constructor, so deserialized nodes skip MemberValidation.
                return new OraDollarIfPropertyClause((OraKeyword) ctx.Read(), (SqlExpr) ctx.Read(), (OraKeyword) ctx.Read(), Zenletia.Common.AST.Sequence<IOraPropertyClause>.Read(ctx), Option<OraDollarIfPropertyElse>.Read(ctx), (OraKeyword) ctx.Read(), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraDollarIfPropertyClause>
        {
            /// <summary>
            /// Member holds either a finished value or a child builder for the condition; the
            /// builder, when present, is what BuildImpl uses.
            /// </summary>
            private Member<SqlExpr> conditionalExpression;
            private Zenletia.Common.AST.Sequence<IOraPropertyClause> thenProperties;
            /// <summary>
            /// Created lazily by ThenPropertiesBuilder; when it exists, its result takes precedence
            /// over the thenProperties field in BuildImpl.
            /// </summary>
            private SequenceBuilder<IOraPropertyClause> thenPropertiesBuilder;
            private Member<OraDollarIfPropertyElse> @else;

            /// <summary>
            /// The builder stores no keywords. With an origin they come back through Origin.Copy;
            /// without one, the emit call in BuildImpl receives none.
            /// </summary>
            public Builder(OraDollarIfPropertyClause origin = null)
              : base(origin)
            {
                if (origin == null)
                    return;
                this.conditionalExpression.Value = origin.ConditionalExpression;
                this.thenProperties = origin.ThenProperties;
                // An origin without an else part leaves the @else member unset.
                if (!origin.Else.HasValue)
                    return;
                this.@else.Value = origin.Else.Value;
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.DollarIfPropertyClause;
                }
            }

            public SqlExpr ConditionalExpression
            {
                get
                {
                    return this.conditionalExpression.Value;
                }
                set
                {
                    // A null condition is rejected here, whereas the Else setter accepts any value
                    // unchecked.
                    SqlExpr sqlExpr = value;
                    if (sqlExpr == null)
                        throw new ArgumentNullException("value", "ConditionalExpression value can't be null.");
                    this.conditionalExpression.SetValue(sqlExpr, this);
                }
            }

            public TBuilder GetConditionalExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.conditionalExpression);
            }

            public void SetConditionalExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.conditionalExpression.SetBuilder((IAstBuilder<SqlExpr>) builder, this);
            }

            public MemberProxy<SqlExpr> GetConditionalExpressionSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraDollarIfPropertyClause.Builder, SqlExpr>(this, (OraDollarIfPropertyClause.Builder builder) => ref builder.conditionalExpression);
            }

            public SequenceBuilder<IOraPropertyClause> ThenPropertiesBuilder
            {
                get
                {
                    // The first access seeds the sequence builder from the current thenProperties;
                    // later reads return that same builder.
                    return this.thenPropertiesBuilder ?? (this.thenPropertiesBuilder = this.CreateSequenceBuilder<IOraPropertyClause>(this.thenProperties));
                }
            }

            public Zenletia.Common.AST.Sequence<IOraPropertyClause> ThenProperties
            {
                get
                {
                    return this.thenProperties;
                }
                set
                {
                    // Assigning a new sequence discards any pending sequence builder, so BuildImpl
                    // uses this value instead of stale edits.
                    this.thenProperties = value;
                    this.SetModified();
                    this.thenPropertiesBuilder = (SequenceBuilder<IOraPropertyClause>) null;
                }
            }

            public OraDollarIfPropertyElse Else
            {
                get
                {
                    return (OraDollarIfPropertyElse) this.@else.Value;
                }
                set
                {
                    OraDollarIfPropertyElse dollarIfPropertyElse = value;
                    this.@else.SetValue(dollarIfPropertyElse, (BaseBuilder) this);
                }
            }

            public TBuilder GetElseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraDollarIfPropertyElse where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder) this).GetBuilder<OraDollarIfPropertyElse, TNode, TBuilder>(factory, ref this.@else);
            }

            /// <summary>
            /// Overload that uses OraDollarIfPropertyElse.Factory, the usual choice when the else
            /// part is a plain OraDollarIfPropertyElse.
            /// </summary>
            public OraDollarIfPropertyElse.Builder GetElseBuilder()
            {
                return this.GetElseBuilder<OraDollarIfPropertyElse, OraDollarIfPropertyElse.Builder>((IBuilderFactory<OraDollarIfPropertyElse, OraDollarIfPropertyElse.Builder>) OraDollarIfPropertyElse.Factory);
            }

            public void SetElseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraDollarIfPropertyElse
            {
                this.@else.SetBuilder((IAstBuilder<OraDollarIfPropertyElse>) builder, (BaseBuilder) this);
            }

            public MemberProxy<OraDollarIfPropertyElse> GetElseSlot()
            {
                return BaseBuilder.CreateMemberProxy<OraDollarIfPropertyClause.Builder, OraDollarIfPropertyElse>(this, (BaseBuilder.MemberAccessor<OraDollarIfPropertyElse, OraDollarIfPropertyClause.Builder>) ((OraDollarIfPropertyClause.Builder builder) => ref builder.@else));
            }

            /// <summary>
            /// For each child, a pending builder wins over the stored value. With an origin, Copy
            /// always receives a non-null else argument, so the builder's else value replaces the
            /// origin's Else rather than falling back to it; a null condition from GetValue makes
            /// Copy keep the origin's condition.
            /// </summary>
            protected override OraDollarIfPropertyClause BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(this.conditionalExpression.GetValue(), this.thenPropertiesBuilder?.Build() ?? this.thenProperties, new Option<OraDollarIfPropertyElse>?(Option.New<OraDollarIfPropertyElse>(this.@else.Builder?.Build() ?? (OraDollarIfPropertyElse) this.@else.Value)), this.CopyTrackerToken);
                // Without an origin the node is built from scratch, and an ArgumentNullException
                // from that call is turned into the builder's missing-member exception.
                try
                {
                    return OraEmit.Instance.DollarIfPropertyClause(this.conditionalExpression.GetValue(), this.thenPropertiesBuilder?.Build() ?? this.thenProperties, this.@else.Builder?.Build() ?? (OraDollarIfPropertyElse) this.@else.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException((Exception) ex);
                }
            }
        }
    }
}
