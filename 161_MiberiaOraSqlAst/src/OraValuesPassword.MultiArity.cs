/*
 * Supplies the factory, serializer and builder for the OraValuesPassword node, which pairs a
 * Values keyword with a required SqlExpr Value. The Serializer writes and reads the two children
 * in the same order. The Builder edits only Value and starts from the origin's Value when it has
 * an origin. It then builds through the origin's Copy, which keeps the Values keyword; without an
 * origin it asks OraEmit.Instance.ValuesPassword for a new node.
 */
namespace Miberia.Ora.Sql.Ast
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public partial class OraValuesPassword : OraCompound
    {
        #region NodeExtension
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<OraValuesPassword, Builder>
        {
            protected override OraValuesPassword CreateErrorNode(ref LocationInfo location)
            {
                return new OraValuesPassword(ref location);
            }

            protected override OraValuesPassword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraValuesPassword(text);
            }

            public override Builder CreateBuilder(OraValuesPassword node)
            {
                return new Builder(node);
            }
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraValuesPassword>
        {
            public override long Key => uniqueKey;
            /// <summary>
            /// Writes Values and then Value; CreateObject reads them in this order, so the two
            /// methods must stay in step.
            /// </summary>
            protected override void WriteChildren(OraValuesPassword node, SerializerContext ctx)
            {
                ctx.Write(node.Values);
                ctx.Write(node.Value);
            }

            protected override OraValuesPassword CreateObject(SerializerContext ctx)
            {
                // The constructor with the int filler assigns both fields without
                // MemberValidation.
                return new OraValuesPassword(
                    (SqlKeyword)ctx.Read(),
                    (SqlExpr)ctx.Read(),
                    0
                    );
            }
        }

        /// <summary>
        /// Generic builder for this node.
        /// <seealso cref="CompoundBuilder{T}"/>
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraValuesPassword>
        {
            #region Builder Members
            /// <summary>
            /// Holds either a plain SqlExpr or a nested builder for one, set through Value or
            /// through SetValueBuilder.
            /// </summary>
            private Member<SqlExpr> value;

            public Builder(OraValuesPassword origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ValuesPassword; }
            }

            public SqlExpr Value
            {
                get
                {
                    return this.value.Value;
                }

                set
                {
                    // Null is refused here with ArgumentNullException, so a null never reaches the
                    // member through this setter.
                    this.value.SetValue(value ?? throw new ArgumentNullException(nameof (value), "Value value can't be null."), this);
                }
            }

            public TBuilder GetValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.value);
            }

            public void SetValueBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlExpr
            {
                this.value.SetBuilder<TNode>(builder, this);
            }

            public MemberProxy<SqlExpr> GetValueSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the value field rather
                // than to a copy.
                return CreateMemberProxy<Builder, SqlExpr>(this, member => ref member.value);
            }

            protected override OraValuesPassword BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy falls back to the origin's Value when its argument is null and always
                    // keeps the origin's Values keyword.
                    return Origin.Copy(
                                       value.GetValue(),
                                        CopyTrackerToken
                                       );
                }
                try
                {
                    return OraEmit.Instance.ValuesPassword(
                                                        value.GetValue(),
                                                        Comments);
                }
                catch (ArgumentNullException exc)
                {
                    // An ArgumentNullException from OraEmit is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(exc);
                }
            }
            #endregion
        }
        #endregion
    }
}
