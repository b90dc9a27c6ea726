/*
 * Represents a T-SQL table source that reads from a variable. It holds the variable name, an
 * optional argument list and the table-factor options kept by the SqlTableFactor base. The
 * validating constructors require the name and the options sequence but allow the argument list to
 * be absent. The error constructors called by the nested factory leave the node's own children
 * unset. Slot access, serialization, copy and replace all walk the children in the order Variable,
 * ArgumentList, Options, so they must be kept in step. The nested Builder holds each child either
 * as a value or as a sub-builder, and at build time it prefers the sub-builder's output.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlVariableFactor : SqlTableFactor, ITSqlAst
    {
        public const string NodeName = "VariableFactor";
        private static readonly Nil InitToken = TSqlLanguageServices.InitToken;

        static TSqlVariableFactor()
        {
        }

        /// <summary>
        /// These attributes fix Variable as the first child and ArgumentList right after it, the
        /// same order GetSlot uses for slots 0 and 1.
        /// </summary>
        [Compound.First]
        public readonly SqlName Variable;

        /// <summary>
        /// An Option rather than a reference, so absence is a valid state and MemberValidation
        /// never checks it.
        /// </summary>
        [Compound.After("Variable")]
        public readonly Option<SqlArgumentList> ArgumentList;

        #region Constructors and initialization

        /// <summary>
        /// MemberValidation either throws or returns true, so variable always passes through; the
        /// call only runs the null checks before chaining to the filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlVariableFactor(SqlName variable, Option<SqlArgumentList> argumentList, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(variable, options) ? variable : null, argumentList, options, 0) { }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName variable, Sequence<ISqlTableFactorOption> options)
        {
            string name_of_null = null;
            // Variable is checked before options, so when both are null the exception names
            // Variable.
            if (variable == null) { name_of_null = nameof(Variable); }
            else if (options == null) { name_of_null = nameof(Options); }

            if (name_of_null != null)
            { throw new ArgumentNullException(name_of_null, $"{nameof(TSqlVariableFactor)} must not contain null members."); }
            return true;
        }

        /// <summary>
        /// Options are stored by the base class; the int parameter only separates this unchecked
        /// overload, which deserialization uses.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlVariableFactor(SqlName variable, Option<SqlArgumentList> argumentList, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            _ = InitToken;
            Variable = variable;
            ArgumentList = argumentList;
        }

        [ExcludeFromCodeCoverage]
        internal TSqlVariableFactor(SqlName variable, Option<SqlArgumentList> argumentList, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variable, options) ? variable : null, argumentList, options) { }

        /// <summary>
        /// Located variant of the filler constructor; the checks already ran in the internal
        /// overload above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlVariableFactor(ref LocationInfo locationInfo, SqlName variable, Option<SqlArgumentList> argumentList, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            _ = InitToken;
            Variable = variable;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Error path: Variable and ArgumentList are left at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlVariableFactor(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected internal TSqlVariableFactor(Sequence<PlainAtom> text)
            : base(text) { _ = InitToken; }

        /// <summary>
        /// Always an error node (isError is true); NodeFactory.CreateErrorNode relies on this
        /// overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlVariableFactor(ref LocationInfo locationInfo)
            : base(ref locationInfo, true) { _ = InitToken; }

        [ExcludeFromCodeCoverage]
        protected TSqlVariableFactor(PlainAtom node) : base(node) { _ = InitToken; }

        #endregion Constructors and initialization

        #region Compound methods and properties

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TSqlConstants.VariableFactor; } }

        /// <summary>
        /// Slots 0 to 2 map to Variable, ArgumentList and Options. Any other index throws, so the
        /// count must match SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Maintenance NOTE: This method handles the slots for this compound.
            //      Each slot has a series of lines like below. Since the number of slots
            //      may change this method needs to be modified accordingly.

            switch (index)
            {
                case 0: return slot.Fill(Variable);
                // The optional list and the options sequence fill the slot themselves rather than
                // going through slot.Fill.
                case 1: return ArgumentList.Fill(ref slot);

                case 2: return Options.Fill(ref slot);

                default: throw new ArgumentException("Index out of bounds"); ;
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            // Counts two children of this class plus the Options inherited from SqlTableFactor,
            // for three slots in all.
            get
            {
                // Maintenance NOTE: This method handles the number of slots in this compound.
                // The number derived of properties in the record.

                return 2 + 1;
            }
        }

        #endregion Compound methods and properties

        #region Node factory

        /// <summary>
        /// The new modifier hides the base class's Factory so that callers get a factory typed to
        /// this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlVariableFactor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        static private NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlVariableFactor, Builder>
        {
            protected override TSqlVariableFactor CreateErrorNode(ref LocationInfo location)
            { return new TSqlVariableFactor(ref location); }

            protected override TSqlVariableFactor CreateErrorNode(Sequence<PlainAtom> text)
            { return new TSqlVariableFactor(text); }

            public override Builder CreateBuilder(TSqlVariableFactor node)
            { return new Builder(node); }
        }

        #endregion Node factory

        #region Serialization

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlVariableFactor>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(TSqlVariableFactor node, SerializerContext ctx)
            {
                // Maintenance NOTE: This method handles the serialization of this node.
                //      Each field in the node has a call to Write or Serialize. This method needs to be
                //      modified if such a property is added or removed.

                ctx.Write(node.Variable);
                // The Option and the Sequence write themselves, so CreateObject must read them
                // back with Option<>.Read and Sequence<>.Read in this same order.
                node.ArgumentList.Serialize(ctx);
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads in write order and uses the filler constructor, so deserialized nodes skip
            /// MemberValidation.
            /// </summary>
            protected override TSqlVariableFactor CreateObject(SerializerContext ctx)
            {
                // Maintenance NOTE: This method passes the deserialized objects corresponding
                //      to the writing calls in the WriteChildren method.

                return new TSqlVariableFactor(
                    (SqlName)ctx.Read(),
                    Option<SqlArgumentList>.Read(ctx),
                    Sequence<ISqlTableFactorOption>.Read(ctx),
                    0
                );
            }
        }

        private const long uniqueKey = 0x08DF2ACB15D0A419;

        #endregion Serialization

        #region Copy

        /// <summary>
        /// Lets base-class code replace only the options: passing null for variable and
        /// argumentList keeps this node's values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            return Copy(
                null,
                null,
                options,
                trackerTokenSource
            );
        }

        /// <summary>
        /// For argumentList, null means keep the current list. Any supplied Option replaces it,
        /// including one holding no list, and that is how a copy can drop the arguments.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlVariableFactor Copy(
            SqlName variable = null, // Specify to override the original property
            Option<SqlArgumentList>? argumentList = null, // Specify to override the original property
            Sequence<ISqlTableFactorOption> options = null, // Specify to override the original property
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            var tmp = TSqlEmit.Instance.CreateVariableFactor(
                variable ?? Variable,
                argumentList == null ? ArgumentList : argumentList.GetValueOrDefault(),
                options ?? Options
            );
            // Registers the new node as a copy made from this one, using the given token source.
            TrackCopy(tmp, trackerTokenSource);
            return tmp;
        }

        #endregion Copy

        #region Replace

        /// <summary>
        /// Every child, the optional list and the options included, is passed through the replacer
        /// context, and a new node is emitted from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TSqlEmit.Instance.CreateVariableFactor(
                ctx.Apply(Variable),
                ctx.Apply(ArgumentList),
                ctx.Apply(Options)
            );
        }

        #endregion Replace

        #region Language service

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        #endregion

        #region Builder
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlVariableFactor>
        {
            /// <summary>
            /// From an origin, the argument list is copied only when present, and the options are
            /// taken as a sequence without creating an options builder yet.
            /// </summary>
            public Builder(TSqlVariableFactor origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    variable.Value = origin.Variable;
                    if (origin.ArgumentList.HasValue) { argumentList.Value = origin.ArgumentList.Value; }
                    options = origin.Options;
                }
            }

            public override int TypeId => TSqlConstants.VariableFactor;


            Member<SqlName> variable;
            public SqlName Variable
            {
                get { return variable.Value; }
                // Null is rejected, matching the node's rule that Variable is required.
                set { variable.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Variable)} value can't be null."), this); }
            }

            public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref variable);
            }

            public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                variable.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlName> GetVariableSlot()
            {
                return CreateMemberProxy(this,
                    _builder => ref _builder.variable
                );
            }

            Member<SqlArgumentList> argumentList;
            public SqlArgumentList ArgumentList
            {
                get { return argumentList.Value; }
                // No null check: a null value here means no argument list.
                set { argumentList.SetValue(value, this); }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref argumentList);
            }

            /// <summary>
            /// Shortcut that uses SqlArgumentList's own factory for the sub-builder.
            /// </summary>
            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                return GetArgumentListBuilder(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlArgumentList
            {
                argumentList.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return CreateMemberProxy(this,
                    _builder => ref _builder.argumentList
                );
            }

            /// <summary>
            /// Options are kept either as a plain sequence or, after OptionsBuilder is read, as a
            /// sequence builder seeded from it; at build time the builder wins when present.
            /// </summary>
            SequenceBuilder<ISqlTableFactorOption> optionsBuilder;
            Sequence<ISqlTableFactorOption> options;
            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                // Created on first access from the current options, so later edits go into this
                // builder until Options is assigned again.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder(options)); }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get { return options; }
                // Assigning a new sequence drops any options builder, so edits pending in it are
                // discarded, and marks the builder modified.
                set { options = value; SetModified(); optionsBuilder = null; }
            }

            /// <summary>
            /// For both the argument list and the options, a sub-builder's output takes precedence
            /// over the stored value.
            /// </summary>
            protected override TSqlVariableFactor BuildImpl()
            {
                if (Origin != null) {
                    // With an origin node the result is a copy. The argument list is wrapped with
                    // Option.New because Copy expects an Option, and a supplied Option always
                    // replaces the origin's list.
                    return Origin.Copy(
                        variable.GetValue(),
                        Option.New(argumentList.Builder?.Build() ?? argumentList.Value),
                        optionsBuilder?.Build() ?? options,
                        CopyTrackerToken
                    );
                }

                try
                {
                    // Without an origin a new node is emitted, and any null required member
                    // surfaces as ArgumentNullException.
                    return TSqlEmit.Instance.VariableFactor(
                        variable.GetValue(),
                        argumentList.Builder?.Build() ?? argumentList.Value,
                        optionsBuilder?.Build() ?? options
                    );
                }
                catch (ArgumentNullException error)
                {
                    // Converted into the builder's missing-member error so the caller learns which
                    // member was not set.
                    throw GetMissingMemberException(error);
                }
            }
        }

        #endregion Builder
    }
}
