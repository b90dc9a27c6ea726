/*
 * Holds a keyword and a value that is either an SQL name or an SQL literal expression, as a tree
 * node whose two members are fixed at construction. Nodes come from the validating constructors,
 * from Copy and Replace through OraEmit, from the Serializer reading members back in the order
 * WriteChildren writes them, or from the Builder. The Builder collects pending members and turns
 * them into a node through Copy when it started from an existing node, or through OraEmit
 * otherwise. Tree walkers read the members through GetSlot, Keyword at index 0 and Value at index
 * 1.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraCharactersetLanguageTerritory : OraRecordSpecItem
    {
        public readonly OraCharactersetLanguageTerritoryKeyword Keyword;
        /// <summary>
        /// Validation checks the node wrapped inside the Choice, Value.Value, not the Choice
        /// itself.
        /// </summary>
        public readonly Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> Value;
        public const string NodeName = "CharactersetLanguageTerritory";
        /// <summary>
        /// Returned as the Serializer's Key, which ties serialized data to this node type.
        /// </summary>
        private const long uniqueKey = 639276723778486414L;

        #region Constructor methods

        /// <summary>
        /// A constructor initializer cannot run statements, so MemberValidation runs inside the
        /// argument expression; it either throws or yields true, which passes keyword through
        /// unchanged to the filler overload.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCharactersetLanguageTerritory(OraCharactersetLanguageTerritoryKeyword keyword, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value)
            : this(MemberValidation(keyword, value) ? keyword : null, value, 0)
        { }

        /// <summary>
        /// Keyword is checked first, so when both members are null the exception names Keyword; the
        /// method returns true only so it can sit in a conditional expression.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraCharactersetLanguageTerritoryKeyword keyword, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value)
        {
            string param =
                keyword == null ? "Keyword" :
                value.Value == null ? "Value" : null;
            if (param != null)
            {
                throw new global::System.ArgumentNullException(param, "OraCharactersetLanguageTerritory must not contain null members.");
            }
            return true;
        }

        /// <summary>
        /// The unused int parameter only separates this non-validating overload from the internal
        /// one with the same first two parameters; the Serializer calls it directly, so
        /// deserialized nodes skip the null checks.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCharactersetLanguageTerritory(OraCharactersetLanguageTerritoryKeyword keyword, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value, int __filler)
            : base(0)
        {
            this.Keyword = keyword;
            Value= value;
        }

        /// <summary>
        /// Same validation as the first constructor, but the node also carries a source location
        /// and is passed to the base as not an error.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal OraCharactersetLanguageTerritory(OraCharactersetLanguageTerritoryKeyword keyword, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(keyword, value) ? keyword : null, value)
        { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCharactersetLanguageTerritory(ref Zenletia.Common.AST.LocationInfo locationInfo, OraCharactersetLanguageTerritoryKeyword keyword, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value)
            : base(ref locationInfo, false)
        {
            this.Keyword = keyword;
            Value= value;
        }

        /// <summary>
        /// No members are set here, so both slots of a node built this way hold null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCharactersetLanguageTerritory(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        { }
        #endregion

        /// <summary>
        /// NodeFactory uses this for error nodes made from plain atom text; Keyword and Value stay
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCharactersetLanguageTerritory (Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base (text)
        {}

        /// <summary>
        /// Builds an error node from a location alone by passing isError as true; members stay
        /// null.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal OraCharactersetLanguageTerritory (ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base (ref locationInfo, true)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected OraCharactersetLanguageTerritory (Zenletia.Common.AST.PlainAtom node)
            : base (node)
        {}

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OraConstants.CharactersetLanguageTerritory; }
        }

        /// <summary>
        /// Slot order follows the declaration order of the members; Value is a Choice, so it fills
        /// the slot itself with whichever alternative it holds.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            if (index == 0)
            {
                return slot.Fill(this.Keyword);
            }
            if (index == 1)
            {
                return Value.Fill(ref slot);
            }
            throw new global::System.ArgumentException("Index out of bounds");
        }

        /// <summary>
        /// Must match the indices GetSlot accepts, 0 and 1.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        #region Factory

        private static NodeFactory factory;
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<OraCharactersetLanguageTerritory, OraCharactersetLanguageTerritory.Builder> Factory
        {
            // The factory is created on first access and reused after that.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null keyword keeps the current one, and a Choice whose Kind is 0, as the default
        /// argument gives, keeps the current Value; for example, Copy(value: someName) yields a
        /// node with this node's Keyword and the new name.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public OraCharactersetLanguageTerritory Copy(OraCharactersetLanguageTerritoryKeyword keyword = null, Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var node = OraEmit.Instance.CreateCharactersetLanguageTerritory(
                keyword ?? this.Keyword,
                value.Kind == 0 ? Value : value);
            // The new node goes through TrackCopy together with the token source, which may be
            // null.
            TrackCopy(node, trackerTokenSource);
            return node;
        }

        /// <summary>
        /// Each member is passed through ctx.Apply, and the node is rebuilt from the results even
        /// when neither member changes.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateCharactersetLanguageTerritory(
                ctx.Apply<OraCharactersetLanguageTerritoryKeyword>(this.Keyword),
                ctx.Apply<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr>(Value));
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<OraCharactersetLanguageTerritory , OraCharactersetLanguageTerritory.Builder> {
            protected override OraCharactersetLanguageTerritory CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            { return new OraCharactersetLanguageTerritory(ref location); }

            protected override OraCharactersetLanguageTerritory CreateErrorNode (
                Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            { return new OraCharactersetLanguageTerritory (text); }

            public override OraCharactersetLanguageTerritory.Builder CreateBuilder(OraCharactersetLanguageTerritory node)
            { return new OraCharactersetLanguageTerritory.Builder (node); }
        }

        #endregion

        #region Serializer
        /// <summary>
        /// The MEF Export attribute makes this class discoverable as an ISerializerDelegate.
        /// </summary>
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [global::System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<OraCharactersetLanguageTerritory>
        {
            public override long Key
            {
                get { return OraCharactersetLanguageTerritory.uniqueKey; }
            }

            /// <summary>
            /// The write order, Keyword and then Value, must match the read order in CreateObject.
            /// </summary>
            protected override void WriteChildren(OraCharactersetLanguageTerritory node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write<OraCharactersetLanguageTerritoryKeyword>(node.Keyword);
                node.Value.Serialize(ctx);
            }

            /// <summary>
            /// Reads in the same order WriteChildren writes and uses the filler constructor, so
            /// members are not checked for null.
            /// </summary>
            protected override OraCharactersetLanguageTerritory CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new OraCharactersetLanguageTerritory(
                    (OraCharactersetLanguageTerritoryKeyword)ctx.Read(),
                    Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr>.Read(ctx), 
                    0);
    
            }
        }
        #endregion 

        #region Builder
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<OraCharactersetLanguageTerritory>
        {
            /// <summary>
            /// Members are copied into the fields, not through the setters, so a fresh builder is
            /// not marked modified.
            /// </summary>
            public Builder(OraCharactersetLanguageTerritory origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    keyword = origin.Keyword;
                    value = origin.Value;
                }
            }

            public override int TypeId { get { return OraConstants.CharactersetLanguageTerritory; } }

            private OraCharactersetLanguageTerritoryKeyword keyword;
            public OraCharactersetLanguageTerritoryKeyword Keyword
            {
                get { return keyword; }
                // Null is rejected only for a builder without an origin; with an origin, null
                // means keep the origin's keyword when BuildImpl calls Copy.
                set
                {
                    if (Origin == null && value == null)
                    {
                        throw new global::System.ArgumentNullException("value", "Keyword value can't be null.");
                    }

                    keyword = value;
                    SetModified();
                }
            }
            private Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> value;
            private Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> valueBuilder;
            /// <summary>
            /// Created on first use from the current value; once it exists, BuildImpl takes the
            /// member from it instead of from the field.
            /// </summary>
            public Zenletia.Common.AST.ChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> ValueBuilder { get { return valueBuilder ?? (valueBuilder = this.CreateChoiceBuilder<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr>(this.value)); } }
            public Zenletia.Common.AST.Choice<Miberia.AnsiSql.AST.SqlName, Miberia.AnsiSql.AST.SqlLiteralExpr> Value
            {
                get { return value; }
                set
                {
                    // With an origin, a Choice holding null is accepted here and later reaches
                    // Copy, which keeps the origin's Value only when the Choice's Kind is 0.
                    if (Origin == null && value.Value == null)
                    {
                        throw new global::System.ArgumentNullException("value", "Value value can't be null.");
                    }

                    this.value = value;
                    SetModified();
                    // Dropping the nested builder makes the value just set win over any earlier
                    // edits made through ValueBuilder.
                    valueBuilder = null;
                }
            }

            /// <summary>
            /// Both paths build the nested ValueBuilder when it exists and store the result back
            /// into the field, so the field stays in step with what was built.
            /// </summary>
            protected override OraCharactersetLanguageTerritory BuildImpl()
            {
                if (Origin != null)
                {
                    // Copy falls back to the origin's members for a null keyword or a Choice of
                    // Kind 0, so an edited builder keeps the origin's unchanged parts.
                    return
                        Origin.Copy(
                            keyword,
                            valueBuilder != null ? value = valueBuilder.Build() : value,
                            CopyTrackerToken);
                }
                try
                {
                    var kw = OraEmit.Instance;
                    return
                        kw.CharactersetLanguageTerritory(
                            keyword,
                            valueBuilder != null ? value = valueBuilder.Build() : value); ;
                }
                catch (global::System.ArgumentNullException ex)
                {
                    // A missing member shows up as an ArgumentNullException from OraEmit and is
                    // turned into the builder's own missing-member exception.
                    throw this.GetMissingMemberException(ex);
                }
            }

        }
        #endregion 
    }
}
