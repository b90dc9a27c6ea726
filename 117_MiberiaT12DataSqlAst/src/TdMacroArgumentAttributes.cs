/*
 * Defines syntax-tree nodes for a macro grammar: an optional comma followed by one attribute, a
 * parenthesised comma-separated list of macro arguments, and an abstract base for macro start
 * nodes. Each concrete node is immutable once built. Its children are readonly fields that generic
 * tree code reaches through GetSlot and SlotCount. Changes go through Copy, Replace or a nested
 * Builder, and each of these produces a new node through TdEmit.Instance. Each concrete class has
 * a nested Serializer whose WriteChildren and CreateObject handle the children in the same order.
 * All three classes take language services and an init token from TdLanguageServices.
 */
namespace Miberia.T12Data.Sql.Ast
{
    
    
    /// <summary>
    /// Node with an optional leading comma and one column-definition option. The comma is wrapped
    /// in Option, so an absent comma is an empty value rather than null. The validating
    /// constructors reject a null Attribute.
    /// </summary>
    public class TdMacroArgumentAttributes : Miberia.AnsiSql.AST.SqlCompound, IT12DataAst
    {
        /// <summary>
        /// Gets the comma child. Null if doesn&apos;t exist.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> Comma;
        /// <summary>
        /// Gets the attribute child.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.ISqlColumnDefinitionOption Attribute;
        /// <summary>
        /// The name of this ast node.
        /// </summary>
        public const string NodeName = "MacroArgumentAttributes";
        /// <summary>
        /// Set once by the static constructor from TdLanguageServices.InitToken. Every instance
        /// constructor reads it and discards the value.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Throws ArgumentNullException naming Attribute when attribute is null, and otherwise
        /// returns true. This lets constructors call it inside a conditional expression in their
        /// chained-constructor arguments. The comma is not checked, because an Option can be empty.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute)
        {
            if ((attribute == null))
            {
                throw new System.ArgumentNullException("Attribute", "TdMacroArgumentAttributes must not contain null members.");
            }
            return true;
        }
        
        #region "Constructors"

        /// <summary>
        /// Validating constructor. MemberValidation runs before delegating and either returns true
        /// or throws, so the conditional always passes comma through unchanged. The trailing 0
        /// selects the field-assigning overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMacroArgumentAttributes(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute) : this(MemberValidation(attribute) ? comma : default, attribute, 0) { }

        /// <summary>
        /// Applies the same validation, then delegates to the overload that records the source
        /// location and passes isError false to the base.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMacroArgumentAttributes(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute, ref global::Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(attribute) ? comma : default, attribute) { }

        /// <summary>
        /// Field-assigning overload with no null check. The unused int parameter only keeps its
        /// signature distinct from the validating overload that has the same first two parameters.
        /// The Serializer calls this overload directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroArgumentAttributes(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Comma = comma;
            this.Attribute = attribute;
        }
        
        /// <summary>
        /// Location-aware field-assigning overload. It passes isError false to the base, unlike the
        /// single-argument location constructor below, which passes true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroArgumentAttributes(ref Zenletia.Common.AST.LocationInfo locationInfo, Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator> comma, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Comma = comma;
            this.Attribute = attribute;
        }
        
        /// <summary>
        /// Builds a node that carries only a location and an error flag. Comma stays the default
        /// Option and Attribute stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroArgumentAttributes(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes made from raw text atoms. No children
        /// are assigned.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMacroArgumentAttributes(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes that have only a location. The base
        /// gets isError true and the children stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMacroArgumentAttributes(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroArgumentAttributes(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        #endregion

        /// <summary>
        /// Numeric node kind. Builder.TypeId returns the same TdConstants value, so a builder and
        /// the node it builds report the same id.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.MacroArgumentAttributes;
            }
        }
        
        /// <summary>
        /// Exposes the children by position to generic tree code. Index 0 is the comma option,
        /// index 1 is the attribute, and any other index throws. The returned int comes from the
        /// Fill calls. Keep this in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if ((index == 0))
            {
                return this.Comma.Fill(ref slot);
            }
            if ((index == 1))
            {
                return slot.Fill(this.Attribute);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        /// <summary>
        /// Equals the number of indexes GetSlot accepts. If one changes without the other, tree
        /// walkers hit the out-of-bounds exception.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 2;
            }
        }
        
        #region "NodeFactory"
        
        /// <summary>
        /// Gives the generic Factory machinery error nodes and builders for this type. Both
        /// CreateErrorNode overloads return nodes whose children are not validated.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdMacroArgumentAttributes, Builder>
        {
            protected override TdMacroArgumentAttributes CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdMacroArgumentAttributes(ref location);
            }

            protected override TdMacroArgumentAttributes CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdMacroArgumentAttributes(text);
            }

            public override Builder CreateBuilder(TdMacroArgumentAttributes node)
            {
                return new Builder(node);
            }
        }
        /// <summary>
        /// Created on first access to Factory and then reused.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// Returns the shared NodeFactory, creating it on the first call and returning that same
        /// instance afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdMacroArgumentAttributes, Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        #endregion

        /// <summary>
        /// Returns a new node made by TdEmit and leaves this one unchanged. The nullable comma has
        /// three states: null keeps this node's Comma, true puts in a new comma punctuator, and
        /// false clears it. A null attribute keeps the current Attribute. For example, Copy(comma:
        /// false) on a node that has a comma returns a node with the same attribute and no comma.
        /// TrackCopy then links the result to this node through the optional token source.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMacroArgumentAttributes Copy(bool? comma = default(bool?), Miberia.AnsiSql.AST.ISqlColumnDefinitionOption attribute = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdMacroArgumentAttributes result = TdEmit.Instance.CreateMacroArgumentAttributes(
                    comma.HasValue 
                        ? (comma.Value 
                            ? (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)((Miberia.AnsiSql.AST.SqlPunctuator)Miberia.AnsiSql.AST.Punctuator.Comma) 
                            : (Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>)Zenletia.Common.AST.Option.Empty)
                        : this.Comma, 
                    (attribute ?? this.Attribute));
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Rebuilds the node with each child passed through the replacer context, comma first and
        /// then attribute. Like Copy, it creates the node through TdEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMacroArgumentAttributes(ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Comma), ctx.Apply<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>(this.Attribute));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Runs once before the type is first used and stores the shared init token.
        /// </summary>
        static TdMacroArgumentAttributes()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #region "Serialization"
        /// <summary>
        /// The Export attribute registers this as an ISerializerDelegate for MEF composition. Key
        /// identifies this node type in serialized data.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]

        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdMacroArgumentAttributes>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes the comma option and then the attribute. CreateObject reads them back in the
            /// same order, so change the two methods together.
            /// </summary>
            protected override void WriteChildren(TdMacroArgumentAttributes node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                node.Comma.Serialize(ctx);
                ctx.Write(node.Attribute);
            }
            
            /// <summary>
            /// Reads the comma option, then the attribute, and calls the filler constructor. That
            /// constructor skips MemberValidation, so the attribute is not null-checked when read
            /// back.
            /// </summary>
            protected override TdMacroArgumentAttributes CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdMacroArgumentAttributes(Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlPunctuator>.Read(ctx), ((Miberia.AnsiSql.AST.ISqlColumnDefinitionOption)(ctx.Read())), 0);
            }
        }
        /// <summary>
        /// Returned by Serializer.Key to tag serialized data of this node type.
        /// </summary>
        private const long uniqueKey = 639276723624124377;
        #endregion

        #region "Builder"
        
        /// <summary>
        /// Mutable staging object for creating or editing a TdMacroArgumentAttributes. Values set
        /// here take effect only when Build produces a new node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdMacroArgumentAttributes>
        {
            /// <summary>
            /// Three states, like the comma parameter of Copy. Null keeps the origin's comma, or
            /// gives none when there is no origin. True adds a comma and false removes it.
            /// </summary>
            private bool? comma;
            /// <summary>
            /// Holds either a finished attribute node or a child builder. It is set through
            /// Attribute, SetAttributeBuilder or GetAttributeBuilder.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> attribute;
            
            /// <summary>
            /// With an origin, copies its attribute and stores true for comma only when the origin
            /// has a comma. An origin without a comma leaves comma null. Copy later treats null as
            /// keeping the origin's empty comma, so the result matches.
            /// </summary>
            public Builder(TdMacroArgumentAttributes origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    // HasValue is always true inside this branch, so the assignment stores true.
                    if (origin.Comma.HasValue)
                    {
                        this.comma = origin.Comma.HasValue;
                    }
                    this.attribute.Value = origin.Attribute;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.MacroArgumentAttributes;
                }
            }

            /// <summary>
            /// Setting any value, null included, marks the builder as modified.
            /// </summary>
            public bool? Comma
            {
                get
                {
                    return this.comma;
                }
                set
                {
                    this.comma = value;
                    this.SetModified();
                }
            }
            
            /// <summary>
            /// Rejects null outright. SetValue receives this builder along with the value.
            /// </summary>
            public Miberia.AnsiSql.AST.ISqlColumnDefinitionOption Attribute
            {
                get
                {
                    return this.attribute.Value;
                }
                set
                {
                    if ((value == null))
                    {
                        throw new System.ArgumentNullException("value", "Attribute value can\'t be null.");
                    }
                    this.attribute.SetValue(value, this);
                }
            }
            
            /// <summary>
            /// Returns a typed child builder for the attribute slot. It is created with the given
            /// factory and tied to the attribute member, so its result is the attribute used at
            /// build time.
            /// </summary>
            public TBuilder GetAttributeBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption
                where TBuilder : Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption, TNode, TBuilder>(factory, ref this.attribute);
            }
            
            /// <summary>
            /// Stores a child builder in the attribute slot in place of a finished value.
            /// </summary>
            public void SetAttributeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : class, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption
            {
                this.attribute.SetBuilder(builder, this);
            }
            
            /// <summary>
            /// Returns a proxy over the attribute member. The proxy reaches the member through a
            /// ref-returning lambda, so it reads and writes this builder's own field rather than a
            /// copy.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.ISqlColumnDefinitionOption> GetAttributeSlot()
            {
                return CreateMemberProxy<TdMacroArgumentAttributes.Builder, Miberia.AnsiSql.AST.ISqlColumnDefinitionOption>(this, (builder) => ref builder.attribute);
            }
            
            /// <summary>
            /// With an origin, delegates to Copy, so a null comma and a null attribute keep the
            /// origin's values. Without an origin, asks TdEmit to create the node together with the
            /// collected comments. An ArgumentNullException from that call is replaced by the
            /// exception GetMissingMemberException returns.
            /// </summary>
            protected override TdMacroArgumentAttributes BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(this.comma, this.attribute.GetValue(), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.MacroArgumentAttributes(this.attribute.GetValue(), this.comma, this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Parenthesised list node made of a left punctuator, a sequence of TdMacroArgument items
    /// separated by SqlComma nodes, and a right punctuator. The validating constructors require all
    /// three. Unlike the other two classes, it does not declare IT12DataAst.
    /// </summary>
    public class TdMacroColumns : Miberia.AnsiSql.AST.SqlCompound
    {
        /// <summary>
        /// Gets the lpar child.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;
        /// <summary>
        /// Gets the column_sequence child.
        /// </summary>
        public readonly Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> ColumnSequence;
        /// <summary>
        /// Gets the rpar child.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;
        /// <summary>
        /// The name of this ast node.
        /// </summary>
        public const string NodeName = "MacroColumns";
        private static readonly Zenletia.Common.Nil InitToken;
        
        /// <summary>
        /// Validating constructor. MemberValidation returns true or throws, so the conditional
        /// always passes lpar through. default(int) selects the filler overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMacroColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                this((MemberValidation(lpar, columnSequence, rpar) ? lpar : null), columnSequence, rpar, default(int))
        {
        }
        
        /// <summary>
        /// Checks lpar, then columnSequence, then rpar, and throws ArgumentNullException named
        /// after the first one that is null. An empty sequence object passes; only a null reference
        /// fails.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            if ((lpar == null))
            {
                throw new System.ArgumentNullException("Lpar", "TdMacroColumns must not contain null members.");
            }
            if ((columnSequence == null))
            {
                throw new System.ArgumentNullException("ColumnSequence", "TdMacroColumns must not contain null members.");
            }
            if ((rpar == null))
            {
                throw new System.ArgumentNullException("Rpar", "TdMacroColumns must not contain null members.");
            }
            return true;
        }
        
        #region "Constructors"

        /// <summary>
        /// Assigns the three children without null checks. The Serializer calls this overload
        /// directly.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : 
                base(0)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.ColumnSequence = columnSequence;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Validates like the three-argument constructor, then records the location with isError
        /// false.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdMacroColumns(Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                this(ref locationInfo, (MemberValidation(lpar, columnSequence, rpar) ? lpar : null), columnSequence, rpar)
        {
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroColumns(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlPunctuator lpar, Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence, Miberia.AnsiSql.AST.SqlPunctuator rpar) : 
                base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Lpar = lpar;
            this.ColumnSequence = columnSequence;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Location-and-flag constructor. All three children stay null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroColumns(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMacroColumns(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdMacroColumns(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroColumns(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        #endregion

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdConstants.MacroColumns;
            }
        }
        
        /// <summary>
        /// Slot 0 is Lpar, slot 1 is the whole sequence filled through its own Fill, and slot 2 is
        /// Rpar. Any other index throws. Keep this in step with SlotCount.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lpar);
                case 1:
                    return this.ColumnSequence.Fill(ref slot);
                case 2:
                    return slot.Fill(this.Rpar);
            }
            throw new System.ArgumentException("Index out of bounds");
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 3;
            }
        }
        
        #region "NodeFactory"
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<TdMacroColumns, Builder>
        {
            protected override TdMacroColumns CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TdMacroColumns(ref location);
            }

            protected override TdMacroColumns CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new TdMacroColumns(text);
            }

            public override Builder CreateBuilder(TdMacroColumns node)
            {
                return new Builder(node);
            }
        }
        private static NodeFactory factory;
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<TdMacroColumns, Builder> Factory
        {
            get
            {
                if ((factory == null))
                {
                    factory = new NodeFactory();
                }
                return factory;
            }
        }
        #endregion

        /// <summary>
        /// Only the sequence can be replaced; Lpar and Rpar always come from this node. A null
        /// columnSequence keeps the current one, so Copy() with no arguments returns an equal new
        /// node that is tracked against this one.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdMacroColumns Copy(Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence = null, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            TdMacroColumns result = TdEmit.Instance.CreateMacroColumns(this.Lpar, (columnSequence ?? this.ColumnSequence), this.Rpar);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Passes each of the three children through the replacer context in slot order and builds
        /// a new node through TdEmit.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateMacroColumns(ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), ctx.Apply<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma>(this.ColumnSequence), ctx.Apply<Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar));
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        static TdMacroColumns()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #region "Serialization"
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]

        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TdMacroColumns>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
            
            /// <summary>
            /// Writes Lpar, then the sequence, then Rpar. The reads in CreateObject follow the same
            /// order.
            /// </summary>
            protected override void WriteChildren(TdMacroColumns node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Lpar);
                Zenletia.Common.AST.SequenceExt.Serialize(node.ColumnSequence, ctx);
                ctx.Write(node.Rpar);
            }
            
            /// <summary>
            /// C# evaluates arguments left to right, so the three reads happen in the order
            /// written. The filler constructor skips null validation.
            /// </summary>
            protected override TdMacroColumns CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdMacroColumns(((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), ((Miberia.AnsiSql.AST.SqlPunctuator)(ctx.Read())), 0);
            }
        }
        private const long uniqueKey = 639276723624125547;
        #endregion

        #region "Builder"
        
        /// <summary>
        /// Edits only the column sequence and has no members for the parentheses. With an origin,
        /// the parentheses are kept. Without one, TdEmit.MacroColumns receives only the sequence
        /// and the comments.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TdMacroColumns>
        {
            /// <summary>
            /// Sequence set directly or taken from the origin.
            /// </summary>
            private Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequence;
            /// <summary>
            /// Created on demand from columnSequence. When it exists, its Build result is used in
            /// place of columnSequence.
            /// </summary>
            private Zenletia.Common.AST.SequenceBuilder<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> columnSequenceBuilder;
            
            public Builder(TdMacroColumns origin = null) : 
                    base(origin)
            {
                if ((origin != null))
                {
                    this.columnSequence = origin.ColumnSequence;
                }
            }
            
            public override int TypeId
            {
                get
                {
                    return TdConstants.MacroColumns;
                }
            }
            
            /// <summary>
            /// On first access, creates the sequence builder from the current columnSequence. Later
            /// calls return that same builder.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> ColumnSequenceBuilder
            {
                get
                {
                    if ((this.columnSequenceBuilder == null))
                    {
                        this.columnSequenceBuilder = this.CreateSequenceBuilder(this.columnSequence);
                    }
                    return this.columnSequenceBuilder;
                }
            }
            
            /// <summary>
            /// Setting the sequence drops any existing sequence builder. Edits made through an
            /// earlier ColumnSequenceBuilder are therefore discarded, and BuildImpl uses the new
            /// value.
            /// </summary>
            public Zenletia.Common.AST.Sequence<TdMacroArgument, Miberia.AnsiSql.AST.SqlComma> ColumnSequence
            {
                get
                {
                    return this.columnSequence;
                }
                set
                {
                    this.columnSequence = value;
                    this.SetModified();
                    this.columnSequenceBuilder = null;
                }
            }
            
            /// <summary>
            /// Uses the sequence builder's result when there is one and falls back to
            /// columnSequence. With an origin, this goes through Copy, where a null sequence keeps
            /// the origin's. Without one, it goes to TdEmit with the collected comments, and an
            /// ArgumentNullException is rethrown through GetMissingMemberException.
            /// </summary>
            protected override TdMacroColumns BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy((this.columnSequenceBuilder?.Build() ?? this.columnSequence), this.CopyTrackerToken);
                }
                try
                {
                    return TdEmit.Instance.MacroColumns((this.columnSequenceBuilder?.Build() ?? this.columnSequence), this.Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw this.GetMissingMemberException(e);
                }
            }
        }
        #endregion
    }
    
    /// <summary>
    /// Abstract base for macro start nodes. It declares no children, slots, serializer or builder.
    /// Subclasses report their kind as a string through GetMacroStartType.
    /// </summary>
    public abstract class TdMacroStart : Miberia.AnsiSql.AST.SqlCompound, IT12DataAst
    {
        /// <summary>
        /// The name of this ast node.
        /// </summary>
        public const string NodeName = "MacroStart";
        private static readonly Zenletia.Common.Nil InitToken;
        
        public abstract string GetMacroStartType();

        #region "Constructors"

        /// <summary>
        /// For subclasses that build a valid node. The int only distinguishes this overload, and
        /// base(0) is passed as in the concrete classes.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroStart(int __filler) : 
                base(0)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroStart(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError) : 
                base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroStart(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text) : 
                base(text)
        {
            _ = InitToken;
        }
        
        /// <summary>
        /// Location-only constructor that marks the node as an error by passing isError true.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroStart(ref Zenletia.Common.AST.LocationInfo locationInfo) : 
                base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdMacroStart(Zenletia.Common.AST.PlainAtom node) : 
                base(node)
        {
            _ = InitToken;
        }
        #endregion

        #region "Compound IAst methods"

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services
        {
            get
            {
                return TdLanguageServices.Instance;
            }
        }
        /// <summary>
        /// Stores the shared init token once for this type, as the concrete node classes do.
        /// </summary>
        static TdMacroStart()
        {
            InitToken = TdLanguageServices.InitToken;
        }
        #endregion

    }
}
