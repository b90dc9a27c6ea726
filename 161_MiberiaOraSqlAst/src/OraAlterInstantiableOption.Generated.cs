/*
 * Defines an immutable alter-statement action node with a required sequence of instantiable flags
 * and an optional dependent-handling member. The validating constructors check only Flags for null
 * and then store both members, while the error-node constructors store neither. Flags is exposed
 * as slot 0 and DependentHandling as slot 1, Copy and Replace rebuild the node through OraEmit,
 * and a MEF-exported Serializer writes and reads the two members in that order. The nested Builder
 * holds the flags either directly or through a lazily made sequence builder, holds the option as a
 * Member that carries either a value or a child builder, and resolves both when it builds.
 */
namespace Miberia.Ora.Sql.Ast
{
    using global::Zenletia.Common.AST;
    using global::Zenletia.Common.Serialization;
    using global::Zenletia.Common.Tools;
    using global::Zenletia.Common.Visitor;
    using global::Miberia.AnsiSql.AST;
    using System.ComponentModel.Composition;
    using Zenletia.Common;
    using SC = global::System.Collections;
    using SCG = global::System.Collections.Generic;
    /// <summary>
    /// Represents the AlterInstantiableOption node.
    /// </summary>
    public class OraAlterInstantiableOption : SqlCompound, ISqlAlterStatementAction
    {
        /// <summary>
        /// Represents the name of OraAlterInstantiableOption node.
        /// </summary>
        public const string NodeName = "AlterInstantiableOption";
        /// <summary>
        /// Represents the Flags member.
        /// </summary>
        public readonly Sequence<OraAlterTypeInstantiableFlag> Flags;
        /// <summary>
        /// Represents the DependentHandling member.
        /// </summary>
        public readonly Option<OraAlterTypeDependentHandling> DependentHandling;
        /// <summary>
        /// Copied once from OraLanguageServices.InitToken in the static constructor; every instance
        /// constructor reads it into a discard and never uses its value.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static NodeFactory factory;
        #region Constructors

        static OraAlterInstantiableOption()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        /// <summary>
        /// Only flags is validated: dependentHandling is an Option value type and passes through
        /// unchecked, so a node with an empty option is valid.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterInstantiableOption(Sequence<OraAlterTypeInstantiableFlag> flags, Option<OraAlterTypeDependentHandling> dependentHandling)
          : this(MemberValidation(flags) ? flags : default, dependentHandling, default)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Sequence<OraAlterTypeInstantiableFlag> flags)
        {
            // Records the member's name so the exception's ParamName reads "Flags".
            var nullMember = flags is null ? "Flags" : null;
            if(nullMember != null)
                throw new global::System.ArgumentNullException(nullMember, "OraAlterInstantiableOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores both members without validation and is used by the validating constructor and the
        /// Serializer; the int parameter is never read and only gives this overload a distinct
        /// signature.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #pragma warning disable IDE0060
        protected OraAlterInstantiableOption(Sequence<OraAlterTypeInstantiableFlag> flags, Option<OraAlterTypeDependentHandling> dependentHandling, int __filler)
          : base(0)
        {
            _ = InitToken;
            Flags = flags;
            DependentHandling = dependentHandling;
        }

        /// <summary>
        /// Same flags check as above, but keeps the caller's LocationInfo and passes isError false
        /// to the base through the location-first constructor.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraAlterInstantiableOption(Sequence<OraAlterTypeInstantiableFlag> flags, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo)
          : this(ref locationInfo, MemberValidation(flags) ? flags : default, dependentHandling)
        {
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterInstantiableOption(ref LocationInfo locationInfo, Sequence<OraAlterTypeInstantiableFlag> flags, Option<OraAlterTypeDependentHandling> dependentHandling)
          : base(ref locationInfo, false)
        {
            _ = InitToken;
            Flags = flags;
            DependentHandling = dependentHandling;
        }

        /// <summary>
        /// Assigns neither member, so Flags stays null and DependentHandling keeps its default
        /// whatever isError is.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        #pragma warning restore IDE0060
        protected OraAlterInstantiableOption(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node made from raw text atoms; neither member is assigned.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterInstantiableOption(Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Error node at a location with isError true, returned by NodeFactory.CreateErrorNode.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraAlterInstantiableOption(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraAlterInstantiableOption(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Public members

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType =>
            OraConstants.AlterInstantiableOption;

        /// <summary>
        /// Slot 0 is filled by the flag sequence and slot 1 by the option, each through its own
        /// Fill; an index of 2 or more throws, matching SlotCount 2.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if(index == 0) return Flags.Fill(ref slot);
            if(index == 1) return DependentHandling.Fill(ref slot);
            throw new System.ArgumentException("Index out of bounds");
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount =>
            2;

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<OraAlterInstantiableOption, Builder> Factory =>
            factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Each argument defaults to keeping the current member. A null flags keeps Flags, and
        /// because dependentHandling is a nullable Option, null keeps DependentHandling while a
        /// supplied Option replaces it. For example, passing an empty Option while leaving flags
        /// null keeps Flags but clears the dependent handling.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraAlterInstantiableOption Copy(Sequence<OraAlterTypeInstantiableFlag> flags = default, Option<OraAlterTypeDependentHandling>? dependentHandling = default, ICopyTrackerTokenSource trackerTokenSource = default)
        {
            var result = OraEmit.Instance.CreateAlterInstantiableOption(flags != null ? flags : Flags, dependentHandling.HasValue ? dependentHandling.Value : DependentHandling);
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with the replacer applied to both members in slot order; unlike Copy,
        /// this path does not call TrackCopy.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateAlterInstantiableOption(ctx.Apply(Flags), ctx.Apply(DependentHandling));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services =>
            OraLanguageServices.Instance;

        #endregion
        #region Factory

        /// <summary>
        /// Backs the Factory property: its error nodes come from the location and text
        /// constructors, which leave both members unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraAlterInstantiableOption, Builder>
        {
            protected override OraAlterInstantiableOption CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterInstantiableOption(ref location);
            }

            protected override OraAlterInstantiableOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterInstantiableOption(text);
            }

            public override Builder CreateBuilder(OraAlterInstantiableOption node)
            {
                return new Builder(node);
            }
        }
        #endregion

        /// <summary>
        /// WriteChildren writes Flags and then DependentHandling, and CreateObject reads them back
        /// in that same order, so the two methods must change together.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterInstantiableOption>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(OraAlterInstantiableOption node, SerializerContext ctx)
            {
                node.Flags.Serialize(ctx);
                node.DependentHandling.Serialize(ctx);
            }

            protected override OraAlterInstantiableOption CreateObject(SerializerContext ctx)
            {
                // Uses the unvalidated constructor, so a flags sequence read from the stream is
                // stored without the null check.
                return new OraAlterInstantiableOption(
                    Sequence<OraAlterTypeInstantiableFlag>.Read(ctx),
                    Option<OraAlterTypeDependentHandling>.Read(ctx),
                    0
                );
            }
        }
        /// <summary>
        /// Constant returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723778301881L;

        #region Builder

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraAlterInstantiableOption>
        {
            /// <summary>
            /// Copies the origin's flags, and its dependent handling only when the option has a
            /// value; otherwise the Member keeps its default.
            /// </summary>
            public Builder(OraAlterInstantiableOption origin = null)
              : base(origin)
            {
                if(origin != null)
                {
                    this.flags = origin.Flags;
                    if(origin.DependentHandling.HasValue)
                    {
                        this.dependentHandling.Value = origin.DependentHandling.Value;
                    }
                }
            }

            public override int TypeId =>
                OraConstants.AlterInstantiableOption;

            /// <summary>
            /// Created on first access from the current flags field; once it exists, BuildImpl
            /// builds the flags from it and ignores that field.
            /// </summary>
            public SequenceBuilder<OraAlterTypeInstantiableFlag> FlagsBuilder =>
                flagsBuilder ?? (flagsBuilder = CreateSequenceBuilder(flags));

            public Sequence<OraAlterTypeInstantiableFlag> Flags
            {
                get
                {
                    return this.flags;
                }
                // Setting the sequence drops any sequence builder, so edits made earlier through
                // FlagsBuilder are discarded and Build uses this value.
                set
                {
                    this.flags = value;
                    SetModified();
                    flagsBuilder = null;
                }
            }

            /// <summary>
            /// The getter returns the stored value only; a child builder set through
            /// SetDependentHandlingBuilder is not built here.
            /// </summary>
            public OraAlterTypeDependentHandling DependentHandling
            {
                get
                {
                    return this.dependentHandling.Value;
                }
                set
                {
                    this.dependentHandling.SetValue(value, this);
                }
            }

            /// <summary>
            /// Passes the Member field by ref, so GetBuilder works on this builder's own field
            /// rather than a copy.
            /// </summary>
            public TBuilder GetDependentHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
              where TNode : OraAlterTypeDependentHandling
              where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.dependentHandling);
            }

            /// <summary>
            /// Uses the dependent-handling node's own Factory for the generic overload.
            /// </summary>
            public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
            {
                return GetDependentHandlingBuilder(OraAlterTypeDependentHandling.Factory);
            }

            public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder)
              where TNode : OraAlterTypeDependentHandling
            {
                this.dependentHandling.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field, so reads and writes through the proxy
            /// reach this builder's member directly.
            /// </summary>
            public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
            {
                return CreateMemberProxy(this, static builder => ref builder.dependentHandling);
            }

            /// <summary>
            /// Each member resolves to its builder's Build result when a builder exists, otherwise
            /// to the stored value. With an origin, the dependent handling is wrapped by Option.New
            /// and passed as a supplied option, so Copy uses it instead of the origin's, while a
            /// null flags result falls back to the origin's Flags inside Copy. Without an origin,
            /// the raw values go to OraEmit.Instance.AlterInstantiableOption, and any
            /// ArgumentNullException becomes the builder's missing-member exception.
            /// </summary>
            protected override OraAlterInstantiableOption BuildImpl()
            {
                if (Origin != null)
                    return this.Origin.Copy((flagsBuilder?.Build() ?? flags), (Option.New(this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value)), CopyTrackerToken);
                try
                {
                    return OraEmit.Instance.AlterInstantiableOption((flagsBuilder?.Build() ?? flags), (this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value));
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }

            Sequence<OraAlterTypeInstantiableFlag> flags;
            SequenceBuilder<OraAlterTypeInstantiableFlag> flagsBuilder;
            /// <summary>
            /// Holds either a value or a child builder for the optional member; BuildImpl prefers
            /// the builder's result when one is set.
            /// </summary>
            BaseBuilder.Member<OraAlterTypeDependentHandling> dependentHandling;
        }
        #endregion
    }
}
