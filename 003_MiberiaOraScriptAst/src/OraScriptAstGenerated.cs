/*
 * Defines immutable syntax-tree nodes for the SQL*Plus ACCEPT and APPEND commands and for an alias
 * clause made of a keyword and a literal. Each node holds its children in readonly fields,
 * null-checked at construction, and exposes them to the tree framework as numbered slots. A nested
 * serializer writes and reads those children in a fixed order. A nested mutable Builder gathers
 * replacement children and produces a node: through Copy when it was started from an existing
 * node, or through OrasEmit.Instance when it was not. Error nodes come from the per-type
 * NodeFactory; these nodes carry a location or raw text and leave every child field unset.
 */
namespace Miberia.Ora.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using System;
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;


    /// <summary>
    /// Node for an ACCEPT command: the keyword, the variable literal and a sequence of options,
    /// held in slots 0, 1 and 2 in that order.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("SQL*Plus")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("ACCEPT")]
    public class OrasAccept : OrasScriptTopLevelCommand
    {
        /// <summary>
        /// Set once by a constructor; the fields are null only on error nodes, whose constructors
        /// assign no children, so code that may meet error nodes must allow for null here.
        /// </summary>
        public readonly OrasKeyword Accept;
        public readonly OrasLiteralExpr Variable;
        public readonly Sequence<OrasAcceptOption> Options;
        
        public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return default(Miberia.AnsiSql.AST.ElementKind);
        }
        
        /// <summary>
        /// Besides naming the node, this string is the parameter name MemberValidation reports when
        /// the keyword is null, so renaming it changes that exception's ParamName.
        /// </summary>
        public const string NodeName = "Accept";
        
        /// <summary>
        /// Returned as the serializer's Key for this node type; it is distinct from the keys of the
        /// other node types in this file.
        /// </summary>
        private const long uniqueKey = 639276724017994004L;
        
        /// <summary>
        /// A constructor initializer cannot run statements, so validation is folded into the
        /// argument: MemberValidation either throws or returns true, and then accept is passed on
        /// unchanged to the filler overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasAccept(OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options) : this(MemberValidation(accept, variable, options) ? accept : null, variable, options, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options)
        {
            // Checks the members in declaration order and reports only the first null. For
            // example, if both accept and variable are null, the exception names "Accept", not
            // "Variable".
            var paramName = accept == null? NodeName : variable == null? "Variable" : options == null? "Options" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OrasAccept must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// The unused int parameter only sets this overload apart from the validating internal one
        /// with the same member list. It assigns the members without checking them, and the
        /// serializer relies on it for that.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAccept(OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options, int __filler) : base(0)
        {
            this.Accept = accept;
            this.Variable = variable;
            this.Options = options;
        }
        
        /// <summary>
        /// Same validation trick as the plain internal constructor, but the node also receives a
        /// source location. It is passed to the base as a non-error node, with false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OrasAccept(OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(accept, variable, options) ? accept : null, variable, options)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAccept(ref LocationInfo locationInfo, OrasKeyword accept, OrasLiteralExpr variable, Sequence<OrasAcceptOption> options) : base(ref locationInfo, false)
        {
            this.Accept = accept;
            this.Variable = variable;
            this.Options = options;
        }
        
        /// <summary>
        /// Records a location and an error flag but leaves Accept, Variable and Options unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAccept(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error-node form built from raw atoms of text; no children are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAccept(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        /// <summary>
        /// Always marks the node as an error by passing true to the base; NodeFactory uses this
        /// constructor for location-based error nodes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OrasAccept(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAccept(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OrasConstants.Accept;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot indexes follow field order and must stay in step with SlotCount (3). Options
            // fills the slot through the sequence's own Fill rather than slot.Fill, and any index
            // outside 0..2 throws ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(this.Accept);
                case 1: return slot.Fill(this.Variable);
                case 2: return this.Options.Fill(ref slot);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Must equal the number of cases GetSlot handles; adding a child means updating both.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        /// <summary>
        /// Gives the framework a way to make error nodes for this type, either from a location or
        /// from raw text, and to wrap an existing node in a Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OrasAccept, OrasAccept.Builder>
        {
            protected override OrasAccept CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAccept(ref location);
            }
            
            protected override OrasAccept CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAccept(text);
            }
            
            public override OrasAccept.Builder CreateBuilder(OrasAccept node)
            {
                return new OrasAccept.Builder(node);
            }
        }
        
        public static Factory<OrasAccept, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get
            {
                // Created on first access and kept in the static factory field, so later reads
                // return the same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Omitted or null arguments keep the current child, so Copy can replace members but never
        /// clear them. The keyword is always carried over from this node, because there is no
        /// parameter for it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OrasAccept Copy(OrasLiteralExpr variable = null, Sequence<OrasAcceptOption> options = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // The new node is produced by OrasEmit.Instance.CreateAccept rather than by a
            // constructor, and TrackCopy then links it to this node through the optional token
            // source.
            var newNode = OrasEmit.Instance.CreateAccept(this.Accept, variable ?? this.Variable, options ?? this.Options);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        /// <summary>
        /// Unlike Copy, this runs every child, keyword included, through the replacer context
        /// before the node is rebuilt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OrasEmit.Instance.CreateAccept(ctx.Apply(this.Accept), ctx.Apply(this.Variable), ctx.Apply(this.Options));
        }
        
        private static NodeFactory factory;
        
        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is found by export discovery
        /// rather than by a direct reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasAccept>
        {
            public override long Key
            {
                get
                {
                    return OrasAccept.uniqueKey;
                }
            }
            
            protected override void WriteChildren(OrasAccept node, SerializerContext ctx)
            {
                // The write order (keyword, variable, options) must match the read order in
                // CreateObject exactly; otherwise the casts there would meet the wrong child type.
                ctx.Write(node.Accept);
                ctx.Write(node.Variable);
                node.Options.Serialize(ctx);
            }
            
            protected override OrasAccept CreateObject(SerializerContext ctx)
            {
                // Reads the children in the order WriteChildren wrote them. It uses the filler
                // constructor, so deserialized nodes bypass MemberValidation and keep whatever the
                // stream held.
                return new OrasAccept((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), Sequence<OrasAcceptOption>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Provides methods to construct an immutable node.
        /// Instances of this builder are mutables, and can be used to construct instances of <see cref="OrasAccept" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAccept>
        {
            /// <param name ="origin">An existing node to build upon.
            /// If <c>null</c>, the builder defaults to create a new <see cref="OrasAccept" />.</param>
            public Builder(OrasAccept origin = null) : base(origin)
            {
                // When started from a node, the builder takes that node's variable and options as
                // starting values. The keyword is not held by the builder; BuildImpl takes it from
                // the origin through Copy.
                if(origin != null)
                {
                    this.variable.Value = origin.Variable;
                    this.options = origin.Options;
                }
            }
            
            /// <summary>
            /// Gets the type identifier for this builder instance,
            /// shared by all its builder instances.
            /// Retrieves the same value than <see cref="OrasAccept.AstType" />.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OrasConstants.Accept;
                }
            }
            
            private Member<OrasLiteralExpr> variable;
            
            /// <summary>
            /// Gets or sets the node that the <see cref="Variable" />
            /// should contain after this builder is built.
            /// This member must not be <c>null</c>, otherwise an exception will be raised by the builder.
            /// </summary>
            public OrasLiteralExpr Variable
            {
                get
                {
                    return this.variable.Value;
                }
                set
                {
                    // Rejects null at once, so a set variable can never be cleared; with no
                    // origin, leaving it unset is what makes BuildImpl fail instead.
                    this.variable.SetValue(value ?? throw new ArgumentNullException("value", "Variable value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets or creates the builder for the node contained by <see cref="Variable" />.
            /// If an existing builder is contained, it is returned.
            /// Otherwise, the builder is created and set as the builder returned by this method.
            /// </summary>
            public TBuilder GetVariableBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                                                                    where TNode : OrasLiteralExpr
                                                                    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                // Goes through the explicit IBaseBuilder interface and passes the variable member
                // by reference, so a builder created here is stored in this builder's own member.
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref this.variable);
            }
            
            /// <summary>
            /// Sets a builder for the node to be contained by <see cref="Variable" />.
            /// </summary>
            public void SetVariableBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
            {
                // Attaches a child builder to the variable member, passing this builder along with
                // it; the cast only widens the node type to OrasLiteralExpr.
                this.variable.SetBuilder((IAstBuilder<OrasLiteralExpr>)builder, this);
            }
            
            /// <summary>
            /// Creates a <see cref="MemberProxy{T}" /> referring to the slot in the built <see cref="OrasAccept" />
            /// in which <see cref="Variable" /> will belong.
            /// </summary>
            public MemberProxy<OrasLiteralExpr> GetVariableSlot()
            {
                // The proxy gets GetVariableRef rather than a value, so it can reach the variable
                // member of whichever builder it is given.
                return CreateMemberProxy<OrasAccept.Builder, OrasLiteralExpr>(this, OrasAccept.Builder.GetVariableRef);
            }
            
            /// <summary>
            /// Returns the field by reference, which lets a MemberProxy read and write the
            /// builder's member in place.
            /// </summary>
            private static ref Member<OrasLiteralExpr> GetVariableRef(OrasAccept.Builder builder)
            {
                return ref builder.variable;
            }
            
            public SequenceBuilder<OrasAcceptOption> OptionsBuilder
            {
                get
                {
                    // Created lazily from whatever options holds at the first read and then
                    // reused. Once it exists, BuildImpl builds the sequence from it and ignores
                    // the options field.
                    return this.optionsBuilder ?? (this.optionsBuilder = this.CreateSequenceBuilder(options));
                }
            }
            
            private Sequence<OrasAcceptOption> options;
            private SequenceBuilder<OrasAcceptOption> optionsBuilder;
            
            /// <summary>
            /// Gets or sets the node that the <see cref="Options" />
            /// should contain after this builder is built.
            /// </summary>
            public Sequence<OrasAcceptOption> Options
            {
                get
                {
                    return this.options;
                }
                set
                {
                    // Assigning a new sequence drops any sequence builder, so edits made earlier
                    // through OptionsBuilder are lost. For example: read OptionsBuilder, add an
                    // option, then set Options to S, and the built node gets S without the added
                    // option.
                    this.options = value;
                    this.SetModified();
                    this.optionsBuilder = null;
                }
            }
            
            protected override OrasAccept BuildImpl()
            {
                // With an origin, the node is built by Copy. A null from variable.GetValue() or
                // from the options therefore means "keep the origin's child", and the origin's
                // keyword is reused.
                if (this.Origin != null)
                    return this.Origin.Copy(variable.GetValue(), optionsBuilder?.Build() ?? this.options, CopyTrackerToken);
                
                try
                {
                    // With no origin, the node comes from OrasEmit.Instance.Accept using the
                    // gathered variable, options and comments. A sequence builder takes precedence
                    // over the plain options field.
                    return OrasEmit.Instance.Accept(variable.GetValue(), optionsBuilder?.Build() ?? this.options, Comments);
                }
                catch (ArgumentNullException e)
                {
                    // An ArgumentNullException raised while creating the node, for example because
                    // Variable was never set, is turned into the builder's missing-member
                    // exception.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    
    
    /// <summary>
    /// Represents the node for the AliasClause.
    /// All instances of this class are immutable.
    /// </summary>
    public class OrasAliasClause : OrasCompound
    {
        /// <summary>
        /// Alias clause node: a keyword in slot 0 and the text literal in slot 1; both are null on
        /// error nodes.
        /// </summary>
        public readonly OrasKeyword Alias;
        public readonly OrasLiteralExpr Text;
        
        public const string NodeName = "AliasClause";
        
        /// <summary>
        /// Serializer key for this node type; it differs from the ACCEPT and APPEND keys.
        /// </summary>
        private const long uniqueKey = 639276724017995817L;
        
        [ExcludeFromCodeCoverage]
        internal OrasAliasClause(OrasKeyword alias, OrasLiteralExpr text) : this(MemberValidation(alias, text) ? alias : null, text, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword alias, OrasLiteralExpr text)
        {
            // Reports the first null member in field order, so with both null the exception names
            // "Alias". Here the names are literal strings, not NodeName.
            var paramName = alias == null? "Alias" : text == null? "Text" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OrasAliasClause must not contain null members.");
            return true;
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAliasClause(OrasKeyword alias, OrasLiteralExpr text, int __filler) : base(0)
        {
            this.Alias = alias;
            this.Text = text;
        }
        
        [ExcludeFromCodeCoverage]
        internal OrasAliasClause(OrasKeyword alias, OrasLiteralExpr text, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(alias, text) ? alias : null, text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAliasClause(ref LocationInfo locationInfo, OrasKeyword alias, OrasLiteralExpr text) : base(ref locationInfo, false)
        {
            this.Alias = alias;
            this.Text = text;
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAliasClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OrasAliasClause(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OrasAliasClause(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAliasClause(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OrasConstants.AliasClause;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Slot 0 is the keyword and slot 1 the text; SlotCount returns 2 to match.
            switch (index)
            {
                case 0: return slot.Fill(this.Alias);
                case 1: return slot.Fill(this.Text);
            }
            throw new ArgumentException("Index out of bounds");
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
        private class NodeFactory : Factory<OrasAliasClause, OrasAliasClause.Builder>
        {
            protected override OrasAliasClause CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAliasClause(ref location);
            }
            
            protected override OrasAliasClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAliasClause(text);
            }
            
            public override OrasAliasClause.Builder CreateBuilder(OrasAliasClause node)
            {
                return new OrasAliasClause.Builder(node);
            }
        }
        
        public static Factory<OrasAliasClause, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OrasAliasClause Copy(OrasLiteralExpr text = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // The keyword is always copied from this node, and a null text keeps the current text,
            // so Copy can only swap the literal.
            var newNode = OrasEmit.Instance.CreateAliasClause(this.Alias, text ?? this.Text);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Every child, including the keyword, goes through the replacer before
            // OrasEmit.Instance.CreateAliasClause rebuilds the node.
            return OrasEmit.Instance.CreateAliasClause(ctx.Apply(this.Alias), ctx.Apply(this.Text));
        }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasAliasClause>
        {
            public override long Key
            {
                get
                {
                    return OrasAliasClause.uniqueKey;
                }
            }
            
            protected override void WriteChildren(OrasAliasClause node, SerializerContext ctx)
            {
                // Writes keyword then text; CreateObject reads them back in the same order and
                // casts each one.
                ctx.Write(node.Alias);
                ctx.Write(node.Text);
            }
            
            protected override OrasAliasClause CreateObject(SerializerContext ctx)
            {
                // The filler constructor skips validation, so whatever the stream holds becomes
                // the node's children.
                return new OrasAliasClause((OrasKeyword)ctx.Read(), (OrasLiteralExpr)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Provides methods to construct an immutable node.
        /// Instances of this builder are mutables, and can be used to construct instances of <see cref="OrasAliasClause" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAliasClause>
        {
            /// <param name ="origin">An existing node to build upon.
            /// If <c>null</c>, the builder defaults to create a new <see cref="OrasAliasClause" />.</param>
            public Builder(OrasAliasClause origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Only the text is copied from the origin; the keyword comes back later
                    // through Copy in BuildImpl.
                    this.text.Value = origin.Text;
                }
            }
            
            /// <summary>
            /// Gets the type identifier for this builder instance,
            /// shared by all its builder instances.
            /// Retrieves the same value than <see cref="OrasAliasClause.AstType" />.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OrasConstants.AliasClause;
                }
            }
            
            private Member<OrasLiteralExpr> text;
            
            /// <summary>
            /// Gets or sets the node that the <see cref="Text" />
            /// should contain after this builder is built.
            /// This member must not be <c>null</c>, otherwise an exception will be raised by the builder.
            /// </summary>
            public OrasLiteralExpr Text
            {
                get
                {
                    return this.text.Value;
                }
                set
                {
                    // Null is rejected as soon as it is assigned, so the text member can only be
                    // replaced, never cleared.
                    this.text.SetValue(value ?? throw new ArgumentNullException("value", "Text value can't be null."), this);
                }
            }
            
            /// <summary>
            /// Gets or creates the builder for the node contained by <see cref="Text" />.
            /// If an existing builder is contained, it is returned.
            /// Otherwise, the builder is created and set as the builder returned by this method.
            /// </summary>
            public TBuilder GetTextBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                                                                    where TNode : OrasLiteralExpr
                                                                    where TBuilder : BaseBuilder, IAstBuilder<TNode> {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<OrasLiteralExpr, TNode, TBuilder>(factory, ref this.text);
            }
            
            /// <summary>
            /// Sets a builder for the node to be contained by <see cref="Text" />.
            /// </summary>
            public void SetTextBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OrasLiteralExpr
            {
                this.text.SetBuilder((IAstBuilder<OrasLiteralExpr>)builder, this);
            }
            
            /// <summary>
            /// Creates a <see cref="MemberProxy{T}" /> referring to the slot in the built <see cref="OrasAliasClause" />
            /// in which <see cref="Text" /> will belong.
            /// </summary>
            public MemberProxy<OrasLiteralExpr> GetTextSlot()
            {
                // As with the ACCEPT builder, the proxy reaches the text member through a static
                // accessor that returns it by reference.
                return CreateMemberProxy<OrasAliasClause.Builder, OrasLiteralExpr>(this, OrasAliasClause.Builder.GetTextRef);
            }
            
            private static ref Member<OrasLiteralExpr> GetTextRef(OrasAliasClause.Builder builder)
            {
                return ref builder.text;
            }
            
            protected override OrasAliasClause BuildImpl()
            {
                // With an origin, Copy keeps the origin's keyword, and a null text falls back to
                // the origin's text. Without one, a missing text surfaces as the missing-member
                // exception raised in the catch block.
                if (this.Origin != null)
                    return this.Origin.Copy(text.GetValue(), CopyTrackerToken);
                
                try
                {
                    return OrasEmit.Instance.AliasClause(text.GetValue(), Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
    
    /// <summary>
    /// Represents the node for the Append.
    /// All instances of this class are immutable.
    /// </summary>
    [Miberia.Assessment.AssessmentMode.Attributes.Category("SQL*Plus")]
    [Miberia.Assessment.AssessmentMode.Attributes.GrammarElement("APPEND")]
    public class OrasAppend : OrasScriptTopLevelCommand
    {
        public readonly OrasKeyword Append;
        public readonly OrasTextArgument Arguments;
        
        public const string NodeName = "Append";
        
        private const long uniqueKey = 639276724017997174L;
        
        /// <summary>
        /// Reports the specific Append element kind for this node.
        /// </summary>
        public override Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return Miberia.AnsiSql.AST.ElementKind.Append;
        }
        
        [ExcludeFromCodeCoverage]
        internal OrasAppend(OrasKeyword append, OrasTextArgument arguments) : this(MemberValidation(append, arguments) ? append : null, arguments, 0)
        {
        }
        
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OrasKeyword append, OrasTextArgument arguments)
        {
            // The keyword is reported under NodeName ("Append") and the argument under
            // "Arguments"; only the first null, in that order, is named.
            var paramName = append == null? NodeName : arguments == null? "Arguments" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OrasAppend must not contain null members.");
            return true;
        }
        
        /// <summary>
        /// Filler overload that stores both members without a null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OrasAppend(OrasKeyword append, OrasTextArgument arguments, int __filler) : base(0)
        {
            this.Append = append;
            this.Arguments = arguments;
        }
        
        [ExcludeFromCodeCoverage]
        internal OrasAppend(OrasKeyword append, OrasTextArgument arguments, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(append, arguments) ? append : null, arguments)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAppend(ref LocationInfo locationInfo, OrasKeyword append, OrasTextArgument arguments) : base(ref locationInfo, false)
        {
            this.Append = append;
            this.Arguments = arguments;
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAppend(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OrasAppend(Sequence<PlainAtom> text) : base(text)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal OrasAppend(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OrasAppend(PlainAtom node) : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return OrasConstants.Append;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Append);
                // The argument is passed to slot.Fill as an Atom.
                case 1: return slot.Fill((Atom)this.Arguments);
            }
            throw new ArgumentException("Index out of bounds");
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
        private class NodeFactory : Factory<OrasAppend, OrasAppend.Builder>
        {
            protected override OrasAppend CreateErrorNode(ref LocationInfo location)
            {
                return new OrasAppend(ref location);
            }
            
            protected override OrasAppend CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OrasAppend(text);
            }
            
            public override OrasAppend.Builder CreateBuilder(OrasAppend node)
            {
                return new OrasAppend.Builder(node);
            }
        }
        
        public static Factory<OrasAppend, Builder> Factory
        {
            [ExcludeFromCodeCoverage]
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        [ExcludeFromCodeCoverage]
        public OrasAppend Copy(OrasTextArgument arguments = null, ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument keeps the current one, and the keyword is always this node's, so
            // Copy cannot clear or change the keyword.
            var newNode = OrasEmit.Instance.CreateAppend(this.Append, arguments == null? this.Arguments : arguments);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Both keyword and argument pass through the replacer context before the node is
            // recreated.
            return OrasEmit.Instance.CreateAppend(ctx.Apply(this.Append), ctx.Apply(this.Arguments));
        }
        
        private static NodeFactory factory;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<OrasAppend>
        {
            public override long Key
            {
                get
                {
                    return OrasAppend.uniqueKey;
                }
            }
            
            protected override void WriteChildren(OrasAppend node, SerializerContext ctx)
            {
                // Keyword first, then argument; CreateObject must read them in the same order.
                ctx.Write(node.Append);
                ctx.Write(node.Arguments);
            }
            
            protected override OrasAppend CreateObject(SerializerContext ctx)
            {
                // Restores the two children with casts and goes through the unvalidated filler
                // constructor.
                return new OrasAppend((OrasKeyword)ctx.Read(), (OrasTextArgument)ctx.Read(), 0);
            }
        }
        
        /// <summary>
        /// Provides methods to construct an immutable node.
        /// Instances of this builder are mutables, and can be used to construct instances of <see cref="OrasAppend" />.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OrasAppend>
        {
            /// <param name ="origin">An existing node to build upon.
            /// If <c>null</c>, the builder defaults to create a new <see cref="OrasAppend" />.</param>
            public Builder(OrasAppend origin = null) : base(origin)
            {
                if(origin != null)
                {
                    // Arguments is kept in a plain field rather than a Member wrapper, so this
                    // builder offers no child builder or slot proxy for it.
                    this.arguments = origin.Arguments;
                }
            }
            
            /// <summary>
            /// Gets the type identifier for this builder instance,
            /// shared by all its builder instances.
            /// Retrieves the same value than <see cref="OrasAppend.AstType" />.
            /// </summary>
            public override int TypeId
            {
                get
                {
                    return OrasConstants.Append;
                }
            }
            
            private OrasTextArgument arguments;
            
            /// <summary>
            /// Gets or sets the node that the <see cref="Arguments" />
            /// should contain after this builder is built.
            /// This member must not be <c>null</c> when the builder has no origin node.
            /// </summary>
            public OrasTextArgument Arguments
            {
                get
                {
                    return this.arguments;
                }
                set
                {
                    // Null is allowed only when the builder has an origin, where it means "keep
                    // the origin's argument". For example, setting null on a builder made from a
                    // node with argument A and then building gives a copy that still has A.
                    if (this.Origin == null && value == null)
                        throw new ArgumentNullException("value", "Arguments value can't be null.");
                    this.arguments = value;
                    // Marks the builder as modified, as the Options setter of the ACCEPT builder
                    // does.
                    this.SetModified();
                }
            }
            
            protected override OrasAppend BuildImpl()
            {
                // With an origin, Copy substitutes the origin's argument when the field is null
                // and always keeps the origin's keyword.
                if (this.Origin != null)
                    return this.Origin.Copy(arguments, CopyTrackerToken);
                
                try
                {
                    // Without an origin the node is created from the stored argument and the
                    // comments; a missing argument ends in the missing-member exception from the
                    // catch block.
                    return OrasEmit.Instance.Append(arguments, Comments);
                }
                catch (ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
