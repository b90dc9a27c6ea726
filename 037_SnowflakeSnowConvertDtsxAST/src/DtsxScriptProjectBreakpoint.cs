/*
 * Represents one script-project breakpoint as an immutable AST node with eleven optional
 * string-literal members, and moves it between XML, a binary serializer stream and mutable
 * builders. ReadFrom turns each attribute of an XML element into a literal and asks DtsxEmit for
 * the node, and WriteTo writes the present members back as attributes of a Breakpoint element. The
 * Serializer writes the eleven members in a fixed order and CreateObject reads them back in that
 * same order, while GetSlot exposes them by index 0 to 10. Builder seeds its slots from an
 * existing node, lets callers replace values or nested builders, and BuildImpl either copies the
 * origin or emits a fresh node. Copy and Replace return new nodes instead of changing this one,
 * since every member field is readonly.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.SnowConvert.Dtsx.Tools;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml;
using System.Xml.Linq;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
namespace Snowflake.SnowConvert.Dtsx.AST
{
    /// <summary>
    /// Every member is an Option&lt;DtsxLiteral&gt;, so any of them may be absent and no
    /// constructor requires one. The member order name, enabled, function, file, line, column,
    /// condition, conditionType, language, hitCount, hitCountType is repeated in the constructors,
    /// GetSlot, the serializer, the builder, Copy and Replace. A new member must be added at the
    /// same position in each of them.
    /// </summary>
    public class DtsxScriptProjectBreakpoint : DtsxCompound
    {
        /// <summary>
        /// Builds a node from the attributes of the given element only. The element's own name and
        /// its child content are never examined, so any element carrying these attributes is
        /// accepted. Lookup by a plain string matches only the local name in no namespace and is
        /// case sensitive, so an attribute spelled name, or one placed in a namespace, counts as
        /// absent.
        /// </summary>
        public static DtsxScriptProjectBreakpoint ReadFrom(XElement element)
        {
            // A missing attribute leaves the local null through the null-conditional operator, and
            // that null is what DtsxEmit receives for the member. Values stay text here, so Line,
            // Column and HitCount are not parsed as numbers; a Line of 12 is kept as the string
            // 12.
            DtsxLiteral name = element.Attribute("Name")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral enabled = element.Attribute("Enabled")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral function = element.Attribute("Function")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral file = element.Attribute("File")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral line = element.Attribute("Line")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral column = element.Attribute("Column")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral condition = element.Attribute("Condition")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral conditionType = element.Attribute("ConditionType")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral language = element.Attribute("Language")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral hitCount = element.Attribute("HitCount")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            DtsxLiteral hitCountType = element.Attribute("HitCountType")?.Let( a => DtsxEmit.Instance.LiteralString(a.Value));
            // Arguments go in positionally in the shared member order. All eleven have the same
            // type, so swapping two of them compiles and silently moves, for example, a Condition
            // value into ConditionType.
            return DtsxEmit.Instance.ScriptProjectBreakpoint(
                name,
                enabled,
                function,
                file,
                line,
                column,
                condition,
                conditionType,
                language,
                hitCount,
                hitCountType
            );
        }

        /// <summary>
        /// Writes the node as one Breakpoint element whose attributes carry the present members. An
        /// absent member writes no attribute at all, so reading the output back with ReadFrom gives
        /// the same set of present members.
        /// </summary>
        public override void WriteTo(XmlWriter writer)
        {
            // No child content is written between the start and the end call, so the XmlWriter
            // closes this as an empty element.
            writer.WriteStartElement("Breakpoint");
            // Each IfSome runs its lambda only when the member has a value. The order of these
            // calls fixes the attribute order in the written XML, though ReadFrom looks attributes
            // up by name and does not depend on order.
            Name.IfSome(val => writer.WriteAttributeString("Name", val.Value.AsString()));
            Enabled.IfSome(val => writer.WriteAttributeString("Enabled", val.Value.AsString()));
            Function.IfSome(val => writer.WriteAttributeString("Function", val.Value.AsString()));
            File.IfSome(val => writer.WriteAttributeString("File", val.Value.AsString()));
            Line.IfSome(val => writer.WriteAttributeString("Line", val.Value.AsString()));
            Column.IfSome(val => writer.WriteAttributeString("Column", val.Value.AsString()));
            Condition.IfSome(val => writer.WriteAttributeString("Condition", val.Value.AsString()));
            ConditionType.IfSome(val => writer.WriteAttributeString("ConditionType", val.Value.AsString()));
            Language.IfSome(val => writer.WriteAttributeString("Language", val.Value.AsString()));
            HitCount.IfSome(val => writer.WriteAttributeString("HitCount", val.Value.AsString()));
            HitCountType.IfSome(val => writer.WriteAttributeString("HitCountType", val.Value.AsString()));
            writer.WriteEndElement();
        }

        /// <summary>
        /// One optional member per breakpoint attribute. An absent Option means the attribute was
        /// missing in the source or the slot was left unset by a builder. The fields are readonly,
        /// so any change goes through Copy, Replace or Builder.
        /// </summary>
        public readonly Option<DtsxLiteral> Name;

        public readonly Option<DtsxLiteral> Enabled;

        public readonly Option<DtsxLiteral> Function;

        public readonly Option<DtsxLiteral> File;

        public readonly Option<DtsxLiteral> Line;

        public readonly Option<DtsxLiteral> Column;

        public readonly Option<DtsxLiteral> Condition;

        public readonly Option<DtsxLiteral> ConditionType;

        public readonly Option<DtsxLiteral> Language;

        public readonly Option<DtsxLiteral> HitCount;

        public readonly Option<DtsxLiteral> HitCountType;

        /// <summary>
        /// Not used by WriteTo or ReadFrom in this class, which work with the element name
        /// Breakpoint.
        /// </summary>
        public const string NodeName = "ScriptProjectBreakpoint";

        private static NodeFactory factory;

        /// <summary>
        /// Returned by Serializer.Key as this node type's identifier for serialization.
        /// </summary>
        private const long uniqueKey = 639276723910345072L;

        /// <summary>
        /// The null-coalescing assignment creates a NodeFactory on the first read of this property
        /// and returns the stored instance on later reads.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<DtsxScriptProjectBreakpoint, Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation()
        {
            string invalidMembers = null;
            if (invalidMembers != null)
            {
                throw new ArgumentNullException(invalidMembers, $"DtsxScriptProjectBreakpoint must not contain null members.");
            }

            return true;
        }

        /// <summary>
        /// The trailing int only selects this overload over the located one. Its value is never
        /// read. The serializer calls this constructor with 0.
        /// </summary>
        // Added: the forms DtsxEmit creates this node with (not in the first commit).
        internal DtsxScriptProjectBreakpoint(Option<DtsxLiteral> name, Option<DtsxLiteral> enabled, Option<DtsxLiteral> function, Option<DtsxLiteral> file, Option<DtsxLiteral> line, Option<DtsxLiteral> column, Option<DtsxLiteral> condition, Option<DtsxLiteral> conditionType, Option<DtsxLiteral> language, Option<DtsxLiteral> hitCount, Option<DtsxLiteral> hitCountType) : this(name, enabled, function, file, line, column, condition, conditionType, language, hitCount, hitCountType, 0) { }
        /// <summary>
        /// Located form: forwards to the protected constructor that records a source location and
        /// passes false as the error flag, with the location moved to the first position and the
        /// members after it.
        /// </summary>
        internal DtsxScriptProjectBreakpoint(Option<DtsxLiteral> name, Option<DtsxLiteral> enabled, Option<DtsxLiteral> function, Option<DtsxLiteral> file, Option<DtsxLiteral> line, Option<DtsxLiteral> column, Option<DtsxLiteral> condition, Option<DtsxLiteral> conditionType, Option<DtsxLiteral> language, Option<DtsxLiteral> hitCount, Option<DtsxLiteral> hitCountType, ref Zenletia.Common.AST.LocationInfo locationInfo) : this(ref locationInfo, name, enabled, function, file, line, column, condition, conditionType, language, hitCount, hitCountType) { }

        /// <summary>
        /// Used by Serializer.CreateObject, which passes the eleven members read from the stream
        /// and 0 for the filler. It passes 0 to the base and assigns each member in the shared
        /// order.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBreakpoint(Option<DtsxLiteral> name, Option<DtsxLiteral> enabled, Option<DtsxLiteral> function, Option<DtsxLiteral> file, Option<DtsxLiteral> line, Option<DtsxLiteral> column, Option<DtsxLiteral> condition, Option<DtsxLiteral> conditionType, Option<DtsxLiteral> language, Option<DtsxLiteral> hitCount, Option<DtsxLiteral> hitCountType, int __filler)
          : base(0)
        {
            Name = name;
            Enabled = enabled;
            Function = function;
            File = file;
            Line = line;
            Column = column;
            Condition = condition;
            ConditionType = conditionType;
            Language = language;
            HitCount = hitCount;
            HitCountType = hitCountType;
        }

        /// <summary>
        /// Builds a non-error node at the given location. The false sent to the base is the isError
        /// flag, in contrast to the error constructors below, which pass true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBreakpoint(ref LocationInfo locationInfo, Option<DtsxLiteral> name, Option<DtsxLiteral> enabled, Option<DtsxLiteral> function, Option<DtsxLiteral> file, Option<DtsxLiteral> line, Option<DtsxLiteral> column, Option<DtsxLiteral> condition, Option<DtsxLiteral> conditionType, Option<DtsxLiteral> language, Option<DtsxLiteral> hitCount, Option<DtsxLiteral> hitCountType)
          : base(ref locationInfo, false)
        {
            Name = name;
            Enabled = enabled;
            Function = function;
            File = file;
            Line = line;
            Column = column;
            Condition = condition;
            ConditionType = conditionType;
            Language = language;
            HitCount = hitCount;
            HitCountType = hitCountType;
        }

        /// <summary>
        /// Lets derived types choose the error flag for a located node. No member is assigned, so
        /// each keeps its default Option value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBreakpoint(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
        }

        /// <summary>
        /// Error node made from raw text, created by NodeFactory.CreateErrorNode. No member is
        /// assigned here.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectBreakpoint(Sequence<PlainAtom> text)
          : base(text)
        {
        }

        /// <summary>
        /// Error node at a location: passes true as the base isError flag and assigns no member.
        /// NodeFactory.CreateErrorNode uses it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxScriptProjectBreakpoint(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
        }

        /// <summary>
        /// Wraps a single PlainAtom through the base constructor, and assigns no member.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxScriptProjectBreakpoint(PlainAtom node)
          : base(node)
        {
        }

        /// <summary>
        /// Builder.TypeId returns the same constant, so a builder and the node it builds report one
        /// type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return DtsxConstants.ScriptProjectBreakpoint; }
        }

        /// <summary>
        /// Maps a slot index to a member in the shared order, so index 4 fills from Line and index
        /// 9 from HitCount. The value Fill returns is passed back unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return Name.Fill(ref slot);
                case 1:
                    return Enabled.Fill(ref slot);
                case 2:
                    return Function.Fill(ref slot);
                case 3:
                    return File.Fill(ref slot);
                case 4:
                    return Line.Fill(ref slot);
                case 5:
                    return Column.Fill(ref slot);
                case 6:
                    return Condition.Fill(ref slot);
                case 7:
                    return ConditionType.Fill(ref slot);
                case 8:
                    return Language.Fill(ref slot);
                case 9:
                    return HitCount.Fill(ref slot);
                case 10:
                    return HitCountType.Fill(ref slot);
                // Any index outside 0 to 10, negative ones included, throws, which matches a
                // SlotCount of 11.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; a new member needs both a new case and a
        /// higher count.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 11; }
        }

        /// <summary>
        /// Binary serializer for this node. The Export attribute publishes it as an
        /// ISerializerDelegate, so a MEF composition container can discover it without explicit
        /// registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
          : CompoundSerializer<DtsxScriptProjectBreakpoint>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// Writes the eleven Options in the shared member order. CreateObject reads them back
            /// in that same order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(DtsxScriptProjectBreakpoint node, SerializerContext ctx)
            {
                node.Name.Serialize( ctx);
                node.Enabled.Serialize( ctx);
                node.Function.Serialize( ctx);
                node.File.Serialize( ctx);
                node.Line.Serialize( ctx);
                node.Column.Serialize( ctx);
                node.Condition.Serialize( ctx);
                node.ConditionType.Serialize( ctx);
                node.Language.Serialize( ctx);
                node.HitCount.Serialize( ctx);
                node.HitCountType.Serialize( ctx);
            }

            protected override DtsxScriptProjectBreakpoint CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read fills name and the
                // eleventh fills hitCountType, mirroring WriteChildren. The trailing 0 selects the
                // constructor that ends in the int filler.
                return new DtsxScriptProjectBreakpoint(Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), Option<DtsxLiteral>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Sits behind the static Factory property: it supplies error nodes to the base Factory and
        /// wraps existing nodes in builders.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
          : Factory<DtsxScriptProjectBreakpoint, Builder>
        {
            protected override DtsxScriptProjectBreakpoint CreateErrorNode(ref LocationInfo location)
            {
                return new DtsxScriptProjectBreakpoint(ref location);
            }

            protected override DtsxScriptProjectBreakpoint CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new DtsxScriptProjectBreakpoint(text);
            }

            /// <summary>
            /// Returns a builder seeded from node, so edits start from that node's present members
            /// and BuildImpl later goes through node.Copy.
            /// </summary>
            public override Builder CreateBuilder(DtsxScriptProjectBreakpoint node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Mutable counterpart of the node: each member slot can hold a plain value or a nested
        /// builder, and BuildImpl resolves them into a new immutable node. The new modifier hides a
        /// Builder member inherited from the base class.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder
          : CompoundBuilder<DtsxScriptProjectBreakpoint>
        {
            /// <summary>
            /// One slot per node member. A slot may hold a value, a nested builder or both, and
            /// BuildImpl prefers the nested builder's non-null result.
            /// </summary>
            private BaseBuilder.Member<DtsxLiteral> name;
            private BaseBuilder.Member<DtsxLiteral> enabled;
            private BaseBuilder.Member<DtsxLiteral> function;
            private BaseBuilder.Member<DtsxLiteral> file;
            private BaseBuilder.Member<DtsxLiteral> line;
            private BaseBuilder.Member<DtsxLiteral> column;
            private BaseBuilder.Member<DtsxLiteral> condition;
            private BaseBuilder.Member<DtsxLiteral> conditionType;
            private BaseBuilder.Member<DtsxLiteral> language;
            private BaseBuilder.Member<DtsxLiteral> hitCount;
            private BaseBuilder.Member<DtsxLiteral> hitCountType;

            /// <summary>
            /// With no origin, every slot starts empty. With an origin, only members that have a
            /// value are copied, so a member absent in the origin stays unset in the builder.
            /// </summary>
            public Builder(DtsxScriptProjectBreakpoint origin = null)
              : base( origin)
            {
                if (origin != null)
                {
                    // Assigns the slot's Value directly instead of calling SetValue as the Name
                    // property setter does.
                    if (origin.Name.HasValue)
                    {
                        name.Value = origin.Name.Value;
                    }

                    if (origin.Enabled.HasValue)
                    {
                        enabled.Value = origin.Enabled.Value;
                    }

                    if (origin.Function.HasValue)
                    {
                        function.Value = origin.Function.Value;
                    }

                    if (origin.File.HasValue)
                    {
                        file.Value = origin.File.Value;
                    }

                    if (origin.Line.HasValue)
                    {
                        line.Value = origin.Line.Value;
                    }

                    if (origin.Column.HasValue)
                    {
                        column.Value = origin.Column.Value;
                    }

                    if (origin.Condition.HasValue)
                    {
                        condition.Value = origin.Condition.Value;
                    }

                    if (origin.ConditionType.HasValue)
                    {
                        conditionType.Value = origin.ConditionType.Value;
                    }

                    if (origin.Language.HasValue)
                    {
                        language.Value = origin.Language.Value;
                    }

                    if (origin.HitCount.HasValue)
                    {
                        hitCount.Value = origin.HitCount.Value;
                    }

                    if (origin.HitCountType.HasValue)
                    {
                        hitCountType.Value = origin.HitCountType.Value;
                    }
                }
            }

            public override int TypeId
            {
                get { return DtsxConstants.ScriptProjectBreakpoint; }
            }

            /// <summary>
            /// Reading returns the slot's plain value, not a nested builder's result. Writing goes
            /// through SetValue with this builder passed along, and the other member properties
            /// follow the same pattern.
            /// </summary>
            public DtsxLiteral Name
            {
                get { return name.Value; }
                set { name.SetValue( value, this); }
            }

            /// <summary>
            /// Returns a proxy bound to the name field by reference, so code holding it reads and
            /// writes this builder's own slot rather than a copy. Each other Get...Slot method does
            /// the same for its member.
            /// </summary>
            public MemberProxy<DtsxLiteral> GetNameSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.name);
            }

            public DtsxLiteral Enabled
            {
                get { return enabled.Value; }
                set { enabled.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetEnabledSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.enabled);
            }

            public DtsxLiteral Function
            {
                get { return function.Value; }
                set { function.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetFunctionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.function);
            }

            public DtsxLiteral File
            {
                get { return file.Value; }
                set { file.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetFileSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.file);
            }

            public DtsxLiteral Line
            {
                get { return line.Value; }
                set { line.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetLineSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.line);
            }

            public DtsxLiteral Column
            {
                get { return column.Value; }
                set { column.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetColumnSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.column);
            }

            public DtsxLiteral Condition
            {
                get { return condition.Value; }
                set { condition.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetConditionSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.condition);
            }

            public DtsxLiteral ConditionType
            {
                get { return conditionType.Value; }
                set { conditionType.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetConditionTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.conditionType);
            }

            public DtsxLiteral Language
            {
                get { return language.Value; }
                set { language.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetLanguageSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.language);
            }

            public DtsxLiteral HitCount
            {
                get { return hitCount.Value; }
                set { hitCount.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetHitCountSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.hitCount);
            }

            public DtsxLiteral HitCountType
            {
                get { return hitCountType.Value; }
                set { hitCountType.SetValue( value, this); }
            }

            public MemberProxy<DtsxLiteral> GetHitCountTypeSlot()
            {
                return CreateMemberProxy<Builder, DtsxLiteral>(this, member => ref member.hitCountType);
            }

            /// <summary>
            /// Each member resolves to the nested builder's Build result when a nested builder is
            /// set and returns non-null; otherwise the slot's plain value is used.
            /// </summary>
            protected override DtsxScriptProjectBreakpoint BuildImpl()
            {
                // With an origin, every member is passed to Copy explicitly, so the result
                // reflects the builder's slots and not the origin's fields. Because the
                // constructor seeded the slots from the origin, untouched members keep the
                // origin's values. Setting only Line on a builder made from a node with Name and
                // File yields a node with Name, File and the new Line.
                if (Origin != null)
                {
                    // CopyTrackerToken is passed through to Copy, which hands it to TrackCopy
                    // together with the new node.
                    return Origin.Copy(
                      name: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? name.Value),
                      enabled: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)enabled.Builder)?.Build() ?? enabled.Value),
                      function: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)function.Builder)?.Build() ?? function.Value),
                      file: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)file.Builder)?.Build() ?? file.Value),
                      line: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)line.Builder)?.Build() ?? line.Value),
                      column: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)column.Builder)?.Build() ?? column.Value),
                      condition: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)condition.Builder)?.Build() ?? condition.Value),
                      conditionType: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)conditionType.Builder)?.Build() ?? conditionType.Value),
                      language: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)language.Builder)?.Build() ?? language.Value),
                      hitCount: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)hitCount.Builder)?.Build() ?? hitCount.Value),
                      hitCountType: Option.New<DtsxLiteral>(((IBuilder<DtsxLiteral>)hitCountType.Builder)?.Build() ?? hitCountType.Value),
                      trackerTokenSource: this.CopyTrackerToken
                    );
                }
                else
                {
                    // Without an origin, the node is emitted from the slots alone. An
                    // ArgumentNullException from DtsxEmit is replaced by the exception from
                    // GetMissingMemberException, so callers see a missing-member error rather than
                    // the raw argument error.
                    try
                    {
                        return DtsxEmit.Instance.ScriptProjectBreakpoint(((IBuilder<DtsxLiteral>)name.Builder)?.Build() ?? name.Value, ((IBuilder<DtsxLiteral>)enabled.Builder)?.Build() ?? enabled.Value, ((IBuilder<DtsxLiteral>)function.Builder)?.Build() ?? function.Value, ((IBuilder<DtsxLiteral>)file.Builder)?.Build() ?? file.Value, ((IBuilder<DtsxLiteral>)line.Builder)?.Build() ?? line.Value, ((IBuilder<DtsxLiteral>)column.Builder)?.Build() ?? column.Value, ((IBuilder<DtsxLiteral>)condition.Builder)?.Build() ?? condition.Value, ((IBuilder<DtsxLiteral>)conditionType.Builder)?.Build() ?? conditionType.Value, ((IBuilder<DtsxLiteral>)language.Builder)?.Build() ?? language.Value, ((IBuilder<DtsxLiteral>)hitCount.Builder)?.Build() ?? hitCount.Value, ((IBuilder<DtsxLiteral>)hitCountType.Builder)?.Build() ?? hitCountType.Value);
                    }
                    catch (ArgumentNullException argNullEx)
                    {
                        throw GetMissingMemberException(argNullEx);
                    }
                }
            }

            /// <summary>
            /// Returns the nested builder for the name slot, obtained through the base GetBuilder
            /// with factory and the slot passed by reference. Once it is set, BuildImpl uses its
            /// Build result in place of the plain value, and the other Get...Builder methods work
            /// the same way.
            /// </summary>
            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref name);
            }

            /// <summary>
            /// Installs a nested builder for the name slot, stored under the slot's DtsxLiteral
            /// type even when TNode is a subtype. Each other Set...Builder method does the same for
            /// its member.
            /// </summary>
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                name.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetEnabledBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref enabled);
            }

            public void SetEnabledBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                enabled.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetFunctionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref function);
            }

            public void SetFunctionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                function.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetFileBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref file);
            }

            public void SetFileBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                file.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetLineBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref line);
            }

            public void SetLineBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                line.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetColumnBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref column);
            }

            public void SetColumnBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                column.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetConditionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref condition);
            }

            public void SetConditionBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                condition.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetConditionTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref conditionType);
            }

            public void SetConditionTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                conditionType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetLanguageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref language);
            }

            public void SetLanguageBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                language.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetHitCountBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref hitCount);
            }

            public void SetHitCountBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                hitCount.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }

            public TBuilder GetHitCountTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : DtsxLiteral where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder<DtsxLiteral, TNode, TBuilder>(factory, ref hitCountType);
            }

            public void SetHitCountTypeBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : DtsxLiteral
            {
                hitCountType.SetBuilder((IAstBuilder<DtsxLiteral>)builder, this);
            }
        }

        /// <summary>
        /// Returns a new node in which each argument left null keeps this node's member and each
        /// supplied Option replaces it. An Option supplied without a value clears that member. For
        /// example, Copy(line: newLine) changes only Line and keeps the other ten, and this node
        /// itself is not changed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public DtsxScriptProjectBreakpoint Copy(Option<DtsxLiteral>? name = null, Option<DtsxLiteral>? enabled = null, Option<DtsxLiteral>? function = null, Option<DtsxLiteral>? file = null, Option<DtsxLiteral>? line = null, Option<DtsxLiteral>? column = null, Option<DtsxLiteral>? condition = null, Option<DtsxLiteral>? conditionType = null, Option<DtsxLiteral>? language = null, Option<DtsxLiteral>? hitCount = null, Option<DtsxLiteral>? hitCountType = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Uses CreateScriptProjectBreakpoint, the same emitter method as Replace, rather than
            // the ScriptProjectBreakpoint method used by ReadFrom and BuildImpl.
            var result = DtsxEmit.Instance.CreateScriptProjectBreakpoint(name.HasValue ? name.Value : this.Name, enabled.HasValue ? enabled.Value : this.Enabled, function.HasValue ? function.Value : this.Function, file.HasValue ? file.Value : this.File, line.HasValue ? line.Value : this.Line, column.HasValue ? column.Value : this.Column, condition.HasValue ? condition.Value : this.Condition, conditionType.HasValue ? conditionType.Value : this.ConditionType, language.HasValue ? language.Value : this.Language, hitCount.HasValue ? hitCount.Value : this.HitCount, hitCountType.HasValue ? hitCountType.Value : this.HitCountType);
            // Records the copy with the optional token source, which is null unless the caller
            // passes one.
            TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on each member in the shared order. Unlike Copy, it
        /// does not call TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return DtsxEmit.Instance.CreateScriptProjectBreakpoint(
                ctx.Apply(this.Name), ctx.Apply(this.Enabled), ctx.Apply(this.Function), ctx.Apply(this.File), ctx.Apply(this.Line), ctx.Apply(this.Column), ctx.Apply(this.Condition), ctx.Apply(this.ConditionType), ctx.Apply(this.Language), ctx.Apply(this.HitCount), ctx.Apply(this.HitCountType)
            );
        }
    }
}
