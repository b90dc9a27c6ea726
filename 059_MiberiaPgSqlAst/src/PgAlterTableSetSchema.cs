/*
 * Defines a PostgreSQL syntax-tree node for an ALTER TABLE action whose single child is a
 * PgSetSchema, exposed as SetSchema. It follows the same pattern as the storage-parameter action:
 * validating internal constructors, non-validating protected ones for serialization and error
 * nodes, one slot for tree walks, Copy and Replace that rebuild through PgEmit, a MEF-exported
 * serializer and a Builder. Its Copy forwards a replacement name to PgSetSchema.Copy, and its
 * Builder has only the generic form of the child-builder getter.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using System.ComponentModel.Composition;
namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterTableSetSchema : Miberia.AnsiSql.AST.SqlAlterTableAction, IPgAst, IAst, IVisitable<IAst>, ILocatable
    {
        public const string NodeName = "AlterTableSetSchema";
        /// <summary>
        /// Copied from PgLanguageServices.InitToken in the static constructor; each instance
        /// constructor reads it again through a discard.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Serializer Key for this node type, distinct from the constant in the storage-parameter
        /// node.
        /// </summary>
        private const long uniqueKey = 639276723731476436L;

        static PgAlterTableSetSchema()
        {
            InitToken = PgLanguageServices.InitToken;
        }

        #region Node
        #region Basic
        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetSchema(PgSetSchema setSchema) : this((MemberValidation(setSchema)) ? setSchema : null,0){}

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(PgSetSchema setSchema)
        {
            string __c = (setSchema is null)?"SetSchema":null;
            if(__c!=null)
                throw new ArgumentNullException(__c,"PgAlterTableSetSchema must not contain null members.");
            return true;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetSchema (PgSetSchema setSchema, int __filler) : base(0) 
        {
            _ = InitToken;
            this.SetSchema = setSchema;
        }

        #endregion
        #region Location
        [ExcludeFromCodeCoverage]
        internal PgAlterTableSetSchema(PgSetSchema setSchema, ref LocationInfo locationInfo) : this(ref locationInfo,(MemberValidation(setSchema)) ? setSchema : null) //multiple initialization
        {
        }
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetSchema(ref LocationInfo locationInfo, PgSetSchema setSchema) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SetSchema = setSchema;
        }
        #endregion
        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetSchema (ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) 
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableSetSchema (Sequence<PlainAtom> text) : base(text) 
        {
            _ = InitToken;
        }
        [ExcludeFromCodeCoverage]
        protected internal PgAlterTableSetSchema (ref LocationInfo locationInfo) : base(ref locationInfo, true) 
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterTableSetSchema(PlainAtom node) : base(node) 
        {
            _ = InitToken;
        }

        #endregion
        
        #region SetSchema

        /// <summary>
        /// Non-null after the validating constructors; null on error nodes.
        /// </summary>
        public readonly PgSetSchema SetSchema;
        #endregion

        #region AstType
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return PgConstants.AlterTableSetSchema;
            }
        }
		#endregion

        #region Slots

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index==0)
                return slot.Fill(this.SetSchema);
            throw new ArgumentException("Index out of bounds");
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        #endregion
        
        #region Factory
        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<PgAlterTableSetSchema, Builder>
        {
            protected override PgAlterTableSetSchema CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterTableSetSchema(ref location);
            }
            protected override PgAlterTableSetSchema CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new PgAlterTableSetSchema(text);
            }
            public override Builder CreateBuilder(PgAlterTableSetSchema node)
            { return new Builder(node); }
        }
        /// <summary>
        /// Lazily creates the NodeFactory on first access and caches it; hides the base Factory.
        /// </summary>
        public new static Factory<PgAlterTableSetSchema, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get{ return factory ?? (factory = new NodeFactory());  }
        }
        #endregion

        #region Copy

        [ExcludeFromCodeCoverage]
        public PgAlterTableSetSchema Copy(
            Miberia.AnsiSql.AST.SqlName newName = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            PgAlterTableSetSchema __ret =  PgEmit.Instance.CreateAlterTableSetSchema(
              this.SetSchema.Copy( newName, trackerTokenSource)
            );
            this.TrackCopy(__ret, trackerTokenSource);
            return __ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterTableSetSchema(
                ctx.Apply(this.SetSchema)
            );

        }
		#endregion

		#region Services

		[ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return PgLanguageServices.Instance;
            }
        }
        #endregion
        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : Compound.CompoundSerializer<PgAlterTableSetSchema>
        {
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            protected override void WriteChildren(PgAlterTableSetSchema node, SerializerContext ctx)
            {
                ctx.Write(node.SetSchema);
           }
            protected override PgAlterTableSetSchema CreateObject(SerializerContext ctx)
            {
                // Goes through the filler constructor, so no null check is made on the value read.
                return new PgAlterTableSetSchema((PgSetSchema)ctx.Read(), 0);
            }
        }
        #endregion
        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterTableSetSchema>
        { 
            /// <summary>
            /// Holds the child either as a value or as a nested builder.
            /// </summary>
            private BaseBuilder.Member<PgSetSchema> setSchema;

            public Builder(PgAlterTableSetSchema origin = null) : base (origin)
            {
                // An origin node supplies the starting child; without one the member starts unset.
                if (origin is not null)
                {
                    setSchema.Value = origin.SetSchema;
                }
            }
            public override int TypeId
            {
                get
                {
                    return PgConstants.AlterTableSetSchema;
                }
            }
            
            public PgSetSchema SetSchema
            {
                get{ return setSchema.Value; }
                // Null throws ArgumentNullException; otherwise the value is stored through
                // SetValue with this builder.
                set{ setSchema.SetValue(value ?? throw new ArgumentNullException("value", "SetSchema value can't be null."),this); }
            }
            public TBuilder GetSetSchemaBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: PgSetSchema
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a child builder from the supplied factory, stored in the
                // setSchema member.
                return ((IBaseBuilder)this).GetBuilder(factory, ref setSchema);
            }

            public void SetSetSchemaBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : PgSetSchema
            {
                setSchema.SetBuilder(builder, this);
            }
            
            public MemberProxy<PgSetSchema> GetSetSchemaSlot()
            {
                // Proxy built on a static lambda returning a reference to the builder's own field.
                return CreateMemberProxy<Builder, PgSetSchema>(this, (static builder => ref builder.setSchema));
            }
            protected override PgAlterTableSetSchema BuildImpl()
            {
                // An unset child raises ArgumentNullException, which is turned into the
                // missing-member exception.
                try
                {
                    return PgEmit.Instance.AlterTableSetSchema (
                        setSchema.GetValue());

                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
}
