/*
 * Represents a parsed DECLARE CURSOR statement as an immutable syntax node with six children: the
 * optional DECLARE and FOR keywords, the required cursor name, optional cursor properties, the
 * optional query-or-name the cursor reads from, and an optional updatability clause. The same
 * child order drives GetSlot, the Serializer's write and read, Copy and Replace, so reordering one
 * means reordering all of them. Nodes are made through SqlEmit, either directly, through Copy on
 * an existing node, or through the nested Builder, whose BuildImpl picks between those paths
 * depending on whether it started from an existing node. NodeFactory supplies builders and error
 * nodes for input that could not be parsed.
 */
using System;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.Assessment.AssessmentMode.Attributes;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.AST
{
    [GrammarElement("DECLARE CURSOR", true, false)]
    [Category("Statement - Cursors", true, false)]
    public class SqlCursorDeclare : SqlStat, ISqlDeclarationItem, ISqlCursor
    {
        /// <summary>
        /// DECLARE and FOR are stored as optional keywords, but Copy and the Builder treat them as
        /// on/off flags that map to Keyword.Declare and Keyword.For.
        /// </summary>
        public readonly Option<SqlKeyword> Declare;
        /// <summary>
        /// The only child that is not optional; the non-error constructors reach it through
        /// MemberValidation, which rejects null.
        /// </summary>
        public readonly SqlName CursorName;
        public readonly Option<SqlCursorProperties> CursorProperties;
        public readonly Option<SqlKeyword> For;
        public readonly Option<SqlCursorSetQueryOrName> SetQueryOrName;
        public readonly Option<SqlUpdatabilityClause> UpdatabilityClause;

        /// <summary>
        /// Reads Expr from the FOR part, so SetQueryOrName must hold a value when this is called;
        /// the result is either a query or the name of one.
        /// </summary>
        public Choice<ISqlQuery, SqlName> getExpr()
        {
            return SetQueryOrName.Value.Expr;
        }
        public const string NodeName = "CursorDeclare";

        /// <summary>
        /// Created on first read of the Factory property and then reused for every later read.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Identifies this node type to the serializer and must stay distinct from the key of every
        /// other serialized node type.
        /// </summary>
        private const long uniqueKey = 639276723485446976L;

        public string CodeUnitCategory => "CURSORS";

        public ElementKind GetElementKind() => ElementKind.DeclareCursor;
        public ISqlName GetName() => CursorName;

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlName cursorName)
        {
            // Throws rather than returning false, so the ternary in the constructor chains below
            // either passes declare through unchanged or stops construction before any field is
            // set.
            if (cursorName is null) throw new ArgumentNullException(nameof(CursorName), $"SqlCursorDeclare must not contain null members.");
            // Always true, so that the check can run inside a constructor-chaining argument, where
            // ordinary statements are not allowed.
            return true;
        }

        /// <summary>
        /// Runs the null check on cursorName, then passes 0 as the filler argument to select the
        /// protected constructor that has no source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause) : this(MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause, 0) { }

        /// <summary>
        /// Same check as the overload above, but keeps the source location by chaining to the
        /// location-taking constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SqlCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(cursorName) ? declare : default, cursorName, cursorProperties, @for, setQueryOrName, updatabilityClause) { }

        /// <summary>
        /// The unused filler parameter only separates this signature from the others; it does no
        /// null check, which is why the Serializer can call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SqlCursorDeclare(Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause,  int __filler)
            : base(0)
        {
            Declare = declare;
            CursorName = cursorName;
            CursorProperties = cursorProperties;
            For = @for;
            SetQueryOrName = setQueryOrName;
            UpdatabilityClause = updatabilityClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCursorDeclare(ref LocationInfo locationInfo, Option<SqlKeyword> declare, SqlName cursorName, Option<SqlCursorProperties> cursorProperties, Option<SqlKeyword> @for, Option<SqlCursorSetQueryOrName> setQueryOrName, Option<SqlUpdatabilityClause> updatabilityClause)
            : base(ref locationInfo, false)
        {
            Declare = declare;
            CursorName = cursorName;
            CursorProperties = cursorProperties;
            For = @for;
            SetQueryOrName = setQueryOrName;
            UpdatabilityClause = updatabilityClause;
        }

        [ExcludeFromCodeCoverage]
        protected SqlCursorDeclare(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorDeclare(Sequence<PlainAtom> text) : base(text) { }
        [ExcludeFromCodeCoverage]
        protected internal SqlCursorDeclare(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
        [ExcludeFromCodeCoverage]
        protected SqlCursorDeclare(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType => SqlConstants.CursorDeclare;

        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slots follow the statement's text order, so a visitor walking indexes 0 to 5 sees
            // DECLARE, name, properties, FOR, query-or-name, updatability; an absent optional
            // child is filled through its Option.
            switch (index)
            {
                case 0:
                    {
                        return Declare.Fill(ref slot);
                    }
            
                case 1:
                    {
                        // The name is always present, so it goes into the slot directly instead of
                        // through an Option.
                        return slot.Fill(CursorName);
                    }
            
                case 2:
                    {
                        return CursorProperties.Fill(ref slot);
                    }
            
                case 3:
                    {
                        return For.Fill(ref slot);
                    }
            
                case 4:
                    {
                        return SetQueryOrName.Fill(ref slot);
                    }
            
                case 5:
                    {
                        return UpdatabilityClause.Fill(ref slot);
                    }
            
                default:
                    // Any index outside 0 to 5 throws; that range must match SlotCount.
                    throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;

        [ExcludeFromCodeCoverage]
        public static Factory<SqlCursorDeclare, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Null arguments keep this node's current children. For DECLARE and FOR, true sets the
        /// keyword and false removes it; for example Copy(declare: false) gives the same cursor
        /// without DECLARE. Passing an empty Option for the other optional members removes that
        /// child.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SqlCursorDeclare Copy(bool? declare = null, SqlName cursorName = null, Option<SqlCursorProperties>? cursorProperties = null, bool? @for = null, Option<SqlCursorSetQueryOrName>? setQueryOrName = null, Option<SqlUpdatabilityClause>? updatabilityClause = null, ICopyTrackerTokenSource trackerTokenSource = null)

        {
            SqlCursorDeclare ret = SqlEmit.Instance.CreateCursorDeclare(@declare.HasValue ? @declare.Value ? Keyword.Declare : Option.Empty : this.Declare, cursorName ?? this.CursorName, cursorProperties.HasValue ? cursorProperties.Value : this.CursorProperties, @for.HasValue ? @for.Value ? Keyword.For : Option.Empty : this.For, setQueryOrName.HasValue ? setQueryOrName.Value : this.SetQueryOrName, updatabilityClause.HasValue ? updatabilityClause.Value : this.UpdatabilityClause);
            // Records the relation between this node and the copy, using the tracker token source
            // when one is given.
            TrackCopy(ret, trackerTokenSource);
            return ret;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies the replacer to every child in slot order and rebuilds the node from the
            // results, so a replacement anywhere below shows up in a new parent.
            return SqlEmit.Instance.CreateCursorDeclare(ctx.Apply(this.Declare), ctx.Apply(this.CursorName), ctx.Apply(this.CursorProperties), ctx.Apply(this.For), ctx.Apply(this.SetQueryOrName), ctx.Apply(this.UpdatabilityClause));
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SqlCursorDeclare, Builder>
        {
            protected override SqlCursorDeclare CreateErrorNode(ref LocationInfo location)
            {
                // Builds a location-only error node through the constructor that passes isError as
                // true.
                return new SqlCursorDeclare(ref location);
            }

            protected override SqlCursorDeclare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SqlCursorDeclare(text);
            }

            public override Builder CreateBuilder(SqlCursorDeclare node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a serializer that composes parts can
        /// find it by Key without a direct reference.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<SqlCursorDeclare>
        {
            public override long Key => uniqueKey;

            protected override void WriteChildren(SqlCursorDeclare node, SerializerContext ctx)
            {
                // Write order must match the read order in CreateObject exactly; the name is
                // written as a plain node because it cannot be absent.
                node.Declare.Serialize(ctx);
                ctx.Write(node.CursorName);
                node.CursorProperties.Serialize(ctx);
                node.For.Serialize(ctx);
                node.SetQueryOrName.Serialize(ctx);
                node.UpdatabilityClause.Serialize(ctx);
            }

            protected override SqlCursorDeclare CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them and uses the filler
                // constructor, which does not run MemberValidation.
                return new SqlCursorDeclare(Option<SqlKeyword>.Read(ctx), (SqlName)ctx.Read(), Option<SqlCursorProperties>.Read(ctx), Option<SqlKeyword>.Read(ctx), Option<SqlCursorSetQueryOrName>.Read(ctx), Option<SqlUpdatabilityClause>.Read(ctx),  0);
            }
        }

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SqlCursorDeclare>
        {
            public Builder(SqlCursorDeclare origin = null) : base(origin)
            {
                // Without an origin every member starts unset, and BuildImpl goes through
                // SqlEmit.CursorDeclare instead of Copy.
                if (origin != null)
                {
                    if (origin.Declare.HasValue)
                    {
                        // Only a present keyword is recorded, as true; an absent one leaves the
                        // flag null, which Copy reads as keep the origin's value, so the result is
                        // the same empty keyword.
                        this.declare = origin.Declare.HasValue;
                    }
                    this.cursorName.Value = origin.CursorName;
                    if (origin.CursorProperties.HasValue)
                    {
                        this.cursorProperties.Value = origin.CursorProperties.Value;
                    }
                    if (origin.For.HasValue)
                    {
                        this.@for = origin.For.HasValue;
                    }
                    if (origin.SetQueryOrName.HasValue)
                    {
                        this.setQueryOrName.Value = origin.SetQueryOrName.Value;
                    }
                    if (origin.UpdatabilityClause.HasValue)
                    {
                        this.updatabilityClause.Value = origin.UpdatabilityClause.Value;
                    }
                }
            }

            public override int TypeId => SqlConstants.CursorDeclare;

            bool? declare;
            /// <summary>
            /// Null leaves the keyword as it is when copying from an origin; true or false sets or
            /// clears it. Every change marks the builder modified.
            /// </summary>
            public bool? Declare
            {
                get { return declare; }
                set
                {
                    declare = value;
                    SetModified();
                }
            }

            Member<SqlName> cursorName;
            public SqlName CursorName
            {
                get { return cursorName.Value; }
                // Unlike the other members, the name cannot be cleared; null throws at once
                // instead of failing later in BuildImpl.
                set { cursorName.SetValue(value ?? throw new ArgumentNullException("value", "CursorName value can't be null."), this); }
            }

            public TBuilder GetCursorNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref cursorName);
            }

            public void SetCursorNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                cursorName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetCursorNameSlot()
            {
                // The proxy reaches the field by reference, so writes through it change this
                // builder's member directly.
                return CreateMemberProxy<Builder, SqlName>(this, builder => ref builder.cursorName);
            }

            Member<SqlCursorProperties> cursorProperties;
            public SqlCursorProperties CursorProperties
            {
                get { return cursorProperties.Value; }
                // Unlike CursorName, null is accepted here and leaves the optional child empty.
                set { cursorProperties.SetValue(value, this); }
            }

            public TBuilder GetCursorPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref cursorProperties);
            }

            /// <summary>
            /// Shortcut that uses the properties node's own factory for the child builder.
            /// </summary>
            public SqlCursorProperties.Builder GetCursorPropertiesBuilder()
            {
                return GetCursorPropertiesBuilder(SqlCursorProperties.Factory);
            }

            public void SetCursorPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorProperties
            {
                cursorProperties.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorProperties> GetCursorPropertiesSlot()
            {
                return CreateMemberProxy<Builder, SqlCursorProperties>(this, builder => ref builder.cursorProperties);
            }

            bool? @for;
            public bool? For
            {
                get { return @for; }
                set
                {
                    @for = value;
                    SetModified();
                }
            }

            Member<SqlCursorSetQueryOrName> setQueryOrName;
            public SqlCursorSetQueryOrName SetQueryOrName
            {
                get { return setQueryOrName.Value; }
                set { setQueryOrName.SetValue(value, this); }
            }

            public TBuilder GetSetQueryOrNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlCursorSetQueryOrName where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref setQueryOrName);
            }

            public SqlCursorSetQueryOrName.Builder GetSetQueryOrNameBuilder()
            {
                return GetSetQueryOrNameBuilder(SqlCursorSetQueryOrName.Factory);
            }

            public void SetSetQueryOrNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlCursorSetQueryOrName
            {
                setQueryOrName.SetBuilder(builder, this);
            }

            public MemberProxy<SqlCursorSetQueryOrName> GetSetQueryOrNameSlot()
            {
                return CreateMemberProxy<Builder, SqlCursorSetQueryOrName>(this, builder => ref builder.setQueryOrName);
            }

            Member<SqlUpdatabilityClause> updatabilityClause;
            public SqlUpdatabilityClause UpdatabilityClause
            {
                get { return updatabilityClause.Value; }
                set { updatabilityClause.SetValue(value, this); }
            }

            public TBuilder GetUpdatabilityClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlUpdatabilityClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref updatabilityClause);
            }

            public SqlUpdatabilityClause.Builder GetUpdatabilityClauseBuilder()
            {
                return GetUpdatabilityClauseBuilder(SqlUpdatabilityClause.Factory);
            }

            public void SetUpdatabilityClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlUpdatabilityClause
            {
                updatabilityClause.SetBuilder(builder, this);
            }

            public MemberProxy<SqlUpdatabilityClause> GetUpdatabilityClauseSlot()
            {
                return CreateMemberProxy<Builder, SqlUpdatabilityClause>(this, builder => ref builder.updatabilityClause);
            }

            /// <summary>
            /// Each child builder that exists is built and wins over the stored value, so edits
            /// made through a child builder are not lost.
            /// </summary>
            protected override SqlCursorDeclare BuildImpl()
            {
                if (this.Origin != null)
                {
                    // With an origin, Copy keeps every member the builder left unset as it was in
                    // the origin node.
                    return this.Origin.Copy(declare, this.cursorName.GetValue(), this.cursorProperties.Builder?.Build() ?? this.cursorProperties.Value, @for, this.setQueryOrName.Builder?.Build() ?? this.setQueryOrName.Value, this.updatabilityClause.Builder?.Build() ?? this.updatabilityClause.Value, this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return SqlEmit.Instance.CursorDeclare(
                            cursorName: this.cursorName.GetValue(), declare: declare, cursorProperties: this.cursorProperties.Builder?.Build() ?? this.cursorProperties.Value, @for: @for, setQueryOrName: this.setQueryOrName.Builder?.Build() ?? this.setQueryOrName.Value, updatabilityClause: this.updatabilityClause.Builder?.Build() ?? this.updatabilityClause.Value, comments: this.Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from SqlEmit, for example because CursorName
                        // was never set, is rethrown as the builder's missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
    }
}
