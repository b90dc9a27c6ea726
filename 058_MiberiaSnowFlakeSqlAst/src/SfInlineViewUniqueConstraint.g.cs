using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.JavaScript.AST;

namespace Miberia.SnowFlake.Sql.Ast
{
    public class SfInlineViewUniqueConstraint : SfInlineViewConstraint
    {
        [After("ConstraintName")]
        public readonly SqlKeyword Unique;
        [After("Unique")]
        public readonly Option<SfViewConstraintProperties> Properties;

        //Type id for SfInlineViewUniqueConstraint.
        public const string NodeName = "InlineViewUniqueConstraint";
        //Singleton Factory
        static NodeFactory factory;

        //Key to be used when serializing the node implementation.
        const long uniqueKey = 639276724022844025;

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword unique)
        {
    if(unique is null)
        throw new ArgumentNullException(nameof(Unique), "SfInlineViewUniqueConstraint must not contain null members.");
    return true;
        }

        [ExcludeFromCodeCoverage]
        internal SfInlineViewUniqueConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlKeyword unique, Option<SfViewConstraintProperties> properties) : this(MemberValidation(unique) ? constraint : default, constraintName, unique, properties, 0) { }

        [ExcludeFromCodeCoverage]
        internal SfInlineViewUniqueConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlKeyword unique, Option<SfViewConstraintProperties> properties, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(unique) ? constraint : default, constraintName, unique, properties) { }

        [ExcludeFromCodeCoverage]
        protected SfInlineViewUniqueConstraint(Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlKeyword unique, Option<SfViewConstraintProperties> properties, int __filler) : base(constraint, constraintName, 0)
        {
            this.Unique = unique;
            this.Properties = properties;
        }
        [ExcludeFromCodeCoverage]
        protected SfInlineViewUniqueConstraint(ref LocationInfo locationInfo, Option<SqlKeyword> constraint, Option<SqlName> constraintName, SqlKeyword unique, Option<SfViewConstraintProperties> properties) : base(ref locationInfo, constraint, constraintName)
        {
            this.Unique = unique;
            this.Properties = properties;
        }
        [ExcludeFromCodeCoverage]
        protected SfInlineViewUniqueConstraint(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SfInlineViewUniqueConstraint(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SfInlineViewUniqueConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SfInlineViewUniqueConstraint(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
         get { return SfConstants.InlineViewUniqueConstraint; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
               case 0:  return this.Constraint.Fill(ref slot);
               case 1:  return this.ConstraintName.Fill(ref slot);
               case 2:  return slot.Fill(this.Unique);
               case 3:  return this.Properties.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
         get { return 4; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SfInlineViewUniqueConstraint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SfInlineViewConstraint CopyInlineViewConstraint(
            bool? constraint, 
            Option<SqlName>? constraintName, 
            ICopyTrackerTokenSource trackerTokenSource)
        {
            var retNode = this.Copy(constraint, constraintName, default(Option<SfViewConstraintProperties>?), trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        public SfInlineViewUniqueConstraint Copy(
            bool? constraint = null, 
            Option<SqlName>? constraintName = null, 
            Option<SfViewConstraintProperties>? properties = null, 
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var retNode = SfEmit.Instance.CreateInlineViewUniqueConstraint(
                constraint.HasValue ? constraint.Value ? (Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.Constraint : Option.Empty : this.Constraint, 
                constraintName.HasValue ? constraintName.Value : this.ConstraintName, 
                this.Unique, 
                properties.HasValue ? properties.Value : this.Properties);
            this.TrackCopy(retNode, trackerTokenSource);
            return retNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SfEmit.Instance.CreateInlineViewUniqueConstraint(
                ctx.Apply<SqlKeyword>(this.Constraint), 
                ctx.Apply<SqlName>(this.ConstraintName), 
                ctx.Apply<SqlKeyword>(this.Unique), 
                ctx.Apply<SfViewConstraintProperties>(this.Properties));
        }

        [ExcludeFromCodeCoverage]
        class NodeFactory : Factory<SfInlineViewUniqueConstraint, Builder>
        {
            protected override SfInlineViewUniqueConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SfInlineViewUniqueConstraint(ref location);
            }
            protected override SfInlineViewUniqueConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SfInlineViewUniqueConstraint(text);
            }
            public override Builder CreateBuilder(SfInlineViewUniqueConstraint node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SfInlineViewUniqueConstraint>
        {
            public override long Key { get { return SfInlineViewUniqueConstraint.uniqueKey; } }
            protected override void WriteChildren(SfInlineViewUniqueConstraint node, SerializerContext ctx)
            {
                node.Constraint.Serialize(ctx);
                node.ConstraintName.Serialize(ctx);
                ctx.Write(node.Unique);
                node.Properties.Serialize(ctx);
            }
            protected override SfInlineViewUniqueConstraint CreateObject(SerializerContext ctx)
            {
                return new SfInlineViewUniqueConstraint(
                  Option<SqlKeyword>.Read(ctx),
                  Option<SqlName>.Read(ctx),
                  (SqlKeyword)ctx.Read(),
                  Option<SfViewConstraintProperties>.Read(ctx),
                  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SfInlineViewUniqueConstraint>
        {
            bool? constraint;
            BaseBuilder.Member<SqlName> constraintName;
            BaseBuilder.Member<SfViewConstraintProperties> properties;
            public Builder(SfInlineViewUniqueConstraint origin = null) : base(origin)
            {
                if (!ReferenceEquals(origin, null))
                {
                    if (origin.Constraint.HasValue)
                        this.constraint = origin.Constraint.HasValue;
                    if (origin.ConstraintName.HasValue)
                        this.constraintName.Value = origin.ConstraintName.Value;
                    if (origin.Properties.HasValue)
                        this.properties.Value = origin.Properties.Value;
                }
            }
            public override int TypeId
            {
                get { return SfConstants.InlineViewUniqueConstraint; }
            }
            public bool? Constraint
            {
                get { return this.constraint; }
                set { this.constraint = value; this.SetModified(); }
            }
            public SqlName ConstraintName
            {
                get { return this.constraintName.Value; }
                set { this.constraintName.SetValue(value, this); }
            }
            public TBuilder GetConstraintNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SqlName, TNode, TBuilder>(factory, ref this.constraintName);
            }
            public void SetConstraintNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                this.constraintName.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SqlName> GetConstraintNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, static builder => ref builder.constraintName);
            }
            public SfViewConstraintProperties Properties
            {
                get { return this.properties.Value; }
                set { this.properties.SetValue(value, this); }
            }
            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SfViewConstraintProperties
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder<SfViewConstraintProperties, TNode, TBuilder>(factory, ref this.properties);
            }
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SfViewConstraintProperties
            {
                this.properties.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<SfViewConstraintProperties> GetPropertiesSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SfViewConstraintProperties>(this, static builder => ref builder.properties);
            }
            protected override SfInlineViewUniqueConstraint BuildImpl()
            {
                if (!ReferenceEquals(this.Origin, null))
                {
                    return this.Origin.Copy(this.constraint, this.constraintName.Builder?.Build() ?? Option.New<SqlName>(this.constraintName.Value), this.properties.Builder?.Build() ?? Option.New<SfViewConstraintProperties>(this.properties.Value), this.CopyTrackerToken);
                }
                try
                {
                    return SfEmit.Instance.InlineViewUniqueConstraint(this.constraint, this.constraintName.Builder?.Build() ?? this.constraintName.Value, this.properties.Builder?.Build() ?? this.properties.Value, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw base.GetMissingMemberException(ex);
                }
            }
        }
    }
}
