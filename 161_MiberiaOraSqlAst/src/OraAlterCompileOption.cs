/*
 * Represents the COMPILE clause of an ALTER statement as an immutable syntax-tree node: a required
 * Compile keyword plus three optional parts, which are a DEBUG keyword, a compile-specification
 * keyword and reuse settings. The internal constructors reject a null Compile, while the protected
 * and error-node constructors skip that check. Tree walkers reach the four children by slot index,
 * Copy and Replace rebuild the node through OraEmit, and the serializer writes and reads the
 * children in one fixed order. The nested Builder holds mutable values and builds either a copy of
 * its origin or a new node through OraEmit.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    [ExcludeFromCodeCoverage]
    public class OraAlterCompileOption : SqlCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Required child; the internal constructors throw ArgumentNullException naming Compile
        /// when it is null.
        /// </summary>
        public readonly OraKeyword Compile;

        /// <summary>
        /// Present only when DEBUG was given. Copy and Builder treat it as a flag and recreate it
        /// from AnsiSql.AST.Keyword.Debug instead of keeping a particular keyword instance.
        /// </summary>
        public readonly Option<SqlKeyword> Debug;

        public readonly Option<OraCompileSpecificationKeyword> CompileSpecification;
        public readonly Option<OraReuseSettings> ReuseSettings;
        public const string NodeName = "AlterCompileOption";
        private static readonly Nil InitToken;
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type in serialized data through Serializer.Key, so it has to stay
        /// distinct from other node types' keys and the same between writing and reading.
        /// </summary>
        private const long uniqueKey = 639276723778298268L;

        /// <summary>
        /// Reading OraLanguageServices.InitToken makes that type's static initialization happen
        /// before this type is first used; each instance constructor touches InitToken so that
        /// every construction path depends on it.
        /// </summary>
        static OraAlterCompileOption()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null Compile throws
        /// before any field is assigned; the trailing 0 selects the non-validating overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterCompileOption(OraKeyword compile, Option<SqlKeyword> debug, Option<OraCompileSpecificationKeyword> compileSpecification, Option<OraReuseSettings> reuseSettings)
            : this(MemberValidation(compile) ? compile : default, debug, compileSpecification, reuseSettings, 0)
        {
        }

        /// <summary>
        /// Returns true only so it can sit in the conditional expression of a constructor
        /// initializer; on a null argument it throws instead.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword compile)
        {
            var errorMsg =
                compile is null ? nameof(Compile) :
                null;
            if (errorMsg is not null)
                throw new ArgumentNullException(errorMsg, "OraAlterCompileOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns the children without checks. The unused int parameter only separates this
        /// overload from the validating one with the same first four parameters, and the serializer
        /// calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterCompileOption(OraKeyword compile, Option<SqlKeyword> debug, Option<OraCompileSpecificationKeyword> compileSpecification, Option<OraReuseSettings> reuseSettings, int __filler) : base(0)
        {
            _ = InitToken;
            this.Compile = compile;
            this.Debug = debug;
            this.CompileSpecification = compileSpecification;
            this.ReuseSettings = reuseSettings;
        }

        [ExcludeFromCodeCoverage]
        internal OraAlterCompileOption(OraKeyword compile, Option<SqlKeyword> debug, Option<OraCompileSpecificationKeyword> compileSpecification, Option<OraReuseSettings> reuseSettings, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(compile) ? compile : default, debug, compileSpecification, reuseSettings)
        {
        }

        /// <summary>
        /// Same as the filler overload, but it records the source location and marks the node as
        /// not an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterCompileOption(ref LocationInfo locationInfo, OraKeyword compile, Option<SqlKeyword> debug, Option<OraCompileSpecificationKeyword> compileSpecification, Option<OraReuseSettings> reuseSettings) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Compile = compile;
            this.Debug = debug;
            this.CompileSpecification = compileSpecification;
            this.ReuseSettings = reuseSettings;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterCompileOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node from raw atoms when the input couldn't be parsed into the four
        /// children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterCompileOption(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Builds an error node with a location and no children, as NodeFactory.CreateErrorNode
        /// does.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterCompileOption(ref LocationInfo locationInfo) : base(ref locationInfo, isError: true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
#pragma warning disable 0628
        protected OraAlterCompileOption(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }
#pragma warning restore 0628

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.AlterCompileOption;

        /// <summary>
        /// Maps indexes 0 to 3 to Compile, Debug, CompileSpecification and ReuseSettings in that
        /// order, matching SlotCount of 4. The optional children fill the slot through their
        /// Option, and any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Compile);
                case 1: return this.Debug.Fill(ref slot);
                case 2: return this.CompileSpecification.Fill(ref slot);
                case 3: return this.ReuseSettings.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        /// <summary>
        /// Created on first access and then cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterCompileOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument left null keeps this node's value, and Compile is always carried over.
        /// debug acts as a flag: Copy(debug: false) drops DEBUG, Copy(debug: true) inserts a fresh
        /// Debug keyword, and Copy() keeps the existing Option. The new node is registered with
        /// TrackCopy before it is returned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterCompileOption Copy(bool? debug = default, Option<OraCompileSpecificationKeyword>? compileSpecification = default, Option<OraReuseSettings>? reuseSettings = default, ICopyTrackerTokenSource? trackerTokenSource = default)
        {
            var newNode = OraEmit.Instance.CreateAlterCompileOption((this.Compile), debug is not null ? (debug.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Debug : Option.Empty) : this.Debug, compileSpecification.HasValue ? compileSpecification.Value : this.CompileSpecification, (reuseSettings.HasValue ? reuseSettings.Value : this.ReuseSettings));
            this.TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Passes every child through the replacer context and builds a new node from the
            // results.
            return OraEmit.Instance.CreateAlterCompileOption(ctx.Apply(this.Compile), ctx.Apply(this.Debug), ctx.Apply(this.CompileSpecification), ctx.Apply(this.ReuseSettings));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services => OraLanguageServices.Instance;
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterCompileOption, Builder>
        {
            protected override OraAlterCompileOption CreateErrorNode(ref LocationInfo location) =>
                new OraAlterCompileOption(ref location);

            protected override OraAlterCompileOption CreateErrorNode(Sequence<PlainAtom> text) =>
                new OraAlterCompileOption(text);

            public override Builder CreateBuilder(OraAlterCompileOption node) =>
                new OraAlterCompileOption.Builder(node);
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterCompileOption>
        {
            public override long Key => OraAlterCompileOption.uniqueKey;
            /// <summary>
            /// Writes the children in declaration order; CreateObject reads them back in exactly
            /// this order, so the two must change together.
            /// </summary>
            protected override void WriteChildren(OraAlterCompileOption node, SerializerContext ctx)
            {
                ctx.Write(node.Compile);
                node.Debug.Serialize(ctx);
                node.CompileSpecification.Serialize(ctx);
                node.ReuseSettings.Serialize(ctx);
            }

            /// <summary>
            /// Uses the filler constructor, so a deserialized node skips the null check on Compile.
            /// </summary>
            protected override OraAlterCompileOption CreateObject(SerializerContext ctx) =>
                new OraAlterCompileOption((OraKeyword)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<OraCompileSpecificationKeyword>.Read(ctx), Option<OraReuseSettings>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterCompileOption>
        {
            /// <summary>
            /// Null means DEBUG is unspecified. The constructor sets it only to true, and only when
            /// the origin has DEBUG.
            /// </summary>
            private bool? debug;
            private OraCompileSpecificationKeyword compileSpecification;
            private Member<OraReuseSettings> reuseSettings;

            /// <summary>
            /// Copies only the optional parts the origin actually has and leaves the rest null or
            /// empty; the builder doesn't hold Compile at all.
            /// </summary>
            public Builder(OraAlterCompileOption origin = default) : base(origin)
            {
                if (origin is not null)
                {
                    if (origin.Debug.HasValue)
                        this.debug = origin.Debug.HasValue;
                    if (origin.CompileSpecification.HasValue)
                        this.compileSpecification = origin.CompileSpecification.Value;
                    if (origin.ReuseSettings.HasValue)
                        this.reuseSettings.Value = origin.ReuseSettings.Value;
                }
            }
            public override int TypeId => OraConstants.AlterCompileOption;

            public bool? Debug
            {
                get => this.debug;
                set
                {
                    this.debug = value;
                    this.SetModified();
                }
            }

            public OraCompileSpecificationKeyword CompileSpecification
            {
                get => this.compileSpecification;
                set
                {
                    this.compileSpecification = value;
                    this.SetModified();
                }
            }

            public OraReuseSettings ReuseSettings
            {
                get => this.reuseSettings.Value;
                set => this.reuseSettings.SetValue(value, this);
            }

            /// <summary>
            /// Returns a child builder stored in the same member as the value, and BuildImpl builds
            /// it in preference to a plain value.
            /// </summary>
            public TBuilder GetReuseSettingsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraReuseSettings
                where TBuilder : BaseBuilder, IAstBuilder<TNode> =>
                GetBuilder(factory, ref this.reuseSettings);

            public void SetReuseSettingsBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraReuseSettings =>
                reuseSettings.SetBuilder(builder, this);
            
            public MemberProxy<OraReuseSettings> GetReuseSettingsSlot() =>
                CreateMemberProxy(this, static (OraAlterCompileOption.Builder builder) => ref builder.reuseSettings);

            /// <summary>
            /// With an origin, the node is rebuilt through Copy, so Compile and any part left null
            /// come from the origin; a null debug keeps the origin's Debug. A ReuseSettings
            /// builder, when one is set, is built and wins over a stored value. Without an origin,
            /// OraEmit creates the node together with the collected comments, and
            /// GetMissingMemberException turns any ArgumentNullException from that call into a
            /// missing-member error.
            /// </summary>
            protected override OraAlterCompileOption BuildImpl()
            {
                if (this.Origin is not null)
                    return this.Origin.Copy(this.debug, this.compileSpecification, Option.New(this.reuseSettings.Builder?.Build() ?? this.reuseSettings.Value), this.CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterCompileOption(this.debug, this.compileSpecification, (this.reuseSettings.Builder?.Build() ?? this.reuseSettings.Value), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
