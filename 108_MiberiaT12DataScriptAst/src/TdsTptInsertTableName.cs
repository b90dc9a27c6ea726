/*
 * Defines a syntax-tree node made of a required dollar punctuator and Insert keyword followed by
 * an optional table-name literal expression, with its shared factory, serializer and builder.
 * Nodes come from null-checking constructors, from the serializer reading children in the order it
 * writes them, or from the builder. The builder holds the table name either as a finished value or
 * as a nested builder, and resolves it when Build runs. It then either copies an origin node with
 * the new table name or asks the emitter for a new node. Tree walkers reach the three children by
 * position through GetSlot.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.T12Data.Script.Ast
{
    [ExcludeFromCodeCoverage]
    public class TdsTptInsertTableName : TdsCompound, ITptAst
    {
        public readonly TdsPunctuator Dollar;
        public readonly TdsKeyword Insert;
        /// <summary>
        /// An empty Option means the node carries no table name.
        /// </summary>
        public readonly Option<TdsLiteralExpr> TableName;
        new public const string NodeName = "TptInsertTableName";
        /// <summary>
        /// Created on first read of Factory and reused by every later read.
        /// </summary>
        private static NodeFactory factory = null;
        /// <summary>
        /// Handed out by Serializer.Key so that stored data can be matched back to this node type.
        /// </summary>
        const long uniqueKey = 639276723739210692L; //AstId=TptInsertTableName

        /// <summary>
        /// Validation runs inside the chaining call, so a null punctuator or keyword throws before
        /// any field is stored; the ternary always yields dollar because MemberValidation returns
        /// true or throws.
        /// </summary>
        internal TdsTptInsertTableName(TdsPunctuator dollar, TdsKeyword insert, Option<TdsLiteralExpr> tableName)
            : this(MemberValidation(dollar, insert) ? dollar : null, insert, tableName, 0)
        {
        }
        private static bool MemberValidation(TdsPunctuator dollar, TdsKeyword insert)
        {
            // Only the first null member is named; if both are null the exception reports Dollar.
            string param =
                dollar == null ? "Dollar" :
                insert == null ? "Insert" : null;
            if (param != null)
                throw new System.ArgumentNullException(param, "TdsTptInsertTableName must not contain null members.");
            return true;
        }


        /// <summary>
        /// The unused int only separates this unchecked overload from the validating one; the
        /// serializer calls it directly, so deserialized nodes skip the null check.
        /// </summary>
        protected TdsTptInsertTableName(TdsPunctuator dollar, TdsKeyword insert, Option<TdsLiteralExpr> tableName, int __filler)
        : base(0)
        {
            Dollar = dollar;
            Insert = insert;
            TableName = tableName;
        }

        /// <summary>
        /// Same null check as the location-free constructor, but the node keeps the given source
        /// location.
        /// </summary>
        internal TdsTptInsertTableName(TdsPunctuator dollar, TdsKeyword insert, Option<TdsLiteralExpr> tableName, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(dollar, insert) ? dollar : null, insert, tableName)
        {
        }


        protected TdsTptInsertTableName(ref LocationInfo locationInfo, TdsPunctuator dollar, TdsKeyword insert, Option<TdsLiteralExpr> tableName)
        : base(ref locationInfo, false)
        {
            Dollar = dollar;
            Insert = insert;
            TableName = tableName;
        }


        protected TdsTptInsertTableName(ref LocationInfo locationInfo, bool isError)
        : base(ref locationInfo, isError)
        {
        }


        protected internal TdsTptInsertTableName(Sequence<PlainAtom> text)
        : base(text)
        {
        }


        /// <summary>
        /// Builds an error node at a location with no members set; NodeFactory uses this and the
        /// text overload for its error nodes.
        /// </summary>
        protected internal TdsTptInsertTableName(ref LocationInfo locationInfo)
        : base(ref locationInfo, isError: true)
        {
        }


        protected TdsTptInsertTableName(PlainAtom node)
        : base(node)
        {
        }


        protected override int AstType { get { return TdsConstants.TptInsertTableName; } }


        /// <summary>
        /// Indices follow field order, 0 Dollar, 1 Insert, 2 TableName, matching SlotCount of 3;
        /// the optional table name fills the slot through its Option.
        /// </summary>
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Dollar);
                case 1:
                    return slot.Fill(this.Insert);
                case 2:
                    return TableName.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }


        protected override int SlotCount { get { return 3; } }


        public static Factory<TdsTptInsertTableName, Builder> Factory { get { return (factory ?? (factory = new NodeFactory())); } }


        /// <summary>
        /// The outer Nullable decides whether to replace: null keeps the current table name, while
        /// any given Option replaces it, so passing an empty Option removes the name. Dollar and
        /// Insert always come from this node, and the copy is recorded with the tracker.
        /// </summary>
        public TdsTptInsertTableName Copy(System.Nullable<Option<TdsLiteralExpr>> tableName = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = TdsEmit.Instance.CreateTptInsertTableName(this.Dollar, this.Insert, (tableName == null) ? this.TableName : tableName.Value);
            TrackCopy(result, trackerTokenSource);
            return result;
        }


        protected override Compound Replace(ReplacerContext ctx)
        {
            // Each child goes through the replacer context in slot order before the emitter builds
            // the new node.
            return TdsEmit.Instance.CreateTptInsertTableName(ctx.Apply(this.Dollar), ctx.Apply(this.Insert), ctx.Apply(this.TableName));
        }


        class NodeFactory : Factory<TdsTptInsertTableName, Builder>
        {
            protected override TdsTptInsertTableName CreateErrorNode(ref LocationInfo location)
            {
                return new TdsTptInsertTableName(ref location);
            }


            protected override TdsTptInsertTableName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TdsTptInsertTableName(text);
            }


            public override Builder CreateBuilder(TdsTptInsertTableName node)
            {
                return new Builder(node);
            }

        } // NodeFactory

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TdsTptInsertTableName>
        {
            public override long Key { get { return TdsTptInsertTableName.uniqueKey ; } }

            protected override void WriteChildren(TdsTptInsertTableName node, SerializerContext ctx)
            {
                // This write order must match the read order in CreateObject, or children would be
                // read into the wrong members.
                ctx.Write(node.Dollar);
                ctx.Write(node.Insert);
                node.TableName.Serialize(ctx);
            }

            protected override TdsTptInsertTableName CreateObject(SerializerContext ctx)
            {
                return new TdsTptInsertTableName(
                    (TdsPunctuator) ctx.Read(),
                    (TdsKeyword) ctx.Read(),
                    Option<TdsLiteralExpr>.Read(ctx),
                    0);
            }
        } // Serializer


        public class Builder : CompoundBuilder<TdsTptInsertTableName>
        {
            /// <summary>
            /// Holds either a finished table-name value or a nested builder for one; BuildImpl
            /// prefers the nested builder when it is set.
            /// </summary>
            BaseBuilder.Member<TdsLiteralExpr> tableName;

            public Builder(TdsTptInsertTableName origin = null)
            : base(origin)
            {
                if (origin != null)
                {
                    // The constructor copies only a present table name; otherwise the member is
                    // left as its default.
                    if (origin.TableName.HasValue)
                        this.tableName.Value = origin.TableName.Value;
                }
            }


            public override int TypeId { get { return TdsConstants.TptInsertTableName; } }


            public TdsLiteralExpr TableName {
                get { return this.tableName.Value; }
                set { this.tableName.SetValue(value, this); }
            }


            public TBuilder GetTableNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : TdsLiteralExpr
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return this.GetBuilder(factory, ref this.tableName);
            }

            public void SetTableNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : TdsLiteralExpr
            {
                this.tableName.SetBuilder(builder, this);
            }

            /// <summary>
            /// Gives outside code a handle to the table-name member by reference, so it can be read
            /// or set through the proxy.
            /// </summary>
            public MemberProxy<TdsLiteralExpr> GetTableNameSlot() { return CreateMemberProxy<Builder, TdsLiteralExpr>(this, b => ref b.tableName); }


            /// <summary>
            /// With an origin, the table name is resolved from the nested builder or the stored
            /// value and always passed to Copy, so it replaces the origin's. Without one, the
            /// emitter builds from that name and the comments, and its ArgumentNullException
            /// becomes the builder's missing-member error.
            /// </summary>
            protected override TdsTptInsertTableName BuildImpl()
            {
                if (this.Origin != null)
                    return this.Origin.Copy(Option.New((this.tableName.Builder == null) ? this.tableName.Value : this.tableName.Builder.Build()), this.CopyTrackerToken);

                try
                {
                    return TdsEmit.Instance.TptInsertTableName((this.tableName.Builder == null) ? this.tableName.Value : this.tableName.Builder.Build(), this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }

        } // Builder
    }
}
