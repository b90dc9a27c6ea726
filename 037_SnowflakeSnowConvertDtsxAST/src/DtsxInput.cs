/*
 * Represents one XML input element of a DTSX package as an immutable syntax-tree node. ReadFrom
 * builds the node from XML, and WriteTo writes it back with its attributes and three child
 * elements. The node has eleven members in one fixed order: the reference id, seven optional
 * literal attributes, then the properties, input columns and external metadata columns. That same
 * order is used by the slot lookup, Replace, the Serializer and the Builder, so any change to one
 * must be made in all of them. The Builder and Copy both create new nodes rather than changing an
 * existing one, and their null rules differ by member.
 */
using Zenletia.Common.AST;
using Snowflake.SnowConvert.Dtsx.Tools;
using Zenletia.Common.Serialization;
using SnowFlake.Common.Script.Ast;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using System;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Immutable node whose four required members (RefId, Properties, InputColumns,
    /// ExternalMetadataColumns) are checked for null by the internal constructors, while the seven
    /// attribute literals are optional.
    /// </summary>
    public class DtsxInput : DtsxCompound
    {
        /// <summary>
        /// Capitalised name constant; WriteTo writes the lowercase element name "input", and
        /// ReadFrom takes an element that has already been located, so neither method reads this
        /// constant.
        /// </summary>
        public const string NodeName = "Input";

        /// <summary>
        /// Required: ReadFrom always produces a value, either from the refId attribute or from a
        /// fallback built from the element.
        /// </summary>
        public readonly DtsxLiteral RefId;
        /// <summary>
        /// Each Option member is empty when its XML attribute was absent, and WriteTo then leaves
        /// that attribute out.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;
        public readonly Option<DtsxLiteral> Description;
        public readonly Option<DtsxLiteral> HasSideEffects;
        public readonly Option<DtsxLiteral> Dangling;
        public readonly Option<DtsxLiteral> ErrorOrTruncationOperation;
        public readonly Option<DtsxLiteral> ErrorRowDisposition;
        public readonly Option<DtsxLiteral> TruncationRowDisposition;
        /// <summary>
        /// Required child nodes; the validating constructors reject null here even though WriteTo
        /// still guards them with null-conditional calls.
        /// </summary>
        public readonly DtsxInputProperties Properties;
        public readonly DtsxInputColumns InputColumns;
        public readonly DtsxMetadataColumns ExternalMetadataColumns;
        /// <summary>
        /// Cache behind the Factory property, created on first access.
        /// </summary>
        private static NodeFactory factory = null;

        /// <summary>
        /// Returned as Serializer.Key; it pairs serialized data with this node's serializer.
        /// </summary>
        private const long uniqueKey = 639276723910269297;

        /// <summary>
        /// Reads attributes by exact, case-sensitive name. A missing attribute or child element
        /// becomes null through the null-conditional Let call. The embedded SQL parser is passed
        /// only to the three child readers.
        /// </summary>
        public static DtsxInput ReadFrom(XElement element, IScriptParser embeddedSqlParser)
        {
            // When refId is missing, a compatibility id is derived from the element, so RefId is
            // never left empty by this path. A missing child element gives null here, and the
            // required-member check in the emit path may reject it.
            return DtsxEmit.Instance.Input((element.Attribute("refId") != null
            ? element.Attribute("refId").Let(a => DtsxEmit.Instance.LiteralString(a.Value))
            : Utils.CreateCompatibilityRefIdUsingId(element)), element.Attribute("name")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("description")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("hasSideEffects")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("dangling")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("errorOrTruncationOperation")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("errorRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Attribute("truncationRowDisposition")?.Let(a => DtsxEmit.Instance.LiteralString(a.Value)), element.Element("properties")?.Let(e => DtsxInputProperties.ReadFrom(e, embeddedSqlParser)), element.Element("inputColumns")?.Let(e => DtsxInputColumns.ReadFrom(e, embeddedSqlParser)), element.Element("externalMetadataColumns")?.Let(e => DtsxMetadataColumns.ReadFrom(e, embeddedSqlParser)));
        }

        /// <summary>
        /// Writes one element whose attributes come first and whose children come after them, as
        /// XmlWriter requires; attribute order matches the member order.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // Opens the element; it is closed by the WriteEndElement at the end, which must stay
            // after all children are written.
            writer.WriteStartElement("input");
            // RefId is written without a check because it is required; a null RefId would throw
            // here.
            writer.WriteAttributeString("refId", RefId.Value.AsString());
            // Optional attributes are written only when present, so an empty Option produces no
            // attribute rather than an empty string.
            Name.IfSome(n => writer.WriteAttributeString("name", n.Value.AsString()));
            Description.IfSome(d => writer.WriteAttributeString("description", d.Value.AsString()));
            HasSideEffects.IfSome(h => writer.WriteAttributeString("hasSideEffects", h.Value.AsString()));
            Dangling.IfSome(d => writer.WriteAttributeString("dangling", d.Value.AsString()));
            ErrorOrTruncationOperation.IfSome(e => writer.WriteAttributeString("errorOrTruncationOperation", e.Value.AsString()));
            ErrorRowDisposition.IfSome(e => writer.WriteAttributeString("errorRowDisposition", e.Value.AsString()));
            TruncationRowDisposition.IfSome(t => writer.WriteAttributeString("truncationRowDisposition", t.Value.AsString()));
            // Child nodes write their own elements nested inside this one, in the order
            // properties, input columns, external metadata columns; a null child is skipped.
            Properties?.WriteTo(writer);
            InputColumns?.WriteTo(writer);
            ExternalMetadataColumns?.WriteTo(writer);
            // Closes the element opened above, so the next sibling is written at the right depth.
            writer.WriteEndElement();
        }

        /// <summary>
        /// Validating constructor: it runs MemberValidation inside the chained call and then hands
        /// off to the unvalidated filler constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInput(DtsxLiteral refId,
                            Option<DtsxLiteral> name,
                            Option<DtsxLiteral> description,
                            Option<DtsxLiteral> hasSideEffects,
                            Option<DtsxLiteral> dangling,
                            Option<DtsxLiteral> errorOrTruncationOperation,
                            Option<DtsxLiteral> errorRowDisposition,
                            Option<DtsxLiteral> truncationRowDisposition,
                            DtsxInputProperties properties,
                            DtsxInputColumns inputColumns,
                            DtsxMetadataColumns externalMetadataColumns)
            : this(MemberValidation(refId, properties, inputColumns, externalMetadataColumns) ? refId : default, name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, properties, inputColumns, externalMetadataColumns, default)
        {
        }

        /// <summary>
        /// Checks the required members in a fixed order and reports only the first null one.
        /// Example: if both refId and properties are null, the exception names RefId.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(DtsxLiteral refId, DtsxInputProperties properties, DtsxInputColumns inputColumns, DtsxMetadataColumns externalMetadataColumns)
        {
            // Nested conditional that picks the name of the first null member, or null when every
            // required member is set.
            string memberErrorName = refId is null
                ? nameof(RefId)
                : properties is null ? nameof(Properties) : inputColumns is null ? nameof(InputColumns) : externalMetadataColumns is null ? nameof(ExternalMetadataColumns) : default;
            // default for string is null, so this branch runs only when some required member is
            // missing.
            if (memberErrorName != default)
                throw new ArgumentNullException(memberErrorName, $"DtsxInput must not contain null members.");

            // Always true when it returns, so the calling ternaries always pass refId through; the
            // ternary exists only to run this check before the chained constructor.
            return true;
        }

        /// <summary>
        /// Unvalidated constructor; the unused int parameter only keeps its signature apart from
        /// the validating internal one. The Serializer calls it directly, so deserialized nodes
        /// skip the null check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInput(DtsxLiteral refId,
                            Option<DtsxLiteral> name,
                            Option<DtsxLiteral> description,
                            Option<DtsxLiteral> hasSideEffects,
                            Option<DtsxLiteral> dangling,
                            Option<DtsxLiteral> errorOrTruncationOperation,
                            Option<DtsxLiteral> errorRowDisposition,
                            Option<DtsxLiteral> truncationRowDisposition,
                            DtsxInputProperties properties,
                            DtsxInputColumns inputColumns,
                            DtsxMetadataColumns externalMetadataColumns,
                            int _filler)
            : base(0)
        {
            // Stores members as given; Option values are kept as they are, including empty ones.
            RefId = refId;
            Name = name;
            Description = description;
            HasSideEffects = hasSideEffects;
            Dangling = dangling;
            ErrorOrTruncationOperation = errorOrTruncationOperation;
            ErrorRowDisposition = errorRowDisposition;
            TruncationRowDisposition = truncationRowDisposition;
            Properties = properties;
            InputColumns = inputColumns;
            ExternalMetadataColumns = externalMetadataColumns;
        }

        /// <summary>
        /// Validating constructor that also records source location; it runs the same check as the
        /// constructor without location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxInput(DtsxLiteral refId,
                            Option<DtsxLiteral> name,
                            Option<DtsxLiteral> description,
                            Option<DtsxLiteral> hasSideEffects,
                            Option<DtsxLiteral> dangling,
                            Option<DtsxLiteral> errorOrTruncationOperation,
                            Option<DtsxLiteral> errorRowDisposition,
                            Option<DtsxLiteral> truncationRowDisposition,
                            DtsxInputProperties properties,
                            DtsxInputColumns inputColumns,
                            DtsxMetadataColumns externalMetadataColumns,
                            ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(refId, properties, inputColumns, externalMetadataColumns) ? refId : default, name, description, hasSideEffects, dangling, errorOrTruncationOperation, errorRowDisposition, truncationRowDisposition, properties, inputColumns, externalMetadataColumns)
        {
        }

        /// <summary>
        /// Unvalidated constructor with location; the base is told the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInput(ref LocationInfo locationInfo,
                            DtsxLiteral refId,
                            Option<DtsxLiteral> name,
                            Option<DtsxLiteral> description,
                            Option<DtsxLiteral> hasSideEffects,
                            Option<DtsxLiteral> dangling,
                            Option<DtsxLiteral> errorOrTruncationOperation,
                            Option<DtsxLiteral> errorRowDisposition,
                            Option<DtsxLiteral> truncationRowDisposition,
                            DtsxInputProperties properties,
                            DtsxInputColumns inputColumns,
                            DtsxMetadataColumns externalMetadataColumns)
            : base(ref locationInfo, false)
        {
            RefId = refId;
            Name = name;
            Description = description;
            HasSideEffects = hasSideEffects;
            Dangling = dangling;
            ErrorOrTruncationOperation = errorOrTruncationOperation;
            ErrorRowDisposition = errorRowDisposition;
            TruncationRowDisposition = truncationRowDisposition;
            Properties = properties;
            InputColumns = inputColumns;
            ExternalMetadataColumns = externalMetadataColumns;
        }

        /// <summary>
        /// Lets derived types set the error flag explicitly; no members are assigned, so they stay
        /// at their defaults.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInput(ref LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node built from raw text; used by NodeFactory, and leaves every member unassigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInput(Sequence<PlainAtom> text)
            : base(text)
        {
        }

        /// <summary>
        /// Error node carrying only a location; isError is fixed to true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxInput(ref LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single atom; no members are assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxInput(PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Type id shared with Builder.TypeId, so the node and its builder report the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.Input;

        /// <summary>
        /// Maps a slot index to a member in declaration order. Indices 1 to 7 let the Option fill
        /// the slot itself, so empty attributes are handled by Option. Any index outside 0 to 10
        /// throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Example: index 8 returns Properties; index 11 falls through to the
            // ArgumentException, matching SlotCount of 11.
            return index switch
            {
                0 => slot.Fill(RefId),
                1 => Name.Fill(ref slot),
                2 => Description.Fill(ref slot),
                3 => HasSideEffects.Fill(ref slot),
                4 => Dangling.Fill(ref slot),
                5 => ErrorOrTruncationOperation.Fill(ref slot),
                6 => ErrorRowDisposition.Fill(ref slot),
                7 => TruncationRowDisposition.Fill(ref slot),
                8 => slot.Fill(Properties),
                9 => slot.Fill(InputColumns),
                10 => slot.Fill(ExternalMetadataColumns),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 11;

        /// <summary>
        /// Lazily creates and caches the factory on first use.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxInput, Builder> Factory => factory ?? (factory = new NodeFactory());

        /// <summary>
        /// Supplies error nodes and builders to shared infrastructure through the protected and
        /// internal constructors above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<DtsxInput, Builder>
        {
            /// <summary>
            /// Uses the location-only constructor, which marks the node as an error.
            /// </summary>
            protected override DtsxInput CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxInput(ref location);
            }

            /// <summary>
            /// Uses the text constructor; the resulting node has no members set.
            /// </summary>
            protected override DtsxInput CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxInput(text);
            }

            /// <summary>
            /// Builder seeded from an existing node, so building it goes through Copy.
            /// </summary>
            public override Builder CreateBuilder(DtsxInput node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Nullable Option parameters separate "not given" (null, keep current value) from "given
        /// empty" (clear the attribute). Required members use plain null for "keep", so Copy cannot
        /// set them to null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxInput Copy(DtsxLiteral refId = default, Option<DtsxLiteral>? name = default, Option<DtsxLiteral>? description = default, Option<DtsxLiteral>? hasSideEffects = default, Option<DtsxLiteral>? dangling = default, Option<DtsxLiteral>? errorOrTruncationOperation = default, Option<DtsxLiteral>? errorRowDisposition = default, Option<DtsxLiteral>? truncationRowDisposition = default, DtsxInputProperties properties = default, DtsxInputColumns inputColumns = default, DtsxMetadataColumns externalMetadataColumns = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = default)
        {
            // Example: Copy(name: new Option value) replaces only Name; every other member comes
            // from this node. The result goes through the emit factory, not the unvalidated
            // constructor.
            var result = DtsxEmit.Instance.CreateInput(refId ?? RefId, name.HasValue ? name.Value : Name, description.HasValue ? description.Value : Description, hasSideEffects.HasValue ? hasSideEffects.Value : HasSideEffects, dangling.HasValue ? dangling.Value : Dangling, errorOrTruncationOperation.HasValue ? errorOrTruncationOperation.Value : ErrorOrTruncationOperation, errorRowDisposition.HasValue ? errorRowDisposition.Value : ErrorRowDisposition, truncationRowDisposition.HasValue ? truncationRowDisposition.Value : TruncationRowDisposition, properties ?? Properties, inputColumns ?? InputColumns, externalMetadataColumns ?? ExternalMetadataColumns);
            // Links the new node to this one through the optional tracker token source before
            // returning it.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer on every member in slot order and rebuilds the node from the results,
        /// so substitutions anywhere below this node are picked up.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Option members go through the same Apply call as the required ones, so empty Options
            // are passed through Apply as well.
            return DtsxEmit.Instance.CreateInput(ctx.Apply(RefId), ctx.Apply(Name), ctx.Apply(Description), ctx.Apply(HasSideEffects), ctx.Apply(Dangling), ctx.Apply(ErrorOrTruncationOperation), ctx.Apply(ErrorRowDisposition), ctx.Apply(TruncationRowDisposition), ctx.Apply(Properties), ctx.Apply(InputColumns), ctx.Apply(ExternalMetadataColumns));
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so it is discovered by type rather than
        /// referenced directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DtsxInput>
        {
            /// <summary>
            /// The fixed constant above, which pairs data written by this serializer with this
            /// class.
            /// </summary>
            public override long Key => uniqueKey;
            /// <summary>
            /// Write order must match the read order in CreateObject exactly; required members go
            /// through ctx.Write, while Options serialize themselves.
            /// </summary>
            protected override void WriteChildren(DtsxInput node, SerializerContext ctx)
            {
                // Required members are written with no null check; the validating constructors are
                // what keep them set.
                ctx.Write(node.RefId);
                node.Name.Serialize(ctx);
                node.Description.Serialize(ctx);
                node.HasSideEffects.Serialize(ctx);
                node.Dangling.Serialize(ctx);
                node.ErrorOrTruncationOperation.Serialize(ctx);
                node.ErrorRowDisposition.Serialize(ctx);
                node.TruncationRowDisposition.Serialize(ctx);
                ctx.Write(node.Properties);
                ctx.Write(node.InputColumns);
                ctx.Write(node.ExternalMetadataColumns);
            }
            /// <summary>
            /// Reads members back in the same order as WriteChildren and builds the node with the
            /// filler constructor, so no null validation happens on this path.
            /// </summary>
            protected override DtsxInput CreateObject(SerializerContext ctx)
            {
                // The casts assume the stream holds the expected types in order; a mismatch would
                // throw InvalidCastException.
                return new DtsxInput(
                        (DtsxLiteral)ctx.Read(),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        Option<DtsxLiteral>.Read(ctx),
                        (DtsxInputProperties)ctx.Read(),
                        (DtsxInputColumns)ctx.Read(),
                        (DtsxMetadataColumns)ctx.Read(),
                        0);
            }
        }

        /// <summary>
        /// Mutable collector for the eleven members. Each member can hold either a finished value
        /// or a nested builder, and BuildImpl prefers the builder output when one is present.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<DtsxInput>
        {
            /// <summary>
            /// Member slots hold either a value or a child builder; a slot that is never set stays
            /// at its default.
            /// </summary>
            private Member<DtsxLiteral> refId;
            private Member<DtsxLiteral> name;
            private Member<DtsxLiteral> description;
            private Member<DtsxLiteral> hasSideEffects;
            private Member<DtsxLiteral> dangling;
            private Member<DtsxLiteral> errorOrTruncationOperation;
            private Member<DtsxLiteral> errorRowDisposition;
            private Member<DtsxLiteral> truncationRowDisposition;
            private Member<DtsxInputProperties> properties;
            private Member<DtsxInputColumns> inputColumns;
            private Member<DtsxMetadataColumns> externalMetadataColumns;

            /// <summary>
            /// With an origin, seeds each member from it so that building without changes
            /// reproduces the origin's values.
            /// </summary>
            public Builder(DtsxInput origin = default)
                : base(origin)
            {
                // With no origin, every member starts unset, and BuildImpl then reports any
                // missing required member.
                if (origin is not null)
                {
                    // Required members are copied directly because they are expected to be set on
                    // an existing node.
                    refId.Value = origin.RefId;
                    // Optional members are copied only when present, so an empty Option leaves the
                    // slot unset rather than holding null.
                    if (origin.Name.HasValue)
                        name.Value = origin.Name.Value;
                    if (origin.Description.HasValue)
                        description.Value = origin.Description.Value;
                    if (origin.HasSideEffects.HasValue)
                        hasSideEffects.Value = origin.HasSideEffects.Value;
                    if (origin.Dangling.HasValue)
                        dangling.Value = origin.Dangling.Value;
                    if (origin.ErrorOrTruncationOperation.HasValue)
                        errorOrTruncationOperation.Value = origin.ErrorOrTruncationOperation.Value;
                    if (origin.ErrorRowDisposition.HasValue)
                        errorRowDisposition.Value = origin.ErrorRowDisposition.Value;
                    if (origin.TruncationRowDisposition.HasValue)
                        truncationRowDisposition.Value = origin.TruncationRowDisposition.Value;
                    // Required child nodes are copied as values, not as builders.
                    properties.Value = origin.Properties;
                    inputColumns.Value = origin.InputColumns;
                    externalMetadataColumns.Value = origin.ExternalMetadataColumns;
                }
            }

            /// <summary>
            /// Same id as the node's AstType.
            /// </summary>
            public override int TypeId => DtsxConstants.Input;

            /// <summary>
            /// Required member: the setter rejects null, unlike the optional attribute setters.
            /// </summary>
            public DtsxLiteral RefId
            {
                get => refId.Value;
                // Throws before touching the slot, so a rejected null leaves the previous value in
                // place.
                set => refId.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(RefId)} value can't be null."), this);
            }

            /// <summary>
            /// Returns a child builder for this slot through the given factory; BuildImpl later
            /// builds it in place of any stored value.
            /// </summary>
            public TBuilder GetRefIdBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref refId);
            /// <summary>
            /// Puts an external builder in this slot; BuildImpl builds it in place of the stored
            /// value.
            /// </summary>
            public void SetRefIdBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => refId.SetBuilder(builder, this);
            /// <summary>
            /// Gives by-ref access to the slot, so callers can read and write it through the proxy.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetRefIdSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.refId);
            /// <summary>
            /// Optional member: null is accepted and means the attribute is absent.
            /// </summary>
            public DtsxLiteral Name
            {
                get => name.Value;
                // No null check here, unlike RefId; the same holds for every optional attribute
                // below.
                set => name.SetValue(value, this);
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => name.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetNameSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.name);
            public DtsxLiteral Description
            {
                get => description.Value;
                set => description.SetValue(value, this);
            }

            public TBuilder GetDescriptionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref description);
            public void SetDescriptionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => description.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDescriptionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.description);
            public DtsxLiteral HasSideEffects
            {
                get => hasSideEffects.Value;
                set => hasSideEffects.SetValue(value, this);
            }

            public TBuilder GetHasSideEffectsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref hasSideEffects);
            public void SetHasSideEffectsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => hasSideEffects.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetHasSideEffectsSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.hasSideEffects);
            public DtsxLiteral Dangling
            {
                get => dangling.Value;
                set => dangling.SetValue(value, this);
            }

            public TBuilder GetDanglingBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref dangling);
            public void SetDanglingBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => dangling.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetDanglingSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.dangling);
            public DtsxLiteral ErrorOrTruncationOperation
            {
                get => errorOrTruncationOperation.Value;
                set => errorOrTruncationOperation.SetValue(value, this);
            }

            public TBuilder GetErrorOrTruncationOperationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref errorOrTruncationOperation);
            public void SetErrorOrTruncationOperationBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => errorOrTruncationOperation.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetErrorOrTruncationOperationSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.errorOrTruncationOperation);
            public DtsxLiteral ErrorRowDisposition
            {
                get => errorRowDisposition.Value;
                set => errorRowDisposition.SetValue(value, this);
            }

            public TBuilder GetErrorRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref errorRowDisposition);
            public void SetErrorRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => errorRowDisposition.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetErrorRowDispositionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.errorRowDisposition);
            public DtsxLiteral TruncationRowDisposition
            {
                get => truncationRowDisposition.Value;
                set => truncationRowDisposition.SetValue(value, this);
            }

            public TBuilder GetTruncationRowDispositionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref truncationRowDisposition);
            public void SetTruncationRowDispositionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
                => truncationRowDisposition.SetBuilder(builder, this);
            public MemberProxy<DtsxLiteral> GetTruncationRowDispositionSlot() => CreateMemberProxy<Builder, DtsxLiteral>(this, b => ref b.truncationRowDisposition);
            /// <summary>
            /// Required child node with the same null rule as RefId; a default-factory overload of
            /// its builder getter follows.
            /// </summary>
            public DtsxInputProperties Properties
            {
                get => properties.Value;
                // Rejects null; the same check guards InputColumns and ExternalMetadataColumns.
                set => properties.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(Properties)} value can't be null."), this);
            }

            public TBuilder GetPropertiesBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxInputProperties where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxInputProperties, TNode, TBuilder>(factory, ref properties);
            /// <summary>
            /// Convenience overload that uses the child type's own factory, so callers do not need
            /// to pass one.
            /// </summary>
            public DtsxInputProperties.Builder GetPropertiesBuilder()
                => GetPropertiesBuilder<DtsxInputProperties, DtsxInputProperties.Builder>(DtsxInputProperties.Factory);
            public void SetPropertiesBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxInputProperties
                => properties.SetBuilder(builder, this);
            public MemberProxy<DtsxInputProperties> GetPropertiesSlot() => CreateMemberProxy<Builder, DtsxInputProperties>(this, b => ref b.properties);
            public DtsxInputColumns InputColumns
            {
                get => inputColumns.Value;
                set => inputColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(InputColumns)} value can't be null."), this);
            }

            public TBuilder GetInputColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxInputColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxInputColumns, TNode, TBuilder>(factory, ref inputColumns);
            public DtsxInputColumns.Builder GetInputColumnsBuilder()
                => GetInputColumnsBuilder<DtsxInputColumns, DtsxInputColumns.Builder>(DtsxInputColumns.Factory);
            public void SetInputColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxInputColumns
                => inputColumns.SetBuilder(builder, this);
            public MemberProxy<DtsxInputColumns> GetInputColumnsSlot() => CreateMemberProxy<Builder, DtsxInputColumns>(this, b => ref b.inputColumns);
            public DtsxMetadataColumns ExternalMetadataColumns
            {
                get => externalMetadataColumns.Value;
                set => externalMetadataColumns.SetValue(value ?? throw new ArgumentNullException(nameof(value), $"{nameof(ExternalMetadataColumns)} value can't be null."), this);
            }

            public TBuilder GetExternalMetadataColumnsBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxMetadataColumns where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => GetBuilder<DtsxMetadataColumns, TNode, TBuilder>(factory, ref externalMetadataColumns);
            public DtsxMetadataColumns.Builder GetExternalMetadataColumnsBuilder()
                => GetExternalMetadataColumnsBuilder<DtsxMetadataColumns, DtsxMetadataColumns.Builder>(DtsxMetadataColumns.Factory);
            public void SetExternalMetadataColumnsBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxMetadataColumns
                => externalMetadataColumns.SetBuilder(builder, this);
            public MemberProxy<DtsxMetadataColumns> GetExternalMetadataColumnsSlot() => CreateMemberProxy<Builder, DtsxMetadataColumns>(this, b => ref b.externalMetadataColumns);

            /// <summary>
            /// Each member takes the built child builder when one is set, otherwise the stored
            /// value. An origin path goes through Copy, and a fresh build goes through the emit
            /// factory.
            /// </summary>
            protected override DtsxInput BuildImpl()
            {
                // Origin case: building from an existing node goes through Copy, which keeps the
                // copy-tracking link.
                if (Origin is not null)
                {
                    // Optional values are wrapped with Option.New so that Copy receives them as
                    // given. Copy treats a null required member as "keep origin", so an unset
                    // required slot falls back to the origin's value.
                    return Origin.Copy(refId.GetValue(), Option.New((name.Builder as IBuilder<DtsxLiteral>)?.Build() ?? name.Value), Option.New((description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value), Option.New((hasSideEffects.Builder as IBuilder<DtsxLiteral>)?.Build() ?? hasSideEffects.Value), Option.New((dangling.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dangling.Value), Option.New((errorOrTruncationOperation.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorOrTruncationOperation.Value), Option.New((errorRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorRowDisposition.Value), Option.New((truncationRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? truncationRowDisposition.Value), (properties.Builder as IBuilder<DtsxInputProperties>)?.Build() ?? properties.Value, (inputColumns.Builder as IBuilder<DtsxInputColumns>)?.Build() ?? inputColumns.Value, (externalMetadataColumns.Builder as IBuilder<DtsxMetadataColumns>)?.Build() ?? externalMetadataColumns.Value, base.CopyTrackerToken);
                }
                // Fresh build: the emit call may throw ArgumentNullException when a required
                // member was never set.
                try
                {
                    // Optional members are passed as plain literals here, and null stands for an
                    // absent attribute.
                    return DtsxEmit.Instance.Input(refId.GetValue(), (name.Builder as IBuilder<DtsxLiteral>)?.Build() ?? name.Value, (description.Builder as IBuilder<DtsxLiteral>)?.Build() ?? description.Value, (hasSideEffects.Builder as IBuilder<DtsxLiteral>)?.Build() ?? hasSideEffects.Value, (dangling.Builder as IBuilder<DtsxLiteral>)?.Build() ?? dangling.Value, (errorOrTruncationOperation.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorOrTruncationOperation.Value, (errorRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? errorRowDisposition.Value, (truncationRowDisposition.Builder as IBuilder<DtsxLiteral>)?.Build() ?? truncationRowDisposition.Value, (properties.Builder as IBuilder<DtsxInputProperties>)?.Build() ?? properties.Value, (inputColumns.Builder as IBuilder<DtsxInputColumns>)?.Build() ?? inputColumns.Value, (externalMetadataColumns.Builder as IBuilder<DtsxMetadataColumns>)?.Build() ?? externalMetadataColumns.Value);
                }
                catch (ArgumentNullException e)
                {
                    // Turns the null-argument failure into the base builder's missing-member
                    // exception so that callers see which member was unset.
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
