/*
 * Rewrites connection-string elements whose class names a live source into Snowflake connections.
 * IsApplicable admits only such elements that carry some non-class attribute and are not extract
 * connections. Replace walks the attributes once: it changes the class, drops the SSL, port and
 * native-protocol attributes, transforms the one-time SQL, fixes authentication and blanks the
 * server-side names. It then blanks or appends four more attributes, and the element is replaced
 * only if the resulting attributes differ from the original.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.SnowConvert.API;
using Snowflake.SnowConvert.Xml.AST;

namespace Snowflake.SnowConvert.SeldavexRepointing
{
    [Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
    public class TblConnectionRepointer : TblSqlTransformationBase
    {
        /// <summary>
        /// Attribute value text whose length is at most this is treated as carrying no one-time
        /// SQL.
        /// </summary>
        private const int CharacterCountInEmptyAttValue = 2;

        public override int Priority { get; } = 100;

        [ImportingConstructor()]
        public TblConnectionRepointer(SourceLanguage sourceLanguage, ISnowConvertLight snowConvertLightForCurrentDialect) : base(snowConvertLightForCurrentDialect)
        {
        }

        protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
        {
            if (node.Name.Text == TblNameConstants.ConnectionStringName)
            {
                // An element with only class attributes, or with none at all, is never applicable.
                if (node.Attributes.Any(att => att.Name.Text != TblNameConstants.ClassAttribute))
                {
                    if (node.Attributes.Any(att =>
                             att.Name.Text == TblNameConstants.ClassAttribute
                         && TblFormatUtils.IsLiveSourceClass(TblFormatUtils.GetUnquotedAttributeValue(att))))
                    {
                        return !TblFormatUtils.IsExtractConnection(node);
                    }
                }
            }

            return false;
        }

        protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
        {
            Sequence<XmAttribute> originalAttributes = node.Attributes.ToSeq();
            var newAttributeBuilder = originalAttributes.ToBuilder();

            // Set or add an empty value to the specified attribute
            void SetOrAddBlankAttribute(string attributeName)
            {
                // The first attribute with this name gets the empty literal and the search stops,
                // so later duplicates keep their values; when none matches, a new empty attribute
                // is appended at the end.
                var emptyLiteral = XmEmit.Instance.LiteralFromString(string.Empty);
                for (int i = 0; i < newAttributeBuilder.Count; i++)
                {
                    if (newAttributeBuilder[i].Name.Text == attributeName)
                    {
                        newAttributeBuilder[i] = newAttributeBuilder[i].Copy(value: emptyLiteral);
                        return;
                    }
                }

                // Attribute not found, add a new one
                newAttributeBuilder.Add(
                    XmEmit.Instance.Attribute(
                        XmEmit.Instance.Ident(attributeName),
                        emptyLiteral));
            }

            // Iterating backwards lets RemoveAt drop an attribute without shifting any index still
            // to be visited. currentAtt is read before removal, so the later name checks still see
            // the original attribute, and none of them match a removed name.
            for (int i = newAttributeBuilder.Count - 1; i >= 0; i--)
            {
                XmAttribute currentAtt = newAttributeBuilder[i];

                // Replace the 'class' attribute with a Snowflake connnection value
                if (currentAtt.Name.Text == TblNameConstants.ClassAttribute)
                {
                    newAttributeBuilder[i] = currentAtt.Copy(
                       value: XmEmit.Instance.LiteralFromString(TblNameConstants.SnowflakeStringName));
                }

                // Remove not supported attributes
                if (currentAtt.Name.Text == TblNameConstants.SslModeAttribute
                    || currentAtt.Name.Text == TblNameConstants.PortAttribute
                    || currentAtt.Name.Text == TblNameConstants.SslCertAttribute
                    || currentAtt.Name.Text == "odbc-native-protocol")
                {
                    newAttributeBuilder.RemoveAt(i);
                }

                // A raw value text of two characters or fewer is skipped; longer text is formatted
                // first, then transformed.
                if (currentAtt.Name.Text == TblNameConstants.OneTimeSqlAttribute
                    && currentAtt.Value.Value.Text.Length > CharacterCountInEmptyAttValue)
                {
                    string attValue = currentAtt.Value.Value.Text;
                    attValue = TblFormatUtils.GetFormatedAttributeValue(attValue.Length, attValue);
                    try
                    {
                        var transformResult = TransformSqlQuery(attValue, "dummy.sql");
                        // If the transformer reports no conversion, or throws, the formatted value
                        // is written back instead, so the attribute is still normalized even when
                        // its SQL is not converted.
                        var transformedValue = transformResult.Converted ? transformResult.Sql : attValue;
                        newAttributeBuilder[i] = currentAtt.Copy(value: XmEmit.Instance.LiteralFromString(transformedValue));
                    }
                    catch (Exception)
                    {
                        newAttributeBuilder[i] = currentAtt.Copy(value: XmEmit.Instance.LiteralFromString(attValue));
                    }
                }

                if (currentAtt.Name.Text == TblNameConstants.AuthenticationAttribute)
                {
                    newAttributeBuilder[i] = currentAtt.Copy(value: XmEmit.Instance.LiteralFromString("Username Password"));
                }

                if (currentAtt.Name.Text == TblNameConstants.SchemaAttribute
                    || currentAtt.Name.Text == TblNameConstants.ServerAttribute
                    || currentAtt.Name.Text == TblNameConstants.ServiceAttribute
                    || currentAtt.Name.Text == TblNameConstants.UsernameAttribute)
                {
                    // Replace specified attribute to empty
                    newAttributeBuilder[i] = currentAtt.Copy(value: XmEmit.Instance.LiteralFromString(string.Empty));
                }
            }

            // These calls run after the loop, so attributes they append are not revisited by it;
            // each call touches only one name.
            SetOrAddBlankAttribute("dbname");
            SetOrAddBlankAttribute("odbc-connect-string-extras");
            SetOrAddBlankAttribute("warehouse");
            SetOrAddBlankAttribute("workgroup-auth-mode");

            Sequence<XmAttribute> newAttributes = newAttributeBuilder.ToSeq();
            // When the rebuilt attributes equal the original ones, the original node is kept and
            // false is returned, so no replacement is recorded.
            if (newAttributes.SequenceEqual(originalAttributes))
            {
                result = node;
                return false;
            }

            result = node.Copy(attributes: newAttributes);
            return true;
        }
    }
}
