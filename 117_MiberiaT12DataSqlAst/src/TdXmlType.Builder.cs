namespace Miberia.T12Data.Sql.Ast
{
    using System;
    using System.Collections.Immutable;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System.Linq;

    partial class TdXmlType
    {
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TdXmlType>
        {
            /// <summary>
            /// Optional members are held as Member wrappers so each can carry either a plain value
            /// or a nested builder.
            /// </summary>
            TdXmlOrXmlTypeKeyword xml;
            BaseBuilder.Member<SqlDataTypeSize> length;
            BaseBuilder.Member<TdInLineLength> inLineLength;
            public Builder(TdXmlType origin = null) : base(origin)
            {
                // Only present optional values are copied; an empty Option leaves the member at
                // its default, which Build turns back into an empty Option.
                if (origin != null)
                {
                    xml = origin.Xml;
                    if (origin.Length.HasValue)
                    {
                        length.Value = origin.Length.Value;
                    }

                    if (origin.InLineLength.HasValue)
                    {
                        inLineLength.Value = origin.InLineLength.Value;
                    }

                }
            }

            public override int TypeId { get { return TdConstants.XmlType; } }
        

            /// <summary>
            /// Gets or sets the node member. If the builder instance is not modified 
            /// and is setting the value back to the original's object value, the <see cref="Build"/>
            /// operation will result in the same orignal object without any modifications.
            /// <para>This property accepts <c>null</c> value.</para>
            /// </summary>
            public TdXmlOrXmlTypeKeyword Xml
            {
                get { return xml; }
                set
                {
                    // Null is refused only when there is no Origin; with an Origin, null falls
                    // back to the Origin's Xml through Copy.
                    if (Origin == null && value == null)
                        throw new System.ArgumentNullException("value", "Xml value can't be null.");
                    xml = value;
                    SetModified();
                }
            }
            
            /// <summary>
            /// Gets or sets the node member. If the builder instance is not modified 
            /// and is setting the value back to the original's object value, the <see cref="Build"/>
            /// operation will result in the same orignal object without any modifications.
            /// <para>This property accepts <c>null</c> value.</para>
            /// </summary>
            public SqlDataTypeSize Length
            {
                get { return length.Value; }
                set
                {
                    length.SetValue(value, this);
                }
            }

            /// <summary>
            /// This method creates a new builder instance for the value node of the specified type.
            /// That will be the new value of this property. If that instance points to an already
            /// existing value, then an instance from an derived <see cref="BaseBuilder"/> class
            /// will be create to host reference to the base (node) value. And also, if the argument
            /// value  is <see langword="null"/>, the resulting value of this property will be also
            /// <see langword="null"/>.
            /// </summary>
            /// <typeparam name="TNode">
            /// The value node type. It must be a derived type of <see cref="SqlDataTypeSize"/>.
            /// </typeparam>
            /// <typeparam name="TBuilder">
            /// The value builder type. It must be a type that creates <see cref="SqlDataTypeSize"/>
            /// nodes.
            /// </typeparam>
            /// <returns>
            /// The value builder instance created. When the node value points toithe original,
            /// a derived type of <see cref="BaseBuilder"/> is returned. If the value node is
            /// <see langword="null"/>, then the result is also <see langword="null"/>.
            /// </returns>
            public TBuilder GetLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlDataTypeSize
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref length);
            }

            /// <summary>
            /// This method sets another builder instance as the value node for this
            /// node. This builder will the one used to perform building operations
            /// and stick to its values until the <see cref="Build"/> operation is
            /// called.
            /// </summary>
            /// <typeparam name="TNode">
            /// The value node type. It must be a derived type of <see cref="SqlDataTypeSize"/>.
            /// </typeparam>
            /// <param name="builder">
            /// The value <see cref="BaseBuilder"/> instance.
            /// </param>
            /// <remarks>
            /// When the value node is to be reset to the original usign the <paramref name="builder"/>
            /// parameter as <see langword="null"/>, preferably use the <see cref="Length"/> property instead.
            /// </remarks>
            public void SetLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlDataTypeSize
            {
                length.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the property slot of <see cref="Length"/>.
            /// </summary>
            public MemberProxy<SqlDataTypeSize> GetLengthSlot()
            {
                return CreateMemberProxy<Builder, SqlDataTypeSize>(this, x => ref x.length);
            }
            /// <summary>
            /// Gets or sets the node member. If the builder instance is not modified 
            /// and is setting the value back to the original's object value, the <see cref="Build"/>
            /// operation will result in the same orignal object without any modifications.
            /// <para>This property accepts <c>null</c> value.</para>
            /// </summary>
            public TdInLineLength InLineLength
            {
                get { return inLineLength.Value; }
                set
                {
                    inLineLength.SetValue(value, this);
                }
            }

            /// <summary>
            /// This method creates a new builder instance for the value node of the specified type.
            /// That will be the new value of this property. If that instance points to an already
            /// existing value, then an instance from an derived <see cref="BaseBuilder"/> class
            /// will be create to host reference to the base (node) value. And also, if the argument
            /// value  is <see langword="null"/>, the resulting value of this property will be also
            /// <see langword="null"/>.
            /// </summary>
            /// <typeparam name="TNode">
            /// The value node type. It must be a derived type of <see cref="TdInLineLength"/>.
            /// </typeparam>
            /// <typeparam name="TBuilder">
            /// The value builder type. It must be a type that creates <see cref="TdInLineLength"/>
            /// nodes.
            /// </typeparam>
            /// <returns>
            /// The value builder instance created. When the node value points toithe original,
            /// a derived type of <see cref="BaseBuilder"/> is returned. If the value node is
            /// <see langword="null"/>, then the result is also <see langword="null"/>.
            /// </returns>
            public TBuilder GetInLineLengthBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdInLineLength
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return ((BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref inLineLength);
            }

            /// <summary>
            /// This method sets another builder instance as the value node for this
            /// node. This builder will the one used to perform building operations
            /// and stick to its values until the <see cref="Build"/> operation is
            /// called.
            /// </summary>
            /// <typeparam name="TNode">
            /// The value node type. It must be a derived type of <see cref="TdInLineLength"/>.
            /// </typeparam>
            /// <param name="builder">
            /// The value <see cref="BaseBuilder"/> instance.
            /// </param>
            /// <remarks>
            /// When the value node is to be reset to the original usign the <paramref name="builder"/>
            /// parameter as <see langword="null"/>, preferably use the <see cref="InLineLength"/> property instead.
            /// </remarks>
            public void SetInLineLengthBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : TdInLineLength
            {
                inLineLength.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gets the property slot of <see cref="InLineLength"/>.
            /// </summary>
            public MemberProxy<TdInLineLength> GetInLineLengthSlot()
            {
                return CreateMemberProxy<Builder, TdInLineLength>(this, x => ref x.inLineLength);
            }

            protected override TdXmlType BuildImpl()
            {
                if (Origin != null)
                {
                    // A nested builder, when set, takes precedence over the plain value; a null
                    // result becomes an empty Option, which clears that member in the copy rather
                    // than keeping the original.
                    return Origin.Copy(xml, Option.New(length.Builder?.Build() ?? length.Value), Option.New(inLineLength.Builder?.Build() ?? inLineLength.Value), CopyTrackerToken);
                }
                // Without an Origin a fresh node is created, and a missing Xml surfaces as
                // ArgumentNullException, which is rewrapped as a missing-member error.
                try
                {
                    return TdEmit.Instance.XmlType(xml, length.Builder?.Build() ?? length.Value, inLineLength.Builder?.Build() ?? inLineLength.Value);
                }
                catch (System.ArgumentNullException e)
                {
                    throw GetMissingMemberException(e);
                }
            }
        }
    }
}
