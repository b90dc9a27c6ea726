/*
 * Strips every "charset" attribute from "collation" elements and keeps all other attributes in
 * their order; the node is replaced only when at least one attribute was removed.
 */
using System.ComponentModel.Composition;
using Snowflake.SnowConvert.Xml.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using System.Linq;

namespace Snowflake.SnowConvert.SeldavexRepointing
{
    [Export("SeldavexRepointing", typeof(IExtensibleAstDelegate))]
    public class TblCollationCharsetRepointer : ReplaceAstDelegate<XmElement, XmElement, SeldavexRepointContext>
    {
        public override int Priority { get; } = 100;

        protected override bool IsApplicable(XmElement node, SeldavexRepointContext context)
        {
            return node.Name.Text == "collation";
        }

        protected override bool Replace(XmElement node, SeldavexRepointContext ctx, out XmElement result)
        {
            var originalAttributes = node.Attributes.ToSeq();
            var newAttributeBuilder = originalAttributes.ToBuilder();

            // Walking backwards keeps the indexes not yet visited valid after RemoveAt, so
            // adjacent "charset" attributes are all removed.
            for (int i = newAttributeBuilder.Count - 1; i >= 0; i--)
            {
                if (newAttributeBuilder[i].Name.Text == "charset")
                {
                    newAttributeBuilder.RemoveAt(i);
                }
            }

            Sequence<XmAttribute> newAttributes = newAttributeBuilder.ToSeq();
            // An unchanged sequence means no charset attribute was present, so the original node
            // is returned with false and no replacement happens.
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
