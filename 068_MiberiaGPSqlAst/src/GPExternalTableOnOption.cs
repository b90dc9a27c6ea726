/*
 * Models the ON clause of an external table as a node holding an SqlKeyword, On, and one
 * execute-location option, ExecuteOnOption, which may be either subclass of
 * GPExternalTableExecuteLocationOption. It derives from the ANSI SqlCompound and lists both the
 * ANSI create-table and DDL option interfaces and the GP ones, so it can stand where either kind
 * of option is expected, and Services points it at GPLanguageServices. Internal constructors
 * reject null members before storing them, and every constructor also reads InitToken. The Builder
 * tracks only the execute-on option, through a Member wrapper that takes either a finished node or
 * a child builder, while On is carried over from the origin by Copy.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using System;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPExternalTableOnOption :
        SqlCompound,
        ISqlCreateTableOption,
        ISqlCreateTableProperty,
        ISqlDdlOption,
        ISqlCompound,
        ICompound,
        ISql,
        IAst,
        Zenletia.Common.Visitor.IVisitable<IAst>,
        ILocatable,
        IGPExternalTableOption,
        IGPCompound
    {
        public new const string NodeName = "ExternalTableOnOption";
        /// <summary>
        /// Set once by the static constructor from GPLanguageServices.InitToken and read by every
        /// instance constructor.
        /// </summary>
        private new static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        internal GPExternalTableOnOption(SqlKeyword on, GPExternalTableExecuteLocationOption executeOnOption)
            : 
            this
                (MemberValidation(on, executeOnOption) ? on : null,
                executeOnOption,
                0)
        {
        }

        /// <summary>
        /// Reports the first null in slot order, so with both null the name is On, and with only
        /// executeOnOption null it is ExecuteOnOption; returns true otherwise.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            SqlKeyword on,
            GPExternalTableExecuteLocationOption executeOnOption)
        {
            var memberName =
                on == null
                    ? "On"
                    : executeOnOption == null
                        ? "ExecuteOnOption"
                        : null;
            if (memberName != null)
                throw new System.ArgumentNullException(memberName, "GPExternalTableOnOption must not contain null members.");
            return true;
        }

        /// <summary>
        /// Unchecked store used by Serializer.CreateObject; __filler only separates this overload
        /// from the validating one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExternalTableOnOption(
            SqlKeyword on,
            GPExternalTableExecuteLocationOption executeOnOption,
            int __filler)
            : 
            base(0)
        {
            // Discards the value read; every constructor here does the same, and the static
            // constructor that set it has already read GPLanguageServices.InitToken.
            _ = InitToken;
            On = on;
            ExecuteOnOption = executeOnOption;
        }

        [ExcludeFromCodeCoverage]
        internal GPExternalTableOnOption(SqlKeyword on, GPExternalTableExecuteLocationOption executeOnOption, ref LocationInfo locationInfo)
            : 
            this(ref locationInfo, MemberValidation(on, executeOnOption) ? on : null, executeOnOption)
        {
        }

        /// <summary>
        /// isError false: a valid node that also carries its source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected GPExternalTableOnOption(ref LocationInfo locationInfo, SqlKeyword on, GPExternalTableExecuteLocationOption executeOnOption)
            : 
            base(ref locationInfo, false)
        {
            _ = InitToken;
            On = on;
            ExecuteOnOption = executeOnOption;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableOnOption(ref LocationInfo locationInfo, bool isError)
            : 
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableOnOption(Sequence<PlainAtom> text)
            : 
            base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// isError true; with the text overload it supplies NodeFactory's error nodes, whose
        /// members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal GPExternalTableOnOption(ref LocationInfo locationInfo)
            : 
            base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected GPExternalTableOnOption(PlainAtom node)
            : 
            base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return GPConstants.ExternalTableOnOption;
            }
        }

        /// <summary>
        /// Slot 0 is On and slot 1 ExecuteOnOption; other indexes throw ArgumentException, matching
        /// SlotCount of 2.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(
            int index,
            ref Slot slot)
        {
            if (index == 0)
            {
                return
                    slot.Fill(On);
            }

            if (index == 1)
            {
                return
                    slot.Fill(ExecuteOnOption);
            }

            throw new System.ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<GPExternalTableOnOption, GPExternalTableOnOption.Builder>
        {
            protected override GPExternalTableOnOption CreateErrorNode(ref LocationInfo location)
            {
                return
                    new GPExternalTableOnOption(ref location);
            }

            protected override GPExternalTableOnOption CreateErrorNode(Sequence<PlainAtom> text)
            {
                return
                    new GPExternalTableOnOption(text);
            }

            public override GPExternalTableOnOption.Builder CreateBuilder(GPExternalTableOnOption node)
            {
                return
                    new GPExternalTableOnOption.Builder(node);
            }
        }

        /// <summary>
        /// Made on first read and cached in the static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<GPExternalTableOnOption, GPExternalTableOnOption.Builder> Factory
        {
            get
            {
                return
                    GPExternalTableOnOption.factory ?? (GPExternalTableOnOption.factory = new GPExternalTableOnOption.NodeFactory());
            }
        }

        /// <summary>
        /// ?? keeps the current option when the argument is null; On is always copied unchanged, so
        /// Copy(x) keeps the keyword and swaps in x.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public GPExternalTableOnOption Copy(GPExternalTableExecuteLocationOption executeOnOption = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy =
                GPEmit.Instance.CreateExternalTableOnOption(
                    On,
                    executeOnOption ?? ExecuteOnOption);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.ExportAttribute(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer :
            Zenletia.Common.AST.Compound.CompoundSerializer<GPExternalTableOnOption>
        {
            /// <summary>
            /// This literal equals the uniqueKey constant declared at the end of the class; it tags
            /// the node type for serialization.
            /// </summary>
            public override long Key
            {
                get
                {
                    return 639276723827926996L;
                }
            }

            protected override void WriteChildren(GPExternalTableOnOption node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.On);
                ctx.Write(node.ExecuteOnOption);
            }

            /// <summary>
            /// Arguments are evaluated left to right, so the first Read yields On and the second
            /// ExecuteOnOption, matching WriteChildren; no null check runs on this path.
            /// </summary>
            protected override GPExternalTableOnOption CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return
                    new GPExternalTableOnOption((SqlKeyword)ctx.Read(), (GPExternalTableExecuteLocationOption)ctx.Read(), 0);
            }
        }

        /// <summary>
        /// Applies ctx to both children, so unlike Copy it may replace the keyword too.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return
                GPEmit.Instance.CreateExternalTableOnOption(
                    ctx.Apply(On),
                    ctx.Apply(ExecuteOnOption));
        }

        [ExcludeFromCodeCoverage]
        public class Builder :
            Zenletia.Common.AST.CompoundBuilder<GPExternalTableOnOption>
        {
            /// <summary>
            /// Seeds the member straight from the origin's ExecuteOnOption without going through
            /// the checked setter.
            /// </summary>
            public Builder(GPExternalTableOnOption origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.executeOnOption.Value = origin.ExecuteOnOption;
                }
            }

            public override int TypeId
            {
                get
                {
                    return GPConstants.ExternalTableOnOption;
                }
            }

            public GPExternalTableExecuteLocationOption ExecuteOnOption
            {
                get
                {
                    return this.executeOnOption.Value;
                }
                // Null is refused whether or not there is an origin; SetValue stores the value in
                // the member and is handed this builder.
                set
                {
                    var checkedValue =
                        value != null
                            ? value
                            : throw new System.ArgumentNullException("value", "ExecuteOnOption value can't be null.");
                    this.executeOnOption.SetValue(checkedValue, this);
                }
            }

            /// <summary>
            /// GetBuilder receives a ref to the field, so it can read and replace the member in
            /// place.
            /// </summary>
            public TBuilder GetExecuteOnOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory) where TNode : GPExternalTableExecuteLocationOption where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder<GPExternalTableExecuteLocationOption, TNode, TBuilder>(factory, ref this.executeOnOption);
            }

            /// <summary>
            /// Stores a child builder in the member in place of a finished node.
            /// </summary>
            public void SetExecuteOnOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : GPExternalTableExecuteLocationOption
            {
                this.executeOnOption.SetBuilder((Zenletia.Common.AST.IAstBuilder<GPExternalTableExecuteLocationOption>)builder, this);
            }

            /// <summary>
            /// The lambda returns a reference to the executeOnOption field, so the proxy works on
            /// this builder's own member rather than on a copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<GPExternalTableExecuteLocationOption> GetExecuteOnOptionSlot()
            {
                return
                    CreateMemberProxy<GPExternalTableOnOption.Builder, GPExternalTableExecuteLocationOption>(this, x => ref x.executeOnOption);
            }

            private Member<GPExternalTableExecuteLocationOption> executeOnOption;

            /// <summary>
            /// With an origin, Copy keeps its On and uses the builder's tracker token; without one,
            /// GPEmit gets only the option and Comments, and an ArgumentNullException becomes the
            /// builder's missing-member exception.
            /// </summary>
            protected override GPExternalTableOnOption BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(this.executeOnOption.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return GPEmit.Instance.ExternalTableOnOption(this.executeOnOption.GetValue(), Comments);
                    }
                    catch (System.ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Routes the language services for this node to the GP implementation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return
                    GPLanguageServices.Instance;
            }
        }
        private static GPExternalTableOnOption.NodeFactory factory;
        public readonly SqlKeyword On;
        public readonly GPExternalTableExecuteLocationOption ExecuteOnOption;
        /// <summary>
        /// Serializer.Key returns this same number written as a literal.
        /// </summary>
        private new const long uniqueKey = 639276723827926996L;

        /// <summary>
        /// Runs once, before the first node of this type is made or a static member is used,
        /// copying the token from GPLanguageServices.
        /// </summary>
        static GPExternalTableOnOption()
        {
            InitToken = GPLanguageServices.InitToken;
        }
    }
}
