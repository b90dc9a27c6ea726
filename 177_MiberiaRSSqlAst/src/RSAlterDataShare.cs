/*
 * Models an ALTER DATA_SHARE statement as a syntax node with five members: the ALTER keyword, the
 * data share keyword, a name, an optional add/remove keyword and a comma-separated clause
 * sequence. The internal constructors check the four required members for null and then delegate
 * to protected constructors that only assign fields. Other constructors build error nodes from a
 * location or from raw text. GetSlot and the serializer walk the members in the same fixed order.
 * Copy, Replace and the nested Builder produce new nodes through RSEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;

namespace Miberia.RS.Sql.Ast
{
    /*
        <alter data share> ::= ALTER DATA_SHARE <name> < add | remove > <data share clause> [ , ... n ]  
    */
    public class RSAlterDataShare : SqlDataDefinitionLanguage, IRSAst
    {
        public readonly SqlKeyword Alter;
        public readonly RSKeyword DataShare;
        public readonly SqlName Name;

        public readonly Option<RSAddOrRemoveKeyword> AddOrRemove;
        public Sequence<IRSDataShareClause, SqlComma> Clauses;

        public const string NodeName = "AlterDataShare";

        static readonly Nil InitToken = RSLanguageServices.InitToken;

        #region Constructors

        [ExcludeFromCodeCoverage]
        internal RSAlterDataShare(SqlKeyword alter, RSKeyword dataShare, SqlName name, Option<RSAddOrRemoveKeyword> addOrRemove, Sequence<IRSDataShareClause, SqlComma> clauses)
            : this(MemberValidation(alter, dataShare, name, clauses) ? alter : null, dataShare, name, addOrRemove, clauses, 0)
        { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword alter, RSKeyword dataShare, SqlName name, Sequence<IRSDataShareClause, SqlComma> clauses)
        {
            // Reports the first null member in declaration order; for example, with both name and
            // clauses null, the exception names "Name".
            string parameterName = alter == null ? "Alter" :
                                   dataShare == null ? "DataShare" :
                                   name == null ? "Name" :
                                   clauses == null ? "Clauses" :
                                   default;
            if (parameterName != null)
                throw new ArgumentNullException(parameterName, "RSAlterDataShare must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataShare(SqlKeyword alter, RSKeyword dataShare, SqlName name, Option<RSAddOrRemoveKeyword> addOrRemove, Sequence<IRSDataShareClause, SqlComma> clauses, int __filler)
            : base(0)
        {
            _ = InitToken;
            Alter = alter;
            DataShare = dataShare;
            Name = name;
            AddOrRemove = addOrRemove;
            Clauses = clauses;
        }

        [ExcludeFromCodeCoverage]
        internal RSAlterDataShare(SqlKeyword alter, RSKeyword dataShare, SqlName name, Option<RSAddOrRemoveKeyword> addOrRemove, Sequence<IRSDataShareClause, SqlComma> clauses, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(alter, dataShare, name, clauses) ? alter : null, dataShare, name, addOrRemove, clauses)
        { }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataShare(ref LocationInfo locationInfo, SqlKeyword alter, RSKeyword dataShare, SqlName name, Option<RSAddOrRemoveKeyword> addOrRemove, Sequence<IRSDataShareClause, SqlComma> clauses)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Alter = alter;
            DataShare = dataShare;
            Name = name;
            AddOrRemove = addOrRemove;
            Clauses = clauses;
        }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataShare(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShare(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal RSAlterDataShare(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected RSAlterDataShare(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.AlterDataShare; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Indexes 0 to 4 follow the field order and the serializer order, and SlotCount must
            // stay 5 to match. The optional AddOrRemove and the Clauses sequence fill the slot
            // themselves.
            switch (index)
            {
                case 0:
                    return slot.Fill(Alter);
                case 1:
                    return slot.Fill(DataShare);
                case 2:
                    return slot.Fill(Name);
                case 3:
                    return AddOrRemove.Fill(ref slot);
                case 4:
                    return Clauses.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 5; } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<RSAlterDataShare, Builder>
        {
            protected override RSAlterDataShare CreateErrorNode(ref LocationInfo location)
            {
                return new RSAlterDataShare(ref location);
            }

            protected override RSAlterDataShare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new RSAlterDataShare(text);
            }

            public override Builder CreateBuilder(RSAlterDataShare node)
            {
                return new Builder(node);
            }
        }

        static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<RSAlterDataShare, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        const long uniqueKey = 639276723832678628;
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<RSAlterDataShare>
        {
            /// <summary>
            /// uniqueKey is the Key this serializer reports for the node type.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(RSAlterDataShare node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // This write order is the layout that CreateObject reads back.
                ctx.Write(node.Alter);
                ctx.Write(node.DataShare);
                ctx.Write(node.Name);
                node.AddOrRemove.Serialize(ctx);
                node.Clauses.Serialize(ctx);
            }

            protected override RSAlterDataShare CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads the members in exactly the order WriteChildren wrote them.
                return new RSAlterDataShare((SqlKeyword)ctx.Read(), (RSKeyword)ctx.Read(), (SqlName)ctx.Read(), Option<RSAddOrRemoveKeyword>.Read(ctx), Sequence<IRSDataShareClause, SqlComma>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public RSAlterDataShare Copy(SqlName name = null, Option<RSAddOrRemoveKeyword>? addOrRemove = null, Sequence<IRSDataShareClause, SqlComma> clauses = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Alter and DataShare always come from this node, and a null argument keeps the
            // current member. For addOrRemove, passing a value that holds an empty Option clears
            // the keyword, while leaving it null keeps the existing one.
            var node = RSEmit.Instance.CreateAlterDataShare(Alter, DataShare, name ?? Name, addOrRemove.HasValue ? addOrRemove.Value : AddOrRemove, clauses ?? Clauses);
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every member passes through the replacer context, including Alter and DataShare, so
            // a replacement can reach any child.
            return RSEmit.Instance.CreateAlterDataShare(ctx.Apply(Alter), ctx.Apply(DataShare), ctx.Apply(Name), ctx.Apply(AddOrRemove), ctx.Apply(Clauses));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return RSLanguageServices.Instance; } }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<RSAlterDataShare>
        {
            /// <summary>
            /// Static and cached, so all Builders share one accessor, created on the first
            /// GetNameSlot call.
            /// </summary>
            private static MemberAccessor<SqlName, Builder> memberAccessor_name;

            /// <summary>
            /// The name can be set as a plain value or through a nested builder, and BuildImpl
            /// reads it with GetValue.
            /// </summary>
            private Member<SqlName> name;
            /// <summary>
            /// Stays null unless it is set, or copied from an origin whose AddOrRemove has a value.
            /// </summary>
            private RSAddOrRemoveKeyword addOrRemove;
            private Sequence<IRSDataShareClause, SqlComma> clauses;
            /// <summary>
            /// Created lazily from clauses. When it exists, BuildImpl builds from it instead of the
            /// clauses field.
            /// </summary>
            private SequenceBuilder<IRSDataShareClause, SqlComma> clausesBuilder;

            public Builder(RSAlterDataShare origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					// Alter and DataShare are not copied here; Copy takes them from Origin at
					// build time.
					name.Value = origin.Name;
                    if (origin.AddOrRemove.HasValue)
                        addOrRemove = origin.AddOrRemove.Value;
                    this.clauses = origin.Clauses;
                }
            }

            public override int TypeId { get { return RSConstants.AlterDataShare; } }

            public SqlName Name
            {
                get { return name.Value; }
                // A null name is rejected at once instead of failing later at build time.
                set { name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }

			public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return ((IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
			}
			
			public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				name.SetBuilder(builder, this);
			}

            public MemberProxy<SqlName> GetNameSlot()
			{
				// The static lambda returns a reference to this builder's name field, so the proxy
				// reads and writes the member in place.
				return CreateMemberProxy(this, memberAccessor_name ?? (memberAccessor_name = static (e) => { ref var member = ref e.name; return ref member; }));
			}

            public RSAddOrRemoveKeyword AddOrRemove
            {
                get { return addOrRemove; }
                set { addOrRemove = value; SetModified(); }
            }

            public SequenceBuilder<IRSDataShareClause, SqlComma> ClausesBuilder
            {
                // After the first access, edits made through this builder are what BuildImpl uses,
                // and the clauses field is ignored.
                get { return clausesBuilder ?? (clausesBuilder = CreateSequenceBuilder(this.clauses)); }
            }

            public Sequence<IRSDataShareClause, SqlComma> Clauses
            {
                get { return this.clauses; }
                // Clearing clausesBuilder is required; otherwise BuildImpl would keep building
                // from the old sequence builder and ignore this value.
                set { this.clauses = value; SetModified(); clausesBuilder = null; }
            }

			[SuppressMessage("Style Police", "NUF701", Justification = "Needed when using constructor validation")]
            protected override RSAlterDataShare BuildImpl()
            {
                // With an origin, the node is built through Copy, so Alter, DataShare and copy
                // tracking come from that origin. Without one, RSEmit.AlterDataShare builds the
                // node from the name, the add/remove keyword, the clauses and Comments.
                if (this.Origin != null)
                    return this.Origin.Copy(name.GetValue(), addOrRemove, clausesBuilder?.Build() ?? this.clauses, this.CopyTrackerToken);
                else
                    try
                    {
                        return RSEmit.Instance.AlterDataShare(name.GetValue(), addOrRemove, clausesBuilder?.Build() ?? this.clauses, Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // When a required member such as the name was never set, construction
                        // throws ArgumentNullException, and that is turned into the builder's
                        // missing-member exception.
                        throw GetMissingMemberException(e);
                    }
            }
        }
    }
}
