/*
 * Represents a column constraint that pairs an optional constraint name with a required temporal
 * option, as an immutable node of the SQL syntax tree. Nodes are built through TdEmit, through the
 * nested Builder, or by copying, and each path ends in one of the protected constructors. Children
 * are reported in a fixed order: name definition first, temporal option second. GetSlot, the
 * Serializer and Replace all follow that order. The static constructor fills InitToken before any
 * instance constructor reads it.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTemporalColumnConstraint : SqlColumnConstraint, IT12DataAst
    {
        /// <summary>
        /// Placed after NameDefinition, which matches slot order: name definition is slot 0 and
        /// this option is slot 1.
        /// </summary>
        [AfterAttribute("NameDefinition")]
        public readonly TdTemporalOption TemporalConstraint;
        
        public const string NodeName = "TemporalColumnConstraint";
        
        private static readonly Nil InitToken;
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            TdTemporalOption temporalConstraint)
        {
            string missingMemberName = null;
            // Only the temporal option is checked; the name definition is an Option and may be
            // empty.
            if (temporalConstraint == null) { missingMemberName = "TemporalConstraint"; }
            if (missingMemberName != null)
            {
                throw new ArgumentNullException(missingMemberName, "TdTemporalColumnConstraint must not contain null members.");
            }
            // Returns true or throws, so callers using it in a ternary always get their first
            // branch.
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        internal TdTemporalColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdTemporalOption temporalConstraint) : this(MemberValidation(temporalConstraint) ? nameDefinition : default, temporalConstraint, 0) { }

        [ExcludeFromCodeCoverage]
        internal TdTemporalColumnConstraint(Option<SqlConstraintNameDefinition> nameDefinition, TdTemporalOption temporalConstraint, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(temporalConstraint) ? nameDefinition : default, temporalConstraint) { }

        /// <summary>
        /// The unused int parameter only makes this signature distinct from the internal one.
        /// Callers reach it with 0, and it skips the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TdTemporalColumnConstraint(
            Option<SqlConstraintNameDefinition> nameDefinition,
            TdTemporalOption temporalConstraint,
            int __filler)
            : base(
                nameDefinition,
                0)
        {
            // Reads the token set by the static constructor and discards the value.
            object _ = InitToken;
            TemporalConstraint = temporalConstraint;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTemporalColumnConstraint(
            ref LocationInfo locationInfo,
            Option<SqlConstraintNameDefinition> nameDefinition,
            TdTemporalOption temporalConstraint)
            : base(
                ref locationInfo,
                nameDefinition)
        {
            object _ = InitToken;
            TemporalConstraint = temporalConstraint;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTemporalColumnConstraint(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            object _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalColumnConstraint(Sequence<PlainAtom> text)
            : base(text)
        {
            object _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TdTemporalColumnConstraint(
            ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            object _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected TdTemporalColumnConstraint(PlainAtom node)
            : base(node)
        {
            object _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.TemporalColumnConstraint;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 yields the name definition and index 1 the temporal option; any other index
            // throws. The range must agree with SlotCount.
            switch (index)
            {
                case 0:
                    {
                        var value = NameDefinition;
                        // An Option fills the slot itself, so an empty name can be reported
                        // differently from a present one.
                        return value.Fill(ref slot);
                    }
                case 1:
                    return slot.Fill(TemporalConstraint);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Must equal the number of cases handled in GetSlot.
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<TdTemporalColumnConstraint, Builder> Factory
        {
            get
            {
                // Created on first access and then reused from the static factory field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdTemporalColumnConstraint, Builder>
        {
            protected override TdTemporalColumnConstraint CreateErrorNode(ref LocationInfo location)
            {
                return new TdTemporalColumnConstraint(ref location);
            }
            
            protected override TdTemporalColumnConstraint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdTemporalColumnConstraint(text);
            }
            
            public override Builder CreateBuilder(TdTemporalColumnConstraint node)
            {
                return new Builder(node);
            }
        }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        protected override SqlColumnConstraint CopyColumnConstraint(
            Option<SqlConstraintNameDefinition>? nameDefinition,
            ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                nameDefinition: nameDefinition,
                trackerTokenSource: trackerTokenSource);
        }
        
        [ExcludeFromCodeCoverage]
        public TdTemporalColumnConstraint Copy(
            Option<SqlConstraintNameDefinition>? nameDefinition = null,
            TdTemporalOption temporalConstraint = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value. A non-null Option replaces the name even
            // when it is empty, but a temporal option can only be swapped, never cleared. For
            // example, Copy() with no arguments rebuilds an equal node through TdEmit.
            var result = TdEmit.Instance.CreateTemporalColumnConstraint(nameDefinition ?? NameDefinition, temporalConstraint ?? TemporalConstraint);
            // Links the new node to this one through the tracker token source, which may be null.
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Identifies this node type to the serializer through Serializer.Key.
        /// </summary>
        private const long uniqueKey = 639276723623442351L;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdTemporalColumnConstraint>
        {
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            protected override void WriteChildren(TdTemporalColumnConstraint node, SerializerContext ctx)
            {
                {
                    // The name definition serializes itself, including whether it is empty.
                    var value = node.NameDefinition;
                    value.Serialize(ctx);
                }
                // Must be written after the name definition, because CreateObject reads the two
                // values in that order.
                ctx.Write(node.TemporalConstraint);
            }
            
            protected override TdTemporalColumnConstraint CreateObject(SerializerContext ctx)
            {
                // Uses the filler overload, which goes straight to the base constructor without
                // the null check.
                return new TdTemporalColumnConstraint(
                    Option<SqlConstraintNameDefinition>.Read(ctx),
                    (TdTemporalOption)ctx.Read(),
                    0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child and rebuilds through TdEmit, rather than mutating
            // this node.
            return TdEmit.Instance.CreateTemporalColumnConstraint(
                ctx.Apply(NameDefinition),
                ctx.Apply(TemporalConstraint));
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdTemporalColumnConstraint>
        {
            /// <summary>
            /// Holds either a plain value or a nested builder for the name; BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            private Member<SqlConstraintNameDefinition> nameDefinition;
            
            private Member<TdTemporalOption> temporalConstraint;
            
            public Builder(TdTemporalColumnConstraint origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // An empty name Option leaves the member unset instead of storing a null
                    // value.
                    if (origin.NameDefinition.HasValue)
                    {
                        nameDefinition.Value = origin.NameDefinition.Value;
                    }
                    temporalConstraint.Value = origin.TemporalConstraint;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.TemporalColumnConstraint;
                }
            }
            
            public SqlConstraintNameDefinition NameDefinition
            {
                get
                {
                    return nameDefinition.Value;
                }
                set
                {
                    // Unlike the temporal setter, this accepts null, since the name is optional.
                    nameDefinition.SetValue(value, this);
                }
            }

            public TBuilder GetNameDefinitionBuilder<TNode ,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlConstraintNameDefinition where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Binds a child builder to the member by reference, so later edits through it
                // reach this builder.
                return ((IBaseBuilder)this).GetBuilder(factory, ref nameDefinition);
            }
            
            public void SetNameDefinitionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlConstraintNameDefinition
            {
                nameDefinition.SetBuilder(builder, this);
            }

            public MemberProxy<SqlConstraintNameDefinition> GetNameDefinitionSlot()
            {
                return CreateMemberProxy<Builder, SqlConstraintNameDefinition>(this, 
                    NameDefinitionAccessor ?? (NameDefinitionAccessor = new MemberAccessor<SqlConstraintNameDefinition, Builder>(b => ref b.nameDefinition)));
            }
            
            public TdTemporalOption TemporalConstraint
            {
                get
                {
                    return temporalConstraint.Value;
                }
                set
                {
                    // Null is rejected immediately, because a built node requires a temporal
                    // option.
                    temporalConstraint.SetValue(value ?? throw new ArgumentNullException("value", "TemporalConstraint value can't be null."), this);
                }
            }

            public TBuilder GetTemporalConstraintBuilder<TNode ,TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : TdTemporalOption where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((IBaseBuilder)this).GetBuilder(factory, ref temporalConstraint);
            }
            
            public void SetTemporalConstraintBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdTemporalOption
            {
                temporalConstraint.SetBuilder(builder, this);
            }

            public MemberProxy<TdTemporalOption> GetTemporalConstraintSlot()
            {
                return CreateMemberProxy<Builder, TdTemporalOption>(this, 
                    TemporalConstraintAccessor ?? (TemporalConstraintAccessor = new MemberAccessor<TdTemporalOption, Builder>(b => ref b.temporalConstraint)));
            }
            
            protected override TdTemporalColumnConstraint BuildImpl()
            {
                // With an origin, BuildImpl copies it and keeps tracking. Without one, it creates
                // a fresh node.
                if (Origin != null)
                {
                    // A nested name builder, if present, wins over the stored value.
                    // temporalConstraint.GetValue() supplies the option.
                    return Origin.Copy(nameDefinition: nameDefinition.Builder?.Build() ?? nameDefinition.Value, temporalConstraint: temporalConstraint.GetValue(), trackerTokenSource: CopyTrackerToken);
                }
                try
                {
                    // This factory method takes the temporal option first and the name second, the
                    // reverse of CreateTemporalColumnConstraint.
                    return TdEmit.Instance.TemporalColumnConstraint(temporalConstraint.GetValue(), nameDefinition.Builder?.Build() ?? nameDefinition.Value);
                }
                catch (ArgumentNullException ex)
                {
                    // A null argument from node creation is rethrown as the builder's
                    // missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
        }

        /// <summary>
        /// Lazily filled by GetNameDefinitionSlot. It is static because the accessor holds no
        /// per-builder state.
        /// </summary>
        private static BaseBuilder.MemberAccessor<SqlConstraintNameDefinition, Builder> NameDefinitionAccessor;
        
        private static BaseBuilder.MemberAccessor<TdTemporalOption, Builder> TemporalConstraintAccessor;
        
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services
        {
            get
            {
                // Ties this node to the shared language services instance.
                return TdLanguageServices.Instance;
            }
        }
        
        static TdTemporalColumnConstraint()
        {
            // Runs before any constructor, so every read of InitToken in a constructor sees this
            // value.
            InitToken = TdLanguageServices.InitToken;
        }
    }
}
