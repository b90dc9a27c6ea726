/*
 * Models a JSON object entry made of a regular entry followed by optional FORMAT and JSON
 * keywords, and only the regular entry is required. The optional keywords are stored as
 * Option<SqlKeyword>. They are exposed as slots 1 and 2 through Option.Fill and serialized with
 * Option.Serialize and Option<SqlKeyword>.Read. Copy and the Builder describe each keyword with a
 * bool? flag rather than the keyword itself: null keeps the current value, true puts in the fixed
 * keyword, and false removes it. The Builder holds the regular entry as a member that can carry
 * either a finished node or a nested builder, and it resolves that member in BuildImpl.
 */
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
using static Miberia.AnsiSql.AST.Keyword;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.ComponentModel.Composition;
using Miberia.Ora.Sql.Ast;

namespace Miberia.Ora.Sql.Ast;
    //<OraRegularEntryWithFormatClause> ::==
    //    <regular_entry> <format_clause>? <json_clause>?
    public class OraRegularEntryWithFormatClause : OraCompound, IOraJsonObjectEntry {

        /// <summary>
        /// Required child. The validating constructors reject null, and GetSlot reports it as slot
        /// 0.
        /// </summary>
        public readonly IOraRegularEntry RegularEntry;
        /// <summary>
        /// An absent FORMAT keyword is expressed by an empty Option rather than null, so
        /// MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlKeyword> Format;
        /// <summary>
        /// Same pattern as Format for the optional JSON keyword, slot 2.
        /// </summary>
        public readonly Option<SqlKeyword> Json;

        public const string NodeName = "RegularEntryWithFormatClause";
        /// <summary>
        /// Serializer.Key returns this to tie stored data to this class.
        /// </summary>
        const long uniqueKey = 639276723779756524L;
#pragma warning disable format
        /* Section start TestClass/Constructors */
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraRegularEntryWithFormatClause(IOraRegularEntry regularEntry, Option<SqlKeyword> format, Option<SqlKeyword> json) :
            this(MemberValidation(regularEntry) ? regularEntry : null!, format, json, 0)
            { }

        /// <summary>
        /// Only RegularEntry is checked, because the optional members express absence through
        /// Option. Returning true lets the check run inside the constructor-chain arguments, before
        /// the assigning constructor.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        static bool MemberValidation(IOraRegularEntry? regularEntry) {
            string? missingName = null
                ?? (regularEntry is null ? nameof(RegularEntry) : null);

            if (missingName is not null) {
                throw new ArgumentNullException(missingName, "OraRegularEntryWithFormatClause must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The int only separates this unchecked overload from the internal three-argument one.
        /// Serializer.CreateObject uses it, so deserialized nodes skip MemberValidation.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraRegularEntryWithFormatClause(IOraRegularEntry regularEntry, Option<SqlKeyword> format, Option<SqlKeyword> json, int __filler) : base(0) {
            (RegularEntry, Format, Json) = (regularEntry, format, json);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        internal OraRegularEntryWithFormatClause(IOraRegularEntry regularEntry, Option<SqlKeyword> format, Option<SqlKeyword> json, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(regularEntry) ? regularEntry : null!, format, json)
            { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraRegularEntryWithFormatClause(ref LocationInfo locationInfo, IOraRegularEntry regularEntry, Option<SqlKeyword> format, Option<SqlKeyword> json) : base(ref locationInfo, false) {
            (RegularEntry, Format, Json) = (regularEntry, format, json);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraRegularEntryWithFormatClause(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraRegularEntryWithFormatClause(Sequence<PlainAtom> text) : base(text) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected internal OraRegularEntryWithFormatClause(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected OraRegularEntryWithFormatClause(PlainAtom node) : base(node) { }
        /* Section stop TestClass/Constructors */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int AstType => OraConstants.RegularEntryWithFormatClause;

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int GetSlot(int index, ref Slot slot) {
            // The optional slots are filled through their Option, so Option.Fill decides how an
            // empty Format or Json fills its slot. The slot count stays 3 either way.
            return index switch {
                0 => slot.Fill(RegularEntry),
                1 => Format.Fill(ref slot),
                2 => Json.Fill(ref slot),
                _ => throw new ArgumentException("Index out of bounds"),
            };
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override int SlotCount => 3;

        /* Section start TestClass/Sealed */
        static Factory<OraRegularEntryWithFormatClause, Builder>? factory;
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public static Factory<OraRegularEntryWithFormatClause, Builder> Factory => (factory ??= new OraRegularEntryWithFormatClause.NodeFactory());

        /// <summary>
        /// Each argument left null keeps the current value. For a flag, null keeps the stored
        /// Option, true yields the Format or Json keyword, and false yields Option.Empty. For
        /// example, Copy(json: false) on a node that has JSON drops it but keeps RegularEntry and
        /// Format.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public OraRegularEntryWithFormatClause Copy(
            IOraRegularEntry? regularEntry = null,
            bool? format = null,
            bool? json = null,
            ICopyTrackerTokenSource? trackerTokenSource = null) {

            var copyOfNode = OraEmit.Instance.CreateRegularEntryWithFormatClause(
                regularEntry ?? RegularEntry,
                format is null ? Format : format.Value ? AnsiSql.AST.Keyword.Format : Option.Empty,
                json is null ? Json : json.Value ? AnsiSql.AST.Keyword.Json : Option.Empty
            );
            // Records the link between this node and its copy through the optional token source.
            this.TrackCopy(copyOfNode, trackerTokenSource);
            return copyOfNode;
        }

        /// <summary>
        /// Applies ctx to the required child and to both optional keywords, then emits a fresh node
        /// from the results.
        /// </summary>
        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        protected override Compound Replace(ReplacerContext ctx) => OraEmit.Instance.CreateRegularEntryWithFormatClause(
            ctx.Apply(RegularEntry),
            ctx.Apply(Format),
            ctx.Apply(Json)
        );

#pragma warning restore format
        /* Section stop TestClass/Sealed */

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        class NodeFactory : Factory<OraRegularEntryWithFormatClause, Builder> {
            protected override OraRegularEntryWithFormatClause CreateErrorNode(ref LocationInfo location) => new OraRegularEntryWithFormatClause(ref location);
            protected override OraRegularEntryWithFormatClause CreateErrorNode(Sequence<PlainAtom> text) => new OraRegularEntryWithFormatClause(text);
            public override Builder CreateBuilder(OraRegularEntryWithFormatClause node) => new Builder(node);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<OraRegularEntryWithFormatClause> {
            public override long Key => uniqueKey;

            /// <summary>
            /// Order is RegularEntry, Format, Json, matching the left-to-right reads in
            /// CreateObject. Each Option writes its own presence, so Read can restore an empty one.
            /// </summary>
            protected override void WriteChildren(OraRegularEntryWithFormatClause node, SerializerContext ctx) {
                ctx.Write(node.RegularEntry);
                node.Format.Serialize(ctx);
                node.Json.Serialize(ctx);
            }

            protected override OraRegularEntryWithFormatClause CreateObject(SerializerContext ctx) =>
                new OraRegularEntryWithFormatClause((IOraRegularEntry)ctx.Read(), Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), 0);
        }

        [ExcludeFromCodeCoverage /*Reason: RoslynGenerator: test class*/ ]
        public class Builder : CompoundBuilder<OraRegularEntryWithFormatClause> {
            /// <summary>
            /// Holds either a finished regular entry or a nested builder for it. BuildImpl resolves
            /// it with GetValue.
            /// </summary>
            BaseBuilder.Member<IOraRegularEntry> regularEntry;
            /// <summary>
            /// null means no choice has been made. true and false ask for presence or absence of
            /// the keyword, as in Copy.
            /// </summary>
            bool? format;
            bool? json;

            public Builder(OraRegularEntryWithFormatClause? origin = null) : base(origin) {
                // A flag is set to true only when the origin has that keyword. When the origin
                // lacks it the flag stays null, which Copy reads as keeping the origin's empty
                // Option, so both forms build the same node.
                if (origin is not null) {
                    regularEntry.Value = origin.RegularEntry;
                    if (origin.Format.HasValue) {
                        format = origin.Format.HasValue;
                    }
                    if (origin.Json.HasValue) {
                        json = origin.Json.HasValue;
                    }
                }
            }

            public override int TypeId => OraConstants.RegularEntryWithFormatClause;

            public IOraRegularEntry RegularEntry {
                get => regularEntry.Value;
                // Null is rejected at assignment rather than at build time.
                set => regularEntry.SetValue(value ?? throw new ArgumentNullException(nameof(value), "RegularEntry value can't be null."), this);
            }

            /// <summary>
            /// Creates the member's builder through factory. The regularEntry field is passed by
            /// ref so GetBuilder can read and replace what the member holds.
            /// </summary>
            public TBuilder GetRegularEntryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : class, IOraRegularEntry
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
                => ((BaseBuilder.IBaseBuilder)this).GetBuilder<IOraRegularEntry, TNode, TBuilder>(factory, ref regularEntry);

            /// <summary>
            /// Binds an existing builder as the member's source. The cast widens it to the
            /// interface type the field stores.
            /// </summary>
            public void SetRegularEntryBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : class, IOraRegularEntry
                => regularEntry.SetBuilder((IAstBuilder<IOraRegularEntry>)builder, this);

            /// <summary>
            /// The proxy reaches the regularEntry field by reference through the lambda, so the
            /// slot can be read or set from outside this builder.
            /// </summary>
            public MemberProxy<IOraRegularEntry> GetRegularEntrySlot()
                => BaseBuilder.CreateMemberProxy<Builder, IOraRegularEntry>(this, builder => ref builder.regularEntry);

            /// <summary>
            /// Each assignment calls SetModified, even when the new value equals the old one.
            /// </summary>
            public bool? Format {
                get => format;
                set {
                    format = value;
                    SetModified();
                }
            }

            public bool? Json {
                get => json;
                set {
                    json = value;
                    SetModified();
                }
            }

            /// <summary>
            /// With an origin, the resolved member and the flags go to Origin.Copy, so null flags
            /// keep the origin's keywords. Without one, OraEmit receives the flags and Comments,
            /// and an ArgumentNullException is rethrown as the builder's missing-member exception.
            /// </summary>
            protected override OraRegularEntryWithFormatClause BuildImpl() {
                if (Origin is not null) {
                    return Origin.Copy(regularEntry.GetValue(), format, json, CopyTrackerToken);
                }
                try {
                    return OraEmit.Instance.RegularEntryWithFormatClause(regularEntry.GetValue(), format, json, Comments);
                } catch (ArgumentNullException ex) {
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
