/*
 * Models a syntax-tree node with five ordered children: an operation keyword, an opening
 * punctuator, an optional set quantifier, a value expression and a closing punctuator. It extends
 * SqlGeneralSetFunction, whose constructors store every child except the keyword. The checked
 * constructors reject null children before the base constructor runs, while the filler, error and
 * text constructors store what they are given without checking. GetSlot, the serializer's write
 * and read, and Replace all follow the same child order, so changing one means changing all of
 * them. Copy and the nested Builder produce new nodes through SqlEmit and reuse this node's
 * punctuators, and Accept presents the node to a value visitor as a call named by the keyword's
 * text.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    /// <summary>
    /// Adds only the keyword child; Lpar, SetQuantifier, ValueExpression and Rpar are members
    /// inherited from SqlGeneralSetFunction.
    /// </summary>
    public class SqlGeneralSetFunctionAnsi : SqlGeneralSetFunction
    {
        public const string NodeName = "GeneralSetFunctionAnsi";
        /// <summary>
        /// Refers to child slot at position 0.
        /// </summary>
        [First]
        public readonly SqlComputationalOperationKeyword ComputationalOperation;
        /// <summary>
        /// Cached instance behind the Factory property; it stays null until that property is first
        /// read.
        /// </summary>
        private static SqlGeneralSetFunctionAnsi.NodeFactory factory;
        /// <summary>
        /// Returned as the nested Serializer's Key, which identifies this node type in serialized
        /// data.
        /// </summary>
        private const long uniqueKey = (long) 639276723485747668;
        
        /// <inheritdoc />
        public override Snowflake.SnowConvert.Testbed.Contracts.ValueNode Accept(Snowflake.SnowConvert.Testbed.Contracts.IValueExpressionVisitor visitor)
        {
            // The keyword's Text becomes the call name and the value expression becomes the only
            // argument. The error constructors never assign the keyword, so on such a node the
            // name passed is string.Empty instead of throwing.
            return visitor.Call(ComputationalOperation?.Text ?? string.Empty, new SqlExpr[] { ValueExpression });
        }
        
        /// <inheritdoc />
        public override bool IsValueCall => true;
        #region Constructors

        /// <summary>
        /// Validating entry point. MemberValidation runs inside the this(...) argument list, so a
        /// null child throws before any base constructor executes. It either returns true or
        /// throws, so the conditional always forwards computationalOperation unchanged.
        /// setQuantifier is an Option and is not checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunctionAnsi(
            SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar,
            Option<SqlSetQuantifier> setQuantifier,
            SqlExpr valueExpression,
            SqlPunctuator rpar)
            : this(
                MemberValidation(computationalOperation, lpar, valueExpression, rpar) ? computationalOperation : null,
                lpar, setQuantifier, valueExpression, rpar, 0)
        {
        }

        /// <summary>
        /// Checks the children in a fixed order and names the first null one in the
        /// ArgumentNullException. For example, with both lpar and rpar null, the reported parameter
        /// is Lpar and Rpar is never reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar,
            SqlExpr valueExpression,
            SqlPunctuator rpar)
        {
            string param =
                computationalOperation == null ? nameof(SqlGeneralSetFunctionAnsi.ComputationalOperation) :
                lpar == null ? nameof(SqlGeneralSetFunctionAnsi.Lpar) :
                valueExpression == null ? nameof(SqlGeneralSetFunctionAnsi.ValueExpression) :
                rpar == null ? nameof(SqlGeneralSetFunctionAnsi.Rpar) :
                null;
            if (param != null)
            {
                throw new ArgumentNullException(param, "SqlGeneralSetFunctionAnsi must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The trailing __filler argument only gives this overload a distinct signature. It stores
        /// the children without any null check, and it is the overload the Serializer calls with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunctionAnsi(
            SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar,
            Option<SqlSetQuantifier> setQuantifier,
            SqlExpr valueExpression,
            SqlPunctuator rpar, int __filler)
            : base(lpar, setQuantifier, valueExpression, rpar, 0)
        {
                    
            this.ComputationalOperation = computationalOperation;
        }

        /// <summary>
        /// Same validation as the first constructor, but the source location is also passed through
        /// by reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlGeneralSetFunctionAnsi(
            SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar,
            Option<SqlSetQuantifier> setQuantifier,
            SqlExpr valueExpression,
            SqlPunctuator rpar, ref LocationInfo locationInfo)
            : this( ref locationInfo,
                MemberValidation(computationalOperation, lpar, valueExpression, rpar) ? computationalOperation : null,
                lpar, setQuantifier, valueExpression, rpar)
        {
        }

        /// <summary>
        /// Unchecked counterpart that hands the location and the four inherited children to the
        /// base, then sets the keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunctionAnsi(
            ref LocationInfo locationInfo,
            SqlComputationalOperationKeyword computationalOperation,
            SqlPunctuator lpar,
            Option<SqlSetQuantifier> setQuantifier,
            SqlExpr valueExpression,
            SqlPunctuator rpar) : base(ref locationInfo, lpar, setQuantifier, valueExpression, rpar)
        {
            
            this.ComputationalOperation = computationalOperation;
        }
        #endregion
        #region Error nodes support

        /// <summary>
        /// Error-node constructors; none of them assigns ComputationalOperation, so it stays null
        /// on every error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunctionAnsi(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal SqlGeneralSetFunctionAnsi(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// The location-only form marks the node as an error by passing true to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlGeneralSetFunctionAnsi(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlGeneralSetFunctionAnsi(PlainAtom node) : base(node)
        {
        }
        #endregion
        #region Node interface

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so built nodes and constructed nodes report
        /// the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SqlConstants.GeneralSetFunctionAnsi;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indices follow source order and agree with SlotCount and with the Serializer's
            // write order. Slot 2 is filled by the Option itself, which decides how an absent
            // quantifier appears.
            switch (index)
            {
                case 0:
                    return slot.Fill(ComputationalOperation);
                case 1:
                    return slot.Fill(Lpar);
                case 2:
                    return SetQuantifier.Fill(ref slot);
                case 3:
                    return slot.Fill(ValueExpression);
                case 4:
                    return slot.Fill(Rpar);
                default:
                    // Any index outside 0 to 4 throws, matching SlotCount of 5.
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 5;
            }
        }
        #endregion
        #region Factory
        /// <summary>
        /// Supplies error nodes and builders to the generic Factory machinery for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlGeneralSetFunctionAnsi, Builder>
        {
            protected override SqlGeneralSetFunctionAnsi CreateErrorNode(ref LocationInfo location)
            {
                return new SqlGeneralSetFunctionAnsi(ref location);
            }
            
            protected override SqlGeneralSetFunctionAnsi CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlGeneralSetFunctionAnsi(text);
            }
            
            public override Builder CreateBuilder(SqlGeneralSetFunctionAnsi node)
            {
                return new SqlGeneralSetFunctionAnsi.Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SqlGeneralSetFunctionAnsi, Builder> Factory
        {
            get
            {
                // Created on the first read and reused on every read after that.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion
        #region Copy/Transform support
        /// <summary>
        /// Base-class copy hook. Passing null for the keyword makes Copy keep this node's existing
        /// keyword instance, while the quantifier and expression are replaced as requested.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlGeneralSetFunction CopyGeneralSetFunction(Nullable<Option<SqlSetQuantifier>> setQuantifier, SqlExpr valueExpression, ICopyTrackerTokenSource trackerTokenSource)
        {
            Nullable<Option<SqlSetQuantifier>> setQuantifier1 = setQuantifier;
            SqlExpr valueExpression1 = valueExpression;
            ICopyTrackerTokenSource trackerTokenSource1 = trackerTokenSource;
            return this.Copy((Nullable<ComputationalOperationKeyword>) null, setQuantifier1, valueExpression1, trackerTokenSource1);
        }

        /// <summary>
        /// Each null argument keeps the current child. The keyword arrives as an enum, so a
        /// supplied value emits a new keyword node with default comments instead of reusing the old
        /// one. setQuantifier is a nullable Option: null keeps the current quantifier, and a
        /// supplied empty Option clears it. Lpar and Rpar are always reused.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlGeneralSetFunctionAnsi Copy(Nullable<ComputationalOperationKeyword> computationalOperation = null, Nullable<Option<SqlSetQuantifier>> setQuantifier = null, SqlExpr valueExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var computationalOperation_3 = 
                !computationalOperation.HasValue ? this.ComputationalOperation 
                : SqlEmit.Instance.ComputationalOperationKeyword(computationalOperation.Value, default(Comments));

            var setQuantifier_7 = setQuantifier.HasValue ? setQuantifier.Value : this.SetQuantifier;
            var expr_5 = valueExpression ?? this.ValueExpression;
            // SqlEmit builds the node from explicit children. TrackCopy then receives the new node
            // and the tracker source, which defaults to null.
            var newNode = SqlEmit.Instance.CreateGeneralSetFunctionAnsi(computationalOperation_3, this.Lpar, setQuantifier_7
                , expr_5, this.Rpar);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        } 
        #endregion
        #region Replace support
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Calls ctx.Apply on all five children in slot order, including the Option-typed
            // quantifier, and builds a new node from the results.
            return SqlEmit.Instance.CreateGeneralSetFunctionAnsi(
                ctx.Apply(this.ComputationalOperation),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.SetQuantifier),
                ctx.Apply(this.ValueExpression),
                ctx.Apply(this.Rpar));
        }
        #endregion
        #region Serializer
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SqlGeneralSetFunctionAnsi>
        {
            public override long Key
            {
                get
                {
                    return SqlGeneralSetFunctionAnsi.uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the children in slot order. CreateObject must read them back in exactly this
            /// order, and the quantifier must use Option's own Serialize and Read pair on both
            /// sides rather than ctx.Write and ctx.Read.
            /// </summary>
            protected override void WriteChildren(SqlGeneralSetFunctionAnsi node, SerializerContext ctx)
            {
                ctx.Write(node.ComputationalOperation);
                ctx.Write(node.Lpar);
                node.SetQuantifier.Serialize(ctx);
                ctx.Write(node.ValueExpression);
                ctx.Write(node.Rpar);
            }
            
            protected override SqlGeneralSetFunctionAnsi CreateObject(SerializerContext ctx)
            {
                // Uses the filler constructor, so deserialized children are stored as read, with
                // no null check and no location.
                return new SqlGeneralSetFunctionAnsi(
                    (SqlComputationalOperationKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Option<SqlSetQuantifier>.Read(ctx),
                    (SqlExpr)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    0
                    );
            }
        }
        #endregion
        #region Builder
        /// <summary>
        /// Mutable builder that holds the keyword kind, the optional quantifier and the value
        /// expression. The punctuators are not held here. With an origin, Copy reuses them; without
        /// one, they are not passed to SqlEmit at all.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlGeneralSetFunctionAnsi>
        {
            public Builder(SqlGeneralSetFunctionAnsi origin = null) : base(origin)
            {
                if (origin != null)
                {
                    // Stores the keyword as its enum kind rather than as the node, which is why
                    // building from an origin emits a new keyword node.
                    this.computationalOperation = (ComputationalOperationKeyword)origin.ComputationalOperation.Kind;
                    // An absent quantifier leaves the member unset.
                    if (origin.SetQuantifier.HasValue)
                    {
                        this.setQuantifier.Value = origin.SetQuantifier.Value;
                    }
                    this.valueExpression.Value = origin.ValueExpression;
                }
            }

            public override int TypeId
            {
                get
                {
                    return SqlConstants.GeneralSetFunctionAnsi;
                }
            }
            
            #region Members

            private ComputationalOperationKeyword computationalOperation;
            public ComputationalOperationKeyword ComputationalOperation
            {
                get { return this.computationalOperation; }
                // Reads Origin and discards the result, then stores the kind and calls
                // SetModified. This is the only builder member kept as a plain field rather than a
                // Member wrapper.
                set
                {
                    var _ = this.Origin;
                    this.computationalOperation = value;
                    this.SetModified();
                }
            }
            /// <summary>
            /// Member wrapper that can hold either a finished node in Value or a nested builder in
            /// Builder. SetValue and SetBuilder both receive this builder as owner.
            /// </summary>
            private Member<SqlSetQuantifier> setQuantifier;
            public SqlSetQuantifier SetQuantifier
            {
                get
                {
                    return this.setQuantifier.Value;
                }
                set
                {
                    // Unlike ValueExpression, null is accepted, matching the optional quantifier.
                    this.setQuantifier.SetValue(value, this);
                }
            }
            /// <summary>
            /// Obtains a nested quantifier builder through the given factory, passing the member by
            /// reference.
            /// </summary>
            public TBuilder GetSetQuantifierBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlSetQuantifier where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlSetQuantifier, TNode, TBuilder>(factory, ref this.setQuantifier);
            }
            public void SetSetQuantifierBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlSetQuantifier
            {
                this.setQuantifier.SetBuilder(builder, this);
            }
            public MemberProxy<SqlSetQuantifier> GetSetQuantifierSlot()
            {
                // The ref-returning lambda lets the proxy address the member field itself rather
                // than a value read from it.
                return CreateMemberProxy<Builder, SqlSetQuantifier>(this, b => ref b.setQuantifier);
            }
            private Member<SqlExpr> valueExpression;
            public SqlExpr ValueExpression
            {
                get
                {
                    return this.valueExpression.Value;
                }
                set
                {
                    // Null is rejected at assignment, so a missing expression can only come from
                    // never setting the member.
                    if (value == null)
                    {
                        throw new ArgumentNullException(nameof(value), nameof(SqlGeneralSetFunctionAnsi.ValueExpression) + " value can't be null.");
                    }
                    this.valueExpression.SetValue(value, this);
                }
            }
            public TBuilder GetValueExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlExpr where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder<SqlExpr, TNode, TBuilder>(factory, ref this.valueExpression);
            }
            public void SetValueExpressionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlExpr
            {
                this.valueExpression.SetBuilder(builder, this);
            }
            public MemberProxy<SqlExpr> GetValueExpressionSlot()
            {
                return CreateMemberProxy<Builder, SqlExpr>(this, b => ref b.valueExpression);
            }
            #endregion
            /// <summary>
            /// With an origin, building is a Copy of that node. The kind is never null here, so a
            /// new keyword node is always emitted. The quantifier comes from the nested builder
            /// when one is set, otherwise from the stored value, and is wrapped with Option.New.
            /// </summary>
            protected override SqlGeneralSetFunctionAnsi BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                        this.computationalOperation, 
                        Option.New(this.setQuantifier.Builder?.Build() ?? this.setQuantifier.Value), this.valueExpression.GetValue(), this.CopyTrackerToken);
                }
                // Without an origin, SqlEmit creates the node from the kind, expression,
                // quantifier and collected comments. An ArgumentNullException from a missing
                // member is converted by GetMissingMemberException and rethrown.
                try
                {
                    return SqlEmit.Instance.GeneralSetFunctionAnsi(
                        this.computationalOperation, 
                        this.valueExpression.GetValue(), 
                        this.setQuantifier.Builder?.Build() ?? this.setQuantifier.Value, this.Comments);
                }
                catch (ArgumentNullException nullException)
                {
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
        #endregion
    }
}
