/*
 * Defines two syntax-tree node types for Oracle PL/SQL. One is a nested function definition made
 * of a routine heading, a sequence of property clauses and an optional routine body; the other is
 * a function description item holding either a keyword or a result cache clause. Each type checks
 * its required members in its internal constructors, exposes its children as numbered slots, and
 * copies itself by replacing only the members passed in. Each also rebuilds itself through a
 * replacer context and round-trips through a serializer keyed by a constant. A mutable Builder
 * copies an existing origin node or creates a new one through OraEmit.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;

using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Declaration of a nested pl sql function definition.
    /// </summary>
    [GrammarElement("NESTED FUNCTION", true, false)]
    [Category("DDL Content", true, false)]
    public class OraPlFunctionDefinition : OraPlRoutineElement, ISqlStatement, ISqlFunctionDefinition, ISqlEmbeddedObjectDefinition, ISqlCodeUnit, IOraTypeDeclElement
    {
        /// <summary>
        /// Names of the node.
        /// </summary>
        public const string NodeName = "PlFunctionDefinition";

        /// <summary>
        /// Created on first read of the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Returned as the serializer Key, so it identifies this node type in serialized data and
        /// must not change or be shared with another type.
        /// </summary>
        private const long uniqueKey = 639276723780401456L;

        /// <inheritdoc />
        public ISet<ElementKind?> ValidParentTypes
        {
            // Builds a new ImmutableHashSet on each call whose only allowed parent is
            // CreatePackageBody. Callers that try to Add through the ISet interface get
            // NotSupportedException rather than changing the set.
            get
            {
                var validParentTypes = ImmutableHashSet.Create<ElementKind?>();

                //For Oracle
                validParentTypes = validParentTypes.Add(ElementKind.CreatePackageBody);

                return validParentTypes;
            }
        }
        /// <summary>
        /// Gets the PlFunctionDefinition statement parameters
        /// </summary>
        public IEnumerable<ITypedParameter> StatementParameters => this.Heading.ParametersList.Value?.ParametersDeclarionList;

        /// <inheritdoc />
        public string CodeUnitCategory => "FUNCTION";

        /// <summary>
        /// Gets the statement's name
        /// </summary>
        /// <returns>Returns the statement's name</returns>
        public ISqlName GetName()
        {
            // The null-conditional access returns null instead of throwing when the heading is
            // absent.
            return this.Heading?.Name;
        }

        /// <summary>
        /// Gets the element kind of the statement
        /// </summary>
        /// <returns>Returns the element kind</returns>
        public ElementKind GetElementKind()
        {
            // Always reports a package-body function, whatever the contents. This matches the
            // single parent kind allowed in ValidParentTypes.
            return ElementKind.CreatePackageBodyFunction;
        }

        /// <inheritdoc />
        public override OraPlFunctionHeading GetHeading()
        {
            // Narrows the stored OraPlRoutineHeading by a direct cast, so a heading of another
            // subtype makes this throw InvalidCastException.
            return (OraPlFunctionHeading)this.Heading;
        }

        /// <summary>
        /// The ternary always yields heading, because MemberValidation either throws or returns
        /// true. It exists so the null checks run before the chained base constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody)
            : this(MemberValidation(heading, properties) ? heading : null, properties, routineBody, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties)
        {
            // Heading is checked before properties, so when both are null the exception names only
            // "Heading". The routine body is an Option and is not checked.
            string missingMember = heading is null ? "Heading" : properties is null ? "Properties" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlFunctionDefinition must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// Does no validation; the int argument only tells this overload apart from the internal
        /// one. The serializer's CreateObject calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody, int __filler)
            : base(heading, properties, routineBody, 0)
        {
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also records the source
        /// location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDefinition(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(heading, properties) ? heading : null, properties, routineBody)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDefinition(ref LocationInfo locationInfo, OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody> routineBody)
            : base(ref locationInfo, heading, properties, routineBody)
        {
        }

        /// <summary>
        /// Creates a node flagged by isError, without members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDefinition(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Used by NodeFactory to create an error node from raw text atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDefinition(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Used by NodeFactory to create an error node from a location alone; it passes true as the
        /// error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDefinition(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDefinition(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Same constant as Builder.TypeId, which ties the node and its builder to one type id.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlFunctionDefinition;

        /// <summary>
        /// Slot order is heading, properties, body, and it must stay in step with SlotCount,
        /// Replace and the serializer. For example, index 1 fills from Properties and index 3
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    // The heading is cast to ICompound so the slot can hold it as a single
                    // compound child.
                    return slot.Fill((ICompound)this.Heading);
                case 1:
                    return this.Properties.Fill(ref slot);
                case 2:
                    return this.RoutineBody.Fill(ref slot);
                default:
                    // Any index other than 0, 1 or 2 ends here.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 3;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlFunctionDefinition, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Forwards the base class's copy request to the typed Copy, so copying through the base
        /// type still yields this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override OraPlRoutineElement CopyPlRoutineElement(OraPlRoutineHeading heading, Sequence<IOraPropertyClause> properties, Option<SqlRoutineBody>? routineBody, ICopyTrackerTokenSource trackerTokenSource)
        {
            return this.Copy(heading, properties, routineBody, trackerTokenSource);
        }

        /// <summary>
        /// A null argument means "keep this node's value", so Copy cannot clear the heading or
        /// properties. Passing an Option with no value, rather than null, does replace an existing
        /// body with none.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlFunctionDefinition Copy(OraPlRoutineHeading heading = null, Sequence<IOraPropertyClause> properties = null, Option<SqlRoutineBody>? routineBody = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Each ?? falls back to the current member. For example, Copy(properties: p) keeps
            // Heading and RoutineBody and uses p.
            OraPlFunctionDefinition copy = OraEmit.Instance.CreatePlFunctionDefinition(heading ?? this.Heading, properties ?? this.Properties, routineBody ?? this.RoutineBody);
            // Links the new node to this one through the optional tracker token source, so the
            // copy can be traced back.
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Runs the replacer over each of the three children in slot order and builds a new
            // node from the results.
            return OraEmit.Instance.CreatePlFunctionDefinition(ctx.Apply<OraPlRoutineHeading>(this.Heading), ctx.Apply<IOraPropertyClause>(this.Properties), ctx.Apply<SqlRoutineBody>(this.RoutineBody));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlFunctionDefinition, Builder>
        {
            /// <summary>
            /// Error node built from a location only; it carries no heading, properties or body.
            /// </summary>
            protected override OraPlFunctionDefinition CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlFunctionDefinition(ref location);
            }

            protected override OraPlFunctionDefinition CreateErrorNode(Sequence<PlainAtom> text)
            {
                // Error node that keeps the raw text it was parsed from.
                return new OraPlFunctionDefinition(text);
            }

            public override Builder CreateBuilder(OraPlFunctionDefinition node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlFunctionDefinition>
        {
            /// <summary>
            /// Serializer lookup relies on this key being unique per node type.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Children are written in slot order. CreateObject must read them back in exactly this
            /// order: heading, then properties, then body.
            /// </summary>
            protected override void WriteChildren(OraPlFunctionDefinition node, SerializerContext ctx)
            {
                ctx.Write<OraPlRoutineHeading>(node.Heading);
                node.Properties.Serialize(ctx);
                node.RoutineBody.Serialize(ctx);
            }

            protected override OraPlFunctionDefinition CreateObject(SerializerContext ctx)
            {
                // Reads the three children in write order and calls the non-validating
                // constructor.
                return new OraPlFunctionDefinition((OraPlRoutineHeading)ctx.Read(), Sequence<IOraPropertyClause>.Read(ctx), Option<SqlRoutineBody>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlFunctionDefinition>
        {
            /// <summary>
            /// A Member holds either a finished value or a nested builder for that child.
            /// </summary>
            private BaseBuilder.Member<OraPlRoutineHeading> heading;
            private Sequence<IOraPropertyClause> properties;
            /// <summary>
            /// Created lazily from properties. Once it exists, BuildImpl takes its Build output
            /// over the properties field.
            /// </summary>
            private SequenceBuilder<IOraPropertyClause> propertiesBuilder;
            private BaseBuilder.Member<SqlRoutineBody> routineBody;

            public Builder(OraPlFunctionDefinition origin = null)
                : base(origin)
            {
                // The body is copied only when the origin has one, so the member stays empty for a
                // body-less origin.
                if (origin is not null)
                {
                    this.heading.Value = origin.Heading;
                    this.properties = origin.Properties;
                    if (origin.RoutineBody.HasValue)
                    {
                        this.routineBody.Value = origin.RoutineBody.Value;
                    }
                }
            }

            public override int TypeId => OraConstants.PlFunctionDefinition;

            public OraPlRoutineHeading Heading
            {
                get => this.heading.Value;
                // The heading is required, so null is rejected here rather than at build time.
                set => this.heading.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Heading value can't be null."), this);
            }

            public TBuilder GetHeadingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraPlRoutineHeading
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Gets or creates a nested builder for the heading through the given factory and
                // stores it in the heading member by reference.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OraPlRoutineHeading, TNode, TBuilder>(factory, ref this.heading);
            }

            public void SetHeadingBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : OraPlRoutineHeading
            {
                this.heading.SetBuilder((IAstBuilder<OraPlRoutineHeading>)builder, this);
            }

            public MemberProxy<OraPlRoutineHeading> GetHeadingSlot()
            {
                // The proxy reaches the heading field by reference, so edits through it change
                // this builder's own member.
                return BaseBuilder.CreateMemberProxy<Builder, OraPlRoutineHeading>(this, builder => ref builder.heading);
            }

            /// <summary>
            /// Seeded from the properties value current at first access; later edits go into this
            /// builder.
            /// </summary>
            public SequenceBuilder<IOraPropertyClause> PropertiesBuilder => this.propertiesBuilder ??= this.CreateSequenceBuilder<IOraPropertyClause>(this.properties);

            public Sequence<IOraPropertyClause> Properties
            {
                get => this.properties;
                set
                {
                    // Replacing the value drops any existing sequence builder. Otherwise BuildImpl
                    // would build the stale builder and ignore the new value.
                    this.properties = value;
                    this.SetModified();
                    this.propertiesBuilder = null;
                }
            }

            public SqlRoutineBody RoutineBody
            {
                get => this.routineBody.Value;
                // No null check here, because the routine body is optional.
                set => this.routineBody.SetValue(value, this);
            }

            public TBuilder GetRoutineBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlRoutineBody
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<SqlRoutineBody, TNode, TBuilder>(factory, ref this.routineBody);
            }

            public void SetRoutineBodyBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlRoutineBody
            {
                this.routineBody.SetBuilder((IAstBuilder<SqlRoutineBody>)builder, this);
            }

            public MemberProxy<SqlRoutineBody> GetRoutineBodySlot()
            {
                return BaseBuilder.CreateMemberProxy<Builder, SqlRoutineBody>(this, builder => ref builder.routineBody);
            }

            /// <summary>
            /// Nested builders are resolved before their stored values in both branches, so pending
            /// edits in a child builder take effect.
            /// </summary>
            protected override OraPlFunctionDefinition BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // With an origin, the node is rebuilt through Copy, which keeps the origin's
                    // location and copy tracking. The body is wrapped with Option.New, so a null
                    // body becomes an empty Option rather than "keep the origin's body".
                    return this.Origin.Copy(
                        this.heading.GetValue(),
                        this.propertiesBuilder?.Build() ?? this.properties,
                        Option.New<SqlRoutineBody>(this.routineBody.Builder?.Build() ?? this.routineBody.Value),
                        this.CopyTrackerToken);
                }

                // Without an origin, a null required member makes OraEmit throw
                // ArgumentNullException. The catch turns it into this builder's missing-member
                // exception.
                try
                {
                    return OraEmit.Instance.PlFunctionDefinition(
                        this.heading.GetValue(),
                        this.propertiesBuilder?.Build() ?? this.properties,
                        this.routineBody.Builder?.Build() ?? this.routineBody.Value);
                }
                catch (ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }

    /// <summary>
    /// Declaration of a pl sql function description item, either a keyword or a result cache clause.
    /// </summary>
    public class OraPlFunctionDescriptionItem : OraCompound
    {
        /// <summary>
        /// The keyword or result cache clause of the item.
        /// </summary>
        public readonly Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> KeywordOrResultClause;

        /// <summary>
        /// Names of the node.
        /// </summary>
        public const string NodeName = "PlFunctionDescriptionItem";

        /// <summary>
        /// Lazily created by the Factory property and reused after that.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Serializer key for this node type; it must differ from the key of every other node type.
        /// </summary>
        private const long uniqueKey = 639276723780403523L;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause)
        {
            // A Choice with no selected value counts as missing.
            string missingMember = keywordOrResultClause.Value is null ? "KeywordOrResultClause" : null;
            if (missingMember != null)
            {
                throw new ArgumentNullException(missingMember, "OraPlFunctionDescriptionItem must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// MemberValidation always returns true or throws, so the ternary always passes
        /// keywordOrResultClause on after checking it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDescriptionItem(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause) : this(MemberValidation(keywordOrResultClause) ? keywordOrResultClause : default, 0) { }

        [ExcludeFromCodeCoverage]
        internal OraPlFunctionDescriptionItem(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordOrResultClause) ? keywordOrResultClause : default) { }

        /// <summary>
        /// The int argument only tells this overload apart. The serializer uses it to skip
        /// validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDescriptionItem(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause, int __filler)
            : base(0)
        {
            this.KeywordOrResultClause = keywordOrResultClause;
        }

        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDescriptionItem(ref LocationInfo locationInfo, Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause)
            : base(ref locationInfo, false)
        {
            this.KeywordOrResultClause = keywordOrResultClause;
        }

        /// <summary>
        /// Error-node constructor that leaves KeywordOrResultClause at its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDescriptionItem(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDescriptionItem(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraPlFunctionDescriptionItem(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        [ExcludeFromCodeCoverage]
        protected OraPlFunctionDescriptionItem(PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.PlFunctionDescriptionItem;

        /// <summary>
        /// Only slot 0 exists and it holds the choice; any other index throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
            {
                return this.KeywordOrResultClause.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;

        [ExcludeFromCodeCoverage]
        public static Factory<OraPlFunctionDescriptionItem, Builder> Factory => factory ??= new NodeFactory();

        /// <summary>
        /// Unlike the definition's Copy, the "keep current" signal is a default Choice. A choice
        /// whose Kind is default falls back to this node's value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraPlFunctionDescriptionItem Copy(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause = default, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // For example, Copy() with no arguments reuses KeywordOrResultClause, while a choice
            // with a set Kind replaces it.
            OraPlFunctionDescriptionItem copy = OraEmit.Instance.CreatePlFunctionDescriptionItem(keywordOrResultClause.Kind == default ? this.KeywordOrResultClause : keywordOrResultClause);
            this.TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Lets the replacer rewrite whichever alternative the choice currently holds.
            return OraEmit.Instance.CreatePlFunctionDescriptionItem(ctx.Apply<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause>(this.KeywordOrResultClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraPlFunctionDescriptionItem, Builder>
        {
            protected override OraPlFunctionDescriptionItem CreateErrorNode(ref LocationInfo location)
            {
                return new OraPlFunctionDescriptionItem(ref location);
            }

            protected override OraPlFunctionDescriptionItem CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraPlFunctionDescriptionItem(text);
            }

            public override Builder CreateBuilder(OraPlFunctionDescriptionItem node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraPlFunctionDescriptionItem>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(OraPlFunctionDescriptionItem node, SerializerContext ctx)
            {
                // Writes the choice as a single child, which CreateObject reads back.
                node.KeywordOrResultClause.Serialize(ctx);
            }

            protected override OraPlFunctionDescriptionItem CreateObject(SerializerContext ctx)
            {
                return new OraPlFunctionDescriptionItem(Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause>.Read(ctx), 0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraPlFunctionDescriptionItem>
        {
            /// <summary>
            /// The plain value is used unless keywordOrResultClauseBuilder has been created.
            /// </summary>
            private Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClause;
            private ChoiceBuilder<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> keywordOrResultClauseBuilder;

            public Builder(OraPlFunctionDescriptionItem origin = null)
                : base(origin)
            {
                if (origin is not null)
                {
                    this.keywordOrResultClause = origin.KeywordOrResultClause;
                }
            }

            public override int TypeId => OraConstants.PlFunctionDescriptionItem;

            /// <summary>
            /// Seeded from the current choice on first access; BuildImpl then prefers this
            /// builder's result.
            /// </summary>
            public ChoiceBuilder<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> KeywordOrResultClauseBuilder =>
                this.keywordOrResultClauseBuilder ??= this.CreateChoiceBuilder<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause>(this.keywordOrResultClause);

            public Choice<OraPlFunctionDescriptionKeyword, OraPlResultCacheClause> KeywordOrResultClause
            {
                get => this.keywordOrResultClause;
                set
                {
                    // The empty-value check applies only without an origin. With an origin, an
                    // empty choice is accepted, and Copy may fall back to the origin's value when
                    // its Kind is default.
                    if (this.Origin is null && value.Value is null)
                    {
                        throw new ArgumentNullException(nameof(value), "KeywordOrResultClause value can't be null.");
                    }
                    this.keywordOrResultClause = value;
                    this.SetModified();
                    // Dropped so the newly assigned value is not overwritten by a stale builder at
                    // build time.
                    this.keywordOrResultClauseBuilder = null;
                }
            }

            /// <summary>
            /// Any pending choice builder is built and written back into the field before the node
            /// is copied or created.
            /// </summary>
            protected override OraPlFunctionDescriptionItem BuildImpl()
            {
                if (this.Origin is not null)
                {
                    // Writing the builder's result back keeps the field in step with what is
                    // built.
                    if (this.keywordOrResultClauseBuilder is not null)
                    {
                        this.keywordOrResultClause = this.keywordOrResultClauseBuilder.Build();
                    }
                    return this.Origin.Copy(this.keywordOrResultClause, this.CopyTrackerToken);
                }

                try
                {
                    if (this.keywordOrResultClauseBuilder is not null)
                    {
                        this.keywordOrResultClause = this.keywordOrResultClauseBuilder.Build();
                    }
                    // A missing choice value surfaces as ArgumentNullException from OraEmit and is
                    // rethrown below as a missing-member error.
                    return OraEmit.Instance.PlFunctionDescriptionItem(this.keywordOrResultClause);
                }
                catch (ArgumentNullException exception)
                {
                    throw this.GetMissingMemberException(exception);
                }
            }
        }
    }
}
