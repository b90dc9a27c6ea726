/*
 * An immutable syntax-tree node with three children: a Set keyword, a Generated keyword, and a
 * choice between a keyword and a SqlByDefault. The internal constructors check the members for
 * null, then chain to protected constructors that only store the fields. The other protected
 * constructors build error nodes, which NodeFactory uses. The children are exposed through
 * numbered slots, and the same Set, Generated, AlwaysOrDefault order is used by Replace and by the
 * exported Serializer. Builder changes only AlwaysOrDefault: it copies an existing node, or asks
 * SqlEmit to create a new one.
 */
namespace Miberia.AnsiSql.AST
{
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Sql = SqlConstants;
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    public class SqlSetIdentityColumnGenerationClause : SqlCompound
    {
        public readonly SqlKeyword Set;

        public readonly SqlKeyword Generated;

        /// <summary>
        /// A Choice whose Value is null counts as missing in MemberValidation and in the Builder
        /// setter.
        /// </summary>
        public readonly Choice<SqlKeyword, SqlByDefault> AlwaysOrDefault;

        public const string NodeName = "SetIdentityColumnGenerationClause";
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key to identify this node type in serialized data.
        /// </summary>
        const long uniqueKey = 639276723486404276L;

        [ExcludeFromCodeCoverage]
        internal SqlSetIdentityColumnGenerationClause(SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault)
            : this((MemberValidation(@set, generated, alwaysOrDefault) ? @set : default(SqlKeyword)), generated, alwaysOrDefault, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault)
        {
            // The members are checked in order, and only the first null one is reported. For
            // example, if both Set and Generated are null, the parameter name is "Set".
            string missing = @set is null ? "Set" : generated is null ? "Generated" : alwaysOrDefault.Value is null ? "AlwaysOrDefault" : null;
            if (missing != null)
            {
                throw new ArgumentNullException(missing, "SqlSetIdentityColumnGenerationClause must not contain null members.");
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetIdentityColumnGenerationClause(SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault, int mandatorySeparator)
            : base(0)
        {
			this.Set = @set;
			this.Generated = generated;
			this.AlwaysOrDefault = alwaysOrDefault;
        }

        [ExcludeFromCodeCoverage]
        internal SqlSetIdentityColumnGenerationClause(SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault, ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(@set, generated, alwaysOrDefault) ? @set : default(SqlKeyword)), generated, alwaysOrDefault)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetIdentityColumnGenerationClause(ref LocationInfo locationInfo, SqlKeyword @set, SqlKeyword generated, Choice<SqlKeyword, SqlByDefault> alwaysOrDefault)
            : base(ref locationInfo, false)
        {
			this.Set = @set;
			this.Generated = generated;
			this.AlwaysOrDefault = alwaysOrDefault;
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetIdentityColumnGenerationClause(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetIdentityColumnGenerationClause(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlSetIdentityColumnGenerationClause(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlSetIdentityColumnGenerationClause(PlainAtom node)
            : base(node)
        {
        }


        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return Sql.SetIdentityColumnGenerationClause; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Set);
                case 1:
                    return slot.Fill(this.Generated);
                case 2:
                    return AlwaysOrDefault.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Must equal the number of cases in GetSlot, otherwise index 3 would throw.
            get { return 3; }
        }


        [ExcludeFromCodeCoverage]
        public static Factory<SqlSetIdentityColumnGenerationClause, Builder> Factory 
        {   get { return factory ?? (factory = new NodeFactory()); }
        }


		[ExcludeFromCodeCoverage]
        public SqlSetIdentityColumnGenerationClause Copy(Choice<SqlKeyword, SqlByDefault> alwaysOrDefault = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = SqlEmit.Instance.CreateSetIdentityColumnGenerationClause(Set, Generated, alwaysOrDefault.Kind == ChoiceKind.None ? this.AlwaysOrDefault : alwaysOrDefault);
			// The result is registered with the copy tracker only after it has been created.
			base.TrackCopy(result, trackerTokenSource);
			return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer is applied to each child in slot order, and the node is rebuilt from
            // the results.
            return SqlEmit.Instance.CreateSetIdentityColumnGenerationClause(ctx.Apply(this.Set), ctx.Apply(this.Generated), ctx.Apply(this.AlwaysOrDefault));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<SqlSetIdentityColumnGenerationClause, Builder> 
        {
            protected override SqlSetIdentityColumnGenerationClause CreateErrorNode(ref LocationInfo location)
            {
                return new SqlSetIdentityColumnGenerationClause(ref location);
            }

            protected override SqlSetIdentityColumnGenerationClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlSetIdentityColumnGenerationClause(text);
            }

            public override Builder CreateBuilder(SqlSetIdentityColumnGenerationClause node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlSetIdentityColumnGenerationClause>
        {
            public override long Key
            {
                get
                {
                    return SqlSetIdentityColumnGenerationClause.uniqueKey;
                }
            }

            protected override void WriteChildren(SqlSetIdentityColumnGenerationClause node, SerializerContext ctx)
            {
				ctx.Write(node.Set);
				ctx.Write(node.Generated);
            	// The write order must match the reads in CreateObject: Set, then Generated, then
            	// the choice.
            	node.AlwaysOrDefault.Serialize(ctx);
            }

            protected override SqlSetIdentityColumnGenerationClause CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read supplies Set and the
                // second supplies Generated.
                return new SqlSetIdentityColumnGenerationClause((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Choice<SqlKeyword, SqlByDefault>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<SqlSetIdentityColumnGenerationClause>
        {
			private Choice<SqlKeyword, SqlByDefault> alwaysOrDefault;
            /// <summary>
            /// Caches a builder for the choice, created lazily by AlwaysOrDefaultBuilder.
            /// </summary>
            private ChoiceBuilder<SqlKeyword, SqlByDefault> alwaysOrDefaultBuilder;
            public Builder(SqlSetIdentityColumnGenerationClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.alwaysOrDefault = origin.AlwaysOrDefault;
                }
            }

            public override int TypeId
            {
                get { return Sql.SetIdentityColumnGenerationClause; }
            }

            public ChoiceBuilder<SqlKeyword, SqlByDefault> AlwaysOrDefaultBuilder
            {
                // Seeded from the current alwaysOrDefault value when it is first requested.
                get { return this.alwaysOrDefaultBuilder ?? (this.alwaysOrDefaultBuilder = CreateChoiceBuilder(alwaysOrDefault)); }
            }

            public Choice<SqlKeyword, SqlByDefault> AlwaysOrDefault
            {
                get { return this.alwaysOrDefault; }
                set
                {
                    // A null value is rejected only when building a new node. With an Origin set,
                    // the value is accepted.
                    if (this.Origin == null && value.Value == null)
                        throw new ArgumentNullException("value", "AlwaysOrDefault value can't be null.");
                	this.alwaysOrDefault = value;
                    SetModified();
                    // Drops the cached builder so that BuildImpl uses the value just assigned
                    // instead of a stale builder.
                    this.alwaysOrDefaultBuilder = null;
                }
            }

            protected override SqlSetIdentityColumnGenerationClause BuildImpl()
            {
                if (this.Origin != null)
                {
                    var origin = Origin;
                    // If a choice builder exists, its result is stored back into alwaysOrDefault
                    // before the copy. Set and Generated always come from Origin.
                    return origin.Copy(this.alwaysOrDefaultBuilder != null ? this.alwaysOrDefault = this.alwaysOrDefaultBuilder.Build() : this.alwaysOrDefault, CopyTrackerToken);
                }

                try
                {
                    var instance = SqlEmit.Instance;
                    // Only AlwaysOrDefault and Comments are passed for a new node. A null member
                    // there raises ArgumentNullException, which is turned into a missing-member
                    // exception.
                    return instance.SetIdentityColumnGenerationClause(this.alwaysOrDefaultBuilder != null ? this.alwaysOrDefault = this.alwaysOrDefaultBuilder.Build() : this.alwaysOrDefault, Comments);
                }
                catch (ArgumentNullException missing)
                {
                    throw GetMissingMemberException(missing);
                }
            }
        }
    }
}
