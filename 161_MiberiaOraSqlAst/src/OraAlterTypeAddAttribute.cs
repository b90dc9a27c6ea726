/*
 * An immutable syntax-tree node for an Oracle ALTER TYPE ... ADD ATTRIBUTE action. It holds the
 * ADD and ATTRIBUTE keywords, an optional parenthesis pair around a comma-separated list of column
 * definitions, and an optional dependent-handling clause. The member-taking internal constructors
 * check the required members and then chain to protected constructors that store the fields.
 * GetSlot exposes the six children in a fixed order, and the Serializer writes and reads them in
 * that same order. Copy, Replace and Builder.BuildImpl all produce new nodes through
 * OraEmit.Instance rather than changing this one.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast
{
    public class OraAlterTypeAddAttribute : Miberia.AnsiSql.AST.SqlCompound, ISqlAlterStatementAction
    {
        public readonly SqlKeyword Add;
        public readonly SqlKeyword Attribute;
        /// <summary>
        /// Lpar and Rpar are independent options, and no constructor requires both to be present or
        /// both to be absent.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        public readonly Sequence<SqlColumnDefinition,SqlComma> Attributes;
        public readonly Option<SqlPunctuator> Rpar;
        public readonly Option<OraAlterTypeDependentHandling> DependentHandling;
        public const string NodeName = "AlterTypeAddAttribute";

        [ExcludeFromCodeCoverage]
        internal OraAlterTypeAddAttribute(SqlKeyword add, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition,SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling) : this(MemberValidation(add, attribute, attributes)? add: null, attribute, lpar, attributes, rpar, dependentHandling, 0)
        {

        }

        /// <summary>
        /// Only the three non-Option members are checked. Lpar, Rpar and DependentHandling are
        /// Option values and are not tested for null here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlKeyword add, SqlKeyword attribute, Sequence<SqlColumnDefinition,SqlComma> attributes) 
        {
            var notNullMemberName = default(string);
            // The nested conditional reports only the first null in the order Add, Attribute,
            // Attributes. For example, a non-null add with a null attribute yields "Attribute",
            // whatever the value of attributes.
            notNullMemberName = null == add ? "Add": (null == attribute ? "Attribute": (null == attributes ? "Attributes": null));

            if (notNullMemberName != null)
            {
                throw new ArgumentNullException(notNullMemberName, "OraAlterTypeAddAttribute must not contain null members.");
            }

            return true;

        }
        
        /// <summary>
        /// The int parameter only keeps this signature apart from the public-facing constructor.
        /// This constructor does not validate, so callers such as Serializer.CreateObject reach the
        /// fields without the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddAttribute(SqlKeyword add, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition,SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, int __filler) : base(0)
        {
            // Reads the static InitToken, which the static constructor fills from
            // OraLanguageServices.InitToken.
            _ = InitToken;
            this.Add = add;
            this.Attribute = attribute;
            this.Lpar = lpar;
            this.Attributes = attributes;
            this.Rpar = rpar;
            this.DependentHandling = dependentHandling;
        }

        /// <summary>
        /// Follows the same validate-then-chain pattern as the first constructor, but also passes
        /// the source location through to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraAlterTypeAddAttribute(SqlKeyword add, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition,SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(add, attribute, attributes)? add: null, attribute, lpar, attributes, rpar, dependentHandling)
        {

        }
        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddAttribute(ref LocationInfo locationInfo, SqlKeyword add, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition,SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling) : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Add = add;
            this.Attribute = attribute;
            this.Lpar = lpar;
            this.Attributes = attributes;
            this.Rpar = rpar;
            this.DependentHandling = dependentHandling;
        }
        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddAttribute(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal OraAlterTypeAddAttribute(Sequence<PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as the base error flag, so NodeFactory.CreateErrorNode(ref location) yields
        /// a node marked as an error that has no members set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraAlterTypeAddAttribute(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected OraAlterTypeAddAttribute(PlainAtom node) : base(node)
        {
            _ = InitToken;
        }


        /// <summary>
        /// This is the same id that Builder.TypeId returns.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OraConstants.AlterTypeAddAttribute;
            }
        }

        /// <summary>
        /// Slot indexes 0 to 5 follow the field order. Any other index, including a negative one,
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0: return slot.Fill(this.Add);
                case 1: return slot.Fill(this.Attribute);
                case 2: return this.Lpar.Fill(ref slot);
                case 3: return this.Attributes.Fill(ref slot);
                case 4: return this.Rpar.Fill(ref slot);
                case 5: return this.DependentHandling.Fill(ref slot);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// This count must match the cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 6; }
        }

        /// <summary>
        /// Created lazily on first access and cached in the static field below.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<OraAlterTypeAddAttribute, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }

        private static NodeFactory factory;

        /// <summary>
        /// Supplies error nodes built from either a location or raw text, and builders seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory: Factory<OraAlterTypeAddAttribute, Builder>
        {
            protected override OraAlterTypeAddAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTypeAddAttribute(ref location);
            }

            protected override OraAlterTypeAddAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTypeAddAttribute(text);
            }

            public override Builder CreateBuilder(OraAlterTypeAddAttribute node)
            {
                return new Builder(node);
            }
        }




        /// <summary>
        /// A null argument means keep the current value. For lpar and rpar, true inserts the
        /// standard punctuator and false makes the option empty. For example, Copy(lpar: false)
        /// drops the left parenthesis and keeps the others. Add and Attribute are always carried
        /// over.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraAlterTypeAddAttribute Copy(bool? lpar = null, Sequence<SqlColumnDefinition,SqlComma> attributes = null, bool? rpar = null, Option<OraAlterTypeDependentHandling>? dependentHandling = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateAlterTypeAddAttribute(Add, Attribute, lpar.HasValue ? lpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : (Option<SqlPunctuator>)Option.Empty : Lpar, attributes ?? Attributes, rpar.HasValue ? rpar.Value ? (Option<SqlPunctuator>)(SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : (Option<SqlPunctuator>)Option.Empty : Rpar, dependentHandling ?? DependentHandling);
            // Links the new node to this one through the tracker token source, if one is given.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Rebuilds the node from all six children after the context has applied its
            // replacements to each one.
            return OraEmit.Instance.CreateAlterTypeAddAttribute(ctx.Apply(Add), ctx.Apply(Attribute), ctx.Apply(Lpar), ctx.Apply(Attributes), ctx.Apply(Rpar), ctx.Apply(DependentHandling));
        }
        
        /// <summary>
        /// Holds editable state seeded from an optional origin node. BuildImpl either copies that
        /// origin or emits a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder: CompoundBuilder<OraAlterTypeAddAttribute>
        {
                private bool? lpar;
                private Sequence<SqlColumnDefinition,SqlComma> attributes;
                private SequenceBuilder<SqlColumnDefinition,SqlComma> attributesBuilder;
                private bool? rpar;
                private BaseBuilder.Member<OraAlterTypeDependentHandling> dependentHandling;

            public Builder(OraAlterTypeAddAttribute origin = null): base(origin)
            {
                if (null != origin)
                {
                    // When the origin has no Lpar, lpar stays null. Copy reads null as keep, so
                    // the origin's empty option survives.
                    if (origin.Lpar.HasValue)
                    {
                        // Inside this branch HasValue is true, so lpar is set to true.
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.attributes = origin.Attributes;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                    if (origin.DependentHandling.HasValue)
                    {
                        // Assigns Value directly instead of going through the DependentHandling
                        // setter, which calls SetValue with this builder.
                        this.dependentHandling.Value = origin.DependentHandling.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return OraConstants.AlterTypeAddAttribute;
                }
            }

            public bool? Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    this.SetModified();
                }
            }

            public SequenceBuilder<SqlColumnDefinition,SqlComma> AttributesBuilder
            {
                get
                {
                    // Created from the current attributes sequence on first access. Later edits
                    // made through it take precedence in BuildImpl.
                    return this.attributesBuilder ?? (this.attributesBuilder = this.CreateSequenceBuilder(this.attributes));
                }
            }

            public Sequence<SqlColumnDefinition,SqlComma> Attributes
            {
                get
                {
                    return this.attributes;
                }
                set
                {
                    this.attributes = value;
                    this.SetModified();
                    // Discards any sequence builder, so edits made through an earlier builder
                    // cannot override the newly set sequence.
                    this.attributesBuilder = null;
                }
            }

            public bool? Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    this.SetModified();
                }
            }

            public OraAlterTypeDependentHandling DependentHandling
            {
                get { return this.dependentHandling.Value; }
                set { this.dependentHandling.SetValue(value, this); }
            }

            /// <summary>
            /// Stores the sub-builder in the dependentHandling member slot. BuildImpl then prefers
            /// its Build result over a plain Value.
            /// </summary>
            public TBuilder GetDependentHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAlterTypeDependentHandling where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return base.GetBuilder<OraAlterTypeDependentHandling, TNode, TBuilder>(factory, ref this.dependentHandling);
            }

            public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
            {
                return GetDependentHandlingBuilder<OraAlterTypeDependentHandling, OraAlterTypeDependentHandling.Builder>(OraAlterTypeDependentHandling.Factory);
            }

            public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAlterTypeDependentHandling
            {
                this.dependentHandling.SetBuilder(builder, this);
            }

            public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
            {
                // The lambda returns the field by reference, so the proxy reads and writes this
                // builder's own member.
                return CreateMemberProxy(this, (existing) => ref existing.dependentHandling);
            }

            /// <summary>
            /// For each member, a pending sub-builder result wins over the stored value:
            /// attributesBuilder over attributes, and dependentHandling.Builder over
            /// dependentHandling.Value.
            /// </summary>
            protected override OraAlterTypeAddAttribute BuildImpl()
            {
                if (null != this.Origin)
                {
                    // Null lpar and rpar flags pass through to Copy and leave the origin's
                    // parentheses unchanged. Dependent handling is wrapped with Option.New before
                    // being passed on.
                    return this.Origin.Copy(this.lpar, this.attributesBuilder?.Build() ?? this.attributes, this.rpar, Zenletia.Common.AST.Option.New(this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value), this.CopyTrackerToken);
                }
                try 
                {
                    // Without an origin there are no keyword values to reuse, so OraEmit supplies
                    // the node and attaches the builder's comments.
                    return OraEmit.Instance.AlterTypeAddAttribute(this.lpar, this.attributesBuilder?.Build() ?? this.attributes, this.rpar, this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value, this.Comments);
                }
                catch(System.ArgumentNullException exc)
                {
                    // Turns a null-member failure from OraEmit into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(exc);
                }
            }
        }
        /// <summary>
        /// Registered through MEF as an ISerializerDelegate and identified by uniqueKey.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraAlterTypeAddAttribute>
        {
            public override long Key 
            { 
                get 
				{ 
					return OraAlterTypeAddAttribute.uniqueKey;
				}
			}
            
            protected override void WriteChildren(OraAlterTypeAddAttribute node, SerializerContext ctx)
            {
                // The write order must match the read order in CreateObject: Add, Attribute, Lpar,
                // Attributes, Rpar, DependentHandling.
                ctx.Write(node.Add);
                ctx.Write(node.Attribute);
                node.Lpar.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.DependentHandling.Serialize(ctx);
            }

            protected override OraAlterTypeAddAttribute CreateObject(SerializerContext ctx)
            {
                // The C# language evaluates the ctx.Read arguments left to right, which keeps them
                // in step with WriteChildren. The filler constructor skips MemberValidation.
                return new OraAlterTypeAddAttribute((SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<SqlPunctuator>.Read(ctx), Sequence<SqlColumnDefinition,SqlComma>.Read(ctx), Option<SqlPunctuator>.Read(ctx), Option<OraAlterTypeDependentHandling>.Read(ctx), 0);
            }

		}
        /// <summary>
        /// The Serializer returns this constant as its Key.
        /// </summary>
        const long uniqueKey = 639276723778307645; //Miberia.Ora.Sql.Ast.OraAlterTypeAddAttribute

        /// <summary>
        /// Copies OraLanguageServices.InitToken into InitToken before any instance is created.
        /// </summary>
        static OraAlterTypeAddAttribute()
        {
            InitToken = OraLanguageServices.InitToken;
        }

        private static readonly Nil InitToken;

        /// <summary>
        /// Every instance reports the shared Oracle language services.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { 
            get {
                return OraLanguageServices.Instance;
            }
        }
    }

}
