/*
 * Represents one data type specification as an immutable syntax tree node, such as a field type
 * with optional UNSIGNED, size, format, COUNTED, EXTERNAL, external size, delimiter, trim and date
 * format parts. Only the data type itself is required; every other child is held in an Option that
 * may be empty. Nodes are created through the validating constructors, through OraEmit, through
 * the nested Builder or by the Serializer, and are changed only by making new nodes with Copy or
 * Replace. GetSlot, Replace, the Serializer and the Builder all walk the ten children in one fixed
 * order, which must stay the same across all of them.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;


namespace Miberia.Ora.Sql.Ast {
    /// <summary>
    /// Immutable compound node whose ten children are exposed as readonly fields; slot indexes 0 to
    /// 9 follow the order in which the fields are declared.
    /// </summary>
    public class OraDataTypeSpec : OraCompound {
        /// <summary>
        /// The name of the node.
        /// </summary>
        public const string NodeName = "DataTypeSpec";

        /// <summary>
        /// Holds the UNSIGNED keyword when present; the Builder and Copy treat it as an on or off
        /// flag rather than as a keyword value.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<OraKeyword> Unsigned;
        /// <summary>
        /// The only child that is not optional; the validating constructors reject null here.
        /// </summary>
        public readonly SqlDataType Type;
        /// <summary>
        /// Optional size of the data type, separate from ExternalSize further below.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<SqlDataTypeSize> Size;
        /// <summary>
        /// Optional literal format; unlike the other node children, the Builder stores it directly,
        /// without a nested builder.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<SqlLiteral> Format;
        /// <summary>
        /// Holds the COUNTED keyword when present; set and cleared as a flag in the same way as
        /// Unsigned.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<OraKeyword> Counted;
        /// <summary>
        /// Holds the EXTERNAL keyword when present; it is typed as the ANSI SQL keyword rather than
        /// the Ora keyword.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<SqlKeyword> External;
        /// <summary>
        /// Optional size attached to the EXTERNAL part; it is independent of Size.
        /// </summary>
        public readonly global::Zenletia.Common.AST.Option<SqlDataTypeSize> ExternalSize;
        public readonly global::Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec> DelimSpec;
        public readonly global::Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec> TrimSpec;
        public readonly global::Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat> DateFormat;

        #region Init

        /// <summary>
        /// Checks the required member before any field is assigned, and names the bad member in the
        /// exception's parameter name.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(SqlDataType type) {
            // Only Type is checked, so an empty Option in any other member is accepted.
            var errorMember =
                (type == null) ? "Type" : null;

            // A null errorMember means every checked member is present.
            if (errorMember != null)
                throw new ArgumentNullException(errorMember, "OraDataTypeSpec must not contain null members.");
            return true; // just to have an expression form for the method
        }

        /// <summary>
        /// Validating entry point without location info: MemberValidation either throws or returns
        /// true, so the ternary always passes unsigned through unchanged, and the call runs before
        /// the chained constructor stores anything.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDataTypeSpec(global::Zenletia.Common.AST.Option<OraKeyword> unsigned, SqlDataType type, Zenletia.Common.AST.Option<SqlDataTypeSize> size, Zenletia.Common.AST.Option<SqlLiteral> format, Zenletia.Common.AST.Option<OraKeyword> counted, Zenletia.Common.AST.Option<SqlKeyword> external, Zenletia.Common.AST.Option<SqlDataTypeSize> externalSize, Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec> delimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec> trimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat> dateFormat) : this(MemberValidation(type) ? unsigned : default, type, size, format, counted, external, externalSize, delimSpec, trimSpec, dateFormat, 0) { }

        /// <summary>
        /// Same validation as the constructor above, but chains to the location-aware constructor,
        /// which marks the node as not being an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraDataTypeSpec(global::Zenletia.Common.AST.Option<OraKeyword> unsigned, SqlDataType type, Zenletia.Common.AST.Option<SqlDataTypeSize> size, Zenletia.Common.AST.Option<SqlLiteral> format, Zenletia.Common.AST.Option<OraKeyword> counted, Zenletia.Common.AST.Option<SqlKeyword> external, Zenletia.Common.AST.Option<SqlDataTypeSize> externalSize, Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec> delimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec> trimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat> dateFormat, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(type) ? unsigned : default, type, size, format, counted, external, externalSize, delimSpec, trimSpec, dateFormat) { }

        /// <summary>
        /// The extra int parameter only keeps this signature apart from the validating internal
        /// constructor that takes the same ten members; this one performs no null check, and the
        /// Serializer uses it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDataTypeSpec(global::Zenletia.Common.AST.Option<OraKeyword> unsigned, SqlDataType type, Zenletia.Common.AST.Option<SqlDataTypeSize> size, Zenletia.Common.AST.Option<SqlLiteral> format, Zenletia.Common.AST.Option<OraKeyword> counted, Zenletia.Common.AST.Option<SqlKeyword> external, Zenletia.Common.AST.Option<SqlDataTypeSize> externalSize, Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec> delimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec> trimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat> dateFormat, int __filler)
            : base(0) {
            // Fields are assigned one to one from the parameters, with no further checks, so a
            // null Type can only reach here through callers that skip validation.
            Unsigned = unsigned;
            Type = type;
            Size = size;
            Format = format;
            Counted = counted;
            External = external;
            ExternalSize = externalSize;
            DelimSpec = delimSpec;
            TrimSpec = trimSpec;
            DateFormat = dateFormat;
        }

    /// <summary>
    /// Location-aware counterpart of the filler constructor; it also skips validation and passes
    /// isError as false to the base.
    /// </summary>
    [ExcludeFromCodeCoverage]
        protected OraDataTypeSpec(ref LocationInfo locationInfo, global::Zenletia.Common.AST.Option<OraKeyword> unsigned, SqlDataType type, Zenletia.Common.AST.Option<SqlDataTypeSize> size, Zenletia.Common.AST.Option<SqlLiteral> format, Zenletia.Common.AST.Option<OraKeyword> counted, Zenletia.Common.AST.Option<SqlKeyword> external, Zenletia.Common.AST.Option<SqlDataTypeSize> externalSize, Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec> delimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec> trimSpec, Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat> dateFormat) : base(ref locationInfo, false) {
            Unsigned = unsigned;
            Type = type;
            Size = size;
            Format = format;
            Counted = counted;
            External = external;
            ExternalSize = externalSize;
            DelimSpec = delimSpec;
            TrimSpec = trimSpec;
            DateFormat = dateFormat;
        }

    /// <summary>
    /// Leaves all ten fields at their defaults; the isError flag is passed to the base as given.
    /// </summary>
    [ExcludeFromCodeCoverage]
        protected OraDataTypeSpec(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError) {
        }

        /// <summary>
        /// Creates an instance of <see cref="OraDataTypeSpec"/>. It is recommended to use <see cref="OraEmit.DataTypeSpec"/> instead of this factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDataTypeSpec(Sequence<PlainAtom> text) : base(text) {
        }

        /// <summary>
        /// Creates an instance of <see cref="OraDataTypeSpec"/>. It is recommended to use <see cref="OraEmit.DataTypeSpec"/> instead of this factory.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraDataTypeSpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) {
        }

        /// <summary>
        ///  Initializes a new instance of the <see cref="OraDataTypeSpec"/> class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraDataTypeSpec(PlainAtom node): base(node) {
        }
        #endregion

        #region Overridden and Factory methods
        /// <summary>
        /// Type identifier shared with Builder.TypeId, so a node and its builder report the same
        /// kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.DataTypeSpec; } }

        /// <summary>
        /// Maps a child index to that child's slot contents; Option children fill the slot through
        /// their own Fill, while the required Type is filled directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)	{
            // The index order here must match SlotCount, Replace, WriteChildren and CreateObject;
            // for example, index 5 is External and index 6 is ExternalSize.
            switch (index) {
                case 0: return Unsigned.Fill(ref slot);
                case 1: return slot.Fill(Type);
                case 2: return Size.Fill(ref slot);
                case 3: return Format.Fill(ref slot);
                case 4: return Counted.Fill(ref slot);
                case 5: return External.Fill(ref slot);
                case 6: return ExternalSize.Fill(ref slot);
                case 7: return DelimSpec.Fill(ref slot);
                case 8: return TrimSpec.Fill(ref slot);
                case 9: return DateFormat.Fill(ref slot);
                // Any index outside 0 to 9 throws instead of returning an empty slot.
                default: throw new ArgumentException("Index out of bounds");
            }
        }


        /// <summary>
        /// Must equal the number of cases handled in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 10; } }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraDataTypeSpec, Builder>  {
            
            /// <summary>
            /// Error node built from a location; it uses the constructor that passes isError as
            /// true, so all children stay unset.
            /// </summary>
            protected override OraDataTypeSpec CreateErrorNode(ref LocationInfo location) {
                return new OraDataTypeSpec(ref location);
            }

            /// <summary>
            /// Error node built from raw text atoms instead of a location.
            /// </summary>
            protected override OraDataTypeSpec CreateErrorNode(Sequence<PlainAtom> text)  {
                return new OraDataTypeSpec(text);
            }

            /// <summary>
            /// Returns a builder preloaded from the given node, through the Builder's copying
            /// constructor.
            /// </summary>
            public override Builder CreateBuilder(OraDataTypeSpec node) {
                return new Builder(node);
            }
        }
        [ExcludeFromCodeCoverage]
        public static Factory<OraDataTypeSpec, Builder> Factory {
            get {
                // Created on first access and then cached in the static factory field; later reads
                // return the same instance.
                return factory ?? (factory = new NodeFactory());
            }
        }

        /// <summary>
        /// Makes a copy of this <see cref="OraDataTypeSpec"/> tracking the copy process 
        /// if it is requested.
        /// </summary>  
        /// <param name="unsigned">The new value for the property unsigned.</param> 
        /// <param name="type">The new value for the property type.</param> 
        /// <param name="size">The new value for the property size.</param> 
        /// <param name="format">The new value for the property format.</param> 
        /// <param name="counted">The new value for the property counted.</param>
        /// <param name="external">The new value for the property external.</param>
        /// <param name="externalSize">The new value for the property externalSize.</param>
        /// <param name="delimSpec">The new value for the property delimSpec.</param>
        /// <param name="trimSpec">The new value for the property trimSpec.</param>
        /// <param name="dateFormat">The new value for the property dateFormat.</param>
        /// <param name="trackerTokenSource">If provided, track this copy and its destination with the origin tracker</param>
        /// <returns>
    	/// A new instance of <see cref="OraDataTypeSpec"/> that is a copy of this instance and the specified modifications.
        /// </returns>
        [ExcludeFromCodeCoverage]
        public OraDataTypeSpec Copy(bool? unsigned = default(bool?), SqlDataType type = null, Zenletia.Common.AST.Option<SqlDataTypeSize>? size = default(Zenletia.Common.AST.Option<SqlDataTypeSize>?), Zenletia.Common.AST.Option<SqlLiteral>? format = default(Zenletia.Common.AST.Option<SqlLiteral>?), bool? counted = default(bool?), bool? external = default(bool?), Zenletia.Common.AST.Option<SqlDataTypeSize>? externalSize = default(Zenletia.Common.AST.Option<SqlDataTypeSize>?), Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec>? delimSpec = default(Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec>?), Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec>? trimSpec = default(Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec>?), Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat>? dateFormat = default(Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat>?), ICopyTrackerTokenSource trackerTokenSource = null) {
            // A null argument means "keep the current value"; for the three keyword flags, true
            // adds the keyword, false gives Option.Empty and null keeps it. For example,
            // Copy(counted: false) on a node with COUNTED gives a node whose Counted is empty
            // while every other child is reused.
            var newNode = OraEmit.Instance.CreateDataTypeSpec(
                unsigned: unsigned.HasValue ? (unsigned.Value ? (Zenletia.Common.AST.Option<OraKeyword>)(OraKeyword) Keyword.Unsigned : Zenletia.Common.AST.Option.Empty) : Unsigned,
                type: type ?? Type,
                size: size.HasValue ? size.Value : Size,
                format: format.HasValue ? format.Value : Format,
                counted: counted.HasValue ? (counted.Value ? (Zenletia.Common.AST.Option<OraKeyword>)(OraKeyword) Keyword.Counted : Zenletia.Common.AST.Option.Empty) : Counted,
                external: external.HasValue ? (external.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword) Miberia.AnsiSql.AST.Keyword.External : Zenletia.Common.AST.Option.Empty) : External,
                externalSize: externalSize.HasValue ? externalSize.Value : ExternalSize,
                delimSpec: delimSpec.HasValue ? delimSpec.Value : DelimSpec,
                trimSpec: trimSpec.HasValue ? trimSpec.Value : TrimSpec,
                dateFormat: dateFormat.HasValue ? dateFormat.Value : DateFormat);
			// Tracks the copy against this node only when a tracker token source is given; the new
			// node is returned in either case.
			TrackCopy(newNode, trackerTokenSource);
			return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx) {
            // Runs the replacer context over each child in slot order and builds a new node from
            // the results, so a replacement inside any child produces a new parent.
            return OraEmit.Instance.CreateDataTypeSpec(ctx.Apply(Unsigned), ctx.Apply(Type), ctx.Apply(Size), ctx.Apply(Format), ctx.Apply(Counted), ctx.Apply(External), ctx.Apply(ExternalSize), ctx.Apply(DelimSpec), ctx.Apply(TrimSpec), ctx.Apply(DateFormat));
        }

        /// <summary>
        /// Backing field for the Factory property; it stays null until the first read.
        /// </summary>
        static NodeFactory factory;
        #endregion

        #region Serialization

        /// <summary>
        /// Exported as a serializer delegate so composition can discover it without an explicit
        /// registration.
        /// </summary>
        [Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate)), ExcludeFromCodeCoverage]
        internal class Serializer : CompoundSerializer<OraDataTypeSpec> {

            // hex unique serialization key
            const long uniqueKey = 0x8DF2ACB09E34ABA;

            /// <summary>
            /// Identifies this node type in the serialized stream; it must not change once data has
            /// been written with it.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in slot order; each Option writes itself, and the required Type
            /// is written directly.
            /// </summary>
            protected override void WriteChildren(OraDataTypeSpec node, SerializerContext ctx) {
                node.Unsigned.Serialize(ctx);
                ctx.Write(node.Type);
                node.Size.Serialize(ctx);
                node.Format.Serialize(ctx);
                node.Counted.Serialize(ctx);
                node.External.Serialize(ctx);
                node.ExternalSize.Serialize(ctx);
                node.DelimSpec.Serialize(ctx);
                node.TrimSpec.Serialize(ctx);
                node.DateFormat.Serialize(ctx);
            }

            /// <summary>
            /// Reads back in the exact order WriteChildren wrote, since C# evaluates the arguments
            /// from left to right.
            /// </summary>
            protected override OraDataTypeSpec CreateObject(SerializerContext ctx) {
                // Uses the filler constructor, so a deserialized node is not checked for a null
                // Type.
                return new OraDataTypeSpec(Zenletia.Common.AST.Option<OraKeyword>.Read(ctx), (SqlDataType) ctx.Read(), Zenletia.Common.AST.Option<SqlDataTypeSize>.Read(ctx), Zenletia.Common.AST.Option<SqlLiteral>.Read(ctx), Zenletia.Common.AST.Option<OraKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlDataTypeSize>.Read(ctx), Zenletia.Common.AST.Option<OraFieldDefinitionDelimSpec>.Read(ctx), Zenletia.Common.AST.Option<OraFieldDefinitionTrimSpec>.Read(ctx), Zenletia.Common.AST.Option<OraFieldDefinitionDateFormat>.Read(ctx), 0);
            }
        }

        #endregion

        #region Builder

        /// <summary>
        /// DataTypeSpec
        ///     Type
        ///     Size
        ///     Format
        ///     DelimSpec
        ///     TrimSpec
        ///     DateFormat
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraDataTypeSpec> {
            /// <summary>
            /// The flags are tri-state: null leaves the origin's keyword as it is on build, true
            /// adds it and false removes it.
            /// </summary>
            bool? unsigned;
            /// <summary>
            /// A Member holds either a finished value or a nested builder; BuildImpl prefers the
            /// builder when one is set.
            /// </summary>
            Member<SqlDataType> type;
            Member<SqlDataTypeSize> size;
            /// <summary>
            /// A plain field, so Format has no nested builder, builder slot or proxy the way the
            /// other node children do.
            /// </summary>
            SqlLiteral format;
            bool? counted;
            bool? external;
            Member<SqlDataTypeSize> externalSize;
            Member<OraFieldDefinitionDelimSpec> delimSpec;
            Member<OraFieldDefinitionTrimSpec> trimSpec;
            Member<OraFieldDefinitionDateFormat> dateFormat;

            #region Constructors
            /// <summary>
            /// A builder made without an origin starts empty, and Type must then be set before
            /// Build can succeed.
            /// </summary>
            public Builder(OraDataTypeSpec origin = null) : base(origin) {
                if  (origin != null) {
                    // Inside the if, HasValue is true, so a present keyword becomes true; an
                    // absent one leaves the flag null, which means "keep" rather than "remove".
                    if (origin.Unsigned.HasValue) unsigned = origin.Unsigned.HasValue;
                    // Type is copied without a check, because an origin node is expected to carry
                    // it.
                    type.Value = origin.Type;
                    if (origin.Size.HasValue) size.Value = origin.Size.Value;
                    // Only present options are copied, so absent ones stay at their default, and
                    // BuildImpl then passes an empty Option to Copy for them.
                    if (origin.Format.HasValue) format = origin.Format.Value;
                    if (origin.Counted.HasValue) counted = origin.Counted.HasValue;
                    if (origin.External.HasValue) external = origin.External.HasValue;
                    if (origin.ExternalSize.HasValue) externalSize.Value = origin.ExternalSize.Value;
                    if (origin.DelimSpec.HasValue) delimSpec.Value = origin.DelimSpec.Value;
                    if (origin.TrimSpec.HasValue) trimSpec.Value = origin.TrimSpec.Value;
                    if (origin.DateFormat.HasValue) dateFormat.Value = origin.DateFormat.Value;
                }
            }
            #endregion

            #region Members
            /// <summary>
            /// Matches the node's AstType so that the builder and the node are recognized as the
            /// same kind.
            /// </summary>
            public override int TypeId {get { return OraConstants.DataTypeSpec;}}
            public bool? Unsigned {
                get {
                    return unsigned;
                }
                set {
                    unsigned = value;
                    // Marks the builder as modified; the properties backed by Member use SetValue
                    // with the builder instead of calling this directly.
                    SetModified();
                }
            }

            public SqlDataType Type {
                get {
                    return type.Value;
                }
                set {
                    // Null is refused here, so once Type is set it cannot be cleared back to null
                    // through this setter.
                    type.SetValue(value ?? throw new ArgumentNullException("value", "Type value can't be null."), this);
                }
            }
            public TBuilder GetTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataType where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                // Returns a nested builder for Type, created through the given factory and stored
                // in the type member.
                return GetBuilder(factory, ref type);
            }
            public void SetTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataType {
                // Attaches an external builder to Type; BuildImpl will build it in place of any
                // stored value.
                type.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataType> GetTypeSlot() {
                // The proxy reads and writes the type member by reference through the lambda, so
                // changes made through it affect this builder.
                return CreateMemberProxy<Builder, SqlDataType>(this, x => ref x.type);
            }
    
            public SqlDataTypeSize Size {
                get {
                    return size.Value;
                }
                set {
                    // Unlike Type, null is accepted here, and it yields an empty Size on build.
                    size.SetValue(value, this);
                }
            }
            public TBuilder GetSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataTypeSize where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref size);
            }
            public void SetSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
                size.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetSizeSlot() {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this, x => ref x.size);
            }
    
            public SqlLiteral Format {
                get {
                    return format;
                }
                set {
                    // Stored as given; a null value is passed to Copy or DataTypeSpec as it is.
                    format = value;
                    SetModified();
                }
            }
    
            public bool? Counted {
                get {
                    return counted;
                }
                set {
                    counted = value;
                    SetModified();
                }
            }
    
            public bool? External {
                get {
                    return external;
                }
                set {
                    // Stored as a flag; the actual keyword object is only created by Copy when the
                    // value is true.
                    external = value;
                    SetModified();
                }
            }
    
            public SqlDataTypeSize ExternalSize {
                get {
                    return externalSize.Value;
                }
                set {
                    // Independent of Size; setting one never changes the other.
                    externalSize.SetValue(value, this);
                }
            }
            public TBuilder GetExternalSizeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: SqlDataTypeSize where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref externalSize);
            }
            public void SetExternalSizeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize {
                externalSize.SetBuilder(builder, this);
            }
            public MemberProxy<SqlDataTypeSize> GetExternalSizeSlot() {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this, x => ref x.externalSize);
            }
    
            public OraFieldDefinitionDelimSpec DelimSpec {
                get {
                    return delimSpec.Value;
                }
                set {
                    // Accepts null in the same way as the other optional members.
                    delimSpec.SetValue(value, this);
                }
            }
            public TBuilder GetDelimSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraFieldDefinitionDelimSpec where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref delimSpec);
            }
            public void SetDelimSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFieldDefinitionDelimSpec {
                delimSpec.SetBuilder(builder, this);
            }
            public MemberProxy<OraFieldDefinitionDelimSpec> GetDelimSpecSlot() {
                return CreateMemberProxy<Builder, OraFieldDefinitionDelimSpec>(this, x => ref x.delimSpec);
            }
    
            public OraFieldDefinitionTrimSpec TrimSpec {
                get {
                    return trimSpec.Value;
                }
                set {
                    trimSpec.SetValue(value, this);
                }
            }
            public TBuilder GetTrimSpecBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraFieldDefinitionTrimSpec where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref trimSpec);
            }
            public void SetTrimSpecBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFieldDefinitionTrimSpec {
                trimSpec.SetBuilder(builder, this);
            }
            public MemberProxy<OraFieldDefinitionTrimSpec> GetTrimSpecSlot() {
                return CreateMemberProxy<Builder, OraFieldDefinitionTrimSpec>(this, x => ref x.trimSpec);
            }
    
            public OraFieldDefinitionDateFormat DateFormat {
                get {
                    return dateFormat.Value;
                }
                set {
                    // Last of the optional members, and matches slot index 9 on the node.
                    dateFormat.SetValue(value, this);
                }
            }
            public TBuilder GetDateFormatBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode: OraFieldDefinitionDateFormat where TBuilder: BaseBuilder, IAstBuilder<TNode> {
                return GetBuilder(factory, ref dateFormat);
            }
            public void SetDateFormatBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraFieldDefinitionDateFormat {
                dateFormat.SetBuilder(builder, this);
            }
            public MemberProxy<OraFieldDefinitionDateFormat> GetDateFormatSlot() {
                return CreateMemberProxy<Builder, OraFieldDefinitionDateFormat>(this, x => ref x.dateFormat);
            }
            #endregion
            #region Build
            /// <summary>
            /// Creates a <see cref="OraDataTypeSpec"/> instance from the contents of this builder.
            /// </summary>
            protected override OraDataTypeSpec BuildImpl() {
                // When the builder came from a node, it rebuilds through Copy, so that any
                // unchanged child is reused and the copy is tracked with CopyTrackerToken.
                if  (Origin != null) {
                    // Each optional member builds its nested builder if there is one, otherwise it
                    // uses the stored value, and that result is wrapped with Option.New before it
                    // is passed to Copy.
                    return Origin.Copy(unsigned: unsigned, type: type.GetValue(), size: Zenletia.Common.AST.Option.New((size.Builder?.Build() ?? size.Value) ), format: format, counted: counted, external: external, externalSize: Zenletia.Common.AST.Option.New((externalSize.Builder?.Build() ?? externalSize.Value) ), delimSpec: Zenletia.Common.AST.Option.New((delimSpec.Builder?.Build() ?? delimSpec.Value) ), trimSpec: Zenletia.Common.AST.Option.New((trimSpec.Builder?.Build() ?? trimSpec.Value) ), dateFormat: Zenletia.Common.AST.Option.New((dateFormat.Builder?.Build() ?? dateFormat.Value) ), trackerTokenSource: CopyTrackerToken);
                }

                // Without an origin, a new node is created through OraEmit together with the
                // builder's comments.
                try {
                    return OraEmit.Instance.DataTypeSpec(type: type.GetValue(), unsigned: unsigned, size: (size.Builder?.Build() ?? size.Value), format: format, counted: counted, external: external, externalSize: (externalSize.Builder?.Build() ?? externalSize.Value), delimSpec: (delimSpec.Builder?.Build() ?? delimSpec.Value), trimSpec: (trimSpec.Builder?.Build() ?? trimSpec.Value), dateFormat: (dateFormat.Builder?.Build() ?? dateFormat.Value), comments: Comments);
                } catch (ArgumentNullException ex) {
                    // Turns a null argument from the emitter, for example when Type was never set,
                    // into the builder's missing-member exception.
                    throw GetMissingMemberException(ex);
                }
            }
            #endregion
        }
        #endregion
    }
}
