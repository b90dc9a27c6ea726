/*
 * Defines the syntax-tree node for a MODIFY ATTRIBUTE action in an ALTER TYPE statement, together
 * with its factory, serializer and builder. The node holds the two keywords, optional parentheses
 * around a comma-separated list of column definitions, and an optional dependent-handling clause.
 * The internal constructors reject null keywords and a null list before storing the fields. Copy
 * and Replace produce new nodes through OraEmit. The Builder keeps pending changes, including
 * nested builders for the list and for the dependent handling, and turns them into a node in
 * BuildImpl. The serializer writes the six children and reads them back in the same fixed order.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using Zenletia.Common;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// Its child fields are readonly, and the node can appear wherever an ISqlAlterStatementAction
    /// is expected.
    /// </summary>
    public class OraAlterTypeModifyAttribute : SqlCompound, ISqlAlterStatementAction, ISqlCompound, ICompound, IAst, IVisitable<IAst>, ILocatable, ISql
    {
        
        public readonly SqlKeyword Modify;
        
        public readonly SqlKeyword Attribute;
        
        /// <summary>
        /// Lpar and Rpar are Options that are empty when the parentheses are absent; Copy and the
        /// Builder track only whether each is present.
        /// </summary>
        public readonly Option<SqlPunctuator> Lpar;
        
        /// <summary>
        /// Column definitions separated by SqlComma tokens; the internal constructors reject a null
        /// sequence.
        /// </summary>
        public readonly Sequence<SqlColumnDefinition, SqlComma> Attributes;
        
        public readonly Option<SqlPunctuator> Rpar;
        
        /// <summary>
        /// The dependent-handling clause is optional and is empty when absent.
        /// </summary>
        public readonly Option<OraAlterTypeDependentHandling> DependentHandling;
        
        public const string NodeName = "AlterTypeModifyAttribute";
        
        /// <summary>
        /// Copied from OraLanguageServices in the static constructor, so that type is initialized
        /// before any node of this type is built.
        /// </summary>
        private static readonly Nil InitToken;
        
        /// <summary>
        /// Created on the first read of Factory and reused after that.
        /// </summary>
        private static OraAlterTypeModifyAttribute.NodeFactory factory;
        
        /// <summary>
        /// The serializer reports this constant as its Key.
        /// </summary>
        private const long uniqueKey = 639276723778320065L;
        
        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeModifyAttribute(SqlKeyword modify, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling) : 
                this(
                        MemberValidation(modify, attribute, attributes) ? modify : null,
                        attribute, 
                        lpar, 
                        attributes, 
                        rpar, 
                        dependentHandling, 
                        0)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        private static Boolean MemberValidation(SqlKeyword modify, SqlKeyword attribute, Sequence<SqlColumnDefinition, SqlComma> attributes)
        {
            String memberName = 
                modify == null ? "Modify" :
                attribute == null ? "Attribute" :
                attributes == null ? "Attributes" : null;
            if (memberName != null)
            {
                throw new ArgumentNullException(memberName, "OraAlterTypeModifyAttribute must not contain null members.");
            }
            return true;
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeModifyAttribute(SqlKeyword modify, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, Int32 __filler) : 
                base(0)
        {
            // Reading the static field makes sure static initialization has run; the value is
            // thrown away.
            _ = InitToken;
            Modify = modify;
            Attribute = attribute;
            Lpar = lpar;
            Attributes = attributes;
            Rpar = rpar;
            DependentHandling = dependentHandling;
        }
        
        [ExcludeFromCodeCoverage()]
        internal OraAlterTypeModifyAttribute(SqlKeyword modify, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling, ref LocationInfo locationInfo) : 
                this(
                        ref locationInfo, 
                        MemberValidation(modify, attribute, attributes) ? modify : null,
                        attribute, 
                        lpar, 
                        attributes, 
                        rpar, 
                        dependentHandling)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeModifyAttribute(ref LocationInfo locationInfo, SqlKeyword modify, SqlKeyword attribute, Option<SqlPunctuator> lpar, Sequence<SqlColumnDefinition, SqlComma> attributes, Option<SqlPunctuator> rpar, Option<OraAlterTypeDependentHandling> dependentHandling) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            Modify = modify;
            Attribute = attribute;
            Lpar = lpar;
            Attributes = attributes;
            Rpar = rpar;
            DependentHandling = dependentHandling;
        }
        
        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeModifyAttribute(ref LocationInfo locationInfo, Boolean isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal OraAlterTypeModifyAttribute(Sequence<PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        protected internal OraAlterTypeModifyAttribute(ref LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage()]
        protected OraAlterTypeModifyAttribute(PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }

        
        [ExcludeFromCodeCoverage()]
        protected override Int32 AstType
        {
            get
            {
                return OraConstants.AlterTypeModifyAttribute;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Int32 GetSlot(Int32 index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Modify);
                case 1:
                    return slot.Fill(Attribute);
                case 2:
                    return Lpar.Fill(ref slot);
                case 3:
                    return Attributes.Fill(ref slot);
                case 4:
                    return Rpar.Fill(ref slot);
                case 5:
                    return DependentHandling.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Int32 SlotCount
        {
            get
            {
                // This count must stay equal to the number of cases in GetSlot.
                return 6;
            }
        }

        [ExcludeFromCodeCoverage()]
        new public static Factory<OraAlterTypeModifyAttribute, OraAlterTypeModifyAttribute.Builder> Factory
        {
            get
            {
                return factory ?? (factory = new OraAlterTypeModifyAttribute.NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage()]
        public OraAlterTypeModifyAttribute Copy(Boolean? lpar = null, Sequence<SqlColumnDefinition, SqlComma> attributes = null, Boolean? rpar = null, Option<OraAlterTypeDependentHandling>? dependentHandling = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            OraAlterTypeModifyAttribute result = OraEmit.Instance.CreateAlterTypeModifyAttribute(
                Modify,
                Attribute,
                lpar != null ? lpar.Value ? (SqlPunctuator)AnsiSql.AST.Punctuator.Lpar : Zenletia.Common.AST.Option.Empty : Lpar,
                attributes ?? Attributes,
                rpar != null ? rpar.Value ? (SqlPunctuator)AnsiSql.AST.Punctuator.Rpar : Zenletia.Common.AST.Option.Empty : Rpar,
                dependentHandling != null ? dependentHandling.Value : DependentHandling);
            // Records result as a copy of this node, using the caller's token source.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child goes through ctx.Apply, and OraEmit builds a fresh node from what comes
            // back.
            return OraEmit.Instance.CreateAlterTypeModifyAttribute(
                ctx.Apply(Modify),
                ctx.Apply(Attribute),
                ctx.Apply(Lpar),
                ctx.Apply(Attributes),
                ctx.Apply(Rpar),
                ctx.Apply(DependentHandling)
            );
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return OraLanguageServices.Instance;
            }
        }
        
        static OraAlterTypeModifyAttribute()
        {
            InitToken = OraLanguageServices.InitToken;
        }
        
        [ExcludeFromCodeCoverage()]
        private class NodeFactory : Factory<OraAlterTypeModifyAttribute, OraAlterTypeModifyAttribute.Builder>
        {
            
            protected override OraAlterTypeModifyAttribute CreateErrorNode(ref LocationInfo location)
            {
                return new OraAlterTypeModifyAttribute(ref location);
            }
            
            protected override OraAlterTypeModifyAttribute CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraAlterTypeModifyAttribute(text);
            }
            
            public override OraAlterTypeModifyAttribute.Builder CreateBuilder(OraAlterTypeModifyAttribute node)
            {
                return new OraAlterTypeModifyAttribute.Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OraAlterTypeModifyAttribute>
        {
            
            public override Int64 Key
            {
                get
                {
                    return OraAlterTypeModifyAttribute.uniqueKey;
                }
            }
            
            /// <summary>
            /// The order here defines the stream layout, and CreateObject must read in exactly this
            /// order.
            /// </summary>
            protected override void WriteChildren(OraAlterTypeModifyAttribute node, SerializerContext ctx)
			{
                ctx.Write(node.Modify);
                ctx.Write(node.Attribute);
                node.Lpar.Serialize(ctx);
                node.Attributes.Serialize(ctx);
                node.Rpar.Serialize(ctx);
                node.DependentHandling.Serialize(ctx);
			}
            
            protected override OraAlterTypeModifyAttribute CreateObject(SerializerContext ctx)
			{
                // Reads the six children in write order and passes filler 0, which reaches the
                // constructor that skips MemberValidation.
                return new OraAlterTypeModifyAttribute(
                    (SqlKeyword)ctx.Read(),
                    (SqlKeyword)ctx.Read(),
                    Option<SqlPunctuator>.Read(ctx),
                    Sequence<SqlColumnDefinition, SqlComma>.Read(ctx),
                    Option<SqlPunctuator>.Read(ctx),
                    Option<OraAlterTypeDependentHandling>.Read(ctx),
                    0);
			}
        }
        
        [ExcludeFromCodeCoverage()]
        public new class Builder : CompoundBuilder<OraAlterTypeModifyAttribute>
        {
            
            /// <summary>
            /// True only when the origin has the parenthesis, or when a caller sets it; otherwise
            /// null.
            /// </summary>
            private Boolean? lpar;
            
            private Sequence<SqlColumnDefinition, SqlComma> attributes;
            
            /// <summary>
            /// Created lazily from attributes; when present it takes priority over attributes in
            /// BuildImpl.
            /// </summary>
            private SequenceBuilder<SqlColumnDefinition, SqlComma> attributesBuilder;
            
            private Boolean? rpar;

            /// <summary>
            /// A Member can hold either a finished node or a nested builder; BuildImpl prefers the
            /// builder.
            /// </summary>
            private Member<OraAlterTypeDependentHandling> dependentHandling;
            
            public Builder(OraAlterTypeModifyAttribute origin = null) : 
                    base(origin)
            {
                if (origin != null)
                {
                    if (origin.Lpar.HasValue)
                    {
                        this.lpar = origin.Lpar.HasValue;
                    }
                    this.attributes = origin.Attributes;
                    if (origin.Rpar.HasValue)
                    {
                        this.rpar = origin.Rpar.HasValue;
                    }
                    if (origin.DependentHandling.HasValue)
                    {
                        this.dependentHandling.Value = origin.DependentHandling.Value;
                    }
                }
            }
            
            public override Int32 TypeId
            {
                get
                {
                    return OraConstants.AlterTypeModifyAttribute;
                }
            }
            
            public Boolean? Lpar
            {
                get
                {
                    return this.lpar;
                }
                set
                {
                    this.lpar = value;
                    SetModified();
                }
            }
            
            public SequenceBuilder<SqlColumnDefinition, SqlComma> AttributesBuilder
            {
                get
                {
                    // The first read seeds the builder from the current sequence, and later reads
                    // return that same builder.
                    return this.attributesBuilder ?? (this.attributesBuilder = CreateSequenceBuilder(this.attributes));
                }
            }
            
            public Sequence<SqlColumnDefinition, SqlComma> Attributes
            {
                get
                {
                    return this.attributes;
                }
                set
                {
                    this.attributes = value;
                    SetModified();
                    // Dropping the sequence builder makes the sequence just assigned win in
                    // BuildImpl, instead of edits made through the old builder.
                    this.attributesBuilder = null;
                }
            }
            
            public Boolean? Rpar
            {
                get
                {
                    return this.rpar;
                }
                set
                {
                    this.rpar = value;
                    SetModified();
                }
            }
            
            public OraAlterTypeDependentHandling DependentHandling
            {
                get
                {
                    return this.dependentHandling.Value;
                }
                set
                {
                    // SetValue receives this builder as well as the value, so the member can
                    // report the change to it.
                    this.dependentHandling.SetValue(value, this);
                }
            }
            
            public TBuilder GetDependentHandlingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraAlterTypeDependentHandling where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member by reference so that the builder the factory creates is stored
                // in this builder's dependentHandling.
                return ((IBaseBuilder)this).GetBuilder<OraAlterTypeDependentHandling, TNode, TBuilder>(factory, ref this.dependentHandling);
            }
            
            public OraAlterTypeDependentHandling.Builder GetDependentHandlingBuilder()
            {
                return this.GetDependentHandlingBuilder<OraAlterTypeDependentHandling, OraAlterTypeDependentHandling.Builder>(OraAlterTypeDependentHandling.Factory);
            }
            
            public void SetDependentHandlingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraAlterTypeDependentHandling
            {
                this.dependentHandling.SetBuilder((IAstBuilder<OraAlterTypeDependentHandling>)builder, this);
            }
            
            public MemberProxy<OraAlterTypeDependentHandling> GetDependentHandlingSlot()
            {
                // The lambda returns a reference to the field, so the proxy reads and writes this
                // builder's member directly.
                return CreateMemberProxy<OraAlterTypeModifyAttribute.Builder, OraAlterTypeDependentHandling>(this, _ => ref _.dependentHandling);
            }
            
            protected override OraAlterTypeModifyAttribute BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(
                        this.lpar,
                        this.attributesBuilder?.Build() ?? this.attributes,
                        this.rpar,
                        Zenletia.Common.AST.Option.New(this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value),
                        this.CopyTrackerToken
                    );
                try
                {
                    // Without an origin, OraEmit builds the node. A missing required member
                    // surfaces from the constructors as ArgumentNullException.
                    return OraEmit.Instance.AlterTypeModifyAttribute(
                        this.lpar,
                        this.attributesBuilder?.Build() ?? this.attributes,
                        this.rpar,
                        this.dependentHandling.Builder?.Build() ?? this.dependentHandling.Value,
                        this.Comments
                    );
                }
                catch (ArgumentNullException nullException)
                {
                    // Turns the null-member failure into the builder's missing-member exception.
                    throw this.GetMissingMemberException(nullException);
                }
            }
        }
    }
}
