/*
 * Represents a DB2 XML schema element written as an ID keyword followed by a SQL name, as a
 * Db2XmlSchemaElement node with readonly members. The internal constructors reject a null ID or
 * Value, then chain to protected constructors that only store fields. The Serializer, GetSlot and
 * Replace all handle ID first and then Value. Builder can change only Value, and Copy always
 * carries ID over from the node being copied, so edits produce a new node through Db2Emit.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2XmlSchemaIdName
        : Db2XmlSchemaElement
    {
        public const string NodeName = "XmlSchemaIdName";
        /// <summary>
        /// Copy keeps it unchanged. Only Replace can produce a different ID, by passing it through
        /// the replacer context.
        /// </summary>
        public readonly Db2Keyword ID;
        public readonly Miberia.AnsiSql.AST.SqlName Value;

        /// <summary>
        /// MemberValidation runs in the initializer, so null members throw before any field is
        /// stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaIdName(Db2Keyword iD, Miberia.AnsiSql.AST.SqlName value)
            : this(MemberValidation(iD, value) ? iD : null, value, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Db2Keyword iD, Miberia.AnsiSql.AST.SqlName value)
        {
            // ID is checked before Value, so when both are null the exception names ID.
            string param = iD == null ? "ID" : value == null ? "Value" : null;
            if (param != null)
                throw new ArgumentNullException(param, "Db2XmlSchemaIdName must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without checks. The __filler argument only separates this signature from
        /// the validating constructor, and the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaIdName(Db2Keyword iD, Miberia.AnsiSql.AST.SqlName value, int __filler)
            : base(0)
        {
            ID = iD;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        internal Db2XmlSchemaIdName(Db2Keyword iD, Miberia.AnsiSql.AST.SqlName value, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(iD, value) ? iD : null, value)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaIdName(ref Zenletia.Common.AST.LocationInfo locationInfo, Db2Keyword iD, Miberia.AnsiSql.AST.SqlName value)
            : base(ref locationInfo, false)
        {
            ID = iD;
            Value = value;
        }

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaIdName(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #region Bucket Constructor

        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaIdName(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        #endregion


        #region Error Constructor

        [ExcludeFromCodeCoverage]
        protected internal Db2XmlSchemaIdName(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected Db2XmlSchemaIdName(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            protected override void WriteChildren(global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.ID);
                ctx.Write(node.Value);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads ID and then Value, matching WriteChildren. It uses the __filler
                // constructor, so the members are not validated again.
                return new global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName((global::Miberia.DB2.Sql.Ast.Db2Keyword) ctx.Read(), (global::Miberia.AnsiSql.AST.SqlName)ctx.Read(), 0);
            }
        }

        private const long uniqueKey = 639276723740577553L;

        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Zenletia.Common.AST.Factory<Db2XmlSchemaIdName, Builder>
        {
            protected override Db2XmlSchemaIdName CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2XmlSchemaIdName(ref location);
            }
            protected override Db2XmlSchemaIdName CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2XmlSchemaIdName(text);
            }
            public override Db2XmlSchemaIdName.Builder CreateBuilder(Db2XmlSchemaIdName node)
            {
                return new Db2XmlSchemaIdName.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<Db2XmlSchemaIdName, Db2XmlSchemaIdName.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.DB2.Sql.Ast.Db2Constants.XmlSchemaIdName; }
        }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            // Index 0 is ID and index 1 is Value, matching SlotCount. Any other index throws
            // ArgumentException.
            switch (index)
            {
                case 0: return slot.Fill(ID);
                case 1: return slot.Fill(Value);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 2; }
        }

        [ExcludeFromCodeCoverage]
        public class Builder
            : Zenletia.Common.AST.CompoundBuilder<Db2XmlSchemaIdName>
        {
            /// <summary>
            /// Seeds only Value from the origin. ID has no builder member and comes from the origin
            /// when BuildImpl calls Copy.
            /// </summary>
            public Builder(Db2XmlSchemaIdName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    this.value.Value = origin.Value;
                }
            }

            public override int TypeId { get { return global::Miberia.DB2.Sql.Ast.Db2Constants.XmlSchemaIdName; } }
            #region Member variables
            /// <summary>
            /// One member slot shared by the Value property, GetValueBuilder, SetValueBuilder and
            /// GetValueSlot, all of which reach it by ref, and read by BuildImpl through GetValue.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> value;
            #endregion

            #region Member accessors and mutators
            public Miberia.AnsiSql.AST.SqlName Value
            {
                get { return this.value.Value; }

                set
                {
                    // A null value throws here, when it is assigned, rather than when the node is
                    // built. SetValue receives this builder along with the value.
                    this.value.SetValue(value ?? throw new System.ArgumentNullException(nameof(value), "Value value can't be null."), this);
                }
            }
            public TBuilder GetValueBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode : Miberia.AnsiSql.AST.SqlName where TBuilder : global::Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                // The builder made by factory is stored in the same member that BuildImpl later
                // reads with GetValue.
                return this.GetBuilder(factory, ref this.value);
            }
            public void SetValueBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)
                where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.value.SetBuilder(builder, this);
            }
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetValueSlot()
            {
                // The proxy reaches value through a ref accessor, so writes made through it change
                // this builder's member.
                return CreateMemberProxy<global::Miberia.DB2.Sql.Ast.Db2XmlSchemaIdName.Builder, Miberia.AnsiSql.AST.SqlName>(this, n => ref n.value);
            }
            #endregion

            /// <summary>
            /// With an origin, Copy keeps the origin's ID and records the copy via
            /// CopyTrackerToken. Without one, Db2Emit builds the node, and an ArgumentNullException
            /// for a missing member is rethrown through GetMissingMemberException.
            /// </summary>
            protected override Db2XmlSchemaIdName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        value: this.value.GetValue(),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    return Db2Emit.Instance.XmlSchemaIdName(
                        value: this.value.GetValue(),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException nae)
                {
                    throw GetMissingMemberException(nae);
                }
            }
        }

        /// <summary>
        /// A null value keeps this.Value. For example, Copy() with no arguments yields a new node
        /// with the same ID and Value, passed to TrackCopy along with trackerTokenSource.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Db2XmlSchemaIdName Copy(Miberia.AnsiSql.AST.SqlName value = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = Db2Emit.Instance.CreateXmlSchemaIdName(this.ID, value ?? this.Value);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies ctx to both children and rebuilds the node from the results through Db2Emit.
            return Db2Emit.Instance.CreateXmlSchemaIdName(ctx.Apply(this.ID), ctx.Apply(this.Value));
        }
    }
}
