/*
 * Builds the text and kind for a JavaScript property name through three static factories.
 * Identifier checks the name with JSIdent.ValidateIdentifier, Number formats an int with the
 * invariant culture, and String wraps the text in double quotes. The private constructor means
 * values come only from these factories or from default(PropertyNameValue).
 */
using System;

namespace Zenletia.JavaScript.AST
{
    using Zenletia.Common.AST;
    using System.Diagnostics.CodeAnalysis;

    public struct PropertyNameValue
    {
        public readonly string Text;
        public readonly JSPropertyNameKind Kind;

        private PropertyNameValue(string text, JSPropertyNameKind kind)
        {
            Text = text;
            Kind = kind;
        }

        /// <summary>
        /// Validation runs before the value is built, so whatever JSIdent.ValidateIdentifier
        /// rejects never becomes a value.
        /// </summary>
        public static PropertyNameValue Identifier(string propertyName)
        {
            JSIdent.ValidateIdentifier(propertyName);
            return new PropertyNameValue(propertyName, JSPropertyNameKind.Identifier);
        }

        public static PropertyNameValue Number(int propertyName)
        {
            // Uses the invariant culture's integer format, so -5 becomes "-5".
            return new PropertyNameValue(propertyName.ToString(System.Globalization.CultureInfo.InvariantCulture), JSPropertyNameKind.Number);
        }

        /// <summary>
        /// The text is wrapped in double quotes exactly as given, so a b becomes "a b". A null
        /// argument throws NullReferenceException at .Length.
        /// </summary>
        public static PropertyNameValue String(string propertyName)
        {
            return new PropertyNameValue(new System.Text.StringBuilder(propertyName.Length + 2).Append('"').Append(propertyName).Append('"').ToString(), JSPropertyNameKind.String);
        }
    }
}
