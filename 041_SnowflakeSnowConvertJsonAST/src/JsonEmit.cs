/*
 * Single entry point for building JSON AST nodes and tokens. Each public method builds the
 * punctuator or keyword tokens it needs, attaches the given comments to them, and passes them to
 * an internal Create method that calls the node constructor. The token methods wrap their value
 * with metadata from CreateEmitMetadata for JsonLanguageServices. The private constructor
 * registers how new comma separators are made.
 */
using System;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Json.AST
{
    public class JsonEmit : Emit
    {
        /// <summary>
        /// The one shared instance. The constructor is private, so other code uses Instance.
        /// </summary>
        public static readonly JsonEmit Instance = new JsonEmit();

        private JsonEmit()
        {
            // The lambda reads Instance only when it is invoked. It therefore works even though
            // Instance is still unassigned while this constructor runs.
            SeparatorFactory<JsonComma>.NewSeparator = () => Instance.Comma();
        }

        /// <summary>
        /// The same comments are attached to both brackets. A null elements argument becomes an
        /// empty option, which gives an array with nothing between the brackets.
        /// </summary>
        public JsonArray Array(
            JsonElements elements = null,
            Comments comments = default)
        {
            return CreateArray(
                Instance.Punctuator(Snowflake.SnowConvert.Json.AST.Punctuator.Lbracket, comments),
                elements ?? Option<JsonElements>.Empty,
                Instance.Punctuator(Snowflake.SnowConvert.Json.AST.Punctuator.Rbracket, comments));
        }

        internal JsonArray CreateArray(JsonPunctuator lbracket, Option<JsonElements> elements, JsonPunctuator rbracket)
        {
            return new JsonArray(lbracket, elements, rbracket);
        }

        /// <summary>
        /// A null sequence becomes Sequence.Empty, so CreateElements never receives null.
        /// </summary>
        public JsonElements Elements(
            Sequence<JsonElement, JsonComma> element = null)
        {
            return CreateElements(element ?? Sequence<JsonElement, JsonComma>.Empty);
        }

        internal JsonElements CreateElements(Sequence<JsonElement, JsonComma> element)
        {
            // An empty sequence has no atoms to take a location from, so it gets a default
            // LocationInfo through the location constructor. A non-empty sequence uses the plain
            // constructor.
            if (element.IsEmpty && element.IsEmpty) {
                LocationInfo locationInfo = default(LocationInfo);
                return new JsonElements(element, ref locationInfo);
            }
            return new JsonElements(element);
        }

        /// <summary>
        /// FalseElement, NullElement and TrueElement each make the matching keyword token and carry
        /// the comments on it.
        /// </summary>
        public JsonFalseElement FalseElement(Comments comments = default)
        {
            return CreateFalseElement(Instance.Keyword(Snowflake.SnowConvert.Json.AST.Keyword.False, comments));
        }

        internal JsonFalseElement CreateFalseElement(JsonKeyword @false)
        {
            return new JsonFalseElement(@false);
        }

        public JsonNullElement NullElement(Comments comments = default)
        {
            return CreateNullElement(Instance.Keyword(Snowflake.SnowConvert.Json.AST.Keyword.Null, comments));
        }

        internal JsonNullElement CreateNullElement(JsonKeyword @null)
        {
            return new JsonNullElement(@null);
        }

        /// <summary>
        /// NumberElement and StringElement take tokens that already exist, so they accept no
        /// comments. Comments go on the token when it is created through Number or String.
        /// </summary>
        public JsonNumberElement NumberElement(JsonNumber number)
        {
            return CreateNumberElement(number);
        }

        internal JsonNumberElement CreateNumberElement(JsonNumber number)
        {
            return new JsonNumberElement(number);
        }

        /// <summary>
        /// The same comments go on both braces. A null members argument gives an empty object.
        /// </summary>
        public JsonObject Object(
            JsonMembers members = null,
            Comments comments = default)
        {
            return CreateObject(
                Instance.Punctuator(Snowflake.SnowConvert.Json.AST.Punctuator.Lbrace, comments),
                members ?? Option<JsonMembers>.Empty,
                Instance.Punctuator(Snowflake.SnowConvert.Json.AST.Punctuator.Rbrace, comments));
        }

        internal JsonObject CreateObject(JsonPunctuator lbrace, Option<JsonMembers> members, JsonPunctuator rbrace)
        {
            return new JsonObject(lbrace, members, rbrace);
        }

        public JsonStringElement StringElement(JsonString @string)
        {
            return CreateStringElement(@string);
        }

        internal JsonStringElement CreateStringElement(JsonString @string)
        {
            return new JsonStringElement(@string);
        }

        public JsonTrueElement TrueElement(Comments comments = default) 
        {
            return CreateTrueElement(Instance.Keyword(Snowflake.SnowConvert.Json.AST.Keyword.True, comments));
        }

        internal JsonTrueElement CreateTrueElement(JsonKeyword @true)
        {
            return new JsonTrueElement(@true);
        }

        /// <summary>
        /// CreateDocument uses the validating constructor, so a null element throws
        /// ArgumentNullException.
        /// </summary>
        public JsonDocument Document(JsonElement element)
        {
            return CreateDocument(element);
        }

        internal JsonDocument CreateDocument(JsonElement element)
        {
            return new JsonDocument(element);
        }

        /// <summary>
        /// The comments go only on the new colon. The string and element keep whatever comments
        /// they already carry.
        /// </summary>
        public JsonMember Member(JsonString @string, JsonElement element, Comments comments = default)
        {
            return CreateMember(@string, Instance.Punctuator(Snowflake.SnowConvert.Json.AST.Punctuator.Colon, comments), element);
        }

        internal JsonMember CreateMember(JsonString @string, JsonPunctuator colon, JsonElement element)
        {
            return new JsonMember(@string, colon, element);
        }

        public JsonMembers Members(
            Sequence<JsonMember, JsonComma> member = null)
        {
            return CreateMembers(member ?? Sequence<JsonMember, JsonComma>.Empty);
        }

        /// <summary>
        /// Uses the same empty-sequence rule as CreateElements, giving an empty member list a
        /// default location.
        /// </summary>
        internal JsonMembers CreateMembers(Sequence<JsonMember, JsonComma> member)
        {
            if (member.IsEmpty && member.IsEmpty) {
                LocationInfo locationInfo = default(LocationInfo);
                return new JsonMembers(member, ref locationInfo);
            }
            return new JsonMembers(member);
        }

        /// <summary>
        /// Starts from an empty Comments value and adds the four positional sequences. Any argument
        /// may be null.
        /// </summary>
        public Comments Comments(
            Sequence<IComment> above = null, 
            Sequence<IComment> left = null, 
            Sequence<IComment> right = null, 
            Sequence<IComment> below = null)
        {
            Comments comments = default(Comments);
            return comments.Add(above, left, right, below);
        }

        /// <summary>
        /// Same as the overload above, but it also passes the text of the atom that the comments
        /// belong to.
        /// </summary>
        public Comments Comments(
            string atomText,
			Sequence<IComment> above = null, 
            Sequence<IComment> left = null, 
            Sequence<IComment> right = null, 
            Sequence<IComment> below = null)
        {
            Comments comments = default;
            return comments.Add(atomText, above, left, right, below);
        }

        /// <summary>
        /// Comma and the token methods below build the node around metadata that CreateEmitMetadata
        /// returns by reference. The out value is discarded.
        /// </summary>
        public JsonComma Comma(Comments comments = default)
        {
            return new JsonComma(ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }

        public JsonKeyword Keyword(Keyword kind, Comments comments = default)
        {
            return new JsonKeyword(kind, ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }

        public JsonLiteral Literal(LiteralValue value, Comments comments = default)
        {
            return new JsonLiteral(value, ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }

        /// <summary>
        /// The number stays in the string form it is given here.
        /// </summary>
        public JsonNumber Number(string value, Comments comments = default)
        {
            return new JsonNumber(value, ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }

        public JsonPunctuator Punctuator(Punctuator kind, Comments comments = default)
        {
            return new JsonPunctuator(kind, ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }

        public JsonString String(string value, Comments comments = default)
        {
            return new JsonString(value, ref CreateEmitMetadata(
                JsonLanguageServices.Instance, comments, out _));
        }
    }
}
