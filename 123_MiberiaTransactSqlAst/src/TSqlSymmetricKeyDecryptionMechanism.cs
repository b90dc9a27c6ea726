/*
 * Represents a symmetric-key decryption mechanism node in a T-SQL syntax tree. It holds an
 * asymmetric/symmetric keyword node, a Key keyword, a name, and an optional WITH PASSWORD clause
 * held as a TSqlWithPassword. The internal constructors run MemberValidation and then chain to
 * protected constructors that store the fields, while NodeFactory builds error nodes from a
 * location or from raw text. GetSlot gives the four children by index in the same order the
 * Serializer writes and reads them, so these three orderings must change together. Changes go
 * through Copy, Replace or the nested Builder, and the Builder turns into a Copy call when it was
 * seeded from an existing node.
 */
namespace Miberia.Transact.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;

    public class TSqlSymmetricKeyDecryptionMechanism : TSqlCompound, ITSqlDecryptionMechanism, ITSqlCloseSymmetricOption
    {
        public readonly SqlAsymmetricSymmetricKeyword AsymmetricSymmetricKeyword;
        public readonly SqlKeyword Key;
        public readonly SqlName AsymKeyName;
        /// <summary>
        /// Option is a value type here, since Copy wraps it in Nullable, so it can't be null and
        /// MemberValidation doesn't check it; a missing password clause is an Option without a
        /// value.
        /// </summary>
        public readonly Option<TSqlWithPassword> WithPasswordSet;
        public const string NodeName = "SymmetricKeyDecryptionMechanism";
        private static NodeFactory factory;
        /// <summary>
        /// The Serializer returns this as its Key; it differs from the constant in
        /// TSqlWithPassword, so each node type has its own key.
        /// </summary>
        private const long uniqueKey = 639276723842398888L;
        /// <summary>
        /// Checks AsymmetricSymmetricKeyword, then Key, then AsymKeyName, and throws
        /// ArgumentNullException naming the first null one; otherwise it returns true, so it can
        /// sit inside a constructor-chaining argument.
        /// </summary>
        private static bool MemberValidation(SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName)
        {
            var nullParameter = asymmetricSymmetricKeyword == null ? nameof(AsymmetricSymmetricKeyword) : key == null ? nameof(Key) : asymKeyName == null ? nameof(AsymKeyName) : null;
            if (nullParameter != null)
            {
                throw new System.ArgumentNullException(nullParameter, $"{nameof(TSqlSymmetricKeyDecryptionMechanism)} must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// Calling MemberValidation inside the first chained argument runs the null checks before
        /// the chained constructor and base(0) execute; because it either returns true or throws,
        /// the keyword passes through unchanged.
        /// </summary>
        internal TSqlSymmetricKeyDecryptionMechanism(SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName, Option<TSqlWithPassword> withPasswordSet)
            : this(
                MemberValidation(asymmetricSymmetricKeyword, key, asymKeyName) ? asymmetricSymmetricKeyword : null, 
                key, 
                asymKeyName, 
                withPasswordSet, 
                0)
        {
        }

        /// <summary>
        /// Stores the members without validation; the trailing int only picks this overload and is
        /// never read. The Serializer's CreateObject uses this constructor for nodes read back from
        /// a stream.
        /// </summary>
        protected TSqlSymmetricKeyDecryptionMechanism(SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName, Option<TSqlWithPassword> withPasswordSet, int __filler)
            : base(0)
        {
            this.AsymmetricSymmetricKeyword = asymmetricSymmetricKeyword;
            this.Key = key;
            this.AsymKeyName = asymKeyName;
            this.WithPasswordSet = withPasswordSet;
        }

        /// <summary>
        /// Runs the same validation as the other internal constructor but also passes the source
        /// location to the base, with the error flag set to false.
        /// </summary>
        internal TSqlSymmetricKeyDecryptionMechanism(SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName, Option<TSqlWithPassword> withPasswordSet, ref LocationInfo locationInfo)
            : this(
                ref locationInfo, 
                MemberValidation(asymmetricSymmetricKeyword, key, asymKeyName) ? asymmetricSymmetricKeyword : null, 
                key, 
                asymKeyName, 
                withPasswordSet)
        {
        }

        protected TSqlSymmetricKeyDecryptionMechanism(ref LocationInfo locationInfo, SqlAsymmetricSymmetricKeyword asymmetricSymmetricKeyword, SqlKeyword key, SqlName asymKeyName, Option<TSqlWithPassword> withPasswordSet)
            : base(ref locationInfo, false)
        {
            this.AsymmetricSymmetricKeyword = asymmetricSymmetricKeyword;
            this.Key = key;
            this.AsymKeyName = asymKeyName;
            this.WithPasswordSet = withPasswordSet;
        }

        protected TSqlSymmetricKeyDecryptionMechanism(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        protected internal TSqlSymmetricKeyDecryptionMechanism(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Makes an error node: the base gets isError true and no member is assigned, so the
        /// readonly references stay null and WithPasswordSet keeps its default. NodeFactory uses
        /// this overload and the text overload for its error nodes.
        /// </summary>
        protected internal TSqlSymmetricKeyDecryptionMechanism(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        protected TSqlSymmetricKeyDecryptionMechanism(PlainAtom node)
            : base(node)
        {
        }

        protected override int AstType
        {
            get { return TSqlConstants.SymmetricKeyDecryptionMechanism; }
        }

        /// <summary>
        /// Indexes 0 to 3 map to the children in declaration order and any other index throws,
        /// which matches SlotCount of 4. For the optional password, Option.Fill decides how the
        /// slot is filled.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.AsymmetricSymmetricKeyword);
                case 1: return slot.Fill(this.Key);
                case 2: return slot.Fill(this.AsymKeyName);
                case 3: return this.WithPasswordSet.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Created on first access and then kept in the static field.
        /// </summary>
        public static Factory<TSqlSymmetricKeyDecryptionMechanism, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current child, and Key is always reused from this node. A
        /// non-null enum value makes a new keyword node through SqlEmit instead of reusing the old
        /// one. Because withPasswordSet is a nullable Option, passing an Option without a value
        /// drops the clause, while passing null keeps it.
        /// </summary>
        public TSqlSymmetricKeyDecryptionMechanism Copy(
            AsymmetricSymmetricKeyword? asymmetricSymmetricKeyword = null, 
            SqlName asymKeyName = null, 
            Option<TSqlWithPassword>? withPasswordSet = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TSqlEmit.Instance.CreateSymmetricKeyDecryptionMechanism(
                asymmetricSymmetricKeyword != null
                    ? Miberia.AnsiSql.AST.SqlEmit.Instance.AsymmetricSymmetricKeyword(asymmetricSymmetricKeyword.Value)
                    : this.AsymmetricSymmetricKeyword, 
                this.Key, 
                asymKeyName ?? this.AsymKeyName, 
                withPasswordSet != null ? withPasswordSet.Value : this.WithPasswordSet);
            // Records the new node as a copy of this one before returning it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Unlike Copy, this passes every child through ctx.Apply, Key included, and then rebuilds
        /// the node through the emitter's Create method.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateSymmetricKeyDecryptionMechanism(
                ctx.Apply(this.AsymmetricSymmetricKeyword), 
                ctx.Apply(this.Key), 
                ctx.Apply(this.AsymKeyName), 
                ctx.Apply(this.WithPasswordSet));
        }

        private class NodeFactory : Factory<TSqlSymmetricKeyDecryptionMechanism, Builder>
        {
            protected override TSqlSymmetricKeyDecryptionMechanism CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlSymmetricKeyDecryptionMechanism(ref location);
            }

            protected override TSqlSymmetricKeyDecryptionMechanism CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlSymmetricKeyDecryptionMechanism(text);
            }

            public override Builder CreateBuilder(TSqlSymmetricKeyDecryptionMechanism node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so composition discovers it without a
        /// direct reference.
        /// </summary>
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<TSqlSymmetricKeyDecryptionMechanism>
        {
            public override long Key
            {
                get { return TSqlSymmetricKeyDecryptionMechanism.uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject: keyword, Key, name,
            /// then the Option's own serialization.
            /// </summary>
            protected override void WriteChildren(TSqlSymmetricKeyDecryptionMechanism node, SerializerContext ctx)
            {
                ctx.Write(node.AsymmetricSymmetricKeyword);
                ctx.Write(node.Key);
                ctx.Write(node.AsymKeyName);
                node.WithPasswordSet.Serialize(ctx);
            }

            protected override TSqlSymmetricKeyDecryptionMechanism CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds the children in WriteChildren order, and the
                // node is built with the unvalidated constructor.
                return new TSqlSymmetricKeyDecryptionMechanism((SqlAsymmetricSymmetricKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<TSqlWithPassword>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Holds the keyword as an enum value and the name and password as Member fields. Key isn't
        /// held here; it comes from Origin through Copy, or from the emitter when there is no
        /// Origin.
        /// </summary>
        public class Builder : CompoundBuilder<TSqlSymmetricKeyDecryptionMechanism>
        {
            private AsymmetricSymmetricKeyword asymmetricSymmetricKeyword;
            private Member<SqlName> asymKeyName;
            private Member<TSqlWithPassword> withPasswordSet;

            public Builder(TSqlSymmetricKeyDecryptionMechanism origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // The keyword's Kind is stored as the enum, so BuildImpl later recreates the
                    // keyword node from this value.
                    this.asymmetricSymmetricKeyword = (AsymmetricSymmetricKeyword)origin.AsymmetricSymmetricKeyword.Kind;
                    this.asymKeyName.Value = origin.AsymKeyName;
                    // Stays unset when the origin has no password clause.
                    if (origin.WithPasswordSet.HasValue) {this.withPasswordSet.Value = origin.WithPasswordSet.Value;}
                }
            }

            public override int TypeId
            {
                get { return TSqlConstants.SymmetricKeyDecryptionMechanism; }
            }

            public AsymmetricSymmetricKeyword AsymmetricSymmetricKeyword
            {
                get { return this.asymmetricSymmetricKeyword; }
                set
                {
                    var _ = this.Origin;
                    this.asymmetricSymmetricKeyword = value;
                    this.SetModified();
                }
            }

            public SqlName AsymKeyName
            {
                get { return this.asymKeyName.Value; }
                // Rejects null, whereas the WithPasswordSet setter accepts null.
                set { this.asymKeyName.SetValue((value ?? throw new System.ArgumentNullException(nameof(value), "AsymKeyName value can't be null.")), this); }
            }

            /// <summary>
            /// Passes the asymKeyName member by reference to GetBuilder, so the nested builder is
            /// kept in that member.
            /// </summary>
            public TBuilder GetAsymKeyNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.asymKeyName);
            }

            public void SetAsymKeyNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : SqlName
            {
                this.asymKeyName.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetAsymKeyNameSlot()
            {
                // The proxy reaches the member through a ref-returning lambda, so changes made
                // through it act on this builder's own field rather than a copy.
                return CreateMemberProxy<Builder, SqlName>(this, (Builder b) => ref b.asymKeyName);
            }

            public TSqlWithPassword WithPasswordSet
            {
                get { return this.withPasswordSet.Value; }
                set { this.withPasswordSet.SetValue(value, this); }
            }

            public TBuilder GetWithPasswordSetBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : TSqlWithPassword
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder<TSqlWithPassword, TNode, TBuilder>(factory, ref this.withPasswordSet);
            }

            public void SetWithPasswordSetBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : TSqlWithPassword
            {
                this.withPasswordSet.SetBuilder((IAstBuilder<TSqlWithPassword>)builder, this);
            }

            public MemberProxy<TSqlWithPassword> GetWithPasswordSetSlot()
            {
                return CreateMemberProxy<Builder, TSqlWithPassword>(this, (Builder b) => ref b.withPasswordSet);
            }

            /// <summary>
            /// With an Origin, the result comes from Origin.Copy; the enum converts to a non-null
            /// nullable, so the keyword node is always recreated. A nested password builder, when
            /// present, is built and used in place of the stored value. Without an Origin, the
            /// emitter builds a new node from the enum, the name, the password and the builder's
            /// comments.
            /// </summary>
            protected override TSqlSymmetricKeyDecryptionMechanism BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(this.asymmetricSymmetricKeyword, this.asymKeyName.GetValue(), Zenletia.Common.AST.Option.New<TSqlWithPassword>(((IBuilder<TSqlWithPassword>)this.withPasswordSet.Builder)?.Build() ?? this.withPasswordSet.Value), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return TSqlEmit.Instance.SymmetricKeyDecryptionMechanism(this.asymmetricSymmetricKeyword, this.asymKeyName.GetValue(), ((IBuilder<TSqlWithPassword>)this.withPasswordSet.Builder)?.Build() ?? this.withPasswordSet.Value, this.Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        // An ArgumentNullException from the emitter is rethrown as the builder's
                        // missing-member exception, built from the original.
                        throw this.GetMissingMemberException(ex);
                    }
                }
            }
        }
    }
}
