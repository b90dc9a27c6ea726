/*
 * Represents the ALTER TABLE action that sets table options as an AST node with a single
 * BQSetOptions child. The internal constructors check that the child is non-null before a
 * protected constructor stores it, while the error and text constructors leave it unset. The node
 * exposes its child through a one-slot GetSlot/SlotCount pair and rebuilds itself through BQEmit
 * for copying and replacement. A nested serializer writes and reads only the child. A nested
 * Builder holds the child either as a value or as a child builder, and builds the node through
 * BQEmit.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.BQ.Sql.Ast
{
    [Miberia.Assessment.AssessmentMode.Attributes.Category("DDL Content", true, false)]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("TABLE OPTIONS", true, false)]
    public class BQAlterTableSetOptions
       : SqlAlterTableAction, IBQAst
    {
        /// <summary>
        /// The node's only child. It is null on nodes made by the error and text constructors,
        /// because those never assign it.
        /// </summary>
        public readonly BQSetOptions SetOptions;

        public const string NodeName = "AlterTableSetOptions";
        /// <summary>
        /// Set from BQLanguageServices.InitToken in the static constructor. Each instance
        /// constructor reads it and discards the value, which ties the type's static setup to the
        /// creation of any instance.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on first access to the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;
        private const long uniqueKey = 639276723729946671L;

        /// <summary>
        /// MemberValidation either returns true or throws, so the conditional's default branch is
        /// never taken. A null setOptions therefore fails here before any base constructor runs.
        /// </summary>
        [SuppressMessage("Usage", "MNA0005:BaseTypeHasConstructorsMarkedForSerialization", Justification="Constructors are not used for node deserialization")]
        [ExcludeFromCodeCoverage]
        internal BQAlterTableSetOptions(BQSetOptions setOptions)
            : this(MemberValidation(setOptions) ? setOptions : default, default)
        {
        }

        /// <summary>
        /// Records the name of the first null member and throws with that name as the parameter
        /// name. Returning true lets the check sit inside a constructor-chaining expression.
        /// </summary>
        [SuppressMessage("Usage", "MNA0013:RequireNullCheckOnMemberInConstruction", Justification="Needed for copy operations.")]
        [SuppressMessage("Usage", "MNA0029:RequireExactSlotEnumeration.", Justification="Usage of unnecesary missing member.")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(BQSetOptions setOptions)
        {
            string missingMember = null;
            if (setOptions is null)
            	missingMember = nameof(SetOptions);
        
            if (!(missingMember is null))
            {
                // The parameter name is the member name, "SetOptions", so the exception identifies
                // which member is missing.
                throw new System.ArgumentNullException(missingMember, $"{nameof(BQAlterTableSetOptions)} must not contain null members.");
            }
        
            return true;
        }

        /// <summary>
        /// Stores the child without validation. The int parameter only keeps this signature apart
        /// from the internal one-argument constructor; Serializer.CreateObject passes 0.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterTableSetOptions(BQSetOptions setOptions, int __filler)
            : base(0)
        {
            _ = InitToken;
            this.SetOptions = setOptions;
        }

        /// <summary>
        /// Validates, then forwards to the protected constructor that takes the same values with
        /// the arguments in the opposite order.
        /// </summary>
        [SuppressMessage("Usage", "MNA0006:PropertyOrStateOnAstConstructor", Justification="Required for construction of Ast from semantic rule.")]
        [SuppressMessage("Usage", "MNA0029:RequireExactSlotEnumeration.", Justification="Usage of unnecesary missing member.")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal BQAlterTableSetOptions(BQSetOptions setOptions, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(setOptions) ? setOptions : default)
        {
        }

        /// <summary>
        /// Unvalidated form that keeps the location and passes isError as false to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected BQAlterTableSetOptions(ref Zenletia.Common.AST.LocationInfo locationInfo, BQSetOptions setOptions)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.SetOptions = setOptions;
        }

        /// <summary>
        /// Leaves SetOptions null and passes the caller's error flag to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterTableSetOptions(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds a node from a raw atom sequence. NodeFactory uses this for its text error nodes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterTableSetOptions(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location: the base receives isError as true and SetOptions stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal BQAlterTableSetOptions(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected BQAlterTableSetOptions(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Same constant that Builder.TypeId returns, so a node and its builder report one type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return BQConstants.AlterTableSetOptions;
            }
        }

        /// <summary>
        /// Slot 0 is SetOptions and is the only valid index, matching a SlotCount of 1. For
        /// example, index 1 throws ArgumentException.
        /// </summary>
        [SuppressMessage("Usage", "MNA0018:DefaultCaseInGetSlot", Justification="Needed for catching argument exceptions.")]
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.SetOptions);
            }
            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// Creates the NodeFactory on first use and returns the same instance on later calls.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<BQAlterTableSetOptions, BQAlterTableSetOptions.Builder> Factory
        {
            get
            {
                return factory ??= new NodeFactory();
            }
        }

        /// <summary>
        /// Copies the child with the same options and tracker source, builds a new node around it
        /// through BQEmit, then records the original-to-copy link with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public BQAlterTableSetOptions Copy(BQOptions options = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            BQAlterTableSetOptions copy = BQEmit.Instance.CreateAlterTableSetOptions(this.SetOptions.Copy(options, trackerTokenSource));
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Runs the replacer context over the child and emits a new node from the result, so
        /// replacements inside SetOptions produce a fresh parent.
        /// </summary>
        [SuppressMessage("Usage", "MNA0033:AvoidCompoundReplacement")]
        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return BQEmit.Instance.CreateAlterTableSetOptions(ctx.Apply(this.SetOptions));
        }

        /// <summary>
        /// Every node of this type returns the single shared BQLanguageServices instance.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return BQLanguageServices.Instance;
            }
        }

        static BQAlterTableSetOptions()
        {
            InitToken = BQLanguageServices.InitToken;
        }

        /// <summary>
        /// Supplies the factory's error nodes, built either from a location or from raw text. It
        /// also supplies builders seeded from an existing node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<BQAlterTableSetOptions, BQAlterTableSetOptions.Builder>
        {
            protected override BQAlterTableSetOptions CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new BQAlterTableSetOptions(ref location);
            }

            protected override BQAlterTableSetOptions CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new BQAlterTableSetOptions(text);
            }

            [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "MNA0022:BuilderFactoryCreateBuilderTypeMissmatch", Justification = "Builder for node is created correctly, warning will be removed after fixing the code gen")]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override BQAlterTableSetOptions.Builder CreateBuilder(BQAlterTableSetOptions node)
            {
                return new BQAlterTableSetOptions.Builder(node);
            }
        }

        /// <summary>
        /// The Export attribute publishes this class as an ISerializerDelegate for
        /// composition-based discovery.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<BQAlterTableSetOptions>
        {
            /// <summary>
            /// A fixed key; it is the same literal that the uniqueKey field holds.
            /// </summary>
            public override long Key
            {
        		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
                get
                {
                    return 639276723729946671L;
                }
            }

            /// <summary>
            /// Writes only the child. CreateObject reads it back in the same single-item order.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "MNA0003:AstNodeSerializerWriteChildrenPrimitivesNotSupported", Justification="Node does not have custom Serializers")]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override void WriteChildren(BQAlterTableSetOptions node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<BQSetOptions>(node.SetOptions);
            }

            /// <summary>
            /// Uses the unvalidated protected constructor, so no null check is made on the value
            /// read back.
            /// </summary>
            [SuppressMessage("Usage", "MNA0027:RequireExactArityForConstructor", Justification="Used exlusively for serializing nodes that request it.")]
            [System.Diagnostics.CodeAnalysis.SuppressMessage("Usage", "MNA0007:RestrictConstructorAccessInSerializeCreateObjectMethod", Justification="Code is generated internally")]
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override BQAlterTableSetOptions CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new BQAlterTableSetOptions(
                    (BQSetOptions) ctx.Read()
                    , 0);
            }
        }

        /// <summary>
        /// Mutable form of the node. The child can be set directly or through a nested builder
        /// before Build is called.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<BQAlterTableSetOptions>
        {
            /// <summary>
            /// Holds either a direct BQSetOptions value or a child builder for it.
            /// </summary>
            private BaseBuilder.Member<BQSetOptions> setOptions;
            /// <summary>
            /// With an origin, the builder starts from the origin's child. Without one it starts
            /// empty, and building then fails until a child is supplied.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(BQAlterTableSetOptions origin = null) : base(origin)
            {
                if (!(origin is null))
                {
                    this.setOptions.Value = origin.SetOptions;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId
            {
                get
                {
                    return BQConstants.AlterTableSetOptions;
                }
            }

            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public BQSetOptions SetOptions
            {
                get
                {
                    return setOptions.Value;
                }
                // Rejects null, so the stored value is never reset to empty through this property.
                set
                {
                    setOptions.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), $"{nameof(SetOptions)} value can't be null."), this);
                }
            }

            /// <summary>
            /// Passes a reference to the member to GetBuilder, so the child builder obtained
            /// through the given factory is kept in this builder's member.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public TBuilder GetSetOptionsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : BQSetOptions
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref setOptions);
            }

            /// <summary>
            /// Shorthand that uses the default BQSetOptions factory and builder types.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public BQSetOptions.Builder GetSetOptionsBuilder()
            {
                return this.GetSetOptionsBuilder<BQSetOptions, BQSetOptions.Builder>(BQSetOptions.Factory);
            }

            /// <summary>
            /// Attaches an existing child builder; BuildImpl then uses that builder's result.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public void SetSetOptionsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : BQSetOptions
            {
                this.setOptions.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the member in place without capturing state.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<BQSetOptions> GetSetOptionsSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.setOptions);
            }

            /// <summary>
            /// Uses the child builder's Build result when a child builder is attached, and
            /// otherwise the stored value. An ArgumentNullException raised while emitting is
            /// rethrown as the exception that GetMissingMemberException returns.
            /// </summary>
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override BQAlterTableSetOptions BuildImpl()
            {
                try
                {
                    return BQEmit.Instance.AlterTableSetOptions(this.setOptions.Builder?.Build() ?? this.setOptions.Value);
                }
                catch (System.ArgumentNullException missingMember)
                {
                    throw GetMissingMemberException(missingMember);
                }
            }
        }
    }
}
