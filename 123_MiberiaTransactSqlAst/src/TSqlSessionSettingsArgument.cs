/*
 * Models one session setting argument of the form setting, operator, expression as an immutable
 * three-child syntax node; TSqlSessionSettings holds a comma-separated sequence of these.
 * Construction follows several paths. Validating internal constructors throw ArgumentNullException
 * naming the first null child, unchecked constructors serve the serializer, and error constructors
 * leave the children null. The Builder tracks only RequiredSetting and Expression, each as either
 * a value or an attached builder. It builds either by copying its origin, which keeps the origin's
 * operator, or through TSqlEmit. GetSlot, WriteChildren and CreateObject all handle the children
 * in the order RequiredSetting, Equals, Expression.
 */
#nullable disable
#pragma warning disable
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;





namespace Miberia.Transact.Sql.Ast {
    /// <summary>
    /// This class represents a SQL Server session setting.
    /// </summary>
    public class TSqlSessionSettingsArgument : SqlCompound {
        /// <summary>
        /// Node name.
        /// </summary>
        public const string NodeName = "SessionSettingsArgument";

        /// <summary>
        /// This node's direct children: <see cref="RequiredSetting"/>, <see cref="Equals"/> and <see cref="Expression"/>.
        /// </summary>
        public readonly TSqlRequiredAtomicBlockSetting RequiredSetting;
        /// <summary>
        /// This node's direct children: <see cref="RequiredSetting"/>, <see cref="Equals"/> and <see cref="Expression"/>.
        /// </summary>
        public readonly SqlOperator Equals;
        /// <summary>
        /// This node's direct children: <see cref="RequiredSetting"/>, <see cref="Equals"/> and <see cref="Expression"/>.
        /// </summary>
        public readonly SqlExpr Expression;



        /// <summary>
        /// Validation runs in the initializer before delegation and either throws or returns true,
        /// so requiredSetting always passes through unchanged. For example, passing a setting, null
        /// and an expression throws ArgumentNullException with parameter name "Equals".
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlSessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression)
            : this(MemberValidation(requiredSetting, equals, expression) ? requiredSetting : null, equals, expression, 0) {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression) {
            // The first null in the order RequiredSetting, Equals, Expression wins; with all three
            // null, only "RequiredSetting" is reported.
            string __memberName = null == requiredSetting ? "RequiredSetting"
                                : null == equals ? "Equals"
                                : null == expression ? "Expression" : null;
            if (__memberName != null)
                throw new ArgumentNullException(paramName: __memberName, message: "TSqlSessionSettingsArgument must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only distinguishes this overload from the validating one.
        /// Children are stored without null checks, and the serializer's CreateObject relies on
        /// this.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression, int __filler)
          : base(0) {
            // Reading the static field forces the static initializer, which reads
            // TSqlLanguageServices.InitToken, to have run before construction completes.
            _ = InitToken;
            this.RequiredSetting = requiredSetting;
            this.Equals = equals;
            this.Expression = expression;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlSessionSettingsArgument(TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(requiredSetting, equals, expression) ? requiredSetting : null, equals, expression) {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettingsArgument(ref LocationInfo locationInfo, TSqlRequiredAtomicBlockSetting requiredSetting, SqlOperator equals, SqlExpr expression)
          : base(ref locationInfo, false) {
            _ = InitToken;
            this.RequiredSetting = requiredSetting;
            this.Equals = equals;
            this.Expression = expression;
        }

        /// <summary>
        /// This error-node constructor and the three after it never assign RequiredSetting, Equals
        /// or Expression, so those children stay null on error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettingsArgument(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSessionSettingsArgument(Sequence<PlainAtom> text)
          : base(text) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal TSqlSessionSettingsArgument(ref LocationInfo locationInfo)
          : base(ref locationInfo, true) {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlSessionSettingsArgument(PlainAtom node)
          : base(node) {
            _ = InitToken;
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.SessionSettingsArgument; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) {
            // Each index from 0 to 2 fills the slot with one child directly, in declaration order.
            // Any other index throws, consistent with SlotCount of 3.
            switch (index) {
                case 0: return slot.Fill(RequiredSetting);
                case 1: return slot.Fill(Equals);
                case 2: return slot.Fill(Expression);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }



        #region Factory management

        /// <summary>
        /// Created on first access of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public new static Factory<TSqlSessionSettingsArgument, Builder> Factory {
            get { return factory??(factory = new NodeFactory()); }
        }

        /// <summary>
        /// Produces error nodes through the error constructors, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlSessionSettingsArgument, Builder> {
            protected override TSqlSessionSettingsArgument CreateErrorNode(ref LocationInfo location) {
                return new TSqlSessionSettingsArgument(ref location);
            }

            protected override TSqlSessionSettingsArgument CreateErrorNode(Sequence<PlainAtom> text) {
                return new TSqlSessionSettingsArgument(text);
            }

            public override Builder CreateBuilder(TSqlSessionSettingsArgument node) {
                return new Builder(node);
            }
        }

        #endregion

        #region Serialization support

        /// <summary>
        /// Exported as ISerializerDelegate for discovery through composition; Key tags this node
        /// type in serialized data.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<TSqlSessionSettingsArgument> {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must stay identical to the read order in CreateObject, or the
            /// children would be read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(TSqlSessionSettingsArgument node, SerializerContext ctx) {
                ctx.Write(node.RequiredSetting);
                ctx.Write(node.Equals);
                ctx.Write(node.Expression);
            }

            protected override TSqlSessionSettingsArgument CreateObject(SerializerContext ctx) {
                // The casts pass a null result through unchanged and throw InvalidCastException on
                // a value of another type. The unchecked constructor then stores whatever was
                // read.
                return new TSqlSessionSettingsArgument((TSqlRequiredAtomicBlockSetting)ctx.Read(), (SqlOperator)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
        private const long uniqueKey = 639276723842572219L;

        #endregion


        #region IBuilder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlSessionSettingsArgument> {
            /// <summary>
            /// Each member holds its child either as a plain value or as an attached builder.
            /// Equals has no member here, so the operator cannot be changed through this builder.
            /// </summary>
            BaseBuilder.Member<TSqlRequiredAtomicBlockSetting> requiredSetting;
            BaseBuilder.Member<SqlExpr> expression;

            public Builder(TSqlSessionSettingsArgument origin = null)
              : base(origin) {
                if (null != origin) {
                    // The builder is seeded from the origin by assigning Value directly, whereas
                    // the public setters go through SetValue with this builder.
                    requiredSetting.Value = origin.RequiredSetting;
                    expression.Value = origin.Expression;
                }
            }

            public override int TypeId { 
                get { return TSqlConstants.SessionSettingsArgument; }
            }

            public TSqlRequiredAtomicBlockSetting RequiredSetting {
                get { return requiredSetting.Value; }
                set {
// Null is refused, so once a value is set it can be replaced but not cleared through this
// property.
if (value == null) {
    throw new System.ArgumentNullException(paramName: "value", message: "RequiredSetting value can't be null.");
} else {
    requiredSetting.SetValue ( value, this );
}
                }
            }

            /// <summary>
            /// Returns a builder for this member, obtained through the given factory by the base
            /// GetBuilder working on the member field itself. TNode limits it to subtypes of
            /// TSqlRequiredAtomicBlockSetting.
            /// </summary>
            public TBuilder GetRequiredSettingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TSqlRequiredAtomicBlockSetting
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref requiredSetting);
            }

            /// <summary>
            /// Attaches an existing builder as the source of this member, instead of a fixed value.
            /// </summary>
            public void SetRequiredSettingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TSqlRequiredAtomicBlockSetting {
                requiredSetting.SetBuilder(builder, this);
            }

            /// <summary>
            /// The accessor returns the field by reference, so the proxy works on this builder's
            /// own member rather than on a copy of it.
            /// </summary>
            public MemberProxy<TSqlRequiredAtomicBlockSetting> GetRequiredSettingSlot() {
                return CreateMemberProxy(  
                    this,
                    new BaseBuilder.MemberAccessor<TSqlRequiredAtomicBlockSetting, Builder>(builder => ref builder.requiredSetting)
                );
            }

            public SqlExpr Expression {
                get { return expression.Value; }
                set {
// As with RequiredSetting, null is rejected and the value is set through SetValue with this
// builder.
if (value == null) {
    throw new System.ArgumentNullException(paramName: "value", message: "Expression value can't be null.");
} else {
    expression.SetValue ( value, this );
}
                }
            }

            /// <summary>
            /// Same pattern as GetRequiredSettingBuilder, restricted to SqlExpr subtypes.
            /// </summary>
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref expression);
            }

            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr {
                expression.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref accessor lets the proxy read and replace the expression member stored in
            /// this builder.
            /// </summary>
            public MemberProxy<SqlExpr> GetExpressionSlot() {
                return CreateMemberProxy(  
                    this,
                    new BaseBuilder.MemberAccessor<SqlExpr, Builder>(builder => ref builder.expression)
                );
            }

            /// <summary>
            /// With an origin, Copy keeps the origin's Equals operator and replaces only the two
            /// tracked members. Without one, TSqlEmit receives just the setting, the expression and
            /// the comments. An ArgumentNullException from that call is converted into the
            /// builder's missing-member exception.
            /// </summary>
            protected override TSqlSessionSettingsArgument BuildImpl() {
                if (null != Origin) {
                    return Origin.Copy(requiredSetting.GetValue(), expression.GetValue(), CopyTrackerToken);
                }
                else try {
                    return TSqlEmit.Instance.SessionSettingsArgument(requiredSetting.GetValue(), expression.GetValue(), Comments);
                }
                catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #endregion


        #region Specific node functionality
        
        /// <summary>
        /// Null arguments keep the current children, and Equals is always reused. For example,
        /// Copy(expression: e2) returns a node with the same RequiredSetting and Equals and with e2
        /// as Expression. The copy is then handed to TrackCopy with the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlSessionSettingsArgument Copy(TSqlRequiredAtomicBlockSetting requiredSetting = null, SqlExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            TSqlSessionSettingsArgument r = TSqlEmit.Instance.CreateSessionSettingsArgument(requiredSetting??RequiredSetting, Equals, expression??Expression);
            TrackCopy(r, trackerTokenSource);
            return r;
        }
       
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Each child is passed through the replacer context, and a new node is created from
            // the results in the original child order.
            return TSqlEmit.Instance.CreateSessionSettingsArgument(ctx.Apply(RequiredSetting), ctx.Apply(Equals), ctx.Apply(Expression));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }
        #endregion           

        static readonly Nil InitToken = TSqlLanguageServices.InitToken;
    }
}
