/*
 * Represents a table-valued function call used as a table factor: a function name and an argument
 * list, plus the table-factor options held by the base class. Nodes are created through SqlEmit or
 * Builder, copied through Copy, rewritten through Replace, and exposed to generic tree walkers
 * through GetSlot. Every one of these, and the Serializer, keeps the same member order: Name,
 * ArgumentList, Options. The later partial blocks let the node report a grammar element for a
 * fixed set of known function names, its referenced name, and its call arguments.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using static Zenletia.Common.AST.Compound;
using Zenletia.Common.Visitor;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.AnsiSql.AST
{
    [Category("Operator", true, false)]
    public partial class SqlTableValuedFunctionCall : SqlTableFactor, ISqlDerivedTableItem
    {
        /// <summary>
        /// Name is marked as the first member and ArgumentList as the one after it, which is the
        /// same order used by GetSlot, the serializer and Copy.
        /// </summary>
        [First]
        public readonly SqlName Name;

        [After("Name")]
        public readonly SqlArgumentList ArgumentList;

        public const string NodeName = "TableValuedFunctionCall";

        private static NodeFactory factory;

        /// <summary>
        /// Serializer.Key returns this value to identify this node type's serializer.
        /// </summary>
        private const long uniqueKey = 639276723486421142L;

        /// <summary>
        /// Validation runs inside the this(...) argument list so a null member is rejected before
        /// the base constructor is reached.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableValuedFunctionCall(SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options)
            : this(MemberValidation(name, argumentList, options) ? name : null, argumentList, options, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options)
        {
            // Only the first null member in the order Name, ArgumentList, Options is reported;
            // with both name and options null the exception names "Name".
            string memberName = name is null ? "Name" : argumentList is null ? "ArgumentList" : options is null ? "Options" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "SqlTableValuedFunctionCall must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Takes no validation step, so Serializer.CreateObject, which calls it, accepts whatever
        /// members it reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableValuedFunctionCall(SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options, int __filler)
            : base(options, 0)
        {
            Name = name;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Same null check as the constructor above, but the location information is carried
        /// through to the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlTableValuedFunctionCall(SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, argumentList, options) ? name : null, argumentList, options)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableValuedFunctionCall(ref LocationInfo locationInfo, SqlName name, SqlArgumentList argumentList, Sequence<ISqlTableFactorOption> options)
            : base(ref locationInfo, options)
        {
            Name = name;
            ArgumentList = argumentList;
        }

        /// <summary>
        /// Error-node constructors set neither Name nor ArgumentList, so both stay null on such
        /// nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlTableValuedFunctionCall(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal SqlTableValuedFunctionCall(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Always passes isError as true; NodeFactory.CreateErrorNode uses it for nodes built from
        /// a location alone.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal SqlTableValuedFunctionCall(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SqlTableValuedFunctionCall(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.TableValuedFunctionCall; }
        }

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow the member order: 0 is Name, 1 is ArgumentList and 2 is Options;
            // SlotCount must stay equal to the number of cases.
            switch (index)
            {
                case 0:
                    return slot.Fill((ICompound)Name);
                case 1:
                    return slot.Fill((ICompound)ArgumentList);
                case 2:
                    // Options is a sequence, so it fills the slot through its own Fill method
                    // rather than slot.Fill.
                    return Options.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 3; }
        }

        [ExcludeFromCodeCoverage]
        public static Factory<SqlTableValuedFunctionCall, Builder> Factory
        {
            // Created on first access and reused afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override SqlTableFactor CopyTableFactor(Sequence<ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            // Passing null for name and arguments keeps the current ones, so only the options
            // change.
            return Copy(null, null, options, trackerTokenSource);
        }

        [ExcludeFromCodeCoverage]
        public SqlTableValuedFunctionCall Copy(SqlName name = null, SqlArgumentList argumentList = null, Sequence<ISqlTableFactorOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument means "keep this node's value", so Copy cannot set a member to null.
            SqlTableValuedFunctionCall copy = SqlEmit.Instance.CreateTableValuedFunctionCall(name ?? Name, argumentList ?? ArgumentList, options ?? Options);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through ctx.Apply and a new node is always built from the results.
            return SqlEmit.Instance.CreateTableValuedFunctionCall(ctx.Apply<SqlName>(Name), ctx.Apply<SqlArgumentList>(ArgumentList), ctx.Apply<ISqlTableFactorOption>(Options));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlTableValuedFunctionCall, Builder>
        {
            protected override SqlTableValuedFunctionCall CreateErrorNode(ref LocationInfo location)
            {
                return new SqlTableValuedFunctionCall(ref location);
            }

            protected override SqlTableValuedFunctionCall CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlTableValuedFunctionCall(text);
            }

            public override Builder CreateBuilder(SqlTableValuedFunctionCall node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SqlTableValuedFunctionCall>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(SqlTableValuedFunctionCall node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject below, or members
                // would be read into the wrong positions.
                ctx.Write<SqlName>(node.Name);
                ctx.Write<SqlArgumentList>(node.ArgumentList);
                node.Options.Serialize(ctx);
            }

            protected override SqlTableValuedFunctionCall CreateObject(SerializerContext ctx)
            {
                // Reads Name, then ArgumentList, then the options sequence, through the
                // constructor that skips null validation.
                return new SqlTableValuedFunctionCall((SqlName)ctx.Read(), (SqlArgumentList)ctx.Read(), Sequence<ISqlTableFactorOption>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlTableValuedFunctionCall>
        {
            private BaseBuilder.Member<SqlName> name;
            private BaseBuilder.Member<SqlArgumentList> argumentList;
            private Sequence<ISqlTableFactorOption> options;
            private SequenceBuilder<ISqlTableFactorOption> optionsBuilder;

            public Builder(SqlTableValuedFunctionCall origin = null)
                : base(origin)
            {
                // A builder made from an existing node starts with that node's members;
                // optionsBuilder stays null until OptionsBuilder is first read.
                if (origin is not null)
                {
                    name.Value = origin.Name;
                    argumentList.Value = origin.ArgumentList;
                    options = origin.Options;
                }
            }

            public override int TypeId
            {
                get { return SqlConstants.TableValuedFunctionCall; }
            }

            public SqlName Name
            {
                get { return name.Value; }
                // Null is rejected here, so a name can be replaced but never cleared through the
                // builder.
                set { name.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Name value can't be null."), this); }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlName, TNode, TBuilder>(factory, ref name);
            }

            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                name.SetBuilder((IAstBuilder<SqlName>)builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.name);
            }

            public SqlArgumentList ArgumentList
            {
                get { return argumentList.Value; }
                set { argumentList.SetValue(value ?? throw new ArgumentNullException(nameof(value), "ArgumentList value can't be null."), this); }
            }

            public TBuilder GetArgumentListBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlArgumentList
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlArgumentList, TNode, TBuilder>(factory, ref argumentList);
            }

            public SqlArgumentList.Builder GetArgumentListBuilder()
            {
                // Shortcut that uses the standard SqlArgumentList factory and builder types.
                return GetArgumentListBuilder<SqlArgumentList, SqlArgumentList.Builder>(SqlArgumentList.Factory);
            }

            public void SetArgumentListBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlArgumentList
            {
                argumentList.SetBuilder((IAstBuilder<SqlArgumentList>)builder, this);
            }

            public MemberProxy<SqlArgumentList> GetArgumentListSlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlArgumentList>(this, builder => ref builder.argumentList);
            }

            public SequenceBuilder<ISqlTableFactorOption> OptionsBuilder
            {
                // Created on first use from the current options; BuildImpl prefers its result over
                // the plain options field.
                get { return optionsBuilder ?? (optionsBuilder = CreateSequenceBuilder<ISqlTableFactorOption>(options)); }
            }

            public Sequence<ISqlTableFactorOption> Options
            {
                get { return options; }
                set
                {
                    options = value;
                    SetModified();
                    // Dropping the sequence builder makes the newly assigned options win at build
                    // time instead of earlier builder edits.
                    optionsBuilder = null;
                }
            }

            protected override SqlTableValuedFunctionCall BuildImpl()
            {
                if (Origin is not null)
                {
                    // For each member, a pending sub-builder's result is used if there is one,
                    // otherwise the stored value; if the result is null, Copy keeps the origin's
                    // member.
                    return Origin.Copy(name.GetValue(), argumentList.Builder?.Build() ?? argumentList.Value, optionsBuilder?.Build() ?? options, CopyTrackerToken);
                }
                try
                {
                    // With no origin, a missing member surfaces as ArgumentNullException, which is
                    // turned into the builder's missing-member exception below.
                    return SqlEmit.Instance.TableValuedFunctionCall(name.GetValue(), argumentList.Builder?.Build() ?? argumentList.Value, optionsBuilder?.Build() ?? options);
                }
                catch (ArgumentNullException exception)
                {
                    throw GetMissingMemberException(exception);
                }
            }
        }
    }

    partial class SqlTableValuedFunctionCall : IDynamicGrammarElement
    {
        /// <summary>
        /// Compared case-insensitively, so "OpenJson" matches "OPENJSON".
        /// </summary>
        private HashSet<string> elementsNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) {
            "generate_series",
            "openrowset",
            "STRING_SPLIT",
            "PREDICT",
            "OPENXML",
            "OPENQUERY",
            "OPENJSON"
        };

        public string GetGrammarElement(IElementsContext elementsContext)
        {
            // The returned name is the one written in the source, so a call to openjson returns
            // "openjson", not the set's spelling "OPENJSON".
            var grammarElementName = Name.GetName(NameFormat.Fullname);
            if (!elementsNames.Contains(Name.GetName(NameFormat.Fullname)))
            {
                // Any function name outside the set returns this fixed marker string instead of a
                // name.
                return "IGNORE_GRAMMAR_ELEMENT";
            }
            return grammarElementName;
        }
    }

    /* ISqlReferencedElement interface */
    partial class SqlTableValuedFunctionCall : ISqlReferencedElement
    {
        public ISqlName GetName()
        {
            return Name;
        }
    }

    /* ISqlNodeWithSignatureCall */
    partial class SqlTableValuedFunctionCall : ISqlNodeWithSignatureCall
    {
        public IEnumerable<IParameterExpression> GetParameterExpressions()
        {
            // Exposes the call's arguments directly as its parameter expressions.
            return ArgumentList.Arguments;
        }
    }
}
