/*
 * Represents a table factor as an immutable node made of a keyword token, a parenthesised name,
 * and a sequence of table-factor options inherited from SqlTableFactor. The internal constructors
 * null-check all five inputs, including the options sequence, before delegating to protected
 * constructors that only assign. The serializer uses an unchecked protected form directly. GetSlot
 * exposes the four token children at indices 0 to 3 and the options at index 4, matching the order
 * in which the serializer writes and reads them. The nested Builder edits only Name and Options,
 * building through Copy when it has an origin and through OraEmit.Instance.ContainersClause
 * otherwise.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Emit;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    #region OraContainersClause

    public class OraContainersClause : SqlTableFactor
    {
        /// <summary>
        /// These attributes fix the member order: Containers comes first, then each field after the
        /// one it names. This is the same order that GetSlot and the serializer use.
        /// </summary>
        [Compound.First]
        public readonly OraKeyword Containers;

        [Compound.After("Containers")]
        public readonly SqlPunctuator Lpar;

        [Compound.After("Lpar")]
        public readonly SqlName Name;

        [Compound.After("Name")]
        public readonly SqlPunctuator Rpar;

        #region NodeName related

        public const string NodeName = "ContainersClause";

        #endregion

        private static readonly Nil InitToken;

        static OraContainersClause()
        {
            // Reading OraLanguageServices.InitToken here means that type's static state is
            // initialized before any OraContainersClause is created.
            InitToken = OraLanguageServices.InitToken;
        }

        #region Constructors

        /// <summary>
        /// Validation runs in the initializer's first argument because no statement can precede
        /// this(...). It throws or returns true, so containers always passes through, and a null
        /// options sequence is rejected like any other member.
        /// </summary>
        internal OraContainersClause(OraKeyword containers, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) :
            this(
                    MemberValidation(containers, lpar, name, rpar, options) ? containers : null,
                    lpar,
                    name,
                    rpar,
                    options, 0)
        {
        }

        /// <summary>
        /// Reports only the first null in member order. For example, with name and options both
        /// null, the exception names "Name".
        /// </summary>
        private static bool MemberValidation(OraKeyword containers, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options)
        {
            string parName =
                           containers == null ? "Containers" :
                           lpar == null ? "Lpar" :
                           name == null ? "Name" :
                           rpar == null ? "Rpar" :
                           options == null ? "Options" :
                           null;
            if (parName != null)
                throw new ArgumentNullException(parName, "OraContainersClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// __filler only separates this signature from the checked internal one. The options go
        /// straight to the base constructor without a null check.
        /// </summary>
        protected OraContainersClause(OraKeyword containers, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, int __filler) :
            base(options, 0)
        {
            // The static field is read and the value discarded; every constructor does the same.
            _ = InitToken;
            this.Containers = containers;
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Uses the same validation as the plain overload. Moving the location to the front selects
        /// the protected location-taking constructor.
        /// </summary>
        internal OraContainersClause(OraKeyword containers, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo) :
            this(
                    ref locationInfo,
                    MemberValidation(containers, lpar, name, rpar, options) ? containers : null,
                    lpar,
                    name,
                    rpar,
                    options)
        {
        }

        protected OraContainersClause(ref LocationInfo locationInfo, OraKeyword containers, SqlPunctuator lpar, SqlName name, SqlPunctuator rpar, Sequence<ISqlTableFactorOption> options) :
            base(ref locationInfo, options)
        {
            _ = InitToken;
            this.Containers = containers;
            this.Lpar = lpar;
            this.Name = name;
            this.Rpar = rpar;
        }

        protected OraContainersClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        protected internal OraContainersClause(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        #endregion

        #region Overrides & Interface Implementations

        /// <summary>
        /// Error-node constructor used by NodeFactory. It passes true to the base and leaves the
        /// four token children null.
        /// </summary>
        protected internal OraContainersClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        protected OraContainersClause(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        protected override int AstType { get { return OraConstants.ContainersClause; } }

        /// <summary>
        /// Index 4 hands the slot to the options sequence, which fills it itself. The indices must
        /// stay in step with SlotCount and with the serializer's order.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case  0:
                    return slot.Fill(Containers);
                case  1:
                    return slot.Fill(Lpar);
                case  2:
                    return slot.Fill(Name);
                case  3:
                    return slot.Fill(Rpar);
                case  4:
                    return this.Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        protected override int SlotCount { get { return 5; } }

        public override LanguageServices Services { get { return OraLanguageServices.Instance; } }

        #endregion

        #region Builder & Factory implementation

        private static Factory<OraContainersClause, OraContainersClause.Builder> factory;

        public static Factory<OraContainersClause, OraContainersClause.Builder> Factory
        {
            [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        #endregion

        #region Polyfill

        /// <summary>
        /// Base-class hook for copying with new options. Passing null for name keeps the current
        /// Name.
        /// </summary>
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(null, options, trackerTokenSource);
        }

        /// <summary>
        /// Null arguments keep the current Name and Options, so neither can be cleared here. The
        /// keyword and both parentheses are always carried over, and TrackCopy links the result to
        /// this node.
        /// </summary>
        public OraContainersClause Copy(SqlName name = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var r = OraEmit.Instance.CreateContainersClause(Containers, Lpar, name ?? Name, Rpar, options ?? Options);
            TrackCopy(r, trackerTokenSource);
            return r;
        }

        #endregion

        /// <summary>
        /// Applies ctx to every child, including the options sequence, and rebuilds through
        /// CreateContainersClause.
        /// </summary>
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateContainersClause(
                                ctx.Apply(Containers),
                                ctx.Apply(Lpar),
                                ctx.Apply(Name),
                                ctx.Apply(Rpar),
                                ctx.Apply(Options)
                           );
        }

        private class NodeFactory : Factory<OraContainersClause, OraContainersClause.Builder>
        {
            protected override OraContainersClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraContainersClause(ref location);
            }

            protected override OraContainersClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraContainersClause(text);
            }

            public override Builder CreateBuilder(OraContainersClause node)
            {
                return new OraContainersClause.Builder(node);
            }
        }

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraContainersClause>
        {
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The options are written last with the sequence's own Serialize, after the four
            /// tokens.
            /// </summary>
            protected override void WriteChildren(OraContainersClause node, SerializerContext ctx)
            {
                ctx.Write(node.Containers);
                ctx.Write(node.Lpar);
                ctx.Write(node.Name);
                ctx.Write(node.Rpar);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads the tokens and then the options with Sequence.Read, matching WriteChildren.
            /// The trailing 0 selects the unchecked constructor.
            /// </summary>
            protected override OraContainersClause CreateObject(SerializerContext ctx)
            {
                return new OraContainersClause(
                                (OraKeyword)ctx.Read(),
                                (SqlPunctuator)ctx.Read(),
                                (SqlName)ctx.Read(),
                                (SqlPunctuator)ctx.Read(),
                                Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        public class Builder : CompoundBuilder<OraContainersClause>
        {
            /// <summary>
            /// name can hold a node or a nested builder. options holds a whole sequence, while
            /// optionsBuilder, once created, holds pending edits to it.
            /// </summary>
            BaseBuilder.Member<SqlName> name;
            Sequence<ISqlTableFactorOption> options;
            SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            /// <summary>
            /// With an origin, name and options start from its values; without one they stay null
            /// until set.
            /// </summary>
            public Builder(OraContainersClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                    options = origin.Options;
                }
            }

            public override int TypeId { get { return OraConstants.ContainersClause; } }

            #region Name

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }

                set
                {
                    // Null is always rejected, even when the builder has an origin.
                    name.SetValue(value ?? throw new ArgumentNullException("value", "Name value can't be null."), this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // The ref-returning lambda lets the proxy read and write this builder's name
                // member directly.
                return CreateMemberProxy(this, b => ref b.name);
            }

            #endregion

            #region Options

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                get
                {
                    // Created on first access from the current options. Once it exists, BuildImpl
                    // uses its result instead of the options field.
                    return optionsBuilder ?? (optionsBuilder = base.CreateSequenceBuilder(options));
                }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get
                {
                    return options;
                }

                set
                {
                    this.options = value;
                    SetModified();
                    // Dropping the sequence builder makes the new value win. For example, adding
                    // an item through OptionsBuilder and then setting Options to x builds with x,
                    // and the added item is lost.
                    optionsBuilder = null;
                }
            }

            #endregion

            protected override OraContainersClause BuildImpl()
            {
                // With an origin, Copy fills a null name or options from the origin and keeps the
                // tokens. The sequence builder's result, when one exists, takes precedence over
                // the options field.
                if (Origin != null)
                    return Origin.Copy(name.GetValue(), optionsBuilder?.Build() ?? options, CopyTrackerToken);
                try
                {
                    // Without an origin, only name, options and Comments are passed. An
                    // ArgumentNullException for an unset member becomes the builder's
                    // missing-member exception.
                    return OraEmit.Instance.ContainersClause(name.GetValue(), optionsBuilder?.Build() ?? options, Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw GetMissingMemberException(ex);
                }
            }
        }

        #region Serialization

        /// <summary>
        /// Serializer key identifying this node type in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723780786224L;

        #endregion
    }

    #endregion
}
