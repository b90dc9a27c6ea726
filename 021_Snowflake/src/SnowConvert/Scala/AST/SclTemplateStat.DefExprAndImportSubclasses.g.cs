using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;

#pragma warning restore CS0105

namespace Snowflake.SnowConvert.Scala.AST {
    public class SclTemplateStatDef: SclTemplateStat, ISclTemplateStatDclDef {
        
        public readonly Sequence<SclAnnotation> Annotations;
        public readonly Sequence<SclModifier> Modifiers;
        public readonly SclDef Def;
        public new const string  NodeName = "TemplateStatDef";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637643589718452278;
        
        public override string GetName()
        {
            return Def.GetName();
        }
        public string GetTypeName()
        {
            return Def.GetTypeName();
        }
        public ISclMultipleNames GetDclDef()
        {
            return Def;
        }
        
        public Sequence<SclModifier> GetModifiers(){return Modifiers;}
        public SclDef GetDef(){return Def;}
        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SclTemplateStatDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def): 
                this(MemberValidation(annotations, modifiers, def) ? annotations : null
                                                           , modifiers
                                                           , def, 0)  {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def)
        {
            // Only the first null member is reported, in declaration order, so with annotations
            // and def both null the message names Annotations.
            var nullProperty = annotations == null ? "Annotations" 
                             : modifiers == null ? "Modifiers" 
                             : def == null ? "Def" 
                             : null;
            if (nullProperty != null)
            {
                throw new System.ArgumentNullException(nullProperty, "SclTemplateStatDef must not contain null members.");
            }
            return true;
        }
        #pragma warning disable 414, 3001, 3002, 3003
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def, int __filler) : base(0)
        {
        Annotations = annotations;
        Modifiers = modifiers;
        Def = def;
        }
        #pragma warning restore 414, 3001, 3002, 3003

        [ExcludeFromCodeCoverage]
        internal SclTemplateStatDef(Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(annotations, modifiers, def)
                                    ? annotations : null, modifiers, def) {}

        [ExcludeFromCodeCoverage]
        protected SclTemplateStatDef(ref LocationInfo locationInfo, Sequence<SclAnnotation> annotations, Sequence<SclModifier> modifiers, SclDef def) : base(ref locationInfo, false)
            {
                Annotations = annotations;
                Modifiers = modifiers;
                Def = def;
            }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatDef(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatDef(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatDef(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatDef(PlainAtom node): base(node)
        {
        }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TemplateStatDef; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow declaration order and must stay consistent with SlotCount (3).
            // Any other index throws.
            switch(index)
            {
                case 0:  return Annotations.Fill(ref slot);
                case 1:  return Modifiers.Fill(ref slot);
                case 2:  return slot.Fill(Def);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 3; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTemplateStatDef, Builder> Factory
        {
            // Lazy creation without locking; two threads that race may each create a factory, and
            // the last assignment wins.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SclTemplateStatDef Copy(Sequence<SclAnnotation> annotations = null, Sequence<SclModifier> modifiers = null, SclDef def = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means keep the current member, so Copy cannot be used to set a
            // member to null. The emitter validates the result in any case.
            var result = SclEmit.Instance.CreateTemplateStatDef((annotations ?? Annotations), (modifiers ?? Modifiers), (def ?? Def));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Pattern-matching Support
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each member passes through the replacer's context, so a pattern substitution is
            // rebuilt into a new node and never changes this one.
            return SclEmit.Instance.CreateTemplateStatDef(ctx.Apply(Annotations), ctx.Apply(Modifiers), ctx.Apply(Def));
        }
        #endregion Pattern-matching Support

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclTemplateStatDef, Builder>
        {
            /// <summary>
            /// Error nodes carry only a location or the raw text and leave every member null, so
            /// code that reads their members must expect null.
            /// </summary>
            protected override SclTemplateStatDef CreateErrorNode(ref LocationInfo location)
            {
                return new SclTemplateStatDef(ref location);
            }

            protected override SclTemplateStatDef CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTemplateStatDef(text);
            }

            public override Builder CreateBuilder(SclTemplateStatDef node)
            {
                return new Builder(node);
            }
        }

        #region Serialization Support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SclTemplateStatDef>
        {
            /// <summary>
            /// The key identifies this node type in serialized data, so changing it breaks reading
            /// of data written earlier. It must differ from the keys of the other node serializers.
            /// </summary>
            public override long Key { get { return SclTemplateStatDef.uniqueKey; } }

            protected override void WriteChildren(SclTemplateStatDef node, SerializerContext ctx)
            {
                // The write order is the read order in CreateObject and must stay in step with it.
                node.Annotations.Serialize(ctx);
                node.Modifiers.Serialize(ctx);
                ctx.Write(node.Def);
            }

            protected override SclTemplateStatDef CreateObject(SerializerContext ctx)
            {
                // Reads must follow the same order as WriteChildren: annotations, then modifiers,
                // then the definition. Any change to one method must be made in the other, or
                // stored data will be read into the wrong members.
                return new SclTemplateStatDef(Sequence<SclAnnotation>.Read(ctx)
                                          , Sequence<SclModifier>.Read(ctx)
                                          , (SclDef)ctx.Read(), 0);
            }
        }
        #endregion  Serialization Support

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTemplateStatDef>
        {
        Sequence<SclAnnotation> annotations = null;
        SequenceBuilder<SclAnnotation> annotationsBuilder = null;
        Sequence<SclModifier> modifiers = null;
        SequenceBuilder<SclModifier> modifiersBuilder = null;
        
        BaseBuilder.Member<SclDef> def;

            public Builder(SclTemplateStatDef origin = null) : base(origin)
            {
            if (origin != null)
            {
            // The origin's sequences are kept as is; a sequence builder is made only on first
            // access to the Builder property.
            annotations = origin.Annotations; modifiers = origin.Modifiers; def.Value = origin.Def;
            }
            }

            public override int TypeId { get { return SclConstants.TemplateStatDef; } }

            public SequenceBuilder<SclAnnotation> AnnotationsBuilder
            {
                // Created on first access from the current sequence; the result is cached until
                // the sequence property is set again.
                get { return annotationsBuilder ??
                        (annotationsBuilder = CreateSequenceBuilder(annotations)); }
            }
            public Sequence<SclAnnotation> Annotations
            {
                get { return annotations; }
                set
                {
                    // Setting the sequence drops any pending sequence builder, so edits made
                    // through that builder are lost and the new value is used.
                    annotations = value; SetModified();
                    annotationsBuilder = null;
                }
            }
            public SequenceBuilder<SclModifier> ModifiersBuilder
            {
                get { return modifiersBuilder ??
                        (modifiersBuilder = CreateSequenceBuilder(modifiers)); }
            }
            public Sequence<SclModifier> Modifiers
            {
                get { return modifiers; }
                set
                {
                    modifiers = value; SetModified();
                    modifiersBuilder = null;
                }
            }
            
            public SclDef Def
            {
                get { return def.Value; }
                // Null is rejected at once here, unlike the sequences, which may stay null until
                // Build reports them missing.
                set { def.SetValue(value ?? throw new System.ArgumentNullException("value", "Def value can't be null."), this); }
            }
            public TBuilder GetDefBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclDef
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclDef, TNode, TBuilder>(factory, ref def);
            }
            public void SetDefBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclDef
            {
                def.SetBuilder(builder, this);
            }
            public MemberProxy<SclDef> GetDefSlot()
            {
                // The proxy holds a reference to this builder's field, so writes through it change
                // this builder directly.
                return CreateMemberProxy<Builder, SclDef>(this, (Builder builder) => ref builder.def);
            }

            protected override SclTemplateStatDef BuildImpl()
            {
                if (Origin != null)
                {
                    // When the builder came from an existing node, Copy is used so the copy is
                    // tracked against the origin. A rebuilt sequence builder wins over the stored
                    // sequence, because a setter clears the matching sequence builder, leaving at
                    // most one of the two current.
                    return Origin.Copy(annotationsBuilder?.Build() ?? annotations
                                   , modifiersBuilder?.Build() ?? modifiers
                                   , def.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // The emitter takes the definition first, unlike Copy and the constructors,
                    // which take annotations first. A missing member shows up here as
                    // ArgumentNullException from validation and is rethrown as the builder's
                    // missing-member error.
                    return SclEmit.Instance.TemplateStatDef(def.GetValue(), annotationsBuilder?.Build() ?? annotations
                                                        , modifiersBuilder?.Build() ?? modifiers);
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        } //class
    }
    
    public class SclTemplateStatExpr: SclTemplateStat {
        
        public readonly SclExpr Expression;
        public new const string  NodeName = "TemplateStatExpr";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637642801763521224;
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SclTemplateStatExpr(SclExpr expression): 
                this(MemberValidation(expression) ? expression : null, 0)  {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclExpr expression)
        {
            var nullProperty = expression == null ? "Expression" 
                             : null;
            if (nullProperty != null)
            {
                throw new System.ArgumentNullException(nullProperty, "SclTemplateStatExpr must not contain null members.");
            }
            return true;
        }
        #pragma warning disable 414, 3001, 3002, 3003
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatExpr(SclExpr expression, int __filler) : base(0)
        {
        Expression = expression;
        }
        #pragma warning restore 414, 3001, 3002, 3003

        [ExcludeFromCodeCoverage]
        internal SclTemplateStatExpr(SclExpr expression, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(expression)
                                    ? expression : null) {}

        [ExcludeFromCodeCoverage]
        protected SclTemplateStatExpr(ref LocationInfo locationInfo, SclExpr expression) : base(ref locationInfo, false)
            {
                Expression = expression;
            }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatExpr(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatExpr(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatExpr(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatExpr(PlainAtom node): base(node)
        {
        }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TemplateStatExpr; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                // The only child; SlotCount must stay 1.
                case 0:  return slot.Fill(Expression);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTemplateStatExpr, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SclTemplateStatExpr Copy(SclExpr expression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null expression keeps the current one.
            var result = SclEmit.Instance.CreateTemplateStatExpr((expression ?? Expression));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Pattern-matching Support
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SclEmit.Instance.CreateTemplateStatExpr(ctx.Apply(Expression));
        }
        #endregion Pattern-matching Support

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclTemplateStatExpr, Builder>
        {
            protected override SclTemplateStatExpr CreateErrorNode(ref LocationInfo location)
            {
                return new SclTemplateStatExpr(ref location);
            }

            protected override SclTemplateStatExpr CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTemplateStatExpr(text);
            }

            public override Builder CreateBuilder(SclTemplateStatExpr node)
            {
                return new Builder(node);
            }
        }

        #region Serialization Support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SclTemplateStatExpr>
        {
            /// <summary>
            /// The key must stay stable and unique across node serializers, or stored data can no
            /// longer be read.
            /// </summary>
            public override long Key { get { return SclTemplateStatExpr.uniqueKey; } }

            protected override void WriteChildren(SclTemplateStatExpr node, SerializerContext ctx)
            {
                ctx.Write(node.Expression);
            }

            protected override SclTemplateStatExpr CreateObject(SerializerContext ctx)
            {
                // Goes through the unchecked constructor, so a null read from the stream is not
                // rejected here.
                return new SclTemplateStatExpr((SclExpr)ctx.Read(), 0);
            }
        }
        #endregion  Serialization Support

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTemplateStatExpr>
        {
        
        BaseBuilder.Member<SclExpr> expression;

            public Builder(SclTemplateStatExpr origin = null) : base(origin)
            {
            if (origin != null)
            {
            expression.Value = origin.Expression;
            }
            }

            public override int TypeId { get { return SclConstants.TemplateStatExpr; } }

            
            public SclExpr Expression
            {
                get { return expression.Value; }
                set { expression.SetValue(value ?? throw new System.ArgumentNullException("value", "Expression value can't be null."), this); }
            }
            public TBuilder GetExpressionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclExpr
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclExpr, TNode, TBuilder>(factory, ref expression);
            }
            public void SetExpressionBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclExpr
            {
                expression.SetBuilder(builder, this);
            }
            public MemberProxy<SclExpr> GetExpressionSlot()
            {
                return CreateMemberProxy<Builder, SclExpr>(this, (Builder builder) => ref builder.expression);
            }

            protected override SclTemplateStatExpr BuildImpl()
            {
                if (Origin != null)
                {
                    // A builder from an existing node goes through Copy so the copy is tracked.
                    return Origin.Copy(expression.GetValue(), CopyTrackerToken);
                }

                try
                {
                    // A missing expression causes ArgumentNullException, which is rethrown as the
                    // builder's missing-member error.
                    return SclEmit.Instance.TemplateStatExpr(expression.GetValue());
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        } //class
    }
    
    public class SclTemplateStatImport: SclTemplateStat {
        
        public readonly SclImport Import;
        public new const string  NodeName = "TemplateStatImport";
        private static NodeFactory factory = null;
        private const long uniqueKey = 637642801763531217;
        
        #region Constructors
        [ExcludeFromCodeCoverage]
        internal SclTemplateStatImport(SclImport import): 
                this(MemberValidation(import) ? import : null, 0)  {}
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SclImport import)
        {
            var nullProperty = import == null ? "Import" 
                             : null;
            if (nullProperty != null)
            {
                throw new System.ArgumentNullException(nullProperty, "SclTemplateStatImport must not contain null members.");
            }
            return true;
        }
        #pragma warning disable 414, 3001, 3002, 3003
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatImport(SclImport import, int __filler) : base(0)
        {
        Import = import;
        }
        #pragma warning restore 414, 3001, 3002, 3003

        [ExcludeFromCodeCoverage]
        internal SclTemplateStatImport(SclImport import, ref LocationInfo locationInfo):
            this(ref locationInfo, MemberValidation(import)
                                    ? import : null) {}

        [ExcludeFromCodeCoverage]
        protected SclTemplateStatImport(ref LocationInfo locationInfo, SclImport import) : base(ref locationInfo, false)
            {
                Import = import;
            }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatImport(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatImport(Sequence<PlainAtom> text) : base(text)
        {
        }
        [ExcludeFromCodeCoverage]
        protected internal SclTemplateStatImport(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        [ExcludeFromCodeCoverage]
        protected SclTemplateStatImport(PlainAtom node): base(node)
        {
        }
        #endregion Constructors

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SclConstants.TemplateStatImport; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:  return slot.Fill(Import);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }

        [ExcludeFromCodeCoverage]
        public static new Factory<SclTemplateStatImport, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        public SclTemplateStatImport Copy(Sequence<SclImportExpr, SclComma> importExprs = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Unlike the other two Copy methods, this one never swaps the Import node itself: it
            // copies the current Import with the given import expressions, passing the same
            // tracker source to both the inner and the outer copy so both are tracked. A null
            // importExprs is passed through as is, so how it is treated depends on SclImport.Copy.
            var result = SclEmit.Instance.CreateTemplateStatImport(Import.Copy(importExprs, trackerTokenSource));
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        #region Pattern-matching Support
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The Import child passes through the replacer's context, so the result is a new node.
            return SclEmit.Instance.CreateTemplateStatImport(ctx.Apply(Import));
        }
        #endregion Pattern-matching Support

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SclTemplateStatImport, Builder>
        {
            protected override SclTemplateStatImport CreateErrorNode(ref LocationInfo location)
            {
                return new SclTemplateStatImport(ref location);
            }

            protected override SclTemplateStatImport CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SclTemplateStatImport(text);
            }

            public override Builder CreateBuilder(SclTemplateStatImport node)
            {
                return new Builder(node);
            }
        }

        #region Serialization Support
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer: CompoundSerializer<SclTemplateStatImport>
        {
            public override long Key { get { return SclTemplateStatImport.uniqueKey; } }

            protected override void WriteChildren(SclTemplateStatImport node, SerializerContext ctx)
            {
                ctx.Write(node.Import);
            }

            protected override SclTemplateStatImport CreateObject(SerializerContext ctx)
            {
                // Reads the single child through the unchecked constructor, in the same order
                // WriteChildren writes it.
                return new SclTemplateStatImport((SclImport)ctx.Read(), 0);
            }
        }
        #endregion  Serialization Support

        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<SclTemplateStatImport>
        {
        
        BaseBuilder.Member<SclImport> import;

            public Builder(SclTemplateStatImport origin = null) : base(origin)
            {
            if (origin != null)
            {
            import.Value = origin.Import;
            }
            }

            public override int TypeId { get { return SclConstants.TemplateStatImport; } }

            
            public SclImport Import
            {
                get { return import.Value; }
                set { import.SetValue(value ?? throw new System.ArgumentNullException("value", "Import value can't be null."), this); }
            }
            public TBuilder GetImportBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode: SclImport
                where TBuilder: BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SclImport, TNode, TBuilder>(factory, ref import);
            }
            /// <summary>
            /// Shortcut that uses the SclImport factory.
            /// </summary>
            public new SclImport.Builder GetImportBuilder()
            {
                return GetImportBuilder(SclImport.Factory);
            }
            public void SetImportBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode: SclImport
            {
                import.SetBuilder(builder, this);
            }
            public MemberProxy<SclImport> GetImportSlot()
            {
                return CreateMemberProxy<Builder, SclImport>(this, (Builder builder) => ref builder.import);
            }

            protected override SclTemplateStatImport BuildImpl()
            {

                try
                {
                    // This builder has no Origin branch, so a builder made from an existing node
                    // always yields a new node from TemplateStatImport and never goes through
                    // Copy; no copy tracking happens here. A pending child builder takes
                    // precedence over the stored value.
                    return SclEmit.Instance.TemplateStatImport((import.Builder != null ? import.Builder.Build() : import.Value));
                }
                catch (System.ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        } //class
    }
}
