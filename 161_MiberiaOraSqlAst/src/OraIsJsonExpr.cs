/*
 * Defines an immutable syntax-tree node with seven children in a fixed order: an operand
 * expression, the keywords Is and Json, and four optional parts (Not, FormatJson, StrictOrLax,
 * JsonObjectWithUniqueKeysClause). Nodes come from the validating internal constructors, from
 * OraEmit (which Copy, Replace and the Builder call), from the Serializer, or as error nodes
 * through NodeFactory. GetSlot and SlotCount expose the children by index, and the nested
 * Serializer writes and reads them in that same order. The Builder holds editable state and builds
 * either a copy of its origin through Copy or a fresh node through OraEmit.IsJsonExpr.
 */
namespace Miberia.Ora.Sql.Ast
{
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Visitor;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    /// <ast node="OraIsJsonExpr" >
    public class OraIsJsonExpr : SqlExpr, IOraAst
    {
        public const string NodeName = "IsJsonExpr";
        protected override Precedence Precedence { get; } = Precedence.RelationalAndTypeTesting;
        /// <summary>
        /// Copies OraLanguageServices.InitToken into a static field. Each constructor reads this
        /// field into a discard, so the static initializer, and with it the read of
        /// OraLanguageServices.InitToken, has run before any instance is finished.
        /// </summary>
        private static readonly global::Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
        /// <summary>
        /// MemberValidation runs inside the chained constructor's argument list, so a null Expr, Is
        /// or Json throws before any field is assigned. It returns true, which lets expr pass
        /// through unchanged. The trailing 0 selects the protected overload, whose parameter list
        /// is otherwise identical.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraIsJsonExpr(
            global::Miberia.AnsiSql.AST.SqlExpr expr
            , global::Miberia.AnsiSql.AST.SqlKeyword @is
            , global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not
            , global::Miberia.AnsiSql.AST.SqlKeyword json
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson> formatJson
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword> strictOrLax
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause
            )
                : this(
                      MemberValidation(expr, @is, json) ? expr : null
                      , @is
                      , not
                      , json
                      , formatJson
                      , strictOrLax
                      , jsonObjectWithUniqueKeysClause, 0)
        {
        }
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
              global::Miberia.AnsiSql.AST.SqlExpr expr
            , global::Miberia.AnsiSql.AST.SqlKeyword @is
            , global::Miberia.AnsiSql.AST.SqlKeyword json
            )
        {
            var name =
                    expr == null ? "Expr" :
                    @is == null ? "Is" :
                    json == null ? "Json" :
                    null;
            if (name != null)
            {
                throw new global::System.ArgumentNullException(
                    name,
                    "OraIsJsonExpr must not contain null members.");
            }
            // Reached only when nothing is null, so the conditional in both validating
            // constructors always yields expr.
            return true;
        }

        /// <summary>
        /// Assigns all seven members without validation. The unused __filler only separates this
        /// signature from the internal one. The serializer's CreateObject also comes here, so
        /// values read from a stream skip MemberValidation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraIsJsonExpr(
            global::Miberia.AnsiSql.AST.SqlExpr expr
            , global::Miberia.AnsiSql.AST.SqlKeyword @is
            , global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not
            , global::Miberia.AnsiSql.AST.SqlKeyword json
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson> formatJson
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword> strictOrLax
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause
            , int __filler)
            : base(0)
        {
            // Reading the static field makes sure its initializer has run; the discard keeps the
            // read without using the value.
            _ = InitToken;
            this.Expr = expr;
            this.Is = @is;
            this.Not = not;
            this.Json = json;
            this.FormatJson = formatJson;
            this.StrictOrLax = strictOrLax;
            this.JsonObjectWithUniqueKeysClause = jsonObjectWithUniqueKeysClause;
        }

        /// <summary>
        /// These fields hold the children in the same order that GetSlot indexes them and the
        /// Serializer writes them. Expr, Is and Json are non-null when built through the validating
        /// constructors, while the Option fields may be empty.
        /// </summary>
        public readonly global::Miberia.AnsiSql.AST.SqlExpr Expr;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Is;
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> Not;
        public readonly global::Miberia.AnsiSql.AST.SqlKeyword Json;
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson> FormatJson;
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword> StrictOrLax;
        public readonly global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> JsonObjectWithUniqueKeysClause;

        /// <summary>
        /// Applies the same validation as the other internal constructor but keeps the source
        /// location. The chained overload passes locationInfo by ref to the base, with false as the
        /// error flag.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraIsJsonExpr(
              global::Miberia.AnsiSql.AST.SqlExpr expr
            , global::Miberia.AnsiSql.AST.SqlKeyword @is
            , global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not
            , global::Miberia.AnsiSql.AST.SqlKeyword json
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson> formatJson
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword> strictOrLax
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause
            ,  ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo,
                      MemberValidation(expr, @is, json) ? expr : null
                      , @is
                      , not
                      , json
                      , formatJson
                      , strictOrLax
                      , jsonObjectWithUniqueKeysClause)
        {
        }
        /// <summary>
        /// Location-aware counterpart of the filler constructor; it assigns the members as given,
        /// without validation.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraIsJsonExpr(
              ref global::Zenletia.Common.AST.LocationInfo locationInfo
            , global::Miberia.AnsiSql.AST.SqlExpr expr
            , global::Miberia.AnsiSql.AST.SqlKeyword @is
            , global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> not
            , global::Miberia.AnsiSql.AST.SqlKeyword json
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson> formatJson
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword> strictOrLax
            , global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause
            )
             : base(ref locationInfo, false)
        {
            _ = InitToken;
            this.Expr = expr;
            this.Is = @is;
            this.Not = not;
            this.Json = json;
            this.FormatJson = formatJson;
            this.StrictOrLax = strictOrLax;
            this.JsonObjectWithUniqueKeysClause = jsonObjectWithUniqueKeysClause;
        }
        /// <summary>
        /// Passes the caller's error flag to the base and sets no member fields, so every child
        /// keeps its default value.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraIsJsonExpr(
            ref global::Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError):
            base(ref locationInfo, isError)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a sequence of raw atoms; no member fields are
        /// set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraIsJsonExpr(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text) : base(text)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Used by NodeFactory.CreateErrorNode for a location. It passes true as the base error
        /// flag and leaves every member unset.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraIsJsonExpr(ref global::Zenletia.Common.AST.LocationInfo locationInfo) : base(ref locationInfo, true)
        {
            _ = InitToken;
        }
        /// <summary>
        /// Builds the node from a single atom through the base constructor; no member fields are
        /// set.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraIsJsonExpr(global::Zenletia.Common.AST.PlainAtom node) : base(node)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Returns the same constant as Builder.TypeId, so the node and its builder report the same
        /// kind.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Ora.Sql.Ast.OraConstants.IsJsonExpr; } }

        /// <summary>
        /// Maps indexes 0 to 6 onto the children in declaration order; for example, index 2 is Not.
        /// Required children go straight to slot.Fill, while each Option child calls its own Fill
        /// with the slot, which handles the empty case. Any other index throws ArgumentException.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.Expr);
                case 1: return slot.Fill(this.Is);
                case 2: return this.Not.Fill(ref slot);
                case 3: return slot.Fill(this.Json);
                case 4: return this.FormatJson.Fill(ref slot);
                case 5: return this.StrictOrLax.Fill(ref slot);
                case 6: return this.JsonObjectWithUniqueKeysClause.Fill(ref slot);
                default: throw new System.ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must equal the number of cases in GetSlot; adding a child means updating both.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 7; } }

        /// <summary>
        /// Creates a NodeFactory on first access and caches it in the static factory field, so
        /// later reads return that instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<global::Miberia.Ora.Sql.Ast.OraIsJsonExpr, global::Miberia.Ora.Sql.Ast.OraIsJsonExpr.Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        /// <summary>
        /// Each null argument keeps this node's value, and Is and Json are always carried over. The
        /// not argument is tri-state: null keeps Not, true sets the keyword from
        /// AnsiSql.AST.Keyword.Not, and false clears it. formatJson and
        /// jsonObjectWithUniqueKeysClause are nullable Options, so passing an empty Option clears
        /// them. strictOrLax is cast to OraStrictLaxKeyword and cannot be cleared here. For
        /// example, Copy(not: false) on a node that has Not yields the same node without Not.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraIsJsonExpr
        Copy(
            global::Miberia.AnsiSql.AST.SqlExpr expr = null,
            bool? not = null, 
            Option<OraFormatJson>? formatJson = null,
            StrictLaxKeyword? strictOrLax = null,
            Option<OraJsonObjectWithUniqueKeysClause>? jsonObjectWithUniqueKeysClause = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Creates the result through OraEmit.CreateIsJsonExpr, the same factory Replace uses,
            // rather than through a constructor.
            var result =
                global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateIsJsonExpr(
                expr ?? this.Expr,
                this.Is,
                (!not.HasValue) ?  this.Not : (not.Value? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Not : Option.Empty)
                , this.Json,
                 (formatJson.HasValue ? formatJson.Value : this.FormatJson),
                 (strictOrLax.HasValue ? (OraStrictLaxKeyword)strictOrLax.Value : this.StrictOrLax),
                 (jsonObjectWithUniqueKeysClause.HasValue ? jsonObjectWithUniqueKeysClause.Value : this.JsonObjectWithUniqueKeysClause)
                );
            // Records the copy against the given tracker token source before returning it.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Rebuilds the node by passing every child, required and optional, through ctx.Apply and
        /// creating a new node from the results. The named arguments keep each applied child in its
        /// own position.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
                return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.CreateIsJsonExpr(
                    expr: ctx.Apply(this.Expr),
                    @is: ctx.Apply(this.Is),
                    not: ctx.Apply(this.Not),
                    json: ctx.Apply(this.Json),
                    formatJson: ctx.Apply(this.FormatJson),
                    strictOrLax: ctx.Apply(this.StrictOrLax),
                    jsonObjectWithUniqueKeysClause: ctx.Apply(this.JsonObjectWithUniqueKeysClause)
                    );
        }
        /// <summary>
        /// All nodes of this type return the single OraLanguageServices instance.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return global::Miberia.Ora.Sql.Ast.OraLanguageServices.Instance; } }

        /// <summary>
        /// Supplies the two error-node shapes, by location and by raw text, plus the Builder for an
        /// existing node. Both error nodes use constructors that set no members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<global::Miberia.Ora.Sql.Ast.OraIsJsonExpr, global::Miberia.Ora.Sql.Ast.OraIsJsonExpr.Builder>
        {
            protected override global::Miberia.Ora.Sql.Ast.OraIsJsonExpr CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new global::Miberia.Ora.Sql.Ast.OraIsJsonExpr(ref location);
            }
            protected override global::Miberia.Ora.Sql.Ast.OraIsJsonExpr CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new global::Miberia.Ora.Sql.Ast.OraIsJsonExpr(text);
            }
            public override global::Miberia.Ora.Sql.Ast.OraIsJsonExpr.Builder CreateBuilder(global::Miberia.Ora.Sql.Ast.OraIsJsonExpr node)
            {
                return new global::Miberia.Ora.Sql.Ast.OraIsJsonExpr.Builder(node);
            }
        }

        /// <summary>
        /// Serializer.Key returns this constant.
        /// </summary>
        const long uniqueKey = 639276723779735251L;

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so composition can find it. WriteChildren
        /// and CreateObject must use the same order: Expr, Is, Not, Json, FormatJson, StrictOrLax,
        /// JsonObjectWithUniqueKeysClause. Reordering one without the other would read values into
        /// the wrong members.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : global::Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.Ora.Sql.Ast.OraIsJsonExpr>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(global::Miberia.Ora.Sql.Ast.OraIsJsonExpr node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Required members go through ctx.Write, while optional members serialize
                // themselves, which keeps their empty state.
                ctx.Write(node.Expr);
                ctx.Write(node.Is);
                node.Not.Serialize(ctx);
                ctx.Write(node.Json);
                node.FormatJson.Serialize(ctx);
                node.StrictOrLax.Serialize(ctx);
                node.JsonObjectWithUniqueKeysClause.Serialize(ctx);
            }

            /// <summary>
            /// Reads the children in write order; a cast throws InvalidCastException if a non-null
            /// value of another type sits at that position. The trailing 0 selects the
            /// non-validating constructor.
            /// </summary>
            protected override global::Miberia.Ora.Sql.Ast.OraIsJsonExpr CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new global::Miberia.Ora.Sql.Ast.OraIsJsonExpr(
                    (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraFormatJson>.Read(ctx),
                    global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraStrictLaxKeyword>.Read(ctx),
                    global::Zenletia.Common.AST.Option<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause>.Read(ctx), 0);
            }
        }

        /// <summary>
        /// Backing cache for the Factory property; it stays null until first access.
        /// </summary>
        private static NodeFactory factory;

        /// <builder for="OraIsJsonExpr" />
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : global::Zenletia.Common.AST.CompoundBuilder<global::Miberia.Ora.Sql.Ast.OraIsJsonExpr>
        {

            /// <summary>
            /// Holds a direct Expr value or a child builder for it. The builder has no member for
            /// Is or Json: those come from the origin on copy, or from OraEmit.IsJsonExpr on a
            /// fresh build.
            /// </summary>
            global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.AnsiSql.AST.SqlExpr> expr;

            /// <summary>
            /// Tri-state, matching Copy's not argument: null keeps the origin's Not (or leaves it
            /// absent), true adds it, and false removes it.
            /// </summary>
            bool? @not;

            global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Ora.Sql.Ast.OraFormatJson> formatJson;

            /// <summary>
            /// Null keeps the origin's value when built through Copy.
            /// </summary>
            StrictLaxKeyword? strictOrLax;

            global::Zenletia.Common.AST.BaseBuilder.Member<global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> jsonObjectWithUniqueKeysClause;

            /// <summary>
            /// With an origin, loads its members, and any optional member absent in the origin
            /// stays unset. Not becomes true only when the origin has it and otherwise stays null,
            /// so building back reproduces the origin's Not.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public Builder(global::Miberia.Ora.Sql.Ast.OraIsJsonExpr origin = null) :base(origin)
            {
                if(origin != null){
                    this.expr.Value = origin.Expr;
                    if(origin.Not.HasValue){
                        this.@not = (origin.Not.HasValue);
                    }
                    if(origin.FormatJson.HasValue){
                        this.formatJson.Value = origin.FormatJson.Value;
                    }
                    if(origin.StrictOrLax.HasValue){
                        // Stored as the keyword's Kind cast to StrictLaxKeyword; Copy casts it
                        // back to OraStrictLaxKeyword.
                        this.strictOrLax = (StrictLaxKeyword)origin.StrictOrLax.Value.Kind;
                    }
                    if(origin.JsonObjectWithUniqueKeysClause.HasValue){
                        this.jsonObjectWithUniqueKeysClause.Value = origin.JsonObjectWithUniqueKeysClause.Value;
                    }
                }
            }

            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public override int TypeId { get { return global::Miberia.Ora.Sql.Ast.OraConstants.IsJsonExpr; } }
            /// <summary>
            /// Expr is required, so its setter rejects null, whereas FormatJson and
            /// JsonObjectWithUniqueKeysClause accept it.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public global::Miberia.AnsiSql.AST.SqlExpr Expr {
                get  { return this.expr.Value;}
                set {
                    this.expr.SetValue( value ?? throw new global::System.ArgumentNullException("value", "Expr value can't be null."), this);
                }
            }

            /// <summary>
            /// Gets a child builder for Expr from the given factory, passing the expr member by ref
            /// so GetBuilder can update it inside this builder.
            /// </summary>
            public TBuilder GetExprBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder,IAstBuilder<TNode>
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.expr);
            }

            /// <summary>
            /// Attaches a child builder for Expr in place of a direct value, passing this builder
            /// as the owner.
            /// </summary>
            public void SetExprBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.expr.SetBuilder(builder, this);
            }
            /// <summary>
            /// Wraps the expr member in a MemberProxy through a ref-returning lambda, so the proxy
            /// works on this builder's own field.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetExprSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlExpr>(this, b => ref b.expr);
            }
            /// <summary>
            /// The value lives in a plain field, so the setter calls SetModified itself, unlike the
            /// Member-backed properties whose SetValue receives this builder.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public bool? Not {
                get  { return @not;}
                set {
                    this.@not = value;
                    SetModified();
                }
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public global::Miberia.Ora.Sql.Ast.OraFormatJson FormatJson {
                get  { return this.formatJson.Value;}
                set {
                    this.formatJson.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetExprBuilder, but on the formatJson member.
            /// </summary>
            public TBuilder GetFormatJsonBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder,IAstBuilder<TNode>
                where TNode : global::Miberia.Ora.Sql.Ast.OraFormatJson
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.formatJson);
            }

            /// <summary>
            /// Attaches a child builder for FormatJson; BuildImpl prefers its Build result over the
            /// stored value.
            /// </summary>
            public void SetFormatJsonBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraFormatJson
            {
                this.formatJson.SetBuilder(builder, this);
            }
            /// <summary>
            /// Proxy over the formatJson field, made the same way as GetExprSlot.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<Miberia.Ora.Sql.Ast.OraFormatJson> GetFormatJsonSlot()
            {
                return CreateMemberProxy<Builder, Miberia.Ora.Sql.Ast.OraFormatJson>(this, b => ref b.formatJson);
            }
            /// <summary>
            /// Plain field like Not, so the setter marks the builder modified itself.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public StrictLaxKeyword? StrictOrLax {
                get  { return strictOrLax;}
                set {
                    this.strictOrLax = value;
                    SetModified();
                }
            }
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause JsonObjectWithUniqueKeysClause {
                get  { return this.jsonObjectWithUniqueKeysClause.Value;}
                set {
                    this.jsonObjectWithUniqueKeysClause.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetExprBuilder, but on the jsonObjectWithUniqueKeysClause member.
            /// </summary>
            public TBuilder GetJsonObjectWithUniqueKeysClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TBuilder : BaseBuilder,IAstBuilder<TNode>
                where TNode : global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.jsonObjectWithUniqueKeysClause);
            }

            /// <summary>
            /// Attaches a child builder for the clause; BuildImpl prefers its Build result over the
            /// stored value.
            /// </summary>
            public void SetJsonObjectWithUniqueKeysClauseBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : global::Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause
            {
                this.jsonObjectWithUniqueKeysClause.SetBuilder(builder, this);
            }
            /// <summary>
            /// Proxy over the jsonObjectWithUniqueKeysClause field, made the same way as
            /// GetExprSlot.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            public MemberProxy<Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause> GetJsonObjectWithUniqueKeysClauseSlot()
            {
                return CreateMemberProxy<Builder, Miberia.Ora.Sql.Ast.OraJsonObjectWithUniqueKeysClause>(this, b => ref b.jsonObjectWithUniqueKeysClause);
            }
            /// <summary>
            /// With an origin, builds through Copy. Each optional child comes from its child
            /// builder's Build result if one is set, else from the stored value, and is wrapped
            /// with Option.New. Because of that wrapping, Copy always takes the builder's
            /// FormatJson and clause instead of the origin's, while a null Not or StrictOrLax keeps
            /// the origin's.
            /// </summary>
            [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
            protected override global::Miberia.Ora.Sql.Ast.OraIsJsonExpr BuildImpl()
            {
                if (this.Origin != null)
                {
                    return this.Origin.Copy(
                    this.expr.GetValue(),
                    this.@not,
                    Option.New(this.formatJson.Builder?.Build() ?? this.formatJson.Value),
                    (this.strictOrLax),
                    Option.New(this.jsonObjectWithUniqueKeysClause.Builder?.Build() ?? this.jsonObjectWithUniqueKeysClause.Value),
                    this.CopyTrackerToken);
                }
                // Without an origin, builds a fresh node through OraEmit.IsJsonExpr and includes
                // the builder's comments.
                try
                {
                    return global::Miberia.Ora.Sql.Ast.OraEmit.Instance.IsJsonExpr(
                this.expr.GetValue(),
                this.@not,
                (this.formatJson.Builder?.Build() ?? this.formatJson.Value),
                (this.strictOrLax),
                (this.jsonObjectWithUniqueKeysClause.Builder?.Build() ?? this.jsonObjectWithUniqueKeysClause.Value),
                this.Comments
                    );
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // Any ArgumentNullException raised while creating the node is rethrown as the
                    // exception GetMissingMemberException builds from it.
                    throw GetMissingMemberException(ex);
                }
            }
        }
    }
}
