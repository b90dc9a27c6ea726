/*
 * An immutable syntax-tree node for an Oracle ALTER TYPE action that adds a method, holding the
 * ADD keyword, a sequence of inheritance-clause modifiers, the method specification and optional
 * dependent-object handling. The internal constructors reject null members before delegating to
 * protected constructors that only store fields, and the error constructors leave every member
 * unset. GetSlot, the serializer and Replace all walk the four children in the same fixed order.
 * Edits go either through Copy, which emits a node via OraEmit, or through the nested Builder,
 * which gathers changed members and then copies its origin or emits a new node.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraAlterTypeAddMethod : SqlCompound, ISqlAlterStatementAction
    {
        #region Data Members

        /// <summary>
        /// The ADD keyword token, which is non-null whenever a validating constructor built the
        /// node; Copy always carries it over unchanged.
        /// </summary>
        public readonly SqlKeyword Add;
        /// <summary>
        /// The modifier clauses placed before the method; the sequence may be empty but validation
        /// rejects null.
        /// </summary>
        public readonly Sequence<OraCreateTypeInheritanceClause> Modifiers;
        public readonly OraCreateTypeElementSpecItem MethodSpec;
        /// <summary>
        /// An Option struct, so it is never null itself; an empty Option means the action has no
        /// dependent-handling clause.
        /// </summary>
        public readonly Option<OraAlterTypeDependentHandling> DependentHandling;

        #endregion

        #region AST Constructors

        /// <summary>
        /// Construct a new OraAlterTypeAddMethod instance.
        /// </summary>
        internal OraAlterTypeAddMethod(SqlKeyword add, Sequence<OraCreateTypeInheritanceClause> modifiers, OraCreateTypeElementSpecItem methodSpec, Option<OraAlterTypeDependentHandling> dependentHandling)
            : this((MemberValidation(add, modifiers, methodSpec)) ? add : null, modifiers, methodSpec, dependentHandling, 0)
        {
        }

        /// <summary>
        /// Checks add, modifiers and methodSpec in that order and reports only the first null, so
        /// with add and methodSpec both null the exception names Add. It returns true so that it
        /// can sit inside the constructor-initializer conditional and run before the base call; the
        /// null branch of that conditional is never taken.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, Sequence<OraCreateTypeInheritanceClause> modifiers, OraCreateTypeElementSpecItem methodSpec)
        {
            var paramName = add == null ? nameof(Add) : modifiers == null ? nameof(Modifiers) : methodSpec == null ? nameof(MethodSpec) : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, $"{nameof(OraAlterTypeAddMethod)} must not contain null members.");
            return true;
        }

        /// <summary>
        /// The unused int parameter only gives this non-validating constructor a signature distinct
        /// from the validating one; the deserializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddMethod(
            SqlKeyword add, 
            Sequence<OraCreateTypeInheritanceClause> modifiers, 
            OraCreateTypeElementSpecItem methodSpec, 
            Option<OraAlterTypeDependentHandling> dependentHandling, 
            int __filler)
            : base(0)
        {
            // Discards a read of the static InitToken; the static constructor sets that field from
            // OraLanguageServices.InitToken, so every construction path performs this read first.
            _ = InitToken;
            Add = add;
            Modifiers = modifiers;
            MethodSpec = methodSpec;
            DependentHandling = dependentHandling;
        }

        /// <summary>
        /// Location-aware counterpart of the first constructor: it applies the same null checks,
        /// then passes the location to the storing constructor below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTypeAddMethod(
            SqlKeyword add, 
            Sequence<OraCreateTypeInheritanceClause> modifiers, 
            OraCreateTypeElementSpecItem methodSpec, 
            Option<OraAlterTypeDependentHandling> dependentHandling, 
            ref LocationInfo locationInfo)
            : this(ref locationInfo, (MemberValidation(add, modifiers, methodSpec)) ? add : null, modifiers, methodSpec, dependentHandling)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddMethod(
            ref LocationInfo locationInfo, 
            SqlKeyword add, 
            Sequence<OraCreateTypeInheritanceClause> modifiers, 
            OraCreateTypeElementSpecItem methodSpec, 
            Option<OraAlterTypeDependentHandling> dependentHandling)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Add = add;
            Modifiers = modifiers;
            MethodSpec = methodSpec;
            DependentHandling = dependentHandling;
        }

        /// <summary>
        /// Builds a node that has a location but no members, with the error flag taken from the
        /// caller.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddMethod(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text atoms; the factory's text-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTypeAddMethod(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location with the error flag forced to true; the factory's
        /// location-based CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTypeAddMethod(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddMethod(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        #endregion

        #region Common

        [SuppressMessage("Usage", "CA2208:Instantiate argument exceptions correctly")]
        public new const string NodeName = "AlterTypeAddMethod";

        /// <summary>
        /// Use this property to test if two instances of this node are the same type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AlterTypeAddMethod; } }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Index 0 to 3 map to Add, Modifiers, MethodSpec and DependentHandling; the sequence
            // and option members fill the slot through their own Fill methods. Any other index,
            // such as 4 or -1, throws, so this switch, SlotCount and the serializer order must
            // change together.
            switch (index)
            {
                case 0:
                    return slot.Fill(Add);
                case 1:
                    return Modifiers.Fill(ref slot);
                case 2:
                    return slot.Fill(MethodSpec);
                case 3:
                    return DependentHandling.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        #endregion

        #region Factory

        private static readonly Nil InitToken;

        static OraAlterTypeAddMethod() { InitToken = OraLanguageServices.InitToken; }

        /// <summary>
        /// Created on the first read of Factory and returned from this field on later reads.
        /// </summary>
        private static NodeFactory factory;
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterTypeAddMethod, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterTypeAddMethod, Builder>
        {
            #region ErrorNode Creation

            protected override OraAlterTypeAddMethod CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTypeAddMethod(ref location);
            }

            protected override OraAlterTypeAddMethod CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTypeAddMethod(text);
            }

            #endregion

            #region Builder Creation

            /// <summary>
            /// Creates a new builder, allowing transformations of the wrapped node.
            /// </summary>
            /// <param name="node">An instance of OraAlterTypeAddMethod to transform.</param>
            public override Builder CreateBuilder(OraAlterTypeAddMethod node) { return new Builder(node); }


            #endregion
        }

        #endregion

        #region Serialization

        /// <summary>
        /// Constant returned as the serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723778309055;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so that it can be found by discovery
        /// rather than by direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAlterTypeAddMethod>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(OraAlterTypeAddMethod node, SerializerContext ctx)
            {
                // Writes children in slot order; CreateObject must read them back in exactly this
                // order.
                ctx.Write(node.Add);
                node.Modifiers.Serialize(ctx);
                ctx.Write(node.MethodSpec);
                node.DependentHandling.Serialize(ctx);
            }

            protected override OraAlterTypeAddMethod CreateObject(SerializerContext ctx)
            {
                // Uses the non-validating constructor, so deserialized members are stored without
                // null checks.
                return new OraAlterTypeAddMethod(
                    (SqlKeyword)ctx.Read(), 
                    Sequence<OraCreateTypeInheritanceClause>.Read(ctx), 
                    (OraCreateTypeElementSpecItem)ctx.Read(), 
                    Option<OraAlterTypeDependentHandling>.Read(ctx), 
                    0);
            }
        }

        #endregion

        #region Rewrite

        /// <summary>
        /// Return an edited copy of this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeAddMethod Copy(Sequence<OraCreateTypeInheritanceClause> modifiers = null, OraCreateTypeElementSpecItem methodSpec = null, Option<OraAlterTypeDependentHandling>? dependentHandling = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current value, and Add is always reused. Because
            // dependentHandling is a nullable Option, leaving it out keeps the existing clause,
            // while passing an explicit empty Option removes it. For example,
            // Copy(dependentHandling: default(Option<...>)) yields a node with no clause, but
            // Copy() keeps it.
            OraAlterTypeAddMethod node = OraEmit.Instance.CreateAlterTypeAddMethod(Add, modifiers ?? Modifiers, methodSpec ?? MethodSpec, dependentHandling.HasValue ? dependentHandling.Value : DependentHandling);
            // Records the new node as a copy of this one, using the given tracker token source.
            TrackCopy(node, trackerTokenSource);
            return node;
        }
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to each child in slot order and rebuilds the node through
            // OraEmit from the results.
            return OraEmit.Instance.CreateAlterTypeAddMethod(ctx.Apply(Add), ctx.Apply(Modifiers), ctx.Apply(MethodSpec), ctx.Apply(DependentHandling)); 
        }

        #endregion

        #region Explicit ISql implementation

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #endregion


        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterTypeAddMethod>
        {
            #region Constructor

            /// <summary>
            /// Seeds the builder from the origin. Modifiers is assigned to the field rather than
            /// the property, so seeding does not call SetModified. dependentHandling is set only
            /// when the origin has a value, so an empty Option leaves the member unset.
            /// </summary>
            public Builder(OraAlterTypeAddMethod origin = null) : base(origin)
            {
                if (origin != null)
                {
                    modifiers = origin.Modifiers;
                    methodSpec.Value = origin.MethodSpec;
                    if (origin.DependentHandling.HasValue)
                        dependentHandling.Value = origin.DependentHandling.Value;
                }
            }

            #endregion

            #region IBuilder

            public override int TypeId { get { return OraConstants.AlterTypeAddMethod; } }
            #endregion

            #region Accessors

            SequenceBuilder<OraCreateTypeInheritanceClause> modifiersBuilder;
            public SequenceBuilder<OraCreateTypeInheritanceClause> ModifiersBuilder
            {
                // Created lazily from the current modifiers; once it exists, BuildImpl prefers its
                // result over the stored sequence.
                get { return modifiersBuilder ?? (modifiersBuilder = CreateSequenceBuilder(modifiers)); }
            }

            
            Sequence<OraCreateTypeInheritanceClause> modifiers;
            public Sequence<OraCreateTypeInheritanceClause> Modifiers 
            {
                get { return modifiers; } 
                set 
                { 
                    modifiers = value;
                    SetModified(); 
                    // Drops any sequence builder so that edits made on the earlier sequence do not
                    // override the newly assigned value when the node is built.
                    modifiersBuilder = null;
                }
            }

            
            BaseBuilder.Member<OraCreateTypeElementSpecItem> methodSpec;
            public OraCreateTypeElementSpecItem MethodSpec 
            {
                get { return methodSpec.Value; } 
                set 
                {
                    // MethodSpec is required, so null is rejected here rather than failing later
                    // in BuildImpl.
                    methodSpec.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(MethodSpec)} value can't be null."), this); 
                }
            }
            public TBuilder GetMethodSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraCreateTypeElementSpecItem
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref methodSpec);
            }
            public void SetMethodSpecBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraCreateTypeElementSpecItem
            {
                methodSpec.SetBuilder(builder, this);
            }

            public MemberProxy<OraCreateTypeElementSpecItem> GetMethodSpecSlot()
            {
                // The static lambda returns a reference to the member field, so the proxy reads
                // and writes the builder's own storage without capturing state.
                return CreateMemberProxy(this, static builder => ref builder.methodSpec);
            }

            
            BaseBuilder.Member<OraAlterTypeDependentHandling> dependentHandling;
            public OraAlterTypeDependentHandling DependentHandling 
            {
                get { return dependentHandling.Value; } 
                set 
                { 
                    // Unlike MethodSpec, null is passed through without a check, since this member
                    // is optional.
                    dependentHandling.SetValue(value, this);
                }
            }
            public TBuilder GetDependentHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraAlterTypeDependentHandling
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref dependentHandling);
            }
            public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
            {
                // Convenience overload that uses the dependent-handling node's own factory.
                return GetDependentHandlingBuilder(OraAlterTypeDependentHandling.Factory);
            }
            public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraAlterTypeDependentHandling
            {
                dependentHandling.SetBuilder(builder, this);
            }

            public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dependentHandling);
            }

            #endregion

            protected override OraAlterTypeAddMethod BuildImpl()
            {
                // With an origin the node is produced by Copy, so Add and copy tracking are kept.
                // A pending sub-builder takes precedence over the stored value for the modifiers
                // and the dependent handling.
                if (Origin != null)
                    return Origin.Copy(
                        modifiersBuilder?.Build() ?? modifiers,
                        methodSpec.GetValue(),
                        Option.New<OraAlterTypeDependentHandling>(dependentHandling.Builder?.Build() ?? dependentHandling.Value),
                        CopyTrackerToken);
                try
                {
                    // Without an origin a fresh node is emitted together with the builder's
                    // comments. A missing required member, such as a MethodSpec that was never
                    // set, raises ArgumentNullException, which is turned into the builder's
                    // missing-member exception.
                    return OraEmit.Instance.AlterTypeAddMethod(
                        methodSpec.GetValue(),
                        modifiersBuilder?.Build() ?? modifiers,
                        dependentHandling.Builder?.Build() ?? dependentHandling.Value,
                        Comments);
                }
                catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
            }
        }

        #endregion
    }

}
