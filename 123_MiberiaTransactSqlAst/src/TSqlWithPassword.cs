/*
 * Represents a T-SQL WITH PASSWORD clause node made of the WITH keyword, the PASSWORD keyword, an
 * equals operator and a literal holding the password value. The internal constructors run
 * MemberValidation and then chain to protected constructors that store the four children, while
 * NodeFactory makes error nodes from a location or from raw text. GetSlot, the Serializer's write
 * order and CreateObject's read order all list the children as With, Password, Equal,
 * PasswordValue. Copy and the Builder expose only the literal, and Copy reuses the other three
 * children from the existing node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;

    public class TSqlWithPassword : TSqlCompound
    {
        public readonly SqlKeyword With;
        public readonly TSqlKeyword Password;
        public readonly SqlOperator Equal;
        public readonly SqlLiteralExpr PasswordValue;
        public const string NodeName = "WithPassword";
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this as its Key; it differs from the constant in
        /// TSqlSymmetricKeyDecryptionMechanism.
        /// </summary>
        private const long uniqueKey = 639276723842400252L;
        /// <summary>
        /// Checks With, Password, Equal and PasswordValue in that order and names the first null
        /// one in the exception; for example, if both Equal and PasswordValue are null, the
        /// exception names Equal.
        /// </summary>
        private static bool MemberValidation(SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
        {
            var nullParameter = with == null ? nameof(With) : password == null ? nameof(Password) : equal == null ? nameof(Equal) : passwordValue == null ? nameof(PasswordValue) : null;
            if (nullParameter != null)
            {
                throw new System.ArgumentNullException(nullParameter, $"{nameof(TSqlWithPassword)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Assigns the fields without validation; the int only picks this overload and is ignored.
        /// CreateObject relies on this constructor.
        /// </summary>
        protected TSqlWithPassword(SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue, int __filler)
            : base(0)
        {
            this.With = with;
            this.Password = password;
            this.Equal = equal;
            this.PasswordValue = passwordValue;
        }

        /// <summary>
        /// MemberValidation sits in the first chained argument so the checks run before base(0); it
        /// either returns true or throws, so with always passes through unchanged.
        /// </summary>
        internal TSqlWithPassword(SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
            : this(
                MemberValidation(with, password, equal, passwordValue) ? with : null, 
                password, 
                equal, 
                passwordValue, 
                0)
        {
        }

        protected TSqlWithPassword(ref LocationInfo locationInfo, SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue)
            : base(ref locationInfo, false)
        {
            this.With = with;
            this.Password = password;
            this.Equal = equal;
            this.PasswordValue = passwordValue;
        }

        /// <summary>
        /// Validated overload that also records the source location, with the base getting isError
        /// false.
        /// </summary>
        internal TSqlWithPassword(SqlKeyword with, TSqlKeyword password, SqlOperator equal, SqlLiteralExpr passwordValue, ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(with, password, equal, passwordValue) ? with : null, 
                password, 
                equal, 
                passwordValue)
        {
        }

        protected TSqlWithPassword(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlWithPassword(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Makes an error node: the base gets isError true and all four fields stay null.
        /// </summary>
        protected internal TSqlWithPassword(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TSqlWithPassword(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get { return TSqlConstants.WithPassword; }
        }

        /// <summary>
        /// Indexes 0 to 3 follow field order and any other index throws, which matches SlotCount of
        /// 4.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.With);
                case 1: return slot.Fill(this.Password);
                case 2: return slot.Fill(this.Equal);
                case 3: return slot.Fill(this.PasswordValue);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 4; }
        }

        public static Factory<TSqlWithPassword, Builder> Factory
        {
            // Created on first access and then kept in the static field.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Only the literal can change, and null keeps the current one. The With, Password and
        /// Equal nodes are passed on as the same references.
        /// </summary>
        public TSqlWithPassword Copy(SqlLiteralExpr passwordValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateWithPassword(this.With, this.Password, this.Equal, passwordValue ?? this.PasswordValue);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Every child, not just the literal, goes through ctx.Apply before the node is rebuilt.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateWithPassword(
                ctx.Apply(this.With), 
                ctx.Apply(this.Password), 
                ctx.Apply(this.Equal), 
                ctx.Apply(this.PasswordValue));
        }

        private class NodeFactory : Factory<TSqlWithPassword, Builder>
        {
            protected override TSqlWithPassword CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlWithPassword(ref location);
            }

            protected override TSqlWithPassword CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlWithPassword(text);
            }

            public override Builder CreateBuilder(TSqlWithPassword node)
            {
                return new Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TSqlWithPassword>
        {
            public override long Key
            {
                get { return TSqlWithPassword.uniqueKey; }
            }

            /// <summary>
            /// This order must match the reads in CreateObject.
            /// </summary>
            protected override void WriteChildren(TSqlWithPassword node, SerializerContext ctx)
            {
                ctx.Write(node.With);
                ctx.Write(node.Password);
                ctx.Write(node.Equal);
                ctx.Write(node.PasswordValue);
            }

            protected override TSqlWithPassword CreateObject(SerializerContext ctx)
            {
                // The casts depend on the WriteChildren order, and this constructor skips
                // MemberValidation.
                return new TSqlWithPassword((SqlKeyword)ctx.Read(), (TSqlKeyword)ctx.Read(), (SqlOperator)ctx.Read(), (SqlLiteralExpr)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Holds only the password literal; the keyword and operator children come from Origin
        /// through Copy, or from the emitter when there is no Origin.
        /// </summary>
        public class Builder : CompoundBuilder<TSqlWithPassword>
        {
            private Member<SqlLiteralExpr> passwordValue;

            public Builder(TSqlWithPassword origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Seeds the member with the origin's literal, so an unchanged builder rebuilds
                    // with the same value.
                    this.passwordValue.Value = origin.PasswordValue;
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.WithPassword; }
            }

            public SqlLiteralExpr PasswordValue
            {
                get { return this.passwordValue.Value; }
                // Rejects null before storing the value.
                set { this.passwordValue.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "PasswordValue value can't be null.")), this); }
            }

            public TBuilder GetPasswordValueBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlLiteralExpr
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlLiteralExpr, TNode, TBuilder>(factory, ref this.passwordValue);
            }

            public void SetPasswordValueBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlLiteralExpr
            {
                this.passwordValue.SetBuilder((IAstBuilder<SqlLiteralExpr>)builder, this);
            }

            public MemberProxy<SqlLiteralExpr> GetPasswordValueSlot()
            {
                // The ref-returning lambda lets the proxy work on this builder's passwordValue
                // field directly.
                return CreateMemberProxy<Builder, SqlLiteralExpr>(this, (Builder b) => ref b.passwordValue);
            }

            /// <summary>
            /// With an Origin, the result is Origin.Copy called with the member's current value and
            /// the copy-tracker token. Otherwise the emitter builds a new node from the value and
            /// the builder's comments.
            /// </summary>
            protected override TSqlWithPassword BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.passwordValue.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.WithPassword(this.passwordValue.GetValue(), this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // A null-argument failure from the emitter is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
