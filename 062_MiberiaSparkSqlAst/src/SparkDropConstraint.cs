/*
 * Node for a DROP CONSTRAINT action: a CONSTRAINT keyword, the optional clause inherited from
 * SparkDropAction, a required name and an optional CASCADE/RESTRICT keyword. The constructors
 * follow the same pattern as the other nodes: the internal ones reject a null keyword or name, and
 * the protected ones store the members. GetSlot, the serializer and Replace all handle the four
 * members in one fixed order, which the First/After attributes also express. The Builder wraps the
 * clause and the name as members that can hold either a node or a nested builder, and keeps
 * CASCADE/RESTRICT as a nullable enum. BuildImpl either copies the origin node or emits a new one
 * through SparkEmit.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.CodeAnalysis;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Spark.Sql.Ast
{
    [GrammarElement("DROP CONSTRAINT")]
    public class SparkDropConstraint : SparkDropAction
    {
        [Compound.FirstAttribute]
        public readonly Miberia.AnsiSql.AST.SqlKeyword Constraint;

        /// <summary>
        /// The attributes fix the order as Constraint, IfExist, Name, CascadeOrRestrict, which is
        /// the same order GetSlot and the serializer use.
        /// </summary>
        [Compound.AfterAttribute("IfExist")]
        public readonly Miberia.AnsiSql.AST.SqlName Name;

        [Compound.AfterAttribute("Name")]
        public readonly Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> CascadeOrRestrict;

        [ExcludeFromCodeCoverage]
        internal SparkDropConstraint(Miberia.AnsiSql.AST.SqlKeyword constraint, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, Miberia.AnsiSql.AST.SqlName name, Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> cascadeOrRestrict)
        :
        this((MemberValidation(constraint, name) ? constraint : null), ifExist, name, cascadeOrRestrict, 0)
        {
        }
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlKeyword constraint, Miberia.AnsiSql.AST.SqlName name)
        {
            // Only the first null is named. If both constraint and name are null the exception
            // reports "Constraint".
            string throwMessage = constraint == null ? "Constraint" : name == null ? "Name" : null;
            if(throwMessage != null)
            {
                throw new ArgumentNullException(throwMessage, "SparkDropConstraint must not contain null members.");
            }
            return true;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(Miberia.AnsiSql.AST.SqlKeyword constraint, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, Miberia.AnsiSql.AST.SqlName name, Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> cascadeOrRestrict, int __filler)
        :
        base(ifExist, 0)
        {
            this.Constraint = constraint;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }
        [ExcludeFromCodeCoverage]
        internal SparkDropConstraint(Miberia.AnsiSql.AST.SqlKeyword constraint, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, Miberia.AnsiSql.AST.SqlName name, Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> cascadeOrRestrict, ref LocationInfo locationInfo)
        :
        this(ref locationInfo, (MemberValidation(constraint, name) ? constraint : null), ifExist, name, cascadeOrRestrict)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(ref LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlKeyword constraint, Option<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist, Miberia.AnsiSql.AST.SqlName name, Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword> cascadeOrRestrict)
        :
        base(ref locationInfo, ifExist)
        {
            this.Constraint = constraint;
            this.Name = name;
            this.CascadeOrRestrict = cascadeOrRestrict;
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(ref LocationInfo locationInfo, bool isError)
        :
        base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkDropConstraint(Sequence<PlainAtom> text) : base(text) {
        }
        [ExcludeFromCodeCoverage]
        protected internal SparkDropConstraint(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }
        [ExcludeFromCodeCoverage]
        protected SparkDropConstraint(PlainAtom node) : base(node) {
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.DropConstraint; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots 1 and 3 are optional, so each Option fills the slot itself. The case order
            // must match SlotCount (4) and the attribute order.
            switch(index)
            {
            case 0: 
                return slot.Fill(this.Constraint);
            case 1: 
                return this.IfExist.Fill(ref slot);
            case 2: 
                return slot.Fill(this.Name);
            case 3: 
                return this.CascadeOrRestrict.Fill(ref slot);
            default: 
                throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<SparkDropConstraint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
        Factory<SparkDropConstraint, Builder>
        {
            protected override SparkDropConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new SparkDropConstraint(ref location);
            }
            protected override SparkDropConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SparkDropConstraint(text);
            }
            public override Builder CreateBuilder(SparkDropConstraint node)
            {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        protected override SparkDropAction CopyDropAction(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Name and CASCADE/RESTRICT are passed as null, so the copy keeps them and only the
            // clause can change through the base-class Copy.
            var ifExist_ = ifExist;
            var trackerTokenSource_ = trackerTokenSource;
            return Copy(ifExist_, null, null, trackerTokenSource_);
        }
        [ExcludeFromCodeCoverage]
        public SparkDropConstraint Copy(Option<Miberia.AnsiSql.AST.SqlIfNotExists>? ifExist = null, Miberia.AnsiSql.AST.SqlName name = null, Miberia.AnsiSql.AST.CascadeRestrictKeyword? cascadeOrRestrict = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Every null argument keeps the current member, and Constraint is never replaced.
            // Because ifExist is a nullable Option, null means keep while a present but empty
            // Option removes the clause. A null cascadeOrRestrict can never remove an existing
            // keyword.
            var copy = SparkEmit.Instance.CreateDropConstraint(Constraint, ifExist.HasValue ? ifExist.Value : IfExist , name ?? Name , cascadeOrRestrict.HasValue ? (Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword)cascadeOrRestrict.Value : CascadeOrRestrict );
            base.TrackCopy(copy, trackerTokenSource);
            return copy;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to all four children and emits a new node, including the
            // optional ones.
            return SparkEmit.Instance.CreateDropConstraint(ctx.Apply(this.Constraint), ctx.Apply(this.IfExist ), ctx.Apply(this.Name ), ctx.Apply(this.CascadeOrRestrict ));
        }
        public const string NodeName = "DropConstraint";
        static NodeFactory factory;
        const long uniqueKey = 639276723765192445L;
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<SparkDropConstraint>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }
            protected override void WriteChildren(SparkDropConstraint node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                {
                    // The four members are written in slot order. CreateObject reads them back in
                    // the same sequence.
                    ctx.Write(node.Constraint);
                }
                {
                    node.IfExist.Serialize(ctx);
                }
                {
                    ctx.Write(node.Name);
                }
                {
                    node.CascadeOrRestrict.Serialize(ctx);
                }
            }
            protected override SparkDropConstraint CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                var constraint = (Miberia.AnsiSql.AST.SqlKeyword)ctx.Read();
                var ifExist = Option<Miberia.AnsiSql.AST.SqlIfNotExists>.Read(ctx);
                var name = (Miberia.AnsiSql.AST.SqlName)ctx.Read();
                var cascadeOrRestrict = Option<Miberia.AnsiSql.AST.SqlCascadeRestrictKeyword>.Read(ctx);
                // Uses the overload that skips null validation, so the node is restored exactly as
                // it was read.
                return new SparkDropConstraint(constraint, ifExist, name, cascadeOrRestrict, 0);
            }
        }
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SparkDropConstraint>
        {
            /// <summary>
            /// Member wrappers hold either a finished node or a nested builder for the clause and
            /// the name. CASCADE/RESTRICT is kept as a plain nullable enum instead.
            /// </summary>
            Miberia.Spark.Sql.Ast.SparkDropConstraint.Builder.Member<Miberia.AnsiSql.AST.SqlIfNotExists> ifExist;

            Miberia.Spark.Sql.Ast.SparkDropConstraint.Builder.Member<Miberia.AnsiSql.AST.SqlName> name;

            Miberia.AnsiSql.AST.CascadeRestrictKeyword? cascadeOrRestrict;

            public Builder(SparkDropConstraint origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // The clause is copied only when the origin has one. CASCADE/RESTRICT is
                    // stored as its keyword kind cast to the enum, so the builder works with the
                    // enum rather than the node.
                    if(origin.IfExist.HasValue)
                    {
                        this.ifExist.Value = origin.IfExist.Value;
                    }
                    // Name is required on the node, so it is always copied from the origin.
                    this.name.Value = origin.Name;
                    
                    if(origin.CascadeOrRestrict.HasValue)
                    {
                        this.cascadeOrRestrict = (Miberia.AnsiSql.AST.CascadeRestrictKeyword)origin.CascadeOrRestrict.Value.Kind;
                    }
                }
            }
            public override int TypeId
            {
                get { return SparkConstants.DropConstraint; }
            }
            public Miberia.AnsiSql.AST.SqlIfNotExists IfExist
            {
                get { return this.ifExist.Value; }
                set { this.ifExist.SetValue(value, this); }
            }
            public TBuilder GetIfExistBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                // Returns the builder held by the member, or creates one through the factory when
                // none is held, and stores it in the member by reference.
                return GetBuilder<Miberia.AnsiSql.AST.SqlIfNotExists , TNode, TBuilder>(factory, ref ifExist);
            }
            public void SetIfExistBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlIfNotExists 
            {
                this.ifExist.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlIfNotExists > GetIfExistSlot()
            {
                // The ref-returning lambda gives the proxy direct access to the builder's ifExist
                // field, so it can read and write that member slot.
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.ifExist);
            }
            public Miberia.AnsiSql.AST.SqlName Name
            {
                get { return this.name.Value; }
                // Name is required, so a null assignment throws here instead of failing later in
                // BuildImpl.
                set { this.name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this); }
            }
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode> 
            {
                return GetBuilder<Miberia.AnsiSql.AST.SqlName , TNode, TBuilder>(factory, ref name);
            }
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : Miberia.AnsiSql.AST.SqlName 
            {
                this.name.SetBuilder(builder, this);
            }
            public MemberProxy<Miberia.AnsiSql.AST.SqlName > GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy(this, (builder) => ref builder.name);
            }
            public Miberia.AnsiSql.AST.CascadeRestrictKeyword? CascadeOrRestrict
            {
                get { return this.cascadeOrRestrict; }
                set
                {
                    // Setting null clears the keyword. SetModified records the change so the
                    // builder treats it as an edit.
                    this.cascadeOrRestrict = value;
                    this.SetModified();
                }
            }
            protected override SparkDropConstraint BuildImpl()
            {
                if(this.Origin != null)
                {
                    // The if-exists value is always wrapped in Option.New, so the built copy
                    // replaces the origin's clause with the builder's, including when it was left
                    // unset. Copy keeps CASCADE/RESTRICT when given null, so a cleared clause is
                    // emitted directly.
                    if (!this.cascadeOrRestrict.HasValue && Origin.CascadeOrRestrict.HasValue)
                    {
                        // If the builder supplies no name, the origin's name is kept. For an
                        // origin with CASCADE and a builder value of null, the result has an empty
                        // CascadeOrRestrict, whereas Copy would bring CASCADE back.
                        var res = SparkEmit.Instance.CreateDropConstraint(Origin.Constraint, Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(ifExist.Builder?.Build() ?? ifExist.Value), name.GetValue() ?? Origin.Name, Option.Empty);
                        // The copy is tracked against the origin with the builder's token, the
                        // same way Copy does it.
                        Origin.TrackCopy(res, CopyTrackerToken);
                        return res;
                    }
                    // A null name from the builder makes Copy keep the origin's Name.
                    return Origin.Copy(Option.New<Miberia.AnsiSql.AST.SqlIfNotExists>(ifExist.Builder?.Build() ?? ifExist.Value), name.GetValue(), this.cascadeOrRestrict, CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the name goes first and no constraint keyword is passed.
                    // A missing name raises an ArgumentNullException, which
                    // GetMissingMemberException turns into a missing-member error.
                    return SparkEmit.Instance.DropConstraint(name.GetValue(), ifExist.Builder?.Build() ?? ifExist.Value, this.cascadeOrRestrict, Comments);
                }
                catch(ArgumentNullException argNull)
                {
                    throw GetMissingMemberException(argNull);
                }
            }
        }
    }
}
