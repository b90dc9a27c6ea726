/*
 * Represents a JSON data type as an AST node: one required keyword and three optional parts, each
 * held in an `Option`: a size, a `TdInLineLength` clause, and a character set or storage format.
 * Its `Value` is `SqlType.Json`, and its single name is the text of the keyword's kind. The
 * internal constructors check only the keyword for null; the optional parts are stored as given.
 * The keyword and the three optional parts occupy slots 0 to 3 in the same order used by the
 * `Serializer`, `Copy` and `Replace`. The nested `Builder` keeps each optional part as a `Member`
 * that can hold either a finished node or a nested builder; `BuildImpl` resolves it into a node
 * through `Copy` or `TdEmit`.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.Assessment.AssessmentMode.Attributes;

namespace Miberia.T12Data.Sql.Ast
{
    [GrammarElement("JSON")]
    [Category("Data Type")]
    public class TdJsonType : SqlDataType
    {
        #region Members
        public readonly SqlKeyword Json;
        /// <summary>
        /// `Length`, `InLineLength` and `CharacterSetOrStorage` may be empty; only `Json` is
        /// checked for null by `MemberValidation`.
        /// </summary>
        public readonly Option<SqlDataTypeSize> Length;
        public readonly Option<TdInLineLength> InLineLength;
        public readonly Option<TdCharacterSetOrStorageFormat> CharacterSetOrStorage;
        #endregion members
                       
        /// <summary>
        /// Reports the JSON type regardless of which optional parts are present.
        /// </summary>
        public override SqlType Value => SqlType.Json;

        /// <summary>
        /// Yields exactly one name, the `NameFormat.Name` form, and is evaluated lazily each time
        /// it is enumerated.
        /// </summary>
        public override IEnumerable<string> Names
        {
            get {
                yield return GetName(NameFormat.Name);
            }
        }

        /// <summary>
        /// Ignores `format` and returns the text for the keyword's kind, so every format gives the
        /// same string.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return EnumValues.ToText(Json.Kind);
        }
        
        public const string NodeName = "JsonType";
        
        /// <summary>
        /// Initializes an instance of TdJsonType
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdJsonType(SqlKeyword json, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, Option<TdCharacterSetOrStorageFormat> characterSetOrStorage)
            : this(MemberValidation(json) ? json : default, length, inLineLength, characterSetOrStorage, 0)
        {
        }
        
        /// <summary>
        /// Only the keyword is validated; an empty `Option` is a valid value for each optional
        /// part.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword json)
        {
            var error = (json == default) ? nameof(Json) :
                        default(string);
            
            if (error != default)
            {
                throw new System.ArgumentNullException(error, $"{nameof(TdJsonType)} must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int only separates this signature from the validating constructor. The
        /// serializer calls it to rebuild nodes without checks.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdJsonType(SqlKeyword json, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, Option<TdCharacterSetOrStorageFormat> characterSetOrStorage, int __filler)
			: base(0)
        {
            // Reading the static field makes the class's static initializer, which fetches
            // `TdLanguageServices.InitToken`, run before construction goes on.
            _ = InitToken;
            Json = json;
            Length = length;
            InLineLength = inLineLength;
            CharacterSetOrStorage = characterSetOrStorage;
        }
        
        /// <summary>
        /// Validates the keyword, then stores all members with the given source location as a
        /// non-error node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal TdJsonType(SqlKeyword json, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, Option<TdCharacterSetOrStorageFormat> characterSetOrStorage, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(json) ? json : default, length, inLineLength, characterSetOrStorage)
        {
        }
                     
        /// <summary>
        /// Passes `false` for the base error flag and stores all four members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdJsonType(ref LocationInfo locationInfo, SqlKeyword json, Option<SqlDataTypeSize> length, Option<TdInLineLength> inLineLength, Option<TdCharacterSetOrStorageFormat> characterSetOrStorage)
            : base(ref locationInfo, false)
        {
            _ = InitToken;
            Json = json;
            Length = length;
            InLineLength = inLineLength;
            CharacterSetOrStorage = characterSetOrStorage;
        }

        /// <summary>
        /// Leaves every member at its default; `Json` stays null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdJsonType(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
        {
            _ = InitToken;
		}

        /// <summary>
        /// Error node built from raw text, used by `NodeFactory`; no members are set.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdJsonType(Sequence<PlainAtom> text)
			: base(text)
        {
            _ = InitToken;
		}

        /// <summary>
        /// Error node at a location, with no members; `NodeFactory` creates it for a failed parse
        /// at that position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal TdJsonType(ref LocationInfo locationInfo)
			: base(ref locationInfo, isError: true)
        {
            _ = InitToken;
		}

        /// <summary>
        /// Wraps a single atom; the member fields stay unset.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected TdJsonType(PlainAtom node)
			: base(node)
        {
            _ = InitToken;
		}
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		protected override int AstType => TdConstants.JsonType;
        
        /// <summary>
        /// Slot 0 holds the keyword; slots 1 to 3 let each `Option` fill the slot itself. Any index
        /// outside 0 to 3 throws `ArgumentException`.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(Json);
                case 1:
                    return Length.Fill(ref slot);
                case 2:
                    return InLineLength.Fill(ref slot);
                case 3:
                    return CharacterSetOrStorage.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
        }

        /// <summary>
        /// Counts one keyword plus the three optional parts, present or not.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount => 4;
        
        /// <summary>
        /// Exported through MEF and keyed by `uniqueKey`. Each `Option` writes itself with
        /// `Serialize`, and `CreateObject` reads it back with `Option&lt;T&gt;.Read` in the same
        /// order.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [ExportAttribute(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdJsonType>
        {
            public override long Key => uniqueKey;
            
            protected override void WriteChildren(TdJsonType node, SerializerContext ctx)
            {
                ctx.Write(node.Json);
                node.Length.Serialize(ctx);
                node.InLineLength.Serialize(ctx);
                node.CharacterSetOrStorage.Serialize(ctx);
            }
                        
            protected override TdJsonType CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the keyword is read first and then the
                // three options in the order `WriteChildren` wrote them.
                return new TdJsonType((SqlKeyword) ctx.Read(), Option<SqlDataTypeSize>.Read(ctx), Option<TdInLineLength>.Read(ctx), Option<TdCharacterSetOrStorageFormat>.Read(ctx), 0);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TdJsonType, TdJsonType.Builder>
        {
            protected override TdJsonType CreateErrorNode(ref LocationInfo location)
            {
                return new TdJsonType(ref location);
            }

            protected override TdJsonType CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdJsonType(text);
            }
            
            public override TdJsonType.Builder CreateBuilder(TdJsonType node)
			{
				return new TdJsonType.Builder(node);
			}
		}

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<TdJsonType, TdJsonType.Builder> Factory
        {
            // Creates the factory on first access and returns the same instance afterwards.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each optional argument is a nullable `Option`: null, the default, keeps the current
        /// part, while any supplied `Option`, even an empty one, replaces it. For example, passing
        /// only an empty `inLineLength` drops the in-line length and keeps `Length` and
        /// `CharacterSetOrStorage`. The keyword is always reused.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public TdJsonType Copy(Option<SqlDataTypeSize>? length = default, Option<TdInLineLength>? inLineLength = default, Option<TdCharacterSetOrStorageFormat>? characterSetOrStorage = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdEmit.Instance.CreateJsonType(Json, length.HasValue ? length.Value : Length, inLineLength.HasValue ? inLineLength.Value : InLineLength, characterSetOrStorage.HasValue ? characterSetOrStorage.Value : CharacterSetOrStorage);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        /// <summary>
        /// Applies the replacer to the keyword and to each `Option`, then builds a new node from
        /// the results.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return TdEmit.Instance.CreateJsonType(ctx.Apply(Json), ctx.Apply(Length), ctx.Apply(InLineLength), ctx.Apply(CharacterSetOrStorage));
        }
        
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services => TdLanguageServices.Instance;

        /// <summary>
        /// Each optional part is held in a `Member` that stores either a node or a nested builder,
        /// so a part can be edited in place before the whole type is built.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdJsonType>
        {
            #region Builder-private-members
            Member<SqlDataTypeSize> length;
            Member<TdInLineLength> inLineLength;
            Member<TdCharacterSetOrStorageFormat> characterSetOrStorage;
            #endregion builder-private-members

            #region Builder-members
            /// <summary>
            /// Returns the AST type for this builder
            /// </summary>
            public override int TypeId => TdConstants.JsonType;
            
            /// <summary>
            /// Copies only the parts present on the origin; absent parts keep their default
            /// `Member` state.
            /// </summary>
            public Builder(TdJsonType origin = default)
				: base(origin)
            {
                if (origin != default)
                {
                    if (origin.Length.HasValue)
                    {
                        length.Value = origin.Length.Value;
                    }
                    if (origin.InLineLength.HasValue)
                    {
                        inLineLength.Value = origin.InLineLength.Value;
                    }
                    if (origin.CharacterSetOrStorage.HasValue)
                    {
                        characterSetOrStorage.Value = origin.CharacterSetOrStorage.Value;
                    }
                }
            }
            
            /// <summary>
            /// Gets or sets the value for the member <c>length</c>
            /// </summary>
			public SqlDataTypeSize Length
            {
                // The setter passes the builder itself into `SetValue`, together with the value.
                set => length.SetValue(value, this);
                get => length.Value;
            }
            
            /// <summary>
            /// Gets the value for the member <c>length</c> having a builder  
            /// </summary>
            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref length);
            
            /// <summary>
            /// Sets the value for the member <c>length</c> using a builder
            /// </summary>
            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlDataTypeSize 
                => length.SetBuilder(builder, this);
            
            /// <summary>
            /// The lambda returns the field by reference, so the proxy reads and writes this
            /// builder's own `Member` rather than a copy of it.
            /// </summary>
            public MemberProxy<SqlDataTypeSize> GetLengthSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this, (builder) => ref builder.length);
            }
            
            /// <summary>
            /// Gets or sets the value for the member <c>inLineLength</c>
            /// </summary>
			public TdInLineLength InLineLength
            {
                set => inLineLength.SetValue(value, this);
                get => inLineLength.Value;
            }
            
            /// <summary>
            /// Gets the value for the member <c>inLineLength</c> having a builder  
            /// </summary>
            public TBuilder GetInLineLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdInLineLength
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref inLineLength);
            
            /// <summary>
            /// Sets the value for the member <c>inLineLength</c> using a builder
            /// </summary>
            public void SetInLineLengthBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdInLineLength 
                => inLineLength.SetBuilder(builder, this);
            
            /// <summary>
            /// Same ref-returning proxy pattern as `GetLengthSlot`, applied to the in-line length
            /// member.
            /// </summary>
            public MemberProxy<TdInLineLength> GetInLineLengthSlot()
            {
                return CreateMemberProxy<Builder, TdInLineLength>(this, (builder) => ref builder.inLineLength);
            }
            
            /// <summary>
            /// Gets or sets the value for the member <c>characterSetOrStorage</c>
            /// </summary>
			public TdCharacterSetOrStorageFormat CharacterSetOrStorage
            {
                set => characterSetOrStorage.SetValue(value, this);
                get => characterSetOrStorage.Value;
            }
            
            /// <summary>
            /// Gets the value for the member <c>characterSetOrStorage</c> having a builder  
            /// </summary>
            public TBuilder GetCharacterSetOrStorageBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdCharacterSetOrStorageFormat
                where TBuilder : BaseBuilder, IAstBuilder<TNode> => GetBuilder(factory, ref characterSetOrStorage);
            
            /// <summary>
            /// Shortcut that supplies `TdCharacterSetOrStorageFormat.Factory`, so callers get the
            /// concrete `Builder` type without naming a factory.
            /// </summary>
            public TdCharacterSetOrStorageFormat.Builder GetCharacterSetOrStorageBuilder()
                => GetCharacterSetOrStorageBuilder(TdCharacterSetOrStorageFormat.Factory);
            
            /// <summary>
            /// Sets the value for the member <c>characterSetOrStorage</c> using a builder
            /// </summary>
            public void SetCharacterSetOrStorageBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdCharacterSetOrStorageFormat 
                => characterSetOrStorage.SetBuilder(builder, this);
            
            /// <summary>
            /// Same ref-returning proxy pattern, applied to the character set or storage member.
            /// </summary>
            public MemberProxy<TdCharacterSetOrStorageFormat> GetCharacterSetOrStorageSlot()
            {
                return CreateMemberProxy<Builder, TdCharacterSetOrStorageFormat>(this, (builder) => ref builder.characterSetOrStorage);
            }

            /// <summary>
            /// For each part, a nested builder takes precedence: its `Build` result is used,
            /// otherwise the stored value. With an origin, every part is wrapped with `Option.New`
            /// and passed to `Copy`, so all three parts come from the builder and none are kept
            /// from the origin's own fields.
            /// </summary>
            protected override TdJsonType BuildImpl()
            {
                if (Origin != default)
                {
                    return Origin.Copy(Option.New(length.Builder?.Build() ?? length.Value), Option.New(inLineLength.Builder?.Build() ?? inLineLength.Value), Option.New(characterSetOrStorage.Builder?.Build() ?? characterSetOrStorage.Value), CopyTrackerToken);
                }
                try
                {
                    // Without an origin, the keyword is not supplied here; the three resolved
                    // parts and the builder's `Comments` go to `TdEmit`, and any
                    // `ArgumentNullException` is turned into a missing-member exception.
                    return TdEmit.Instance.JsonType (length.Builder?.Build() ?? length.Value, inLineLength.Builder?.Build() ?? inLineLength.Value, characterSetOrStorage.Builder?.Build() ?? characterSetOrStorage.Value, Comments);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
            #endregion builder-members
        }
        #region Class members
        /// <summary>
        /// Node type key for search optimization
        /// </summary>
        const long uniqueKey = 639276723624384660;
        
        /// <summary>
        /// Read by every constructor so that the static initialization runs before a node is built.
        /// </summary>
        static readonly Zenletia.Common.Nil InitToken = TdLanguageServices.InitToken;
        
        /// <summary>
        /// Assigned lazily by the `Factory` getter.
        /// </summary>
        static NodeFactory factory;
        #endregion class members
    }
}
